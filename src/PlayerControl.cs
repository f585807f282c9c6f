/*
 * Declares a component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace RALNEZO
{
	public class PlayerControl : MonoBehaviour
	{
	}
}
