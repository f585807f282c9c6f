/*
 * Turns this object every frame so its forward axis points at the lookAt transform.
 */
using UnityEngine;


namespace RALNEZO
{
	public class LookAt : MonoBehaviour
	{
		public Transform lookAt;

		void Start()
		{
			Evaluation.ASSERT(null != lookAt);
		}

		void Update()
		{
			var vector = lookAt.position - transform.position;
			transform.rotation = Quaternion.LookRotation(vector);
		}
	}
}
