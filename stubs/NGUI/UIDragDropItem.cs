// Part of the NGUI stand-in (the user-interface kit): an item that can be dragged and dropped.
// A drag starts on the first "OnDrag" message after a press and ends on the release; a drag does
// not start while DragStop is set.
using UnityEngine;

public partial class UIDragDropItem : MonoBehaviour
{
	public enum Restriction { None, Horizontal, Vertical, PressAndHold }

	public Restriction restriction = Restriction.None;

	protected Transform mTrans;
	protected Transform mParent;
	protected UIDragScrollView mDragScrollView;
	protected UIGrid mGrid;
	protected bool mPressed;
	protected bool mDragging;
	protected bool dragStop;

	/// <summary>While set, the item cannot be picked up.</summary>
	public bool DragStop
	{
		get { return dragStop; }
		set { dragStop = value; }
	}

	protected virtual void Start()
	{
		if (mTrans == null) mTrans = transform;
		if (mDragScrollView == null) mDragScrollView = GetComponent<UIDragScrollView>();
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			mPressed = true;
			return;
		}
		mPressed = false;
		if (mDragging)
		{
			mDragging = false;
			OnDragDropRelease(UICamera.hoveredObject);
			OnDragDropEnd();
		}
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (!enabled) return;
		if (!mDragging)
		{
			if (!mPressed || dragStop) return;
			if (restriction == Restriction.Horizontal && Mathf.Abs(delta.x) < Mathf.Abs(delta.y)) return;
			if (restriction == Restriction.Vertical && Mathf.Abs(delta.y) < Mathf.Abs(delta.x)) return;
			mDragging = true;
			if (mTrans == null) mTrans = transform;
			OnDragDropStart();
			return;
		}
		OnDragDropMove(delta);
	}

	protected virtual void OnDragDropStart()
	{
		if (mDragScrollView != null) mDragScrollView.enabled = false;
	}

	protected virtual void OnDragDropMove(Vector3 delta)
	{
		if (mTrans == null) mTrans = transform;
		mTrans.localPosition += delta;
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (mDragScrollView != null) mDragScrollView.enabled = true;
	}

	protected virtual void OnDragDropEnd() { }
}
