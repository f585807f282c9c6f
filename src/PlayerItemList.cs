/*
 * Lists the player's unequipped bag items in a circular scroll view, filtered by one of three sort
 * modes, and shows details and a sell option for the selected item. Each sort method rebuilds
 * sortedList, sizes the scroll view and resets it. The scroll view then calls OnChangedContent to
 * fill each widget by index. Trade Select events mark the matching widget and fill the name,
 * price, description and set labels, while ContentChanged events clear the selection and re-run
 * the current sort. Selling opens a confirmation popup whose callback sends a resell request for
 * the selected item.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using RALNEZO.Network;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Helper;
using Item = RALNEZO.Content.Instance.Item;
using FlyweightItem = RALNEZO.Content.Flyweight.Item;
using Localize = RALNEZO.Content.Flyweight.Localize;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO
{
	public class PlayerItemList : ShopItemBase, EventManager.IHandler
	{
		public AnimationCurve tweenCurve;

		public UILabel itemName;
		public UILabel equipableDesc;
		public UILabel setItem;
		public DCPrice mitoPrice;
		public UILabel capacity;
		public GameObject SellButton;
		public UILabel unsellable;

		/// <summary>
		/// Enumerable as GameObjects; TradeEventAction searches these for the widget holding the
		/// selected item.
		/// </summary>
		private CircularScrollView circular;
		/// <summary>
		/// Filtered, ID-ordered items backing the scroll view; after the first sort the same list
		/// instance is cleared and refilled rather than replaced.
		/// </summary>
		private List<Item> sortedList;
		
		/// <summary>
		/// Runs from the base Awake after the sort toggles are wired, and ends with SortByAll, so
		/// the list opens in All mode with the detail labels blank.
		/// </summary>
		protected override void _Awake()
		{
			Evaluation.ASSERT(itemName);
			Evaluation.ASSERT(mitoPrice);
			Evaluation.ASSERT(tweenCurve);
			Evaluation.ASSERT(capacity);
			Evaluation.ASSERT(SellButton);
			Evaluation.ASSERT(setItem);
			Evaluation.ASSERT(equipableDesc);
			Evaluation.ASSERT(unsellable);
		
			circular = GetComponent<CircularScrollView>();
			Evaluation.ASSERT(circular);
			
			// Each time the scroll view assigns a widget to an index, OnChangedContent fills it
			// from sortedList.
			circular.onChangeItemPos = OnChangedContent;
	
			itemName.text = string.Empty;
			setItem.text = string.Empty;
			equipableDesc.text = string.Empty;
			mitoPrice.SetActive(false);
			unsellable.gameObject.SetActive(false);
			
			UIEventListener.Get(SellButton).onClick += Sell;
			
			TradeEvent.Register(this);
			ContentChanged.Register(this);
			
			SortByAll(null);
		}
		protected override void _OnDestroy()
		{
			UIEventListener.Get(SellButton).onClick -= Sell;
			
			TradeEvent.Unregister(this);
			ContentChanged.Unregister(this);
			
			itemName = null;
			mitoPrice = null;
			capacity = null;
			setItem = null;
			equipableDesc = null;
			unsellable = null;		
		}
		
		#region EventHandler
		public void OnEvent(IEvent iEvent)
		{
			if(iEvent is TradeEvent)
			{
				TradeEvent evt = iEvent as TradeEvent;
				
				if (evt.page != Define.AbilityPage.ShopItem) return;
				
				TradeEventAction(evt);
			}
			else if (iEvent is ContentChanged)
			{
				ContentChanged evt = iEvent as ContentChanged;
				
				if (evt.contents != Define.Contents.ItemList) return;
				
				// While the panel is inactive, content changes are not applied; the list is
				// rebuilt only when a sort runs again.
				if (gameObject.activeInHierarchy)
				{
					InitSelectedItem();
					UpdateList();
				}
			}
		}
		#endregion
		
		public void SetParentDepth(int parentDepth)
		{
			// Keeps the scroll panel one depth above its parent, e.g. parent 10 gives 11, so it
			// draws in front; any selection is cleared.
			scroll.panel.depth = parentDepth + 1;
			
			InitSelectedItem();
		}
		
		private void UpdateList()
		{
			// Manufacture has no case here, so in that mode a content change leaves the list as it
			// was.
			switch (type)
			{
			case SortTypes.ALL:		SortByAll(null); break;
			case SortTypes.Parts:	SortByParts(null); break;
			case SortTypes.Etc:		SortByEtc(null); break;
			}
		}
		
		private void TradeEventAction(TradeEvent evt)
		{
			switch (evt.action)
			{
			case Define.TradeAction.Select:
				Item item = evt.iContent as Item;
				if (item == null) return;
				
				// The old widget is deselected first; if no widget in the scroll view holds the
				// chosen item, nothing ends up selected and the labels keep their current text.
				if(null != selectTarget)
					selectTarget.Selected = false;
				
				foreach (GameObject go in circular)
				{
					ItemWidget widget = go.GetComponent<ItemWidget>();
					
					if (null == widget) continue;
					
					Item content = widget.IContent as Item;
					
					if (null == content) continue;
					
					// Matching is by stock GID, so the widget holding the same stock instance is
					// chosen.
					if (content.stock.GID == item.stock.GID)
					{
						selectTarget = widget;
						
						selectTarget.Selected = true;
						
						FlyweightItem.Type iType = item.stock.flyweight.type;
						
						// Additive-type items cannot be sold here: the sell button and price are
						// hidden and a localized unsellable notice is shown instead.
						bool wornItem = iType == FlyweightItem.Type.Additive;
						
						SellButton.SetActive(!wornItem);
						mitoPrice.SetActive(!wornItem);
						unsellable.gameObject.SetActive(wornItem);
						
						if (wornItem)
						{
							FlyweightItem equipItem = item.stock.flyweight;
							
							itemName.text = equipItem.Name;
							unsellable.text = Localize.POOL.Create("UNSELLABLE").ToString();
							equipableDesc.text = Localize.POOL.Create(equipItem.Desc).ToString();
						}
						else
						{
							equipableDesc.text = ItemHelper.EquipableDesc(item);
							
							FlyweightItem equipItem = item.stock.flyweight;
							// The name gets the ShowPartsDesc total appended, e.g. a total of 10
							// shows as "Name + 10"; non-part types show "+ 0".
							itemName.text = string.Format("{0} + {1}", equipItem.Name, ShowPartsDesc(equipItem, content.stock.upgrade) );
	
							mitoPrice.SetPrice(equipItem.SellPrice);
						}
						
						// The flyweight is fetched again from the pool by stock ID to read its set
						// link.
						FlyweightItem fly = FlyweightItem.POOL.Get(item.stock.ID);
						
						// 셋아이템이 있는 경우만 Set Item
						if(fly.ItemSetFly != null)
						{
							ItemSet set = ItemSet.POOL.Get(fly.ItemSetFly.ID);
							
							var loc = Localize.POOL.Create("Set_option");
							
							// Shows the localized set-option title, a colon, a line break, then
							// the set's option text.
							setItem.text = string.Format("{0} : \n{1}", loc.ToString(), set.Option.ToString());
						}
						else
						{
							setItem.text = string.Empty;
						}
						break;
					}
				}
				break;
			}
		}

		void UpdateItemCount()
		{
			int itemCount = (sortedList == null) ? 0 : sortedList.Count;
			
			// Shows listed count over bag capacity, e.g. 7 items with 40 slots gives "7 / 40"; in
			// Parts and Etc modes the count covers only the filtered items.
			string strCount = string.Format("{0} / {1}", itemCount, Bag.Item.Inst.Capacity);
			
			capacity.text = strCount;
		}
		
		void OnChangedContent(GameObject go, int index)
		{
			// Any widget reassignment, such as scrolling, clears the current selection and detail
			// labels.
			InitSelectedItem();
			
			ItemWidget widget = go.GetComponent<ItemWidget>();
			Evaluation.ASSERT(widget);
			
			if (sortedList.Count == 0 || sortedList.Count <= index || sortedList == null)
			{
				// Indices past the end of sortedList get an emptied widget; in All mode the view
				// is sized to full capacity, so trailing slots land here.
				widget.Init();
				return;
			}
			
			widget.Open(sortedList[index]);
		}

		void Tween(GameObject go)
		{
			TweenScale tween = go.AddComponent<TweenScale>();
			
			if (null == tween) return;

			tween.from = Vector3.one * 0.5f;
			tween.to = Vector3.one;
			tween.duration = 0.5f;
			tween.animationCurve = tweenCurve;
			
			tween.PlayForward();
		}
		
		public void InitSelectedItem()
		{
			// With no selection it returns early and leaves the labels untouched.
			if(null == selectTarget)
				return;
			
			selectTarget.Selected = false;
			selectTarget = null;

			itemName.text = string.Empty;
			setItem.text = string.Empty;
			equipableDesc.text = string.Empty;
			mitoPrice.SetActive(false);
			unsellable.gameObject.SetActive(false);
			// The sell button is shown again because selecting an Additive item hides it.
			SellButton.SetActive(true);
		}

		public void Sell(GameObject go)
		{
			// The popup needs a selected widget; its content is what the confirmation shows and
			// what SellPacketReq sells.
			if(null == selectTarget)
			{
				return;
			}
			
			var optionable = new DCPopup.Optionable();
			optionable.iContent = selectTarget.IContent;
			optionable.useCssh = false;
			optionable.forceTitle = Localize.POOL.Create("are_you_sure_sell_item").ToString();
			// SellPacketReq runs as the popup's confirm callback and reads selectTarget at that
			// moment.
			DCPopup.Create(Define.Contents.Item, SellPacketReq, optionable);
		}
		
		public void SellPacketReq()
		{
			Item item = selectTarget.IContent as Item;
			
			ResellItemReq req = ResellItemReq.Instance();
			req.gid = item.stock.GID;
			// The request carries the stock's GID and its full stack count.
			req.stack = item.stock.stack;
		
			Proxy.Send(req, false);
		}
			
		/// <summary>
		/// Sums the four base stat values plus the enchant value for the upgrade level, e.g. speed
		/// 3, accel 2, crash 0, boost 0 and enchant 5 give 10; any other item type, or a null
		/// flyweight, gives 0.
		/// </summary>
		private int ShowPartsDesc(FlyweightItem flyweight, int upgrade)
        {
            int totalValue = 0;
            if (flyweight == null) return totalValue;

            var enchantValue = PartsUpgradeStat.POOL.GetEnchantStat(flyweight.ID, upgrade);

            if (flyweight.type == FlyweightItem.Type.Speed || flyweight.type == FlyweightItem.Type.Accel || flyweight.type == FlyweightItem.Type.Crash || flyweight.type == FlyweightItem.Type.Boost)
            {
                Status _status = flyweight.Stat;

                int sSpeed = ((_status.speedAbstract == 0) ? 0 : flyweight.Stat.speedAbstract);
                int sAccel = ((_status.accelAbstract == 0) ? 0 : flyweight.Stat.accelAbstract);
                int sCrash = ((_status.crashAbstract == 0) ? 0 : flyweight.Stat.crashAbstract);
                int sBoost = ((_status.boostAbstract == 0) ? 0 : flyweight.Stat.boostAbstract);

                totalValue = sSpeed + sAccel + sCrash + sBoost + enchantValue;
            }

            return totalValue;
        }
		
		public override void SortByAll(GameObject go)
		{
			InitSelectedItem();
			type = SortTypes.ALL;
			
			// Bag items whose carGID is nonzero are left out in every mode; the rest are ordered
			// by stock ID.
			var sort =
				from item in Bag.Item.Inst.ItemList
				where item.stock.carGID == 0	// 카GID가 있는 아이템은 장착아이템
				orderby item.stock.ID select item;

			if(null == sortedList)
				sortedList = sort.ToList();
			else
			{
				sortedList.Clear();
				sortedList.AddRange(sort);
			}

			// Unlike Parts and Etc, All mode sizes the view to the bag capacity, so empty slots
			// appear as blank widgets.
			circular.ItemCount = Bag.Item.Inst.Capacity;
			circular.ResetPosition();

			UpdateItemCount();

			// Sets the toggle so the All tab appears chosen even when the sort was called from
			// code rather than a click.
			if(null != sortAll) sortAll.value = true;
		}
		public override void SortByParts(GameObject go)
		{
			InitSelectedItem();
			type = SortTypes.Parts;

            // Parts are the Accel, Boost, Crash and Speed types, the same four that ShowPartsDesc
            // totals.
            var sort =
                from item in Bag.Item.Inst.ItemList
                where item.stock.carGID == 0 && (item.stock.flyweight.type == FlyweightItem.Type.Accel || item.stock.flyweight.type == FlyweightItem.Type.Boost || item.stock.flyweight.type == FlyweightItem.Type.Crash || item.stock.flyweight.type == FlyweightItem.Type.Speed) orderby item.stock.ID
                select item;

            if (null == sortedList)
                sortedList = sort.ToList();
            else
            {
                sortedList.Clear();
                sortedList.AddRange(sort);
            }

			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();

			UpdateItemCount();

			if(null != sortParts) sortParts.value = true;
		}
		public override void SortByEtc(GameObject go)
		{
			InitSelectedItem();
			type = SortTypes.Etc;
			
			// Etc holds the Normal and Set types; other types appear only in All mode.
			var sort =
				from item in Bag.Item.Inst.ItemList
				where item.stock.carGID == 0 && (item.stock.flyweight.type == FlyweightItem.Type.Normal || item.stock.flyweight.type == FlyweightItem.Type.Set) orderby item.stock.ID select item;
			
			if(null == sortedList)
				sortedList = sort.ToList();
			else
			{
				sortedList.Clear();
				sortedList.AddRange(sort);
			}

			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();

			UpdateItemCount();

			if(null != sortEtc) sortEtc.value = true;
		}
	}
}
