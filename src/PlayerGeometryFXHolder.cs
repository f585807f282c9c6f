/*
 * Publishes the last awakened instance through static Inst and clears it on destroy.
 */
using UnityEngine;


namespace RALNEZO
{
	public class PlayerGeometryFXHolder : MonoBehaviour
	{
		public static PlayerGeometryFXHolder Inst = null;

		void Awake()
		{
			Inst = this;
		}

		void OnDestroy() 
		{
			Inst = null;
		}
	}
}
