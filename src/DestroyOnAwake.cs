/*
 * Removes its own GameObject as soon as the component wakes.
 */
using UnityEngine;

namespace RALNEZO
{
	public class DestroyOnAwake : MonoBehaviour
	{
		void Awake()
		{
			Destroy(gameObject);
		}
	}
}
