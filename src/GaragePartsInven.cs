/*
 * Lists the unequipped parts in the player's item bag in a circular scroll view, tracks one
 * selected part and shows its name, stat total, set option and equip condition in labels. Garage
 * button events and content-changed events arriving through OnEvent drive the panel: selecting,
 * deselecting, and rebuilding the list after equips, unequips and car resales. UpdatePartsInven
 * filters and sorts the bag into sortedList, and the scroll view then asks OnChangeContent to fill
 * each widget from that list by index. The selected part is remembered only by its GID in
 * selectParts, with 0 meaning none. Dropping an equipped part onto the panel sends an unequip
 * request for it.
 */
namespace RALNEZO
{
    using RALNEZO.Content;
	using RALNEZO.Content.Helper;
    using RALNEZO.Content.Instance;
    using RALNEZO.Content.Instance.Bag;
    using RALNEZO.Content.Flyweight;
    using RALNEZO.Network;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Item = RALNEZO.Content.Instance.Item;
    using Localize = RALNEZO.Content.Instance.Localize;
    using Vehicle = RALNEZO.Content.Instance.Vehicle;

    public class GaragePartsInven : DragContainerBase, EventManager.IHandler
    {
        public UILabel partsName;
        public UILabel partsDesc;
        public UILabel partsCount;
        public UILabel partsEquipable;
        /// <summary>
        /// GID of the selected part, or 0 when nothing is selected; SelectPartsOff uses 0 to skip
        /// its work and OnChangeContent compares against it to restore the highlight on reused
        /// widgets.
        /// </summary>
        private long selectParts;
        public EndRefresh onEndRefresh;
        private CircularScrollView circular;
        /// <summary>
        /// Filtered and sorted parts backing the scroll view, where scroll index i maps to
        /// sortedList[i]; it is created on the first refresh and reused after that, so it is null
        /// until UpdatePartsInven has run.
        /// </summary>
        private List<Item> sortedList;
        /// <summary>
        /// Last instance whose Awake ran; lets the static members reach the panel without a
        /// reference to it.
        /// </summary>
        private static GaragePartsInven Inst = null;
        public static bool IsActive
        {
            get
            {
                // Reports false rather than throwing when no panel has been created yet.
                return ((null == Inst) ? false : Inst.gameObject.activeSelf);
            }
        }
        /// <summary>
        /// Does nothing when no panel exists; otherwise hides it through SetActive.
        /// </summary>
        public static void ForceClose()
        {
            if (null == Inst)
                return;
            Inst.SetActive(false);
        }

        public Vehicle Vehicle { get; set; }

        private void Awake()
        {
            Inst = this;

            Evaluation.ASSERT(partsName);
            Evaluation.ASSERT(partsDesc);
            Evaluation.ASSERT(partsCount);
            Evaluation.ASSERT(partsEquipable);

            this.circular = base.GetComponent<CircularScrollView>();
            Evaluation.ASSERT(this.circular);

            // From here on the scroll view reports each widget and its list index to
            // OnChangeContent, which is the only place widgets get their part data.
            this.circular.onChangeItemPos = new CircularScrollView.OnChangeItemPos(this.OnChangeContent);
			
            this.partsName.text = string.Empty;
            this.partsDesc.text = string.Empty;
            this.partsEquipable.text = string.Empty;

            // Registering for both event kinds here and unregistering in OnDestroy ties OnEvent to
            // the panel's lifetime.
            GarageButtonEvent.Register(this);
            ContentChanged.Register(this);

            // The panel starts hidden; the public SetActive is how it is shown.
            this.SetActive(false);
        }

        private void OnDestroy()
        {
            // Unregistering keeps the event sources from calling OnEvent on a destroyed panel.
            GarageButtonEvent.Unregister(this);
            ContentChanged.Unregister(this);

            if (null != sortedList)
            {
                sortedList.Clear();
            }
            sortedList = null;

            this.circular = null;
        }

        /// <summary>
        /// Fills the widget the scroll view places at index: an index past the end, or any index
        /// while the list is empty or not built, gets a blanked widget through Init, otherwise the
        /// widget shows sortedList[index] and is highlighted when its GID equals selectParts.
        /// </summary>
        private void OnChangeContent(GameObject go, int index)
        {
            GaragePartsWidget item = go.GetComponent<GaragePartsWidget>();
            Evaluation.ASSERT(item);
            if (null == sortedList || 0 == sortedList.Count || sortedList.Count <= index)
            {
                item.Init();
                return;
            }
            item.Set(sortedList[index]);
            if (this.selectParts == sortedList[index].stock.GID)
            {
                item.IsSelect = true;
            }
        }

