// Part of the NGUI stand-in (the user-interface kit): a panel's anchor pass, once a frame as NGUI
// runs it. Nothing anchors a panel here, so each pass leaves the clip region as it was and tells
// onAnchored so (old and new region alike).
public partial class UIPanel
{
	void Update()
	{
		if (onAnchored != null) onAnchored(mClipRange, mClipRange);
	}
}
