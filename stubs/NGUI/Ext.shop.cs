// Part of the NGUI stand-in (the user-interface kit): the panel's anchoring pass, once a frame, tells
// onAnchored the clip region it settled on (old and new alike when nothing moved), which is what
// CircularScrollView waits for before it lays out its slots.
public partial class UIPanel
{
	void LateUpdate()
	{
		if (onAnchored != null) onAnchored(mClipRange, mClipRange);
	}
}
