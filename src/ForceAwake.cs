/*
 * Activates each GameObject in its target list on wake, then removes this component so it runs
 * once.
 */
using UnityEngine;

namespace RALNEZO
{
	public class ForceAwake : MonoBehaviour
	{
		public GameObject[] target;

		public void Awake()
		{
			if (null != target)
			{
				foreach(GameObject one in target)
				{
					one.SetActive(true);
				}
			}
			Destroy(this);
		}
	}
}
