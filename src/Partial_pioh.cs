/*
 * Declares an empty MonoBehaviour component that adds no fields or behavior.
 */
using UnityEngine;

namespace RALNEZO
{
    public class Partial_pioh : MonoBehaviour { }
}
