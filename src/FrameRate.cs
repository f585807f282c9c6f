/*
 * MonoBehaviour that averages frames per second over windows of about 0.3 seconds and returns the
 * latest average as a two-decimal string.
 */
using UnityEngine;

namespace RALNEZO
{
	public class FrameRate : MonoBehaviour
	{
		private float elapsed;
		private float until;
		private int count = 0;
		private float rate;
		float interval = 0.3f;
		
		void Start () 
		{
			until = Time.time + interval;
		}
		
		void OnEnable () {}
		
		void Update ()
		{
			count++;
			elapsed += Time.deltaTime;
			
			if( Time.time < until ) return;
			
			// Example: 18 frames over 0.3 s gives 60. Both counters reset at each window, so rate
			// covers only the last window, and it is 0 before the first window ends.
			rate = count / elapsed;
			count = 0;
			elapsed = 0;
			until = Time.time + interval;
		}
		
		void OnDisable () 
		{
			CancelInvoke("GCCount");
		}
		
		public string GetString ()
		{
			return string.Format  ("{0:F2}", rate);
		}
		
		void GCCount () 
		{
		}
	}
}
