/*
 * Slot holding the Additive part used for enhancement. OnSlot accepts only Additive Items, stores
 * them as Enhancement and shows their name and icon. It listens for GarageParts Select events to
 * refresh the display when the selected item has the GID already held. It clears itself on any
 * UpgradeItemRes.
 */
using UnityEngine;
using RALNEZO.Builder;
using RALNEZO.Content.Instance;
using Flyweight = RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	/// <summary>
	/// 강화하기 위해 파츠를 올려놓는 슬롯
	/// </summary>
	public class PartsEnhancementSlot : PartsBase, EventManager.IHandler
	{
		public UILabel itemName;                                   // 파츠 이름
		public UISprite itemImg;                                   // 파츠 이미지

		private void Awake()
		{
			itemName.text  = string.Empty;
			itemImg.spriteName = string.Empty;

			TradeEvent.Register( this );
			UpgradeItemRes.Register( this );
		}

		private void OnDestroy()
		{
			if( null != itemName )
				itemName = null;

			if( null != itemImg )
				itemImg = null;

			TradeEvent.Unregister( this );
			UpgradeItemRes.Unregister( this );
		}

		public void Init()
		{
			itemName.text  = string.Empty;
			itemImg.spriteName = string.Empty;

			if( null != Enhancement )
				Enhancement = null;
		}

		public void OnEvent( IEvent iEvent )
		{
			if( iEvent is TradeEvent )
			{
				TradeEvent evt = iEvent as TradeEvent;

				if( Define.AbilityPage.GarageParts != evt.page )
					return;
				if( Define.TradeAction.Select != evt.action )
					return;
				// OnEvent never fills an empty slot; filling needs a direct OnSlot call, as the
				// drag-drop handler makes.
				if( null == Enhancement )
					return;

				Item parts = evt.iContent as Item;
				if( parts.stock.GID != Enhancement.stock.GID )
					return;
				
				OnSlot( parts );
			}
			else if( iEvent is UpgradeItemRes )
			{
				Init();
			}
		}

		/// <summary>
		/// 강화하기 위해 파츠를 올려놓은 슬롯
		/// </summary>
		/// <param name="itemInst">parts instance</param>
		public void OnSlot( Item itemInst )
		{
			// Non-Additive parts are ignored, leaving the previous contents and labels unchanged.
			if( Flyweight.Item.Type.Additive != itemInst.stock.flyweight.type )
				return;

			Enhancement = itemInst;
			itemName.text  = itemInst.stock.flyweight.Name;
			itemImg.spriteName = itemInst.stock.flyweight.IconImage;
		}
	}
}
