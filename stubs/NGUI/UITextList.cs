// Part of the NGUI stand-in (the user-interface kit): a scrolling list of text lines shown on a
// label; the lines are kept (up to paragraphHistory).
using System.Collections.Generic;
using UnityEngine;

public partial class UITextList : MonoBehaviour
{
	public enum Style { Text, Chat }

	public UILabel textLabel;
	public UIProgressBar scrollBar;
	public Style style = Style.Text;
	public int paragraphHistory = 100;

	protected List<string> mParagraphs = new List<string>();

	public bool isValid { get { return textLabel != null; } }

	public void Add(string text)
	{
		mParagraphs.Add(text ?? "");
		while (paragraphHistory > 0 && mParagraphs.Count > paragraphHistory) mParagraphs.RemoveAt(0);
		UpdateVisibleText();
	}

	public void Clear()
	{
		mParagraphs.Clear();
		UpdateVisibleText();
	}

	protected void UpdateVisibleText()
	{
		if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs);
	}
}
