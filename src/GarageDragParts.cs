/*
 * A draggable garage part that broadcasts part selection while a drag is in progress and hands the
 * part to whatever container it is dropped on. Dropped on an equip slot, the slot either keeps the
 * part (the widget empties) or returns it. Dropped on the parts inventory, the part is handed over
 * and the inventory redrawn, and any slot above this widget is reset.
 */
using UnityEngine;

using EventManager;
using static RALNEZO.Define;
using Dev;
using RALNEZO;
using Content = RALNEZO.Content.Instance;
using Flyweight = RALNEZO.Content.Flyweight;
using Localize = RALNEZO.Content.Flyweight.Localize;
using Item = RALNEZO.Content.Instance.Item;
using Vehicle = RALNEZO.Content.Instance.Vehicle;
using RALNEZO.Network;
using Packet = RALNEZO.Network.Packet;

namespace RALNEZO
{
	public class GarageDragParts : DragWidget
	{
		public GarageDragParts() : base() {}
		
		protected override void Awake()
		{
			base.Awake();
		}

		protected override void OnDragDropStart()
		{
			// A stopped drag sends no select event, so no slot highlight changes.
			if (dragStop)
			{
				return;
			}

			var action = GarageButtonEvent.Instance();
			// PartsSelectOn carries the dragged part so each registered GaragePartsSlot can
			// highlight itself when its slotType matches the part's type.
			action.action = GarageAction.PartsSelectOn;
			action.iConent = iContent;
			action.Execute();			
		}
		protected override void OnDragDropEnd()
		{
			if (dragStop)
			{
				return;
			}
			
			var action = GarageButtonEvent.Instance();
			action.action = GarageAction.PartsSelectOff;
			action.iConent = null;
			action.Execute();
		}
		
		protected override void OnContainer(DragContainerBase targetContainer)
		{
			var content = iContent;
			
			if (targetContainer is GaragePartsSlot)
			{
				var slot = targetContainer as GaragePartsSlot;
				
				if (BinaryProperty.Has("EquipPartsLog"))
				{
					Dev.Log.Warning("slot type : " + slot.slotType + " slot name : " +  slot.slot);
				}
				// The slot returns null once it has sent an equip request and otherwise returns
				// the same part; the widget is cleared and refilled only in the second case.
				content = slot.Open(iContent);
				Init();
				
				if (content != null)
				{
					Open(content);
				}
			}
			else if (targetContainer is GaragePartsInven)
			{
				var inven = targetContainer as GaragePartsInven;
				content = inven.OnDropParts(iContent);
				inven.UpdatePartsInven();
				Init();
				
				if (content != null)
				{
					Open(content);
				}
				
				// When a part leaves a slot for the inventory, the enclosing slot is cleared so
				// its labels no longer show the removed part.
				var slot = NGUITools.FindInParents<GaragePartsSlot>(mParent);
				if (null != slot)
				{
					slot.Init();
				}
			}
		}
		
		public override void Reposition()
		{
			return;
		}
	}
}
