/*
 * MonoBehaviour that samples the managed heap size at start and every frame. It keeps the current,
 * lowest and highest values in megabytes for GetString.
 */
using UnityEngine;

namespace RALNEZO
{
	public class MemoryUsage : MonoBehaviour
	{
		private float current = 0;
		/// <summary>
		/// min starts at MaxValue and max at MinValue, so the first sample in Start replaces both.
		/// </summary>
		private float min = float.MaxValue;
		private float max = float.MinValue;
	
		// Use this for initialization
		void Start () 
		{
			UpdateUsage ();
		}
		
		// Update is called once per frame
		void Update () 
		{
			UpdateUsage ();
		}
		
		void UpdateUsage ()
		{
			// GetTotalMemory(false) reads the heap size without forcing a collection. Dividing by
			// 1024 twice turns bytes into megabytes, so 52428800 bytes gives 50.
			current = (float)( System.GC.GetTotalMemory (false) / 1024f / 1024f);
			min = Mathf.Min (min, current);
			max = Mathf.Max (max, current);
		}
		
		public string GetString ()
		{
			return string.Format ("{0:F2}MB ( min:{1:F2}MB  max:{2:F2}MB )", current, min, max);
		}
	}
}
