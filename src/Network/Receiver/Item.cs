/*
 * Applies server responses about the player's items to the client-side caches: the item bag, the
 * bag capacities, the account's currency stock and the gacha seasons. Start registers the instance
 * as a handler for each response type, and OnDestroy unregisters the same set. OnEvent tests the
 * event's runtime type and passes it to the matching OnPacket overload. Most handlers return early
 * unless errorcode equals SUCCEEDED. They then change shared singletons such as Bag.Item.Inst and
 * MyAccount.Inst and call Proxy.NotifyContentChanged so listeners see the new state. The purchase
 * and mission-reward handlers also report cash spent or earned to GPManager.
 */
using System;
using System.Collections.Generic;
using RALNEZO.Content;

namespace RALNEZO.Network.Receiver
{
    using Network = RALNEZO;
    public class Item : MonoSingletonUndyingPassive<Item>, EventManager.IHandler
    {
        private static Dictionary<string, int> BUY_ITEM_IDEMPOTENT = new Dictionary<string, int>();
        private static Dictionary<string, int> REWARD_MAIN_MISSION_IDEMPOTENT = new Dictionary<string, int>();
        private static Dictionary<string, int> REWARD_FACEBOOKINVITE_IDEMPOTENT = new Dictionary<string, int>();
        private static Dictionary<string, int> REWARD_RECOMMEDED_IDEMPOTENT = new Dictionary<string, int>();
        /// <summary>
        /// Each type registered here has a matching Unregister in OnDestroy, so keep the two lists
        /// in step. ModifyMessageboxRes and RewardMainMissionRes are also registered by the Message
        /// and Mission receivers, so each such packet is handled by more than one receiver.
        /// </summary>
        private void Start()
        {
            UserItemRes.Register(this);
            BuyShopItemRes.Register(this);
            ResellItemRes.Register(this);
            EquipItemRes.Register(this);
            ModifyMessageboxRes.Register(this);

            RewardMainMissionRes.Register(this);
            GetFacebookInviteRewardRes.Register(this);
            GetRecommendedRewardRes.Register(this);
            UserInfo2Res.Register(this);

            GachaListRes.Register(this);
            UpgradeItemRes.Register(this);
        }

        private void OnDestroy()
        {
            UserItemRes.Unregister(this);
            BuyShopItemRes.Unregister(this);
            ResellItemRes.Unregister(this);
            EquipItemRes.Unregister(this);
            ModifyMessageboxRes.Unregister(this);
            RewardMainMissionRes.Unregister(this);
            GetFacebookInviteRewardRes.Unregister(this);
            GetRecommendedRewardRes.Unregister(this);
            UserInfo2Res.Unregister(this);
            GachaListRes.Unregister(this);
            UpgradeItemRes.Unregister(this);
        }

