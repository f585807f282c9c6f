using UnityEngine;


namespace RALNEZO
{
	public class Log : MonoBehaviour
	{
		/// <summary>
		/// Static entry point, so no instance is needed to call it.
		/// </summary>
		public static void Trace(object msg)
		{
			Dev.Log.Normal(msg);
		}
	}
}
