// Part of the NGUI stand-in (the user-interface kit): a panel runs its anchors once a frame, as
// NGUI's rects do, and tells onAnchored the region before and after. The stand-in lays nothing
// out, so the region it tells is the one the panel keeps (settled from the first frame on).
using UnityEngine;

public partial class UIPanel
{
	void Update()
	{
		if (onAnchored != null) onAnchored(mClipRange, mClipRange);
	}
}
