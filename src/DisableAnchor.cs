/*
 * Cuts chosen sides of an NGUI rect loose from their anchor targets at startup; the four flags
 * pick the sides.
 */
using UnityEngine;

namespace RALNEZO
{
	public class DisableAnchor : MonoBehaviour
	{
		public bool disableLeft;
		public bool disableRight;
		public bool disableBottom;
		public bool disableTop;
		
		void Awake()
		{
			UIRect rect = GetComponent<UIRect>();

			if (null != rect)
			{
				// Anchors are reset and updated first so the rect is laid out from them once
				// before the chosen sides stop following their targets.
				rect.ResetAnchors();
				rect.UpdateAnchors();

				if (disableLeft) rect.leftAnchor.target = null;
				if (disableRight) rect.rightAnchor.target = null;
				if (disableBottom) rect.bottomAnchor.target = null;
				if (disableTop) rect.topAnchor.target = null;
			}
			else
			{
				Dev.Log.Warning("[DC] nothing found");
			}
		}
	}
}
