/*
 * Declares an empty MonoBehaviour component with no fields or behavior.
 */
using UnityEngine;
using UnityEditor;

public class BillingStatus : MonoBehaviour {
}