        public void OnEvent(IEvent iEvent)
        {
            // Select on shows the part's details; select off and close both clear the selection,
            // but only select off also rebuilds the list; open and equip rebuild it.
            if (iEvent is GarageButtonEvent)
            {
                GarageButtonEvent ge = iEvent as GarageButtonEvent;
				switch (ge.action)
				{
				case Define.GarageAction.PartsSelectOn:
					this.SelectParts(ge.iConent);
					break;
				case Define.GarageAction.PartsSelectOff:
					this.SelectPartsOff();
					this.UpdatePartsInven();
					break;
				case Define.GarageAction.PartsInventroyClose:
					this.SelectPartsOff();
					break;
				case Define.GarageAction.PartsInventroyOpen:
					this.UpdatePartsInven();
					break;
				case Define.GarageAction.EquipParts:
					UpdatePartsInven();
					break;
				}
            }
            else if (iEvent is ContentChanged)
            {
                ContentChanged ge = iEvent as ContentChanged;
				// An equip result for an Item updates that part's row through EquipOnOff, while a
				// car resale result with vehicle-list contents rebuilds the list.
				if (ge.triggerPacket is EquipItemRes)
                {
                    if (ge.contents != Define.Contents.Item)
                        return;

					Item item = ge.iContent as Item;
                    this.EquipOnOff(item);
                }
				else if (ge.triggerPacket is ResellCarRes)
                {
                    if (ge.contents != Define.Contents.VehicleList)
                        return;

					this.UpdatePartsInven();
                }
            }
        }

        /// <summary>
        /// Handles an equip result for one part. A carGID of 0 means the part is off every car, so
        /// the list is rebuilt to include it and the garage vehicle's ability bar is recomputed.
        /// Otherwise the part is on a car: if a visible widget still shows it, that widget is
        /// blanked and the list rebuilt, and the filter then drops the part; if none shows it the
        /// list is left as is. In both cases every UIPlaySound on this object with the Passive
        /// trigger plays.
        /// </summary>
        private void EquipOnOff(Item parts)
        {
            GaragePartsWidget iw;
            if (parts.stock.carGID == 0)
            {
                this.UpdatePartsInven();

                // 차량 능력치
                UpdateAbilityBar ueb = UpdateAbilityBar.Instance();
                ueb.page = Define.AbilityPage.GarageVehicle;
                ueb.contents = Define.Contents.Vehicle;
                ueb.iContent = this.Vehicle;
                ueb.Execute();
            }
            else
            {
                iw = this.FindPartsWidget(parts.stock.GID);
                if (null != iw)
                {
                    iw.Init();
                    this.UpdatePartsInven();
                }
            }
            UIPlaySound[] randSounds = base.gameObject.GetComponents<UIPlaySound>();
            foreach (UIPlaySound u in randSounds)
            {
                if (u.trigger == UIPlaySound.Trigger.Passive)
                {
                    u.Play();
                }
            }
        }

        /// <summary>
        /// Highlights the chosen part and shows its details. The loop turns on the new part's
        /// widget and turns off only the one matching the previous selectParts, skipping widgets
        /// with no draggable widget or no Item content. selectParts is updated after the loop
        /// because the loop still needs the old value.
        /// </summary>
        private void SelectParts(IContent content)
        {
            Item select = content as Item;

            foreach (GameObject item in this.circular)
            {
                GaragePartsWidget partsWidget = item.GetComponent<GaragePartsWidget>();
                Evaluation.ASSERT(partsWidget);
                if (null == partsWidget.draggableWidget)
                {
                    continue;
                }
                Item find = partsWidget.draggableWidget.IContent as Item;
                if (find == null)
                {
                    continue;
                }

                if (find.stock.GID == select.stock.GID)
                {
                    partsWidget.IsSelect = true;
                }
                else if (find.stock.GID == this.selectParts)
                {
                    partsWidget.IsSelect = false;
                }
            }
            this.selectParts = select.stock.GID;
            // The name is followed by ShowPartsDesc's stat total, so a part whose stats sum to 10
            // shows its name then " +10".
            this.partsName.text = string.Format("{0}{1}", select.stock.flyweight.Name, ShowPartsDesc(select.stock.flyweight, select.stock.upgrade));
            Content.Flyweight.Item itemFlyweight = Content.Flyweight.Item.POOL.Get(select.stock.ID);
            //세트 아이템은 하단에 SetOption으로 보여주기
            if (itemFlyweight.ItemSetFly != null)
            {
                // Set parts get the localized set-option title and the set's option text on the
                // next line; other parts get an empty description.
                Content.Flyweight.ItemSet itemSetFlyweight = Content.Flyweight.ItemSet.POOL.Get(itemFlyweight.ItemSetFly.ID);
                Localize title = Content.Flyweight.Localize.POOL.Create("Set_option");
                this.partsDesc.text = string.Format("{0} : \n{1}", title.ToString(), itemSetFlyweight.Option.ToString());
            }
            else
            {
                this.partsDesc.text = string.Empty;
            }
            this.partsEquipable.text = ItemHelper.EquipableDesc(select);
        }

