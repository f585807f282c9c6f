// Part of the stand-in for NGUI: the panel's anchor pass, once a frame. Nothing is laid out, so the
// pass leaves the clip region as it was and tells onAnchored so (old and new region the same).
public partial class UIPanel
{
	void LateUpdate()
	{
		if (onAnchored != null) onAnchored(mClipRange, mClipRange);
	}
}
