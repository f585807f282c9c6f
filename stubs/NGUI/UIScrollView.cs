// Part of the NGUI stand-in (the user-interface kit): a scroll view moves its panel and shifts
// the panel's clip offset the other way, so the content slides under the clip region.
using System.Collections.Generic;
using UnityEngine;

public partial class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public delegate void OnDragFinished();
	public delegate void OnDragNotification();

	public static List<UIScrollView> list = new List<UIScrollView>();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public Vector2 relativePositionOnReset = Vector2.zero;
	public Vector3 currentMomentum = Vector3.zero;

	public OnDragNotification onDragStarted;
	public OnDragFinished onDragFinished;

	protected UIPanel mPanel;
	protected bool mPressed;
	protected bool mDragStarted;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public bool isDragging { get { return mPressed && mDragStarted; } }

	/// <summary>Whether a touch is held on the view.</summary>
	public bool Pressed { get { return mPressed; } }

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	/// <summary>The box around the widgets of the content, in the view's local space.</summary>
	public virtual Bounds bounds
	{
		get
		{
			bool any = false;
			Bounds b = new Bounds();
			Transform self = transform;
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(false))
			{
				if (!w.enabled) continue;
				foreach (Vector3 corner in w.worldCorners)
				{
					Vector3 p = self.InverseTransformPoint(corner);
					if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
					else b.Encapsulate(p);
				}
			}
			return b;
		}
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }

	public void ResetPosition()
	{
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, true);
	}

	/// <summary>Scrolls to a relative place: (0,0) shows the top-left of the content, (1,1) the bottom-right.</summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = b.min.x + hx, right = b.max.x - hx;
		float bottom = b.min.y + hy, top = b.max.y - hy;
		if (p.clipping == UIDrawCall.Clipping.SoftClip)
		{
			left -= p.clipSoftness.x;
			right += p.clipSoftness.x;
			bottom -= p.clipSoftness.y;
			top += p.clipSoftness.y;
		}
		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);

		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			transform.localPosition = pos;
		}
		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;
		Vector4 cr = p.baseClipRegion;
		p.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
		if (updateScrollbars) UpdateScrollbars(false);
	}

	/// <summary>Moves the content by a local offset.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
		UpdateScrollbars(false);
	}

	/// <summary>Moves the content back so that it fills the clip region; true when it moved.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		// The instant argument is not used in this stub, so the content always jumps back at once.
		// NGUI's scroll view instead springs it back through SpringPanel when instant is false and
		// the drag effect has a spring.
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		if (b.size == Vector3.zero) return false;
		Vector4 clip = p.finalClipRegion;
		float cx0 = clip.x - clip.z * 0.5f, cx1 = clip.x + clip.z * 0.5f;
		float cy0 = clip.y - clip.w * 0.5f, cy1 = clip.y + clip.w * 0.5f;
		Vector3 offset = Vector3.zero;
		if (canMoveHorizontally)
		{
			if (b.size.x < clip.z || b.min.x > cx0) offset.x = cx0 - b.min.x;
			else if (b.max.x < cx1) offset.x = cx1 - b.max.x;
		}
		if (canMoveVertically)
		{
			if (b.size.y < clip.w || b.max.y < cy1) offset.y = cy1 - b.max.y;
			else if (b.min.y > cy0) offset.y = cy0 - b.min.y;
		}
		if (offset.sqrMagnitude < 0.0001f) return false;
		MoveRelative(offset);
		currentMomentum = Vector3.zero;
		return true;
	}

	/// <summary>Shows the scrolled place and the visible share of the content on the scroll bars.</summary>
	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		UIPanel p = panel;
		if (p == null || (horizontalScrollBar == null && verticalScrollBar == null)) return;
		// The recalculateBounds argument is ignored because this stub works the bounds out anew on
		// every read. NGUI caches them and refreshes them only when asked.
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		if (horizontalScrollBar != null)
			SetBar(horizontalScrollBar, b.size.x, clip.z, (clip.x - clip.z * 0.5f) - b.min.x);
		if (verticalScrollBar != null)
			SetBar(verticalScrollBar, b.size.y, clip.w, b.max.y - (clip.y + clip.w * 0.5f));
	}

	static void SetBar(UIProgressBar bar, float contentSize, float viewSize, float scrolled)
	{
		UIScrollBar sb = bar as UIScrollBar;
		if (sb != null) sb.barSize = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
		if (contentSize > viewSize) bar.value = Mathf.Clamp01(scrolled / (contentSize - viewSize));
	}

	/// <summary>A touch held (true) or let go (false) on the content.</summary>
	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (pressed)
		{
			mPressed = true;
			mDragStarted = false;
			currentMomentum = Vector3.zero;
			return;
		}
		bool wasDragged = mDragStarted;
		mPressed = false;
		mDragStarted = false;
		if (restrictWithinPanel) RestrictWithinBounds(dragEffect == DragEffect.None);
		if (wasDragged && onDragFinished != null) onDragFinished();
	}

	/// <summary>Follows the current touch's movement along the allowed axes.</summary>
	public void Drag()
	{
		if (!mPressed || !enabled || UICamera.currentTouch == null) return;
		if (!mDragStarted)
		{
			mDragStarted = true;
			if (onDragStarted != null) onDragStarted();
		}
		Vector3 offset = UICamera.currentTouch.delta;
		if (!canMoveHorizontally) offset.x = 0f;
		if (!canMoveVertically) offset.y = 0f;
		if (movement == Movement.Custom)
		{
			offset.x *= customMovement.x;
			offset.y *= customMovement.y;
		}
		// This stub only stores currentMomentum and has no per-frame update, so nothing keeps
		// gliding after the touch is let go. NGUI's scroll view carries the momentum on, and
		// springs back, in its LateUpdate.
		currentMomentum = offset;
		MoveRelative(offset);
	}

	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.activeInHierarchy || scrollWheelFactor == 0f) return;
		Vector3 offset = new Vector3(canMoveHorizontally ? delta * scrollWheelFactor : 0f, canMoveVertically ? -delta * scrollWheelFactor : 0f, 0f);
		MoveRelative(offset);
	}
}

/// <summary>Part of the NGUI stand-in: hands touches on a widget to the scroll view it sits in.</summary>
public partial class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	protected virtual void Start()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	protected virtual void OnPress(bool pressed)
	{
		if (scrollView != null && enabled && NGUITools.GetActive(gameObject)) scrollView.Press(pressed);
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (scrollView != null && NGUITools.GetActive(this)) scrollView.Drag();
	}

	protected virtual void OnScroll(float delta)
	{
		if (scrollView != null && NGUITools.GetActive(this)) scrollView.Scroll(delta);
	}
}

/// <summary>Part of the NGUI stand-in: springs a panel to a place, moving its clip offset with it.</summary>
public partial class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	protected virtual void Update()
	{
		UIPanel panel = GetComponent<UIPanel>();
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.deltaTime);
		bool done = false;
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
			done = true;
		}
		t.localPosition = after;
		Vector3 offset = after - before;
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			co.x -= offset.x;
			co.y -= offset.y;
			panel.clipOffset = co;
		}
		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null) sv.UpdateScrollbars(false);
		if (done && onFinished != null)
		{
			current = this;
			onFinished();
			current = null;
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
