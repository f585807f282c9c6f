/*
 * Destroys its own GameObject in Start, so this button never stays in a running scene.
 */
using System;

namespace RALNEZO
{
	public class BtnReloadBinaryProperty : UnityEngine.MonoBehaviour 
	{
		public BtnReloadBinaryProperty()
		{
		}

		void Start()
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

} // end of namespace
