/*
 * Recycles a small fixed pool of widget instances under an NGUI scroll view, so a long list can
 * scroll without one object per item. Setup runs from the panel's onAnchored callback once the
 * anchored clip region stops changing after Start. It computes how many rows and columns fit,
 * creates the pool and repositions the grid, whose reposition callback then hooks onClipMove. On
 * each clip move, UpdateContent takes widgets that have drifted more than half the pool's span
 * from the view centre and jumps them to the opposite side. It recomputes their row, column and
 * item index and reports them through onChangeItemPos so the caller can fill in data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
	public class CircularScrollView : MonoBehaviour
	{
		/// <summary>
		/// The widget pool. Widgets are reused by moving them, so the pool's length is the number
		/// of instances, not the number of items.
		/// </summary>
		private List<CircularWidget> list = new List<CircularWidget>();
		public UIScrollView scroll;
		public UIGrid grid;
		public GameObject prefab;

		public UIScrollBar verticalBar;
		public UIScrollBar horazontalBar;
		
		/// <summary>
		/// When true, Setup builds a full row*col pool and an ItemCount of zero means one screen's
		/// worth. When false, UpdateList grows or shrinks the pool to match the item count.
		/// </summary>
		public bool showEmptyItmes = true;

		/// <summary>
		/// Pool dimensions: the visible rows and columns plus one spare line along the scroll axis.
		/// </summary>
		private int row;
		private int col;
		/// <summary>
		/// Widgets per grid line; it is also written to grid.maxPerLine.
		/// </summary>
		private int lineCount;
		
		private float width;
		private float height;
		
		private UIScrollView.Movement scrollDir;
		private Transform scrollTrans;
		
		private bool isSetup;
		private bool isStarted;

		public delegate void OnChangeItemPos(GameObject go, int index );
		public OnChangeItemPos onChangeItemPos;
		public Action onCreatedAllWidget;
		
		private int itemCount;
		/// <summary>
		/// Number of lines along the scroll axis. It sets the content size and bounds the index
		/// range checks.
		/// </summary>
		private int calcCount;

		// 실제로 보여지는 최대 행 열의 갯수
		private int MaxViewingRow
		{
			get
			{
				if (null == scroll.panel || null == grid)
				{
					return 0;
				}
				
				// baseClipRegion.w is the clip height, so a 400-high panel with 100-high cells
				// gives 4 rows. A zero result becomes 1 so later products and divisions don't
				// collapse.
				var visibleRowCount = Mathf.RoundToInt(scroll.panel.baseClipRegion.w / grid.cellHeight );
				visibleRowCount = visibleRowCount == 0 ? 1 : visibleRowCount;
				return visibleRowCount;
			}
		}

		private int MaxViewingCol
		{
			get
			{
				if (null == scroll.panel || null == grid)
				{
					return 0;
				}

				var visibleColCount = Mathf.RoundToInt(scroll.panel.baseClipRegion.z / grid.cellWidth );
				visibleColCount = visibleColCount == 0 ? 1 : visibleColCount;
				return visibleColCount;
			}
		}
		
		public int ItemCount
		{
			// Returns calcCount, a line count rather than the raw item count. SetHorizontalPos and
			// SetVerticalPos compare line indices against it.
			protected get
			{
				return calcCount;
			}
			// Assigning recomputes the layout and, when empty items are hidden, resizes the pool.
			set
			{
				if( showEmptyItmes )
				{
					itemCount = value == 0 ? MaxViewingRow * MaxViewingCol : value;
				}else
				{
					itemCount = value;
				}
				
				CalcRowColCount();
				UpdateList();
			}
		}
		
		private bool ICanRun
		{
			get
			{
				if( null == scroll || null == grid || null == prefab )
				{
					return false;
				}

				return true;
			}
		}
		
		private void OnMove(UIPanel panel)
		{
			UpdateContent();
		}
		
		private void Awake()
		{
			if( null != scroll )
			{
				Evaluation.ASSERT(null == scroll.verticalScrollBar, gameObject.name + " scrollView used scrollbar.");
				Evaluation.ASSERT(null == scroll.horizontalScrollBar, gameObject.name + " scrollView used scrollbar.");
				scroll.gameObject.SetActive(true);
			}

			if( null != prefab )
			{
				prefab.SetActive(false);
			}
		}

		private void Start()
		{
			if( null != scroll )
			{
				// Setup waits for anchoring because the clip region size drives the row and column
				// counts.
				scroll.panel.onAnchored = OnAnchored;
			}

			isStarted = true;
		}
		
		private void CalcRowColCount()
		{
			if( !ICanRun )
			{
				return;
			}

			if( null == scroll.panel )
			{
				return;
			}

			// One extra line along the scroll axis keeps a partly scrolled view free of gaps. For
			// example, 4 visible rows in a vertical view give 5 pool rows.
			if ( scrollDir == UIScrollView.Movement.Horizontal )
			{
				row = MaxViewingRow;
				col = MaxViewingCol+1;
			}else if( scrollDir == UIScrollView.Movement.Vertical )
			{
				row = MaxViewingRow+1;
				col = MaxViewingCol;
			}else
			{
				lineCount = 0;

				Evaluation.ASSERT(false, "[todo]" );
			}

			lineCount = UIGrid.Arrangement.Horizontal == grid.arrangement ? col : row;
			// With a single row or column, every widget sits on one line.
			if( row == 1 || col == 1 )
			{
				lineCount = 1;
			}

			grid.maxPerLine = lineCount;
			
			int pageEndIndex = itemCount / lineCount;
			if( !(0 < itemCount % lineCount) )
			{
				pageEndIndex = pageEndIndex - 1;
			}

			// Takes at least a screen's worth of lines. A 4x3 view with lineCount 3 gives 4, and
			// that 4 wins over a pageEndIndex of 2.
			calcCount = (MaxViewingRow * MaxViewingCol) / lineCount;
			calcCount = pageEndIndex < calcCount ? calcCount : pageEndIndex;
			
			width = calcCount*grid.cellWidth;
			height = calcCount*grid.cellHeight;
			
			if( null != verticalBar )
			{
				// Bar size is the fraction that is visible. For example, 5 rows of 100 over a
				// height of 1000 gives 0.5.
				verticalBar.barSize = (row*grid.cellHeight) / height;
			}

			if( null != horazontalBar )
			{
				horazontalBar.barSize = (col*grid.cellWidth) / width;
			}
		}

		private void OnRepostionInit()
		{
			grid.onReposition = null;
			UpdateContent();

			if( null != onCreatedAllWidget )
			{
				onCreatedAllWidget();
			}

			// onClipMove is hooked only after the first reposition, so recycling works against
			// laid-out positions.
			scroll.panel.onClipMove = OnMove;
		}

		private void OnAnchored(Vector4 old, Vector4 cur)
		{
			bool isSame = false;

			// Each component is compared with a 0.001 tolerance, so Setup runs only once the old
			// and new regions match.
			if(
			   (old.x-0.001f <= cur.x && cur.x <= old.x+0.001f ) &&
			   (old.y-0.001f <= cur.y && cur.y <= old.y+0.001f ) && 
			   (old.z-0.001f <= cur.z && cur.z <= old.z+0.001f) &&
			   (old.w-0.001f <= cur.w && cur.w <= old.w+0.001f) )
			{
				isSame = true;
			}
			
			if(isSame && isStarted && !isSetup)
			{
				Setup();
				// Unhooked so that Setup is not attempted again.
				scroll.panel.onAnchored = null;
			}
		}

		private void Setup()
		{
			if( !ICanRun )
			{
				return;
			}
			
			if( isSetup )
			{
				return;
			}
			// Set before the work so any re-entry returns early.
			isSetup = true;
			
			scrollTrans = scroll.transform;
			scrollDir = scroll.movement;

			if( null != verticalBar )
			{
				// Bar colliders are disabled, so the bars can't be dragged and only
				// ScrollBarUpdate sets their value.
				var barCol = verticalBar.gameObject.GetComponent<BoxCollider>();
				if( null != barCol )
				{
					barCol.enabled = false;
				}
			}

			if( null != horazontalBar )
			{
				var barCol = horazontalBar.gameObject.GetComponent<BoxCollider>();
				if( null != barCol )
				{
					barCol.enabled = false;
				}
			}
			
			CalcRowColCount();

			if( showEmptyItmes )
			{
				int index = 0;
				for( int y=0; y<row; ++y )
				{
					for( int x=0; x<col; ++x )
					{
						var tmp = Create();
						tmp.RowIndex = y;
						tmp.ColIndex = x;
						tmp.Index = index;
						
						list.Add(tmp);

						UpdateItem( tmp, tmp.Index );
		
						++index;
					}
				}
			}else
			{
				UpdateList();
			}

			grid.repositionNow  = true;
			// Unsorted keeps the pool order. onReposition is assigned before Reposition so
			// OnRepostionInit fires after this layout.
			grid.sorted = false;
			grid.onReposition = OnRepostionInit;
			grid.Reposition();
		}
		
		private void DestroyWidget()
		{
			if( 0 == list.Count )
			{
				return;
			}
			
			foreach(var e in list)
			{
				Destroy(e.gameObject);
			}
			list.Clear();
			isSetup = false;
		}
		
		private void OnDestroy()
		{
			DestroyWidget();
			scroll = null;
			grid = null;
			scrollTrans = null;
			prefab = null;
			lineCount = 0;
			isStarted = false;
		}
		
		private void UpdateContent()
		{
			if( !ICanRun )
			{
				return;
			}
			
			if( !isSetup || !isStarted )
			{
				return;
			}
			
			if( 0 == list.Count )
			{
				return;
			}
			
			// Clip corners are moved into the scroll view's local space; cur is the centre of the
			// clip area.
			var corners = scroll.panel.worldCorners;
			for(int i=0; i<4; ++i)
			{
				corners[i] = scrollTrans.InverseTransformPoint(corners[i]);
			}

			Vector3 cur = Vector3.Lerp(corners[0], corners[2], 0.5f);
			bool allWithInrange = true;
			if( UIScrollView.Movement.Horizontal == scrollDir )
			{
				// Half the pool's span. With 4 columns of 100, extents is 200, so a widget at diff
				// -250 moves by 400 to diff 150.
				var extents = grid.cellWidth * col * 0.5f;
				var extents2 = extents * 2;

				var threshold = 0f;
				for( int i=0; i<list.Count; ++i )
				{
					var each = list[i];
					var diff = each.LocalPosition.x - cur.x;
					if( diff < -extents+threshold )
					{
						SetHorizontalPos(each, extents2, true, ref allWithInrange );
					}else if( diff > extents-threshold )
					{
						SetHorizontalPos(each, extents2, false, ref allWithInrange );
					}
				}
			}else if( scrollDir == UIScrollView.Movement.Vertical )
			{
				var extents = grid.cellHeight * row * 0.5f;
				var extents2 = extents * 2;

				var threshold = 0f;
				for( int i=0; i<list.Count; ++i )
				{
					var each = list[i];
					var diff = each.LocalPosition.y - cur.y;
					if( diff < -extents+threshold )
					{
						SetVerticalPos(each, extents2, true, ref allWithInrange );
					}else if( diff > extents-threshold )
					{
						SetVerticalPos(each, extents2, false, ref allWithInrange );
					}
				}
			}

			// If any widget could not move because its target index was out of range, the panel
			// restricts dragging so scrolling stops at the content end.
			scroll.restrictWithinPanel = !allWithInrange;
		}

		private void SetHorizontalPos(CircularWidget target, float extents, bool isPlus, ref bool allwithInRange )
		{
			var pos = target.LocalPosition;
			pos.x = isPlus ? pos.x + extents : pos.x - extents;
			
			// Column from the new x position; x 700 with cellWidth 100 gives 7.
			var colIndex = Mathf.RoundToInt(pos.x / (grid.cellWidth));
			// The move is rejected beyond the last line counted by calcCount. A zero count accepts
			// any column.
			if( ItemCount == 0 || (0 <= colIndex && colIndex <= ItemCount ) )
			{
				target.LocalPosition = pos;

				target.ColIndex = colIndex;
				// Item index is the row plus the column times the widgets per line.
				target.Index = target.RowIndex + colIndex * (lineCount);
				UpdateItem( target, target.Index );
				ScrollBarUpdate(colIndex);
			}else
			{
				allwithInRange = false;
			}
		}

		private void SetVerticalPos(CircularWidget target, float extents, bool isPlus, ref bool allwithInRange )
		{
			var pos = target.LocalPosition;
			pos.y = isPlus ? pos.y + extents : pos.y - extents;
			
			// Rows run downward as negative y, so the result is negated: y -300 with cellHeight
			// 100 gives -3, which becomes row 3.
			var rowIndex = Mathf.RoundToInt(pos.y / grid.cellHeight);
			rowIndex = -rowIndex;

			if( ItemCount == 0 || (0 <= rowIndex && rowIndex <= ItemCount ) )
			{
				var itemIndex =  target.ColIndex + rowIndex * (lineCount);
				target.LocalPosition = pos;
				target.RowIndex = rowIndex;
				target.Index = itemIndex;
				
				UpdateItem( target, target.Index );
				ScrollBarUpdate(rowIndex);
			}else
			{
				allwithInRange = false;
			}
		}

		protected virtual CircularWidget Create()
		{
			// The clone is parented to the grid. The prefab was deactivated in Awake, so the clone
			// must be activated here.
			var obj = NGUITools.AddChild(grid.gameObject, prefab );
			Evaluation.ASSERT(obj);
			obj.SetActive(true);

			var col = obj.GetComponent<BoxCollider>();
			Evaluation.ASSERT(col);
			var size = new Vector3(grid.cellWidth, grid.cellHeight, 0);
			// The collider is sized to exactly one cell.
			col.size = size;

			var widget = obj.GetComponent<CircularWidget>();
			if( null == widget )
			{
				widget = obj.AddComponent<CircularWidget>();
			}
			
			return widget;

		}
		
		/// <summary>
		/// Subclass hook; by default it forwards the widget and index to onChangeItemPos.
		/// </summary>
		protected virtual void UpdateItem( CircularWidget target, int index )
		{
			if( null != onChangeItemPos )
			{
				onChangeItemPos(target.gameObject, index );
			}
		}

		protected virtual void UpdateList()
		{
			if( !isSetup )
			{
				return;
			}
			
			// With empty items shown, Setup already built the full pool, so no resizing happens
			// here.
			if( showEmptyItmes )
			{
				return;
			}
			if( 0 == itemCount )
			{
				foreach(var e in list)
				{
					Destroy(e.gameObject);
				}
				list.Clear();
			}else
			{
				// Pool target is the smaller of the item count and row*col.
				int max = row*col;
				max = itemCount < max ? itemCount : max;
				
				if( list.Count < max )
				{
					for( int i=list.Count; i<max; ++i )
					{
						Add( i,row,col );
					}
					ResetPosition();
				}else if( list.Count > max )
				{
					// Removes from the end until the pool is down to max.
					for( int i=list.Count; i>max; --i )
					{
						RemoveLast();
					}
					ResetPosition();
				}
			}
		}
		
		public void SetScrollGridPrefab(UIScrollView scrollView, UIGrid uiGrid, GameObject template )
		{
			scroll = scrollView;
			grid = uiGrid;
			prefab = template;

			Evaluation.ASSERT(scroll);
			Evaluation.ASSERT(grid);
			Evaluation.ASSERT(prefab);

			// The template is hidden so only its clones appear.
			prefab.SetActive(false);

			// If Start has already run, onAnchored is hooked here instead.
			if( isStarted )
			{
				Evaluation.ASSERT(null == scroll.verticalScrollBar, gameObject.name + " scrollView used scrollbar.");
				Evaluation.ASSERT(null == scroll.horizontalScrollBar, gameObject.name + " scrollView used scrollbar.");
				scroll.gameObject.SetActive(true);
				scroll.panel.onAnchored = OnAnchored;
			}
		}
		
		public IEnumerator GetEnumerator()
		{
			if( !ICanRun )
			{
			   yield break;
			}
			
			foreach(var widget in list)
			{
				yield return widget.gameObject;
			}
		}

		public void ResetPosition()
		{
			if( !ICanRun )
			{
				return;
			}
			
			if( !isSetup || !isStarted )
			{
				return;
			}

			if( 0 == list.Count )
			{
				return;
			}

			// These locals shadow the row and col fields, which are read through this.
			int row = 0;
			int col = 0;
			int index=0;
			foreach(var each in list )
			{
				each.LocalPosition = new Vector3(col * grid.cellWidth, -row*grid.cellHeight, 0 );
				
				each.RowIndex = row;
				each.ColIndex = col;
				each.Index = index;
				UpdateItem(each,index);
				++index;
				
				// Horizontal arrangement fills across and then down; otherwise it fills down and
				// then across. It stops after row*col widgets.
				if( UIGrid.Arrangement.Horizontal == grid.arrangement )
				{
					++col;
					if( col == this.col )
					{
						col = 0;
						++row;
						
						if( row == this.row )
						{
							break;
						}
					}
				}else
				{
					++row;
					if( row == this.row )
					{
						row = 0;
						++col;
						
						if( col == this.col )
						{
							break;
						}
					}
				}
			}
			
			scroll.ResetPosition();
			ScrollBarUpdate(0);
		}
		
		/// <summary>
		/// Restores positions from the stored indices without calling UpdateItem.
		/// </summary>
		public void RepositionNotUpdate()
		{
			if( !ICanRun )
			{
				return;
			}
			
			foreach(var widget in list)
			{
				widget.LocalPosition = new Vector3(widget.ColIndex * grid.cellWidth, -widget.RowIndex*grid.cellHeight, 0 );
			}
		}
		
		private void ScrollBarUpdate(int index)
		{
			float increase = 0;
			float localPos = 1;
			if( null != verticalBar )
			{
				float extent = verticalBar.barSize*0.5f;
				// Index 3 with cellHeight 100 and barSize 0.5 gives 299.75; divided by a height of
				// 1000 that is about 0.3. Values within 0.001 of either end snap to 0 or 1.
				increase = index * grid.cellHeight - extent;
				localPos = increase / height;
				
				if( 0.999f <= localPos )
				{
					verticalBar.value = 1;
				}else if( 0.001 >= localPos )
				{
					verticalBar.value = 0;
				}else
				{
					verticalBar.value = localPos;
				}
			}

			if( null != horazontalBar )
			{
				float extent = horazontalBar.barSize*0.5f;
				increase = index * grid.cellWidth - extent;
				localPos = increase / width;
				
				if( 0.999f <= localPos )
				{
					horazontalBar.value = 1;
				}else if( 0.001 >= localPos )
				{
					horazontalBar.value = 0;
				}else
				{
					horazontalBar.value = localPos;
				}
			}
		}
		
		/// <summary>
		/// Doesn't call UpdateItem; UpdateList follows its adds with ResetPosition, which does.
		/// </summary>
		public CircularWidget Add(int index, int row,int col)
		{
			if( !ICanRun )
			{
				return null;
			}

			var tmp = Create();
			tmp.Index = index;
			tmp.RowIndex = row;
			tmp.ColIndex = col;
			tmp.LocalPosition = new Vector3(col*grid.cellWidth, -row*grid.cellHeight, 0 );
			
			list.Add(tmp);
			return tmp;
		}
		
		public void RemoveAll()
		{
			if( !ICanRun )
			{
				return;
			}
			
			if( 0 == list.Count )
			{
				return;
			}
			
			foreach(var widget in list)
			{
				Destroy(widget.gameObject);
			}
			list.Clear();
		}
		
		public void RemoveLast()
		{
			if( !ICanRun )
			{
				return;
			}
			
			if( 0 == list.Count )
			{
				return;
			}
			
			int last = list.Count-1;
			CircularWidget w = list[last];
			// The object is destroyed only if it was removed from the pool.
			if( list.Remove(w) )
			{
				Destroy(w.gameObject);
			}
		}
		
		public void Remove(GameObject remove)
		{
			if( !ICanRun )
			{
				return;
			}

			// Objects without a CircularWidget, or not in the pool, are left alone.
			var w = remove.GetComponent<CircularWidget>();
			if( null == w )
			{
				return;
			}

			if( list.Remove(w) )
			{
				Destroy(remove);
			}
		}
	}

}
