// Part of the NGUI stand-in (the user-interface kit): the base of widgets and panels, with its
// anchors kept as plain values (nothing is laid out from them).
using UnityEngine;

public abstract partial class UIRect : MonoBehaviour
{
	public delegate void OnAnchored(Vector4 oldRegion, Vector4 newRegion);

	public partial class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}

		public void Set(Transform target, float relative, float absolute)
		{
			this.target = target;
			Set(relative, absolute);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }

	public abstract Vector3[] localCorners { get; }
	public abstract Vector3[] worldCorners { get; }

	public void ResetAnchors() { }
	public void UpdateAnchors() { }

	/// <summary>Corners of a rectangle (x0, y0, x1, y1) in local space, bottom-left first, clockwise.</summary>
	protected static Vector3[] Corners(float x0, float y0, float x1, float y1)
	{
		return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
	}

	protected Vector3[] ToWorld(Vector3[] corners)
	{
		for (int i = 0; i < corners.Length; ++i) corners[i] = transform.TransformPoint(corners[i]);
		return corners;
	}
}
