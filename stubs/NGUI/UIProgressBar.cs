// Part of the NGUI stand-in (the user-interface kit): progress bars, sliders and scroll bars.
// Setting value (0..1) runs onChange (UIProgressBar.current set) when it changes; a drag on a
// slider's collider sets its value from the touch.
using System.Collections.Generic;
using UnityEngine;

public partial class UIProgressBar : MonoBehaviour
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	public static UIProgressBar current;

	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

	public FillDirection fillDirection { get { return mFill; } set { mFill = value; } }

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			float before = this.value;
			mValue = val;
			if (before != this.value) ForceUpdate(true);
		}
	}

	public float alpha
	{
		get { return mFG != null ? mFG.alpha : (mBG != null ? mBG.alpha : 1f); }
		set
		{
			if (mFG != null) mFG.alpha = value;
			if (mBG != null) mBG.alpha = value;
		}
	}

	/// <summary>Shows the value on the foreground sprite and, when notify, runs onChange.</summary>
	public virtual void ForceUpdate(bool notify)
	{
		UISprite sprite = mFG as UISprite;
		if (sprite != null && sprite.type == UISprite.Type.Filled) sprite.fillAmount = value;
		if (!notify || current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
	}

	public void ForceUpdate() { ForceUpdate(false); }
}

public partial class UISlider : UIProgressBar
{
	/// <summary>The value is where the touch is along the collider's box, in the fill direction.</summary>
	void OnDrag(Vector2 delta)
	{
		Bounds b = GetComponent<Collider>().bounds;
		Vector2 p = UICamera.currentTouch.pos - new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		bool vertical = mFill == FillDirection.BottomToTop || mFill == FillDirection.TopToBottom;
		float f = vertical ? (p.y - b.min.y) / b.size.y : (p.x - b.min.x) / b.size.x;
		value = mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom ? 1f - f : f;
	}
}

public partial class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	/// <summary>The visible part of the content, as a fraction (0..1).</summary>
	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}
