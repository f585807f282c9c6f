// Part of the NGUI stand-in (the user-interface kit): a text field. Setting value runs onChange
// when it changes (UIInput.current set) and shows it in the label; Submit runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public partial class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }

	public static UIInput current;
	public static UIInput selection;

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public int characterLimit = 0;
	public string savedAs;
	public Color activeTextColor = Color.white;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue = "";
	protected string mDefaultText;
	bool mDefaultRead;

	/// <summary>The label's text at start, shown while the field is empty.</summary>
	public string defaultText
	{
		get
		{
			if (!mDefaultRead)
			{
				mDefaultText = label != null ? label.text : "";
				mDefaultRead = true;
			}
			return mDefaultText;
		}
		set
		{
			mDefaultText = value;
			mDefaultRead = true;
			UpdateLabel();
		}
	}

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
			string def = defaultText; // read the label's default text before it is overwritten
			if (mValue == value) return;
			mValue = value;
			if (!string.IsNullOrEmpty(savedAs)) PlayerPrefs.SetString(savedAs, value);
			UpdateLabel();
			ExecuteOnChange();
		}
	}

	public string text { get { return value; } set { this.value = value; } }

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (value) selection = this;
			else if (selection == this) selection = null;
		}
	}

	protected virtual void Awake()
	{
		string def = defaultText; // read the label's default text before it is overwritten
		if (!string.IsNullOrEmpty(savedAs) && PlayerPrefs.HasKey(savedAs)) value = PlayerPrefs.GetString(savedAs);
	}

	/// <summary>The Enter key on the field: runs onSubmit with UIInput.current set.</summary>
	public void Submit()
	{
		if (!NGUITools.GetActive(this)) return;
		UIInput before = current;
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = before; }
	}

	public void UpdateLabel()
	{
		if (label == null) return;
		if (string.IsNullOrEmpty(mValue)) label.text = defaultText;
		else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
	}

	protected void ExecuteOnChange()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
	}

	protected virtual void OnSelect(bool isSelected) { this.isSelected = isSelected; }
}
