// Part of the NGUI stand-in (the user-interface kit): a text widget; the text is kept, not drawn.
using System.Collections.Generic;
using UnityEngine;

public partial class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	static List<Font> mFonts = new List<Font>();

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Font mTrueTypeFont;
	[SerializeField] UIFont mFont;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] int mMinWidth = 2;

	public string text
	{
		get { return mText; }
		set
		{
			if (value == null) value = "";
			if (mText == value) return;
			mText = value;
			MarkAsChanged();
		}
	}

	/// <summary>The text as shown: with no glyphs to measure, the same as the text set.</summary>
	public string processedText { get { return mText; } }

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; }
	}

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { mFont = value; }
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { mOverflow = value; }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { mMaxLineCount = value; }
	}

	public new int minWidth
	{
		get { return mMinWidth; }
		set { mMinWidth = value; }
	}

	public void AssumeNaturalSize() { }

	/// <summary>Fonts registered as large enough to draw from.</summary>
	public static void AddFont(Font font)
	{
		if (font != null && !mFonts.Contains(font)) mFonts.Add(font);
	}
}

/// <summary>Part of the NGUI stand-in: an atlas of sprites (kept as a plain object).</summary>
public partial class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
	public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }
}

/// <summary>Part of the NGUI stand-in: a bitmap font (kept as a plain object).</summary>
public partial class UIFont : MonoBehaviour
{
	public UIAtlas atlas;
	public Material material;
}

/// <summary>Part of the NGUI stand-in: the draw call a panel would batch its widgets into.</summary>
public partial class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }

	public Material dynamicMaterial;
}