        /// <summary>
        /// Searches the visible scroll widgets for the one whose dragged Item has this GID. select
        /// is reset to null after each non-match, so when the loop ends without a break null is
        /// returned instead of the last widget checked. Only widgets currently in the scroll view
        /// are searched, not the whole sortedList.
        /// </summary>
        private GaragePartsWidget FindPartsWidget(long gid)
        {
            GaragePartsWidget select = null;
            foreach (GameObject item in this.circular)
            {
                select = item.GetComponent<GaragePartsWidget>();
                if (null != select)
                {
                    Item parts = select.draggableWidget.IContent as Item;
                    if (parts == null)
                    {
                        select = null;
                    }
                    else if (gid == parts.stock.GID)
                    {
                        break;
                    }

                    else
                    {
                        select = null;
                    }
                }
            }
            return select;
        }

        /// <summary>
        /// Removes the highlight from every widget and blanks the three detail labels; returns at
        /// once when selectParts is 0, so repeat calls do nothing.
        /// </summary>
        private void SelectPartsOff()
        {
            if (this.selectParts == 0)
                return;

            foreach (GameObject item in this.circular)
            {
                GaragePartsWidget partsWidget = item.GetComponent<GaragePartsWidget>();
                Evaluation.ASSERT(partsWidget);
                partsWidget.IsSelect = false;
            }
            this.partsName.text = string.Empty;
            this.partsDesc.text = string.Empty;
            this.partsEquipable.text = string.Empty;
            this.selectParts = 0;
        }

        /// <summary>
        /// Rebuilds the list from the bag. The selection is cleared first because the widgets are
        /// about to show a new list. Only parts not mounted on a car (carGID 0) whose type is
        /// Accel, Boost, Speed or Stt are kept, and the count label shows that number, e.g. "( 7
        /// )". Sorting comes before ItemCount and ResetPosition so the scroll view lays out the
        /// final order.
        /// </summary>
        public void UpdatePartsInven()
        {
            this.SelectPartsOff();

            Content.Instance.Bag.Item bag = Content.Instance.Bag.Item.Inst;
            IEnumerable<Item> tmpSortList = from Item parts in bag.ItemList
                                            where
                                                (0 == parts.stock.carGID) &&
                                                (Content.Flyweight.Item.Type.Accel == parts.stock.flyweight.type ||
                                                    Content.Flyweight.Item.Type.Boost == parts.stock.flyweight.type ||
                                                    Content.Flyweight.Item.Type.Speed == parts.stock.flyweight.type ||
                                                    Content.Flyweight.Item.Type.Stt == parts.stock.flyweight.type)
                                            select parts;

            // Reusing the same list instance keeps OnChangeContent reading the current contents.
            if (null == sortedList)
            {
                sortedList = tmpSortList.ToList();
            }
            else
            {
                sortedList.Clear();
                sortedList.AddRange(tmpSortList);
            }

            this.partsCount.text = string.Format("( {0} )", sortedList.Count);

            //정렬
            sortedList.Sort(Sort);

            // 아이템 갯수
            circular.ItemCount = sortedList.Count;

            // 재배치.
            circular.ResetPosition();
         }
 
