/*
 * Turns NGUI press and drag callbacks into FullScreenEvent messages. A press records the touch
 * position and sends StartDrag, and a release sends EndDrag. Each drag sends Dragging with
 * horizontal and vertical rotation deltas measured from the last recorded position.
 */
using UnityEngine;

using L = DataBinder.LO.Q;

using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
    public class CarFullScreenRotationTouch : MonoBehaviour
    {
    	private const  float	angleSpeed = 180.0f;

    	private Vector2	prevPos;
    	
		public void OnPress(bool pressed)
		{
			Define.FullScreenAction action;
			if (pressed) {
				// prevPos must be set here because OnDrag measures from it.
				prevPos 						= UICamera.currentTouch.pos;
				action								= Define.FullScreenAction.StartDrag;
			} else {
				action								= Define.FullScreenAction.EndDrag;
			}
						
    		FullScreenEvent msg = FullScreenEvent.Instance();
    		msg.action = action;
    		msg.Execute();
		}
		
		public void OnDrag(Vector2 deltaPos)
		{
			// 래디안을 구함.
			Vector2 resultRad = Vector3.zero;
			
			// With no current touch the deltas stay zero, but a Dragging event is still sent.
			if (null != UICamera.currentTouch) {
				Vector2 currPos		= UICamera.currentTouch.pos;
				Vector2 deltaVec	= currPos - prevPos;
				// Both axes are divided by screen width and the sign is flipped, so a drag across
				// the full width gives 180. For example, 100 px to the right on a 1000 px wide
				// screen gives rotDeltaH = -(0.1 × 180) = -18.
				Vector2 ratioVec	= deltaVec / Screen.width;
				resultRad			= -(ratioVec * angleSpeed);
				prevPos				= currPos;
			}
			
    		FullScreenEvent msg = FullScreenEvent.Instance();
    		msg.action		= Define.FullScreenAction.Dragging;
			msg.rotDeltaH	= resultRad.x; 
			msg.rotDeltaV	= resultRad.y; 
    		msg.Execute();
		}
	}
}
