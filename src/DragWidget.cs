/*
 * A draggable NGUI item that shows one IContent through a sprite, an optional texture icon and an
 * optional IconMask. Awake caches those components and calls Init, which clears the display,
 * remembers the first parent and finds the UIGrid above it. A drop inside a DragContainerBase
 * reparents the item there; any other drop returns it to its first parent at local origin. Drag
 * start and end re-sort the grid with SortFunc.
 */
using System;
using RALNEZO;
using UnityEngine;

namespace RALNEZO
{
	public class DragWidget : UIDragDropItem
	{
		protected IContent iContent;
		protected UISprite image;

		UITexture icon;
        IconMask  iconColor;

		public IContent IContent { get { return iContent; } }
		public UISprite Image { get { return image; } }
		public Transform Trans { get { return mTrans; } }
		public UIDragScrollView dragScroll { get { return mDragScrollView; } }
		public UIGrid Grid { get { return mGrid; } set { mGrid = value; } }
        public Comparison<Transform> SortFunc { get; set; }


		protected virtual void Awake()
		{
			image	  = GetComponent<UISprite>();
			icon	  = GetComponent<UITexture>();
            iconColor = GetComponent<IconMask>();

			Init();
		}

		protected virtual void OnDestroy()
		{
			iContent  = null;
			image     = null;
		}

		public virtual void Init()
		{
			iContent = null;

			if (null != image)
			{
				image.spriteName = String.Empty;
				image.enabled = false;
			}

			if ( null != icon )
			{
				icon.enabled = false;
			}

            if (null != iconColor)
            {
                iconColor.SetDecoAttribute(null);
            }

			// Transform and parent are captured only on the first Init, so later calls restore the
			// item to that first parent, not its current one.
			if ( null == mTrans )
			{
				mTrans = transform;
				mParent = mTrans.parent;
			}


			mTrans.parent = mParent;
			mTrans.localPosition = Vector3.zero;


			if (null == mGrid)
			{
				// The grid is looked up once from the first parent's ancestors unless one was
				// assigned through Grid.
				mGrid = NGUITools.FindInParents<UIGrid>(mParent);
			}
		}

		protected override void OnDragDropStart()
		{
			Reposition();
		}

		protected override void OnDragDropEnd()
		{
			Reposition();
		}

		protected override void OnDragDropMove( Vector3 delta )
		{
			base.OnDragDropMove( delta );
		}

		protected override void OnDragDropRelease(GameObject surface)
		{
			// Releasing over nothing, or over a surface with no DragContainerBase above it, counts
			// as a failed drop.
			DragContainerBase container = (surface) ? NGUITools.FindInParents<DragContainerBase>(surface) : null;

			if(null == container)
			{
				mTrans.parent = mParent;
				mTrans.localPosition = Vector3.zero;
			}
			else
			{
				OnContainer(container);
			}
		}

		protected virtual void OnContainer(DragContainerBase container)
		{
			mTrans.parent = container.transform;
			Vector3 pos = mTrans.localPosition;
			// The item keeps its x and y inside the container but its z is flattened to 0.
			pos.z = 0;
			mTrans.localPosition = pos;
		}

		public virtual void Open(IContent _iContent)
		{
			iContent 		= _iContent;

			SetIcon();

			RALNEZO.Content.Flyweight.Item flyweight = RALNEZO.Content.Instance.Item.GetFlyweight(iContent);
            if (null == image)
            {
                return;
            }

			if (null != flyweight)
			{
				image.spriteName = flyweight.IconImage;
				image.enabled = true;
			}
			else
			{
				image.enabled = false;
			}

		}

		void SetIcon()
		{
			RALNEZO.Content.Flyweight.Item flyweight = RALNEZO.Content.Instance.Item.GetFlyweight(iContent);

            if (null != iconColor)
            {
                iconColor.SetDecoAttribute(flyweight);
            }

			if (null != icon)
			{
				RALNEZO.Content.Instance.Item castContent = iContent as RALNEZO.Content.Instance.Item;
				icon.enabled = true;
				iconColor.SetIcon((int)castContent.stock.optionVal, castContent.stock.carSlot, castContent.stock.ID); 
			}
		}

		public virtual void Reposition()
		{
			if (null != mGrid)
			{
				// Assigning SortFunc before repositioning makes the grid order its children with
				// that comparison.
				mGrid.sortFun = SortFunc;
				mGrid.repositionNow = true;
				mGrid.Reposition();
			}
		}

		public virtual void ResetToPosition()
		{
			mTrans.parent = mParent;
			mTrans.localPosition = Vector3.zero;
		}

		public virtual DragWidget Copy()
		{
			// Instantiate on a component clones its whole GameObject and returns the clone's
			// DragWidget.
			DragWidget iconCopy = Instantiate(this) as DragWidget;
			return iconCopy;
		}
	}
}
