// Part of the NGUI stand-in (the user-interface kit): a panel keeps its depth, alpha and clip
// region, and tells onClipMove when its clip offset moves; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public partial class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public static List<UIPanel> list = new List<UIPanel>();

	public OnClippingMoved onClipMove;
	public OnAnchored onAnchored;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public UIDrawCall.Clipping clipping
	{
		get { return mClipping; }
		set { mClipping = value; }
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset == value) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	/// <summary>Centre (x, y) and size (z, w) of the clip rectangle, before the offset.</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set
		{
			if (mClipRange == value) return;
			Vector4 old = mClipRange;
			mClipRange = value;
			if (onAnchored != null) onAnchored(old, value);
		}
	}

	/// <summary>The clip rectangle with the offset applied.</summary>
	public Vector4 finalClipRegion
	{
		get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 r = finalClipRegion;
			float hw = r.z * 0.5f, hh = r.w * 0.5f;
			return Corners(r.x - hw, r.y - hh, r.x + hw, r.y + hh);
		}
	}

	public override Vector3[] worldCorners { get { return ToWorld(localCorners); } }

	/// <summary>The widgets under this panel (those whose nearest panel it is).</summary>
	public List<UIWidget> widgets
	{
		get
		{
			List<UIWidget> result = new List<UIWidget>();
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
				if (NGUITools.FindInParents<UIPanel>(w.gameObject) == this) result.Add(w);
			return result;
		}
	}

	public void Refresh() { }

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }
}

/// <summary>Part of the NGUI stand-in: the root of a UI tree and its scaling settings.</summary>
public partial class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

	public static List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	/// <summary>NGUI units per screen pixel at a screen of the given height.</summary>
	public float GetPixelSizeAdjustment(int height)
	{
		height = Mathf.Max(2, height);
		if (scalingStyle == Scaling.FixedSize) return (float)manualHeight / height;
		if (height < minimumHeight) return (float)minimumHeight / height;
		if (height > maximumHeight) return (float)maximumHeight / height;
		return 1f;
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }
}
