// Part of the NGUI stand-in (the user-interface kit): a widget keeps its colour, depth, size and
// pivot; nothing is drawn.
using UnityEngine;

public partial class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public delegate void OnDimensionsChanged();

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public OnDimensionsChanged onChange;
	public bool autoResizeBoxCollider;
	public UIDrawCall drawCall;
	public UIPanel panel;

	public Color color
	{
		get { return mColor; }
		set { if (mColor != value) { mColor = value; MarkAsChanged(); } }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		// In this stub, changing the pivot moves the widget's rectangle around its unchanged
		// position. NGUI's setter shifts the transform so that the rectangle stays where it was on
		// screen.
		set { mPivot = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { SetDimensions(value, mHeight); }
	}

	public int height
	{
		get { return mHeight; }
		set { SetDimensions(mWidth, value); }
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	/// <summary>Where the pivot sits inside the widget: (0,0) bottom-left to (1,1) top-right.</summary>
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
			return Corners(x0, y0, x0 + mWidth, y0 + mHeight);
		}
	}

	public override Vector3[] worldCorners { get { return ToWorld(localCorners); } }

	public virtual Texture mainTexture { get; set; }
	public virtual Material material { get; set; }
	public virtual Shader shader { get; set; }

	public void SetDimensions(int w, int h)
	{
		w = Mathf.Max(w, minWidth);
		h = Mathf.Max(h, minHeight);
		if (w == mWidth && h == mHeight) return;
		mWidth = w;
		mHeight = h;
		if (autoResizeBoxCollider) ResizeCollider();
		if (onChange != null) onChange();
		MarkAsChanged();
	}

	public virtual void MarkAsChanged() { }
	public virtual void MakePixelPerfect() { }
	/// <summary>
	/// ResizeCollider does nothing here, so autoResizeBoxCollider has no effect. NGUI's
	/// ResizeCollider fits the object's BoxCollider to the widget's rectangle.
	/// </summary>
	public void ResizeCollider() { }

	public Bounds CalculateBounds()
	{
		Vector3[] c = localCorners;
		Bounds b = new Bounds(c[0], Vector3.zero);
		b.Encapsulate(c[2]);
		return b;
	}
}

/// <summary>Part of the NGUI stand-in: a sprite of an atlas, by name.</summary>
public partial class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	[SerializeField] string mSpriteName;
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] float mFillAmount = 1f;

	public Type type;
	public FillDirection fillDirection;

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } }
	}

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas != value) { mAtlas = value; MarkAsChanged(); } }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	public override Material material
	{
		get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
		set { }
	}

	public override Texture mainTexture
	{
		get { Material m = material; return m != null ? m.mainTexture : null; }
		set { }
	}
}

/// <summary>Part of the NGUI stand-in: a widget that shows a texture.</summary>
public partial class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Shader mShader;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public override Texture mainTexture
	{
		get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); }
		set { if (mTexture != value) { mTexture = value; MarkAsChanged(); } }
	}

	public override Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	public override Shader shader
	{
		get { return mShader != null ? mShader : (mMat != null ? mMat.shader : null); }
		set { mShader = value; }
	}

	public Rect uvRect
	{
		get { return mRect; }
		set { mRect = value; }
	}

	/// <summary>Sizes the widget to the texture's own size (its part shown by uvRect).</summary>
	public override void MakePixelPerfect()
	{
		Texture tex = mainTexture;
		if (tex == null) return;
		SetDimensions(Mathf.RoundToInt(tex.width * mRect.width), Mathf.RoundToInt(tex.height * mRect.height));
	}
}
