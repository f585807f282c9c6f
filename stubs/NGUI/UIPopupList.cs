// Part of the NGUI stand-in (the user-interface kit): a drop-down list. Setting value runs
// onChange (UIPopupList.current set) when it changes and shows it on the text label. A tap opens
// the list: a "Drop-down List" beside it with a label per entry, named by its text, whose tap
// selects that entry and closes the list.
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
	GameObject mChild;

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

	public bool isOpen { get { return mChild != null; } }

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

	void Show()
	{
		if (mChild != null) return;
		mChild = NGUITools.AddChild(transform.parent.gameObject);
		mChild.name = "Drop-down List";
		foreach (string item in items)
		{
			UILabel label = NGUITools.AddWidget<UILabel>(mChild);
			label.name = label.text = item;
			label.gameObject.AddComponent<BoxCollider>();
			UIEventListener.Get(label.gameObject).onClick = go => { value = item; Close(); };
		}
	}

	public void Close()
	{
		if (mChild != null) Destroy(mChild);
		mChild = null;
	}

	protected virtual void OnClick()
	{
		if (!enabled) return;
		if (mChild == null) Show();
		else Close();
	}
}
