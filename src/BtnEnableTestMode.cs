/*
 * Destroys its own GameObject on Awake, so this button never stays in a loaded scene.
 */
using System;

namespace RALNEZO
{
	public class BtnEnableTestMode : UnityEngine.MonoBehaviour 
	{
		public BtnEnableTestMode()
		{
		}

		void Awake()
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

} // end of namespace
