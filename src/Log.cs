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

		// Files that write `using Dev;` call the log helpers by their short name, which reaches
		// this class inside the RALNEZO namespace.
		public static void Normal(object msg)
		{
			Dev.Log.Normal(msg);
		}

		public static void Warning(object msg)
		{
			Dev.Log.Warning(msg);
		}

		public static void Error(object msg)
		{
			Dev.Log.Error(msg);
		}
	}
}
