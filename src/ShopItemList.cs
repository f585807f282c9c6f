/*
 * Runs the item shop list on top of a CircularScrollView. Each Sort method rebuilds sortedList
 * from the Shop pool for one category, sets the scroll's item count and resets it. The scroll then
 * calls OnChangeContent to open the product at each slot's index. Clicking a slot's ItemWidget
 * raises a TradeEvent Select; OnEvent keeps only ShopItem-page events, and TradeEventAction marks
 * the matching widget and fills the description labels. BuyItem checks bag space and currency and
 * opens a confirmation popup, whose callback BuyPacktReq sends the purchase for selectTarget.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using RALNEZO.Content.Helper;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	public class ShopItemList : ShopItemBase, EventManager.IHandler
	{
		public UILabel	info;
		public UILabel 	equipableDesc;
		public UILabel	setOption;
		public GameObject	buyButton;

		/// <summary>
		/// sortedList holds products in display order; the slot index that circular passes to
		/// OnChangeContent indexes into it.
		/// </summary>
		CircularScrollView circular = null;
		List<RALNEZO.Content.Flyweight.Shop> sortedList = null;

		#region overriding
		protected override void _Awake()
		{
			Evaluation.ASSERT( info );
            Evaluation.ASSERT( equipableDesc );
			Evaluation.ASSERT( buyButton );
			Evaluation.ASSERT( setOption );

			info.text = string.Empty;
            setOption.text = string.Empty;
            equipableDesc.text = string.Empty;

			circular = GetComponent<CircularScrollView>();
			// The callback is hooked before SortByAll, so the reset at the end of _Awake fills the
			// slots from sortedList.
			circular.onChangeItemPos = OnChangeContent;
			Evaluation.ASSERT( circular );

			UIEventListener.Get( buyButton ).onClick += BuyItem;

			TradeEvent.Register( this );

			// The panel opens on the ALL category; the GameObject argument is unused by these sort
			// methods.
			SortByAll(null);
		}

		protected override void _OnDestroy()
		{
			TradeEvent.Unregister( this );

			UIEventListener.Get( buyButton ).onClick -= BuyItem;

			info = null;
			setOption = null;
		}

		/// <summary>
		/// Slot contents change here, so any selection is cleared first. An index past the end
		/// gives an empty widget: with 5 products, index 5 calls Init.
		/// </summary>
		private void OnChangeContent( GameObject go, int index )
		{
			InitSelectedProduct();

			var shopWidget = go.GetComponent< ShopDescWidget >();
			Evaluation.ASSERT( shopWidget );
			if (sortedList.Count <= index || sortedList.Count == 0 || sortedList == null)
			{
				shopWidget.Init();
				return;
			}

			shopWidget.Open(sortedList[index]);
		}

		public override void DestroyWidget()
		{
			InitSelectedProduct();
		}

		public void OnEvent(IEvent iEvent)
		{
			// The exact type is compared, so only a TradeEvent itself is handled, not a subclass
			// of it.
			if (typeof(TradeEvent) == iEvent.GetType())
			{
                TradeEvent evt = iEvent as TradeEvent;

                if (evt.page != Define.AbilityPage.ShopItem)
                    return;

				TradeEventAction( evt );
			}
		}

		void TradeEventAction( TradeEvent evt )
		{
			switch(evt.action)
			{
			case Define.TradeAction.Select:
			{ 
				RALNEZO.Content.Flyweight.Shop product = evt.iContent as RALNEZO.Content.Flyweight.Shop;
				if (product == null)
					return;

				if (null != selectTarget)
					selectTarget.Selected = false;
                
				// Only slots currently held by the circular view are searched, and a match is made
				// by shop ID, so a product scrolled out of view isn't selected.
				foreach (GameObject go in circular)
				{
					ItemWidget itemWidget = go.GetComponent<ItemWidget>();
					if (null != itemWidget)
					{
						RALNEZO.Content.Flyweight.Shop item = itemWidget.IContent as RALNEZO.Content.Flyweight.Shop;
						if (item == null)
							continue;

						if (item.ID.CompareTo(product.ID) == 0)
						{
							selectTarget = itemWidget;
							selectTarget.Selected = true;

							// Non-additive products show their description plus the parts stat
							// suffix, with equip info below. Additive products show their name,
							// with the shop description in equipableDesc.
							info.text = item.ShopType != "additive" ? string.Format("{0}{1}", product.ShopDesc, ShowPartsDesc(product)) : product.ShopName;
                            equipableDesc.text = item.ShopType != "additive" ? ItemHelper.EquipableDesc(product) : item.ShopDesc;

							// The set option line appears only when the product's item belongs to
							// a set.
							var faItem = RALNEZO.Content.Flyweight.Item.POOL.Get(product.ItemId);
							if (faItem.ItemSetFly != null)
							{
								var faItemSet = RALNEZO.Content.Flyweight.ItemSet.POOL.Get(faItem.ItemSetFly.ID);
								var setOptionStr = RALNEZO.Content.Flyweight.Localize.POOL.Create("Set_option");
								setOption.text = string.Format("{0} : \n{1}", setOptionStr.ToString(), faItemSet.Option.ToString());
							}
							else
							{
								setOption.text = string.Empty;
							}
							break;
						}
					}
				}
				break;
			}
			default:
				break;
			}
		}

		public void BuyItem( GameObject go )
		{
			if( null == selectTarget )
				return;

			RALNEZO.Content.Flyweight.Shop product = selectTarget.IContent as RALNEZO.Content.Flyweight.Shop;

			Content.Instance.Localize dcTitle = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
			Content.Instance.Localize shop = Content.Flyweight.Localize.POOL.Create("Shop");
			Content.Instance.Localize cancel = Content.Flyweight.Localize.POOL.Create("Cancel");
            
            // The three expansion products can be bought with a full bag; anything else needs at
            // least one free space.
            int inventoryEmpty = Content.Instance.Bag.Item.Inst.CalcEmptySpace;            
            if (inventoryEmpty < 1 && "I_expand_inven" != product.ID && "I_expand_garage" != product.ID && "I_expand_friend" != product.ID)
			{
				Content.Instance.Localize desc = Content.Flyweight.Localize.POOL.Create("not_enough_space_in_inventory");
				MessageBox.Open(dcTitle.ToString(), desc.ToString(), shop.ToString(), cancel.ToString(), PageHelper.OpenItemShop, delegate() {} , MessageBox.Type.Message);
				return;
			}

            // A nonzero PriceCash means the product is paid in cash, otherwise in mito. For
            // PriceCash 0, PriceMito 500 and 300 mito held, the not_enough_mito box opens. Both
            // shortfall boxes offer the mito shop.
            bool useCash = false;
            if( 0 != product.PriceCash)
            {
                if (Content.Instance.MyAccount.Inst.stock.cash < product.PriceCash)
                {
					Content.Instance.Localize desc = Content.Flyweight.Localize.POOL.Create("not_enough_cash");
                    MessageBox.Open(dcTitle.ToString(), desc.ToString(), shop.ToString(), cancel.ToString(), PageHelper.OpenMitoShop, delegate() {} , MessageBox.Type.Message);
                    return;
			    }
                useCash = true;
            }
            else
            {
                if (Content.Instance.MyAccount.Inst.stock.mito < product.PriceMito)
                {
					Content.Instance.Localize desc = Content.Flyweight.Localize.POOL.Create("not_enough_mito");
                    MessageBox.Open(dcTitle.ToString(), desc.ToString(), shop.ToString(), cancel.ToString(), PageHelper.OpenMitoShop, delegate() {} , MessageBox.Type.Message);
                    return;
                }
                useCash = false;
            }

            DCPopup.Optionable optionable = new DCPopup.Optionable();
            optionable.iContent = product;
            optionable.useCssh = useCash;
            optionable.forceTitle = RALNEZO.Content.Flyweight.Localize.POOL.Create("sure_you_want_to_buy").ToString();
            // BuyPacktReq is the confirm callback and reads selectTarget when it runs, not when
            // the popup opens.
            DCPopup.Create(Define.Contents.Item, BuyPacktReq, optionable);	
		}

        public void BuyPacktReq()
        {
            RALNEZO.Content.Flyweight.Shop product = selectTarget.IContent as RALNEZO.Content.Flyweight.Shop;

            BuyShopItemReq req = BuyShopItemReq.Instance();
            req.shopid = product.ID;
            Network.Proxy.Send( req, false );
        }

		public void SetParentDepth(int parentDepth)
		{
			// The list panel sits one depth above its parent so it draws over it, and the
			// selection is reset.
			scroll.panel.depth = parentDepth + 1;
			InitSelectedProduct();
		}

		/// <summary>
		/// Called before every list change so that no widget stays marked and no labels describe a
		/// product that may have left the view.
		/// </summary>
		public void InitSelectedProduct()
		{
			if (null != selectTarget)
				selectTarget.Selected = false;
    
			selectTarget = null;
			info.text = string.Empty;
            setOption.text = string.Empty;
            equipableDesc.text = string.Empty;
		}


		/// <summary>
		/// For parts, each nonzero stat is appended in the order speed, accel, crash, boost: speed
		/// 3 and boost 2 give " + 3 + 2". Other shop types, and products whose item isn't in the
		/// pool, give an empty string.
		/// </summary>
		private string ShowPartsDesc( RALNEZO.Content.Flyweight.Shop product )
		{
			string text = string.Empty;
			RALNEZO.Content.Flyweight.Item item;

			if( false == RALNEZO.Content.Flyweight.Item.POOL.Get( product.ItemId, out item ) )
				return text;

			if( product.ShopType.Equals( "parts" ) )
			{
				Status stat = item.Stat;
				string sSpeed = stat.speedAbstract == 0 ? string.Empty : string.Format(" + {0}", item.Stat.speedAbstract );
				string sAccel = stat.accelAbstract == 0 ? string.Empty : string.Format(" + {0}", item.Stat.accelAbstract );
				string sCrash = stat.crashAbstract == 0 ? string.Empty : string.Format(" + {0}", item.Stat.crashAbstract );
				string sBoost = stat.boostAbstract == 0 ? string.Empty : string.Format(" + {0}", item.Stat.boostAbstract );
				text = string.Format("{0}{1}{2}{3}", sSpeed, sAccel, sCrash, sBoost); 
			}
            
			return text;
		}

		public override void SortByAll( GameObject go )
		{
			InitSelectedProduct();
            
			type = SortTypes.ALL;

			// An existing list is cleared and refilled rather than replaced.
			var lists = RALNEZO.Content.Flyweight.Shop.POOL.GetValueList().Where( shop => shop.IsVisibleOnItemShop == true );
			if (sortedList == null)
			{
                sortedList = lists.ToList();
			}
			else
			{
				sortedList.Clear();
                sortedList.AddRange(lists.ToArray());
			}

			// The list is sorted before ItemCount is set and the scroll reset, so the slots read
			// it in sorted order.
			sortedList.Sort(ListSortAll);
			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();

			if( null != sortAll )
				sortAll.value = true;
		}

		public override void SortByParts( GameObject go )
		{
			InitSelectedProduct();
            
			type = SortTypes.Parts;

			var lists = RALNEZO.Content.Flyweight.Shop.POOL.GetValueList().Where( value => 0 == value.ShopType.CompareTo( "parts" ) );
			if (sortedList == null)
			{
				sortedList = lists.ToList();
			}
			else
			{
				sortedList.Clear();
                sortedList.AddRange(lists.ToArray());
			}

			sortedList.Sort( ListSortAll );
			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();

			if( null != sortParts )
				sortParts.value = true;
		}

		public override void SortByEtc( GameObject go )
		{
			InitSelectedProduct();
            
			type = SortTypes.Etc;

			// The Etc category is ordered by ID through LINQ and isn't re-sorted with ListSortAll.
			var lists = RALNEZO.Content.Flyweight.Shop.POOL.GetValueList().Where(value => value.ShopType.CompareTo("Expand") == 0 || 0 == value.ShopType.CompareTo("additive")).OrderBy( value => value.ID );
			if (sortedList == null)
			{
				sortedList = lists.ToList();
			}
			else
			{
				sortedList.Clear();
				sortedList.AddRange(lists.ToArray());
			}

			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();

			if( null != sortEtc )
				sortEtc.value = true;
		}

		/// <summary>
		/// Parts come before non-parts. Among parts, item types run Speed, Accel, Crash, Boost, and
		/// any other parts type follows them. For the same ItemId, a cash-priced product precedes a
		/// mito-priced one. Remaining ties are settled by shop ID.
		/// </summary>
		private int ListSortAll( RALNEZO.Content.Flyweight.Shop right, RALNEZO.Content.Flyweight.Shop left )
		{
			if( 0 == right.ShopType.CompareTo( "parts" ) && 0 != left.ShopType.CompareTo( "parts" ) )
				return -1;

			if( 0 != right.ShopType.CompareTo( "parts" ) && 0 == left.ShopType.CompareTo( "parts" ) )
				return 1;

			if( 0 == right.ShopType.CompareTo( "parts" ) && 0 == left.ShopType.CompareTo( "parts" ) )
			{
				RALNEZO.Content.Flyweight.Item rItem = RALNEZO.Content.Flyweight.Item.POOL.Get( right.ItemId );
				RALNEZO.Content.Flyweight.Item lItem = RALNEZO.Content.Flyweight.Item.POOL.Get( left.ItemId );
				Evaluation.ASSERT( rItem );
				Evaluation.ASSERT( lItem );

				if( rItem.type == RALNEZO.Content.Flyweight.Item.Type.Speed && lItem.type != RALNEZO.Content.Flyweight.Item.Type.Speed )
					return -1;

				if( rItem.type != RALNEZO.Content.Flyweight.Item.Type.Speed && lItem.type == RALNEZO.Content.Flyweight.Item.Type.Speed )
					return 1;

				if( rItem.type == RALNEZO.Content.Flyweight.Item.Type.Accel && lItem.type != RALNEZO.Content.Flyweight.Item.Type.Accel )
					return -1;

				if( rItem.type != RALNEZO.Content.Flyweight.Item.Type.Accel && lItem.type == RALNEZO.Content.Flyweight.Item.Type.Accel )
					return 1;

				if( rItem.type == RALNEZO.Content.Flyweight.Item.Type.Crash && lItem.type != RALNEZO.Content.Flyweight.Item.Type.Crash )
					return -1;

				if( rItem.type != RALNEZO.Content.Flyweight.Item.Type.Crash && lItem.type == RALNEZO.Content.Flyweight.Item.Type.Crash )
					return 1;

				if( rItem.type == RALNEZO.Content.Flyweight.Item.Type.Boost && lItem.type != RALNEZO.Content.Flyweight.Item.Type.Boost )
					return -1;

				if( rItem.type != RALNEZO.Content.Flyweight.Item.Type.Boost && lItem.type == RALNEZO.Content.Flyweight.Item.Type.Boost )
					return 1;
			}

			if( 0 == right.ItemId.CompareTo( left.ItemId ) )
			{
                
                if (0 != right.PriceCash && 0 == left.PriceCash)
                {
                    return -1;
                }
                else if (0 == right.PriceCash && 0 != left.PriceCash)
                {
                    return 1;
                }
            }
            

            return right.ID.CompareTo( left.ID );
		}
		#endregion
	}
}
