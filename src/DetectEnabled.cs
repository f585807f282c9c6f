/*
 * Debug helper for a GameObject: logs its name and instance ID when it is enabled or disabled,
 * according to the flags, and can pause the editor when it does. With once set, the component
 * removes itself after its first enable or disable callback.
 */
using UnityEngine;


namespace RALNEZO
{
	public class DetectEnabled : MonoBehaviour 
	{
		public bool once = false;
		public bool onEnable = false;
		public bool onDisable= false;
		public bool pauseOnDetect = false;

		void OnEnable()
		{
			if(onEnable)
			{
				if(pauseOnDetect)
				{
					// Debug.Break pauses the editor after the current frame.
					Debug.Break();
				}
				Dev.Log.Normal("[DetectEnabled] Enabled : " + gameObject.name + " : " + gameObject.GetInstanceID());
			}

			if(once)
			{
				// Destroys only this component, not its GameObject.
				DestroyObject(this);
			}
		}

		void OnDisable()
		{
			if(onDisable)
			{
				if(pauseOnDetect)
				{
					Debug.Break();
				}
				Dev.Log.Normal("[DetectEnabled] Disabled : " + gameObject.name + " : " + gameObject.GetInstanceID());
			}
			if(once)
			{
				DestroyObject(this);
			}
		}
	}
} 
