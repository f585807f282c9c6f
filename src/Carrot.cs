/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;

namespace RALNEZO
{
	public class Carrot 
		: MonoBehaviour
	{
	}
}
