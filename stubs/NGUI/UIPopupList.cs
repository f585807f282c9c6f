// Part of the NGUI stand-in (the user-interface kit): a drop-down list. Setting value runs
// onChange (UIPopupList.current set) when it changes and shows it on the text label.
using System.Collections.Generic;
using UnityEngine;

public partial class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<object> itemData = new List<object>();
	public UILabel textLabel;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;
	bool mOpen;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (textLabel != null) textLabel.text = value;
			if (current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	public string selection { get { return value; } set { this.value = value; } }

	public object data
	{
		get
		{
			int index = items.IndexOf(mSelectedItem);
			return index >= 0 && index < itemData.Count ? itemData[index] : null;
		}
	}

	public bool isOpen { get { return mOpen; } }

	public void Clear()
	{
		items.Clear();
		itemData.Clear();
	}

	public void AddItem(string text) { AddItem(text, null); }

	public void AddItem(string text, object data)
	{
		items.Add(text);
		itemData.Add(data);
	}

	public void Close() { mOpen = false; }

	protected virtual void OnClick()
	{
		if (enabled) mOpen = !mOpen;
	}
}
