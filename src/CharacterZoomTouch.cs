/*
 * Turns a two-finger pinch into a zoom factor sent as a CharacterTouchScreen FullScreenEvent.
 * OnPress records the distance between the first two touches. Each OnDrag measures the change
 * since the previous call and then stores the new distance.
 */
using UnityEngine;

using L = DataBinder.LO.Q;

using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
    public class CharacterZoomTouch : MonoBehaviour
    {
    	// Please configure these values before using this script
		private float	maxScale	= 2.0f;
		private float	maxDelta	= 1000.0f;

    	private float	prevDist;
    	
		public void OnPress()
		{
			// With fewer than two touches, prevDist keeps its old value.
			if(1 < Input.touchCount) {
				Touch touch0 = Input.touches[0];
				Touch touch1 = Input.touches[1];
				prevDist	 = Vector2.Distance(touch0.position, touch1.position);
			}
		}
		
		public void OnDrag()
		{
			if(1 < Input.touchCount) {
				Touch touch0 = Input.touches[0];
				Touch touch1 = Input.touches[1];
				
				float currDist	= Vector2.Distance(touch0.position, touch1.position);
				float deltaDist	= currDist - prevDist;
				
				if (0.0f < deltaDist) {
					deltaDist		= Mathf.Clamp(deltaDist,  0.0f, maxDelta);
				}
				else
				{
					deltaDist		= Mathf.Clamp(deltaDist, -maxDelta, 0.0f);
				}
				
				// The change is first clamped to the range -maxDelta to +maxDelta, so the ratio
				// falls between -1 and 1.
				float ratioDist	= deltaDist / maxDelta;
				
				// The factor therefore lies between -1 and 3. For example, fingers spreading 100
				// px gives 1 + 2 × 0.1 = 1.2, and closing 100 px gives 0.8.
				float zoomVal	= 1.0f + (maxScale * ratioDist);
		
				prevDist		= currDist;
				
	    		FullScreenEvent msg = FullScreenEvent.Instance();
	    		msg.action		= Define.FullScreenAction.CharacterTouchScreen;
				msg.zoomScale	= zoomVal; 
	    		msg.Execute();
			}
		}
	}
}
