// Part of the NGUI stand-in (the user-interface kit): lays its children out in cells, row by row
// (Horizontal) or column by column (Vertical), wrapping after maxPerLine.
using System.Collections.Generic;
using UnityEngine;

public partial class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool hideInactive = true;
	public bool keepWithinPanel;
	public bool repositionNow;
	public System.Comparison<Transform> sortFun;
	public OnReposition onReposition;

	/// <summary>Children that take a cell (the active ones unless hideInactive is off), in order.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> children = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || (child != null && child.gameObject.activeSelf)) children.Add(child);
		}
		if (sorted)
		{
			System.Comparison<Transform> cmp = sortFun ?? SortByName;
			// A stable sort, so equal items keep their child order.
			List<Transform> copy = new List<Transform>(children);
			children.Sort((a, b) => { int c = cmp(a, b); return c != 0 ? c : copy.IndexOf(a).CompareTo(copy.IndexOf(b)); });
		}
		return children;
	}

	public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }

	protected virtual void Start()
	{
		Reposition();
	}

	protected virtual void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Places each child at its cell: x = column * cellWidth, y = -row * cellHeight.</summary>
	[ContextMenu("Execute")]
	public virtual void Reposition()
	{
		repositionNow = false;
		List<Transform> children = GetChildList();
		int x = 0, y = 0;
		foreach (Transform t in children)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}

		if (keepWithinPanel)
		{
			UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (sv != null) sv.RestrictWithinBounds(true);
		}
		if (onReposition != null) onReposition();
	}
}
