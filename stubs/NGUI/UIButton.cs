// Part of the NGUI stand-in (the user-interface kit): buttons. A click that UICamera dispatches
// runs the button's onClick delegates; the colour states are kept, not tweened.
using System.Collections.Generic;
using UnityEngine;

public partial class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	protected Color mDefaultColor = Color.white;
	protected bool mDefaultSet;
	protected State mState = State.Normal;

	/// <summary>The colour of the normal state: the target widget's colour until one is set.</summary>
	public Color defaultColor
	{
		get
		{
			if (!mDefaultSet)
			{
				UIWidget w = TargetWidget();
				if (w != null) mDefaultColor = w.color;
				mDefaultSet = true;
			}
			return mDefaultColor;
		}
		set
		{
			mDefaultColor = value;
			mDefaultSet = true;
			if (mState == State.Normal) ApplyColor(value);
		}
	}

	public State state
	{
		get { return mState; }
		set { SetState(value, true); }
	}

	public virtual void SetState(State s, bool instant)
	{
		Color def = defaultColor;
		mState = s;
		ApplyColor(s == State.Hover ? hover : s == State.Pressed ? pressed : s == State.Disabled ? disabledColor : def);
	}

	UIWidget TargetWidget()
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		return go.GetComponent<UIWidget>();
	}

	void ApplyColor(Color c)
	{
		UIWidget w = TargetWidget();
		if (w != null) w.color = c;
	}
}

public partial class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>On when the button is enabled and its collider (if any) is on.</summary>
	public virtual bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}
