// Part of the outside-SDK stand-ins (not an SDK itself): the native plugins answer a call later, from their
// own thread, so the stand-ins hand their answers back on the engine's next frame through this runner.
using System;
using System.Collections;
using UnityEngine;

namespace Plugins
{
	public class NextFrame : MonoBehaviour
	{
		static NextFrame runner;

		/// <summary>Runs the action on the next frame of the engine's loop.</summary>
		public static void Run(Action action)
		{
			if (runner == null)
			{
				var go = new GameObject("PluginStandIns");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<NextFrame>();
			}
			runner.StartCoroutine(After(action));
		}

		static IEnumerator After(Action action)
		{
			yield return null;
			action();
		}
	}
}
