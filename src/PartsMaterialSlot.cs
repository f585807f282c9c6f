/*
 * Slot for the material part of a synthesis. OnMatPartsSlot accepts any non-Additive Item, stores
 * it as MatParts and shows its icon, upgrade level and name. On the GarageParts page, a Select
 * refreshes the held part, or empties the slot when BaseParts has the same GID. A SelectOff for
 * the held part empties it. Any UpgradeItemRes also empties it.
 */
using UnityEngine;
using RALNEZO.Content.Instance;
using Flyweight = RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	/// <summary>
	/// 강화 재료로 사용되는 슬롯 
	/// </summary>
	public class PartsMaterialSlot : PartsBase, EventManager.IHandler 
	{
		public UISprite matIcon;   // 강화 재료 이미지
		public UILabel matName;    // 강화 재료 이름
		public UILabel matUpgrade; // 강화 재료 강화 수치

		private void Awake()
		{
			Evaluation.ASSERT( matIcon );
			Evaluation.ASSERT( matName );
			Evaluation.ASSERT( matUpgrade );

			Init();
			
			TradeEvent.Register( this );
			UpgradeItemRes.Register( this );
		}

		private void OnDestroy()
		{
			matIcon = null;
			matName = null;
			matUpgrade = null;
			
			TradeEvent.Unregister( this );
			UpgradeItemRes.Unregister( this );
		}

		public void Init()
		{
			matIcon.spriteName  = string.Empty;
			matName.text        = string.Empty;
			matUpgrade.text     = string.Empty;

			if( null != MatParts )
				MatParts = null;
		}

		public void OnEvent( IEvent iEvent )
		{
			if( iEvent is TradeEvent)
			{
				TradeEvent evt = iEvent as TradeEvent;
				
				if( Define.AbilityPage.GarageParts != evt.page )
					return;

				// OnEvent never fills an empty slot; filling needs OnMatPartsSlot, as called by
				// the drag-drop handler.
				if( null == MatParts )
					return;
				
				if( Define.TradeAction.Select == evt.action )
				{
					Item parts = evt.iContent as Item;
					
					if( null != BaseParts )
					{
						// A part cannot be both base and material, so the slot is cleared when the
						// base now has the held material's GID.
						if( BaseParts.stock.GID == MatParts.stock.GID )
						{
							Init();
							return;
						}
					}

					if( MatParts.stock.GID == parts.stock.GID )
					{
						OnMatPartsSlot( parts );
					}
				}
				else if( Define.TradeAction.SelectOff == evt.action )
				{
					Item parts = evt.iContent as Item;
					
					if( null != parts && parts.stock.GID == MatParts.stock.GID )
					{
						Init();
					}
				}
			}
			else if( iEvent is UpgradeItemRes )
			{
				Init();
			}
		}

		public void OnMatPartsSlot( Item parts )
		{
			if( null == parts )
				return;
			if( Flyweight.Item.Type.Additive == parts.stock.flyweight.type )
				return;

			MatParts = parts;
			matIcon.spriteName  = parts.stock.flyweight.IconImage;
			// The upgrade label shows a plus sign before the level, for example +3 for upgrade 3.
			matUpgrade.text     = string.Format( "+{0}" , parts.stock.upgrade.ToString() );
			matName.text        = string.Format( "{0} + {1}", parts.stock.flyweight.Name, ShowPartsDesc( parts.stock.flyweight, parts.stock.upgrade ) );
		}
	}
}
