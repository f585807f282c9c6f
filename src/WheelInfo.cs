/*
 * Forwards NGUI press and release on one wheel graphic to WheelControl, as the left or right wheel
 * depending on the left flag.
 */
using UnityEngine;

namespace RALNEZO
{
	[System.ObsoleteAttribute("Deprecated. use instead DriveInput")]
	public class WheelInfo : MonoBehaviour
	{
		public WheelControl control;
		public bool left;
	
		public void Start()
		{
			Evaluation.ASSERT(control);
		}
	
		public void OnPress(bool isPressed) 
		{
			if (left) {
				control.LeftWheel(isPressed);
			} else {
				control.RightWheel(isPressed);
			}
		}
	}
}