        /// <summary>
        /// Dispatch is by runtime type in an else-if chain, so the as cast never yields null after
        /// its is test has passed. An event of any type not listed is ignored.
        /// </summary>
        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is UserItemRes)
            {
                this.OnPacket(iEvent as UserItemRes);
            }
            else if (iEvent is BuyShopItemRes)
            {
                this.OnPacket(iEvent as BuyShopItemRes);
            }
            else if (iEvent is ResellItemRes)
            {
                this.OnPacket(iEvent as ResellItemRes);
            }
            else if (iEvent is EquipItemRes)
            {
                this.OnPacket(iEvent as EquipItemRes);
            }
            else if (iEvent is ModifyMessageboxRes)
            {
                this.OnPacket(iEvent as ModifyMessageboxRes);
            }
            else if (iEvent is RewardMainMissionRes)
            {
                this.OnPacket(iEvent as RewardMainMissionRes);
            }
            else if (iEvent is GetFacebookInviteRewardRes)
            {
                this.OnPacket(iEvent as GetFacebookInviteRewardRes);
            }
            else if (iEvent is GetRecommendedRewardRes)
            {
                this.OnPacket(iEvent as GetRecommendedRewardRes);
            }
            else if (iEvent is UserInfo2Res)
            {
                this.OnPacket(iEvent as UserInfo2Res);
            }
            else if (iEvent is GachaListRes)
            {
                OnPacket(iEvent as GachaListRes);
            }
            else if (iEvent is UpgradeItemRes)
            {
                OnPacket(iEvent as UpgradeItemRes);
            }
        }

        /// <summary>
        /// This is a full inventory sync: the bag is cleared and rebuilt from packet.item, so any
        /// local item missing from the response is dropped. An empty item list leaves the bag
        /// empty.
        /// </summary>
        private void OnPacket(UserItemRes packet)
        {
            if(packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            RALNEZO.Content.Instance.Bag.Item items = RALNEZO.Content.Instance.Bag.Item.Inst;
            items.Clear();
            
            foreach (UserItemRes.Item stock in packet.item)
            {
                RALNEZO.Content.Instance.Item item = new Content.Instance.Item(stock);
                items.Add(item);
            }

            Proxy.NotifyContentChanged(Define.Contents.ItemList, items, packet);
        }

        private void OnPacket(UserInfo2Res packet)
        {
        }

        /// <summary>
        /// Applies a purchase item by item. Expansion items raise a bag's Capacity, mito packs go
        /// through RechargeMito, stamina is flagged, and other items with a nonzero gid join the
        /// bag. Then itemdel removals are applied, the account and item list are announced, and a
        /// fresh UserInfoReq is sent.
        /// </summary>
        private void OnPacket(BuyShopItemRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            RALNEZO.Content.Instance.Bag.Item items = RALNEZO.Content.Instance.Bag.Item.Inst;

            long usedMito = 0;
            long usedCash = 0;
            
            int addStamina = 0;
            int addStaminaCount = 0;
            
            // These flags are declared outside the loop and are not reset per item, so once set
            // they stay set for later items in the same packet.
            bool isExpandSpace = false;
            
            bool chargeStamina = false;

            string expandItemID = string.Empty;

            // The trigger is read as the BuyShopItemReq behind this response, because its shopid
            // names the purchase when only one item comes back.
            BuyShopItemReq req = packet.trigger as BuyShopItemReq;
            #region GPManager
            // Analytics reporting runs before the loop, so it still happens when a mito purchase
            // returns out of this method early.
            OnPacketToGPManager(packet);
            #endregion GPManager

            foreach (BuyShopItemRes.Item stock in packet.item)
            {
                switch (stock.id)
                {
                    case "I_expand_inven":
                        // Capacity grows by the stack count, e.g. a stack of 5 on an inventory
                        // capacity of 50 gives 55.
                        RALNEZO.Content.Instance.Bag.Item.Inst.Capacity += (int)stock.stack;
                        isExpandSpace = true;
                        expandItemID = "inventory";
                        break;
                    case "I_expand_garage":
                        RALNEZO.Content.Instance.Bag.Vehicle.Inst.Capacity += (int)stock.stack;
                        isExpandSpace = true;
                        expandItemID = "garage";
                        break;
                    case "I_expand_friend":
                        RALNEZO.Content.Instance.Bag.Friend.Inst.Capacity += (int)stock.stack;
                        isExpandSpace = true;
                        expandItemID = "friend";
                        break;
                    case "I_mito_01":
                    case "I_mito_02":
                    case "I_mito_03":
                    case "I_mito_04":
                    case "I_mito_05":
                    case "I_mito_06":
                        // RechargeMito changes the currency itself. The return then ends this
                        // whole handler, so the remaining items, the itemdel removals, the
                        // notifications and the UserInfoReq below are not processed for this
                        // packet.
                        this.RechargeMito(stock.id, packet);
                        return;
                    case "I_stamina":
                        chargeStamina = true;
                        break;
                    default:
                        // Entries with gid 0 are not bag items; continue skips them, and with them
                        // the price lookup and message box below.
                        if (0 == stock.gid)
                        {
                            continue;
                        }

                        items.Add(new Content.Instance.Item(stock));
                        break;
                }

                // With several items, each is priced by its own id; with a single item, the shop
                // id from the request is used instead of the item id.
                string itemId = 1 < packet.item.Count ? stock.id : req.shopid;
                RALNEZO.Content.Flyweight.Shop shop = null;
                // A stamina purchase is priced from the I_stamina_5 shop entry, whatever the item
                // id is.
                if (chargeStamina)
                {
                    itemId = "I_stamina_5";
                }

                if (RALNEZO.Content.Flyweight.Shop.POOL.Get(itemId, out shop))
                {
                    // An entry with a nonzero cash price counts only as cash spent; only when the
                    // cash price is zero is its mito price added.
                    if (0 != shop.PriceCash)
                    {
                        usedCash += shop.PriceCash;
                    }
                    else
                    {
                        usedMito += shop.PriceMito;
                    }
                }

                // While the flag is set, a message box naming the expanded space (inventory,
                // garage or friend) opens on each pass of the loop.
                if (isExpandSpace)
                {
                    RALNEZO.Content.Instance.Localize title = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                    RALNEZO.Content.Instance.Localize message= RALNEZO.Content.Flyweight.Localize.POOL.Create("increase_to_space");
                    message.Set("<MessageBoxString>", expandItemID);
                    MessageBox.Open(title.ToString(), message.ToString(), MessageBox.Type.Message);
                }

                if (chargeStamina)
                {
                    // shop here is the entry found by the lookup above, and ItemCount is the
                    // amount that entry grants.
                    addStamina += shop.ItemCount;
                    addStaminaCount += 1;
                }
            }

            // Deletions are applied after all additions and are matched by gid.
            foreach (BuyShopItemRes.Itemdel delItem in packet.itemdel)
            {
                items.Remove(delItem.gid);
            }

            Proxy.NotifyContentChanged(Define.Contents.MyAccount, RALNEZO.Content.Instance.MyAccount.Inst, packet);
            Proxy.NotifyContentChanged(Define.Contents.ItemList, items, packet);

            // After the local changes are applied, the server is asked for updated user info.
            Proxy.Send(UserInfoReq.Instance(), false);
        }

        // Buy Mito Item
        private void RechargeMito(string id, BuyShopItemRes packet)
        {
            // Maps each of the six mito item ids to the shop entry with the same id; the account
            // changes only if the pool lookup finds that entry.
            string shopId = string.Empty;
            switch (id)
            {
                case "I_mito_01": shopId = "I_mito_01"; break;
                case "I_mito_02": shopId = "I_mito_02"; break;
                case "I_mito_03": shopId = "I_mito_03"; break;
                case "I_mito_04": shopId = "I_mito_04"; break;
                case "I_mito_05": shopId = "I_mito_05"; break;
                case "I_mito_06": shopId = "I_mito_06"; break;
            }

            RALNEZO.Content.Flyweight.Shop flyweightShop = null;
            if (RALNEZO.Content.Flyweight.Shop.POOL.Get(shopId, out flyweightShop))
            {
                // The account stock is read, changed and written back through the stock property.
                // The shop entry's cash price is deducted and its ItemCount is added as mito, e.g.
                // an entry priced at 100 cash with ItemCount 1000 takes 100 cash and gives 1000
                // mito.
                RALNEZO.Content.Instance.MyAccount.Stock stock = RALNEZO.Content.Instance.MyAccount.Inst.stock;
                stock.cash -= flyweightShop.PriceCash;
                stock.mito += (int)flyweightShop.ItemCount;
                RALNEZO.Content.Instance.MyAccount.Inst.stock = stock;
                Proxy.NotifyContentChanged(Define.Contents.MyAccount, RALNEZO.Content.Instance.MyAccount.Inst, packet);
            }
        }

        // Buy Mito Item
        private bool IsChargeMito(string id)
        {
            // Returns true only for the six mito pack ids; the analytics code uses it to label
            // cash spent on mito as Buy Mito.
            bool result = false;
            switch (id)
            {
                case "I_mito_01":
                case "I_mito_02":
                case "I_mito_03":
                case "I_mito_04":
                case "I_mito_05":
                case "I_mito_06":
                    result = true; 
                    break;
            }

            return result;
        }

        #region GPManager
        /// <summary>
        /// Reports cash spent to GPManager for each purchased item, choosing the shop id the same
        /// way as the purchase handler. Only entries with a nonzero PriceCash are reported, so
        /// purchases priced in mito send nothing.
        /// </summary>
        private void OnPacketToGPManager(BuyShopItemRes packet)
        {
            BuyShopItemReq req = packet.trigger as BuyShopItemReq;

            foreach (BuyShopItemRes.Item item in packet.item)
            {
                RALNEZO.Content.Flyweight.Shop flyweightShop = null;
                string id = 1 < packet.item.Count ? item.id : req.shopid;
                if ("I_stamina" == item.id)
                {
                    id = "I_stamina_5";
                }

                if (RALNEZO.Content.Flyweight.Shop.POOL.Get(id, out flyweightShop))
                {
                    string shopRefName = string.Empty;
                    // A description containing Mito or Cash is used as it is; any other is treated
                    // as a localize key and resolved to its English text.
                    if (flyweightShop.ShopDescID.Contains("Mito") || flyweightShop.ShopDescID.Contains("Cash"))
                    {
                        shopRefName = flyweightShop.ShopDescID;
                    }
                    else
                    {
                        shopRefName = RALNEZO.Content.Flyweight.Localize.POOL.Get(flyweightShop.ShopDescID).Eng;
                    }

                    if (0 != flyweightShop.PriceCash)
                    {
                        // A mito pack purchase is reported under the Buy Mito label with the shop
                        // type as its reference; other items use the shop type as the label and
                        // the resolved name as the reference.
                        if (this.IsChargeMito(id))
                        {
                            GPManager.INST.OnConsumeCoin("cash", flyweightShop.PriceCash, "Buy Mito", flyweightShop.ShopType);
                        }
                        else
                        {
                            GPManager.INST.OnConsumeCoin("cash", flyweightShop.PriceCash, flyweightShop.ShopType, shopRefName);
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// This handler has no errorcode check, so prices and seasons are taken as sent. The first
        /// season becomes curSeason and the second becomes nextSeason; any further entries are
        /// ignored, and missing ones leave those fields as a new Stock has them.
        /// </summary>
        private void OnPacket(GachaListRes packet)
        {
            RALNEZO.Content.Instance.GachaSeason.Stock stock;
            stock = new Content.Instance.GachaSeason.Stock();
            stock.priceCash1 = (int)packet.pricecash;
            stock.priceCash10 = (int)packet.pricecash10;
            for (int i = 0; i < packet.seasons.Count; ++i)
            {
                switch (i)
                {
                    case 0: stock.curSeason = packet.seasons[i]; break;
                    case 1: stock.nextSeason = packet.seasons[i]; break;
                }
            }

            // Every response adds another GachaSeason to the bag; none is replaced here.
            RALNEZO.Content.Instance.Bag.GachaSeason.Inst.Add(new RALNEZO.Content.Instance.GachaSeason(ref stock));

        }
        /// <summary>
        /// Applies an upgrade result. The mito price is deducted, the material item is removed, one
        /// unit of the additive is used up, and on success the upgraded item replaces the old one;
        /// the account and the item list are each announced.
        /// </summary>
        private void OnPacket(UpgradeItemRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            RALNEZO.Content.Instance.MyAccount.Stock stock = RALNEZO.Content.Instance.MyAccount.Inst.stock;
            // The price is deducted before success is checked, so it is taken whether or not the
            // upgrade succeeds.
            stock.mito -= packet.price;
            RALNEZO.Content.Instance.MyAccount.Inst.stock = stock;

            Proxy.NotifyContentChanged(Define.Contents.MyAccount, RALNEZO.Content.Instance.MyAccount.Inst, packet);

            //강화 결과 반영
            RALNEZO.Content.Instance.Bag.Item items = RALNEZO.Content.Instance.Bag.Item.Inst;

            // Every successful response removes the material item by gid, whatever its stack size.
            items.Remove(packet.materialgid);

            //강화 재료 아이템 처리
            if (0 != packet.additivegid)
            {
                // The additive is used up one unit at a time. Its entry is removed and, if more
                // than one unit remained, rebuilt under the same gid with its stack minus one,
                // e.g. a stack of 3 becomes 2 and a stack of 1 disappears.
                long gid = packet.additivegid;
                RALNEZO.Content.Instance.Item it = items.Get(gid);
                string itemid = it.stock.flyweight.ID;
                int cnt = it.stock.stack;
                items.Remove(gid);
                if (1 < cnt)
                {
                    RALNEZO.Content.Instance.Item item = new RALNEZO.Content.Instance.Item(gid, itemid, cnt - 1);
                    items.Add(item);
                }
            }

            //강화 성공 시 처리
            if(1 == packet.success)
            {
                // The car gid and slot are read before the old item is removed, so the rebuilt
                // item keeps its equipped position.
                RALNEZO.Content.Instance.Item oldItem = items.Get(packet.gid);
                long cargid = oldItem.stock.carGID;
                int carslot = oldItem.stock.carSlot;
                items.Remove(packet.gid);

                RALNEZO.Content.Instance.Item item = new RALNEZO.Content.Instance.Item(packet, cargid, carslot);
                items.Add(item);

            }

            Proxy.NotifyContentChanged(Define.Contents.ItemList, RALNEZO.Content.Instance.Bag.Item.Inst, packet);

        }

        /// <summary>
        /// itemdel.stack is the stack left after the sale, so the number sold is the current stack
        /// minus it. For example, 10 held and 7 left means 3 sold, gaining 3 × SellPrice mito, and
        /// the stack is then set to 7.
        /// </summary>
        private void OnPacket(ResellItemRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            RALNEZO.Content.Instance.Item item = RALNEZO.Content.Instance.Bag.Item.Inst.Get(packet.itemdel.gid);
            //팔아서 얻는 미토
            long sc = packet.itemdel.stack;
            RALNEZO.Content.Instance.Item.Stock __stock = item.stock;
            int sellCount = item.stock.stack - (int)sc;
            // The product is computed in long so a large price times a large count cannot overflow
            // an int.
            long mc = (long)item.stock.flyweight.SellPrice * (long)sellCount;
            __stock.stack = (int)sc;
            item.stock = __stock;

            RALNEZO.Content.Instance.MyAccount.Stock stock = RALNEZO.Content.Instance.MyAccount.Inst.stock;
            stock.mito += mc;
            RALNEZO.Content.Instance.MyAccount.Inst.stock = stock;

            OnPacketToGPManager(mc, sellCount, item.stock.flyweight);

            // An item sold down to zero is removed from the bag.
            if (item.stock.stack <= 0)
            {
                RALNEZO.Content.Instance.Bag.Item.Inst.Remove(packet.itemdel.gid);
            }

            Proxy.NotifyContentChanged(Define.Contents.MyAccount, RALNEZO.Content.Instance.MyAccount.Inst, packet);
            Proxy.NotifyContentChanged(Define.Contents.ItemList, RALNEZO.Content.Instance.Bag.Item.Inst, packet);
        }
        #region GPManager
        private void OnPacketToGPManager(long mito, long sellCount, RALNEZO.Content.Flyweight.Item item)
        {
            string itemRefName = string.Empty;
            if (item.NameEng.Contains("Mito") || item.NameEng.Contains("Cash"))
            {
                itemRefName = item.NameEng;
            }
            else
            {
                itemRefName = RALNEZO.Content.Flyweight.Localize.POOL.Get(item.NameEng).Eng;
            }
        }
        #endregion
        /// <summary>
        /// Each entry's item is found by gid and equipped to the given car and slot, with a
        /// notification for each item; no ItemList notification follows.
        /// </summary>
        private void OnPacket(EquipItemRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            foreach (EquipItemRes.Item stock in packet.item)
            {
                RALNEZO.Content.Instance.Item item = RALNEZO.Content.Instance.Bag.Item.Inst.Get(stock.gid);
                item.Equip(stock.cargid, (int)stock.carslot);
                Proxy.NotifyContentChanged(Define.Contents.Item, item, packet);
            }
        }

        /// <summary>
        /// Applies items delivered from the message box. Entries with gid 0 are capacity expansions
        /// keyed by id. Other entries update the bag item with that gid or add a new one, and each
        /// is announced before a single ItemList notification.
        /// </summary>
        private void OnPacket(ModifyMessageboxRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }
            // A null or empty item list returns before any notification is sent.
            if (null == packet.item || 0 == packet.item.Count)
            {
                return;
            }

            RALNEZO.Content.Instance.Bag.Item items = RALNEZO.Content.Instance.Bag.Item.Inst;

            foreach (ModifyMessageboxRes.Item stock in packet.item)
            {
                if (0 == stock.gid)
                {
                    switch (stock.id)
                    {
                        case "I_expand_inven":
                            RALNEZO.Content.Instance.Bag.Item.Inst.Capacity += (int)stock.stack;
                            break;
                        case "I_expand_garage":
                            RALNEZO.Content.Instance.Bag.Vehicle.Inst.Capacity += (int)stock.stack;
                            break;
                        case "I_expand_friend":
                            RALNEZO.Content.Instance.Bag.Friend.Inst.Capacity += (int)stock.stack;
                            break;
                    }

                    // An entry with gid 0 whose id is none of the three expansions is skipped
                    // without any effect.
                    continue;
                }

                RALNEZO.Content.Instance.Item item = items.Get(stock.gid);
                if (null != item)
                {
                    item.Update(stock);
                    Proxy.NotifyContentChanged(Define.Contents.Item, item, packet);
                }
                else
                {
                    item = new RALNEZO.Content.Instance.Item(stock);
                    items.Add(item);
                    Proxy.NotifyContentChanged(Define.Contents.Item, item, packet);
                }
            }

            Proxy.NotifyContentChanged(Define.Contents.ItemList, items, packet);
        }

        /// <summary>
        /// Adds the reward mito and cash to the account and reports the cash to analytics. It then
        /// merges the reward items into the bag by gid, updating existing items and adding new
        /// ones. The Mission receiver marks the mission as rewarded for this same packet.
        /// </summary>
        public void OnPacket(RewardMainMissionRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            RALNEZO.Content.Instance.MyAccount.Stock stock = RALNEZO.Content.Instance.MyAccount.Inst.stock;
            // The reward amounts are cast to int before they are added.
            stock.mito += (int)packet.rewardmito;
            stock.cash += (int)packet.rewardcash;
            RALNEZO.Content.Instance.MyAccount.Inst.stock = stock;

            Proxy.NotifyContentChanged(Define.Contents.MyAccount, RALNEZO.Content.Instance.MyAccount.Inst, packet);
            #region GPManager
            OnPacketToGPManager(packet);
            #endregion

            RALNEZO.Content.Instance.Bag.Item items = RALNEZO.Content.Instance.Bag.Item.Inst;
            foreach (RewardMainMissionRes.Rewarditem stock2 in packet.rewarditem)
            {
                RALNEZO.Content.Instance.Item item = items.Get(stock2.gid);
                if (null != item)
                {
                    item.Update(stock2);
                }
                else
                {
                    item = new RALNEZO.Content.Instance.Item(stock2);
                    items.Add(item);
                }
            }

            Proxy.NotifyContentChanged(Define.Contents.ItemList, items, packet);
        }
        #region GPManager
        /// <summary>
        /// Reports reward cash under the Clear Main Mission label, with the mission's localized
        /// English name as the reference.
        /// </summary>
        private void OnPacketToGPManager(RewardMainMissionRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            RewardMainMissionReq req = packet.trigger as RewardMainMissionReq;

            // refName stays Unknown when the trigger is not a RewardMainMissionReq or when
            // MAIN_POOL has no mission with its id.
            string refName = "Unknown";

            if (null != req)
            {
                Content.Flyweight.Mission mission = null;
                if (Content.Flyweight.Mission.MAIN_POOL.Get(req.missionid, out mission))
                {
                    refName = Content.Flyweight.Localize.POOL.Get(mission.NameID).Eng;
                    // The <value> placeholder in the name is replaced by the mission's Value, e.g.
                    // with Value 5 the name shows 5 in its place.
                    refName = refName.Replace("<value>", mission.Value.ToString());
                }
            }

            // Only positive cash rewards are reported; mito rewards are never sent to GPManager.
            if (0 < packet.rewardcash)
            {
                GPManager.INST.OnObtainCoin("cash", packet.rewardcash, "Clear Main Mission", refName);
            }

        }
        #endregion

        private void OnPacket(GetFacebookInviteRewardRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }
        }

        private void OnPacket(GetRecommendedRewardRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }
        }
    }
}
