/*
 * Drag-and-drop handle for a parts list widget or a parts slot. On drag start it captures the Item
 * shown by the widget object. On release it snaps back under its original parent, clears the slot
 * it came from, and hands the Item to the slot it was dropped on. When the drag came from a list
 * row and the target's opposite slot already holds the same part, it sends a SelectOff for that
 * row. Drag end sends a GarageParts Select TradeEvent, but only if dragStop is off and an Item was
 * found at start.
 */
using UnityEngine;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
	public class PartsDragDropItem : UIDragDropItem
	{
		public GameObject widget; // parts widget parent gameobject

		private Item selectParts = null;

		protected override void OnDragDropStart()
		{
			// Cleared first, so a stopped drag leaves no Item from an earlier drag for the end and
			// release handlers to act on.
			selectParts = null;
			if( dragStop )
				return;

			selectParts = GetParts();
		}

		protected override void OnDragDropEnd()
		{
			if( dragStop )
				return;
			if( null == selectParts )
				return;

			TradeEvent evt = TradeEvent.Instance();
			evt.action = Define.TradeAction.Select;
			evt.iContent = selectParts;
			evt.page = Define.AbilityPage.GarageParts;
			evt.Execute();
		}

		protected override void OnDragDropRelease( GameObject surface )
		{
			// Walks up from the drop surface to the nearest PartsBase; a drop on empty space gives
			// null, and OnContainer then places the part nowhere.
			PartsBase container = surface ? NGUITools.FindInParents<RALNEZO.PartsBase>( surface ) as RALNEZO.PartsBase : null;
			
			// Parenting back to mParent at the local origin returns the dragged visual to its own
			// widget, whatever the drop outcome.
			mTrans.parent          = mParent;
			mTrans.localPosition   = Vector3.zero;

			if( null == selectParts )
				return;

			// The source slot is emptied before the target is filled; for a list row SlotOff finds
			// no slot component and does nothing.
			SlotOff();
			OnContainer( container );
		}

		/// <summary>
		/// 들어온 파츠 슬롯에 따라 세팅
		/// </summary>
		private void OnContainer( PartsBase container )
		{
			// The type tests run in order, and a drop on any other PartsBase, such as the list,
			// does nothing further.
			if( container is PartsBaseSlot )
			{
				PartsBaseSlot slot = container as PartsBaseSlot;
				SlotOff( slot.MatParts );
				slot.OnBasePartsSlot( selectParts );
			}
			else if( container is PartsMaterialSlot )
			{
				PartsMaterialSlot slot = container as PartsMaterialSlot;
				SlotOff( slot.BaseParts );
				slot.OnMatPartsSlot( selectParts );
			}
			else if( container is PartsEnhancementSlot )
			{
				PartsEnhancementSlot slot = container as PartsEnhancementSlot;
				slot.OnSlot( selectParts );
			}
		}

		/// <summary>
		/// 선택한 파츠 객체 가져오기
		/// </summary>
		private Item GetParts()
		{
			PartsWidget widget  = this.widget.GetComponent<PartsWidget>();
			PartsBaseSlot base_slot = this.widget.GetComponent<PartsBaseSlot>();
			PartsMaterialSlot mat_slot = this.widget.GetComponent<PartsMaterialSlot>();
			PartsEnhancementSlot add_slot = this.widget.GetComponent<PartsEnhancementSlot>();

			// The widget is checked first, so an object carrying several of these components
			// reports the list row's content.
			if( null != widget )
			{
				return widget.IContent as Item;
			}
			else if( null != base_slot )
			{
				return base_slot.BaseParts;
			}
			else if( null != mat_slot )
			{
				return mat_slot.MatParts;
			}
			else if( null != add_slot )
			{
				return add_slot.Enhancement;
			}

			return null;
		}

		/// <summary>
		/// slot off
		/// </summary>
		/// <param name="item">compare item</param>
		private void SlotOff( Item item )
		{
			PartsWidget widget = this.widget.GetComponent<PartsWidget>();
			
			if( null == widget || null == item )
				return;
			// Only a GID match counts. For example, dropping part GID 7 on the base slot while the
			// material slot holds GID 7 deselects that row, while GID 8 there is left alone.
			if( item.stock.GID != selectParts.stock.GID )
				return;

			TradeEvent evt = TradeEvent.Instance();
			evt.page       = Define.AbilityPage.GarageParts;
			evt.action     = Define.TradeAction.SelectOff;
			evt.iContent   = widget.IContent;
			evt.Execute();
		}

		private void SlotOff()
		{
			PartsBaseSlot base_slot   = widget.GetComponent<PartsBaseSlot>();
			PartsMaterialSlot mat_slot      = widget.GetComponent<PartsMaterialSlot>();
			PartsEnhancementSlot add_slot = widget.GetComponent<PartsEnhancementSlot>();

			// At most one slot is reset, checked in the order material, base, enhancement.
			if( null != mat_slot )
			{
				mat_slot.Init();
			}
			else if( null != base_slot )
			{
				base_slot.Init();
			}
			else if( null != add_slot )
			{
				add_slot.Init();
			}
		}
	}
}