         /// <summary>
         /// Comparator for sortedList: Speed first, then Accel, then Crash, then Boost, then any
         /// other type such as Stt. Each check returns as soon as exactly one of the two parts has
         /// that type; parts in the same group fall through to string.Compare of their flyweight
         /// IDs. Example: Boost against Speed returns 1 at the first check, so the Speed part goes
         /// first; two Accel parts are ordered by ID.
         /// </summary>
         private int Sort(Item a, Item b)
         {
            Content.Flyweight.Item aFly = a.stock.flyweight;
            Content.Flyweight.Item bFly = b.stock.flyweight;

            if (Content.Flyweight.Item.Type.Speed == aFly.type && Content.Flyweight.Item.Type.Speed != bFly.type)
                return -1;
            else if (Content.Flyweight.Item.Type.Speed != aFly.type && Content.Flyweight.Item.Type.Speed == bFly.type)
                return 1;

            if (Content.Flyweight.Item.Type.Accel == aFly.type && Content.Flyweight.Item.Type.Accel != bFly.type)
                return -1;
            else if (Content.Flyweight.Item.Type.Accel != aFly.type && Content.Flyweight.Item.Type.Accel == bFly.type)
                return 1;
			
            if (Content.Flyweight.Item.Type.Crash == aFly.type && Content.Flyweight.Item.Type.Crash != bFly.type)
                return -1;
			else if (Content.Flyweight.Item.Type.Crash != aFly.type && Content.Flyweight.Item.Type.Crash == bFly.type)
				return 1;

			if (Content.Flyweight.Item.Type.Boost == aFly.type && Content.Flyweight.Item.Type.Boost != bFly.type)
				return -1;
			else if (Content.Flyweight.Item.Type.Boost != aFly.type && Content.Flyweight.Item.Type.Boost == bFly.type)
				return 1;
			
			return string.Compare(aFly.ID, bFly.ID);
		}

        // 파츠를 인벤토리에 밀어 넣었을때 호출 됨.
        public IContent OnDropParts(IContent iContent)
        {
            // Content that isn't an Item is handed back unchanged.
            Item parts = iContent as Item;
            if (parts == null)
                return iContent;

            // A part already shown in the list needs no request; the content held by its widget is
            // returned.
            GaragePartsWidget gw = FindPartsWidget(parts.stock.GID);
            if (null != gw)
            {
                return gw.draggableWidget.IContent;
            }
            else if (parts.stock.carGID != 0)
            {
                if (this.ReqUnequipParts(parts))
                    return null;
                return iContent;
            }
            return iContent;
        }

        /// <summary>
        /// Sends an EquipItemReq for the part with car GID and car slot both 0. Returns false
        /// without sending when no Vehicle is assigned, and true once the request is passed to
        /// Proxy.Send. The list isn't changed here; a later EquipItemRes reaching OnEvent is what
        /// refreshes it.
        /// </summary>
        private bool ReqUnequipParts(Item parts)
        {
            if (Vehicle == null)
                return false;

            EquipItemReq item = EquipItemReq.Instance();
            item.gid = parts.stock.GID;
            item.cargid = 0;
            item.carslot = 0;
            Proxy.Send(item, false);
            return true;
        }

        public void SetActive(bool active)
        {
            base.gameObject.SetActive(active);
        }
        
		/// <summary>
		/// Adds the part's four base stat values to the enchant bonus looked up in PartsUpgradeStat
		/// by ID and upgrade level, and formats the total with a leading space and plus sign.
		/// Example: speed 3, accel 2, crash 0, boost 1 and enchant 4 give " +10". A null flyweight
		/// yields an empty string.
		/// </summary>
		private string ShowPartsDesc(Content.Flyweight.Item flyweight, int upgrade)
		{
			string result = string.Empty;
			
			if(flyweight == null)
				return result;
			
			int enchantStat = Content.Flyweight.PartsUpgradeStat.POOL.GetEnchantStat(flyweight.ID, upgrade);
			Status stat = flyweight.Stat;
			int velAbstract = stat.speedAbstract == 0 ? 0 : flyweight.Stat.speedAbstract;
			int accAbstract = stat.accelAbstract == 0 ? 0 : flyweight.Stat.accelAbstract;
			int crashAbstract = stat.crashAbstract == 0 ? 0 : flyweight.Stat.crashAbstract;//충돌방어력
			int boostAbstract = stat.boostAbstract == 0 ? 0 : flyweight.Stat.boostAbstract;
			int totalStat = velAbstract + accAbstract + crashAbstract + boostAbstract + enchantStat;
			
			result = string.Format(" +{0}", totalStat);
			
			return result;
		}

        public delegate void EndRefresh();
    }
}
