/*
 * Applies a gacha draw result. New vehicles and items go into Bag.Vehicle and Bag.Item, each new
 * vehicle is reported to GPManager, and cash spent on paid draws is reported using prices from the
 * first gacha season. Only GachaCarRes is registered and routed here. After the local changes the
 * handler notifies account listeners and requests fresh user info, and also requests car and item
 * lists when the event boost ratio is above 1.
 */
using UnityEngine;
using System;
using static RALNEZO.Define;
using DC.SimpleRPC;
using RALNEZO.GameMode;
using RALNEZO.Content.Event;
using RALNEZO.Content.Quest;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO.Network.Receiver
{
    /*
        < 이벤트명에 Res가 있는 대상은 인텔리센스에서만 참조하세요 >
    */

    public class Gacha : MonoSingletonUndyingPassive<Gacha>, EventManager.IHandler
    {
        public Gacha() { }

        void Start()
        {
            GachaCarRes.Register(this);
        }

        void OnDestroy()
        {
            GachaCarRes.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is GachaCarRes)
                OnPacket(iEvent as GachaCarRes);
        }

        private void OnPacket(GachaCarRes packet)
        {
            if(packet.errorcode != 0)
            {
                return;
            }

            Bag.Item symItemList = Bag.Item.Inst;
            Bag.Vehicle vehicleList = Bag.Vehicle.Inst;

            // Types 0 and 1 grant a single reward: the first new car if there is one, otherwise
            // the first new item.
            if (packet.gachatype == 0) // 자동차 또는 아이템(에너지팩,WP)
            {
                if(packet.newcar.Count != 0)
                {
                    Content.Instance.Vehicle car = new Content.Instance.Vehicle(packet.newcar[0]);
                    vehicleList.Add(car);
                    var flyweight = car.stock.flyweight;
                    MonoSingletonUndyingPassive<GPManager>.INST.OnGetEquipment(flyweight.ID, flyweight.Type);
                    Proxy.NotifyContentChanged(Contents.VehicleList, vehicleList, packet);
                }
                else
                {
                    symItemList.Add( new Content.Instance.Item(packet.newitem[0]));
                    Proxy.NotifyContentChanged(Contents.ItemList, symItemList, packet);
                }
            }
            else if (packet.gachatype == 1) // 자동차 또는 아이템(CashX15)
            {
                if (packet.newcar.Count != 0)
                {
                    Content.Instance.Vehicle car = new Content.Instance.Vehicle(packet.newcar[0]);
                    vehicleList.Add(car);
                    var flyweight = car.stock.flyweight;
                    MonoSingletonUndyingPassive<GPManager>.INST.OnGetEquipment(flyweight.ID, flyweight.Type);
                    Proxy.NotifyContentChanged(Contents.VehicleList, vehicleList, packet);
                }
                else
                {
                    symItemList.Add(new Content.Instance.Item(packet.newitem[0]));
                    Proxy.NotifyContentChanged(Contents.ItemList, symItemList, packet);
                }
            }
            else if (packet.gachatype == 10)
            {
                // Type 10 adds every car and item returned, and notifies each list only if that
                // list received something.
                foreach (var item in packet.newcar)
                {
                    Content.Instance.Vehicle car = new Content.Instance.Vehicle(item);
                    vehicleList.Add(car);
                    var flyweight = car.stock.flyweight;
                    MonoSingletonUndyingPassive<GPManager>.INST.OnGetEquipment(flyweight.ID, flyweight.Type);
                }

                foreach (var item in packet.newitem)
                {
                    symItemList.Add(new Content.Instance.Item(item));
                }
                if (packet.newcar.Count != 0)
                    Proxy.NotifyContentChanged(Contents.VehicleList, vehicleList, packet);
                if (packet.newitem.Count != 0)
                    Proxy.NotifyContentChanged(Contents.ItemList, symItemList, packet);
            }

            Bag.GachaSeason gachaSeason = Bag.GachaSeason.Inst;
            // Prices come from the season at index 0, and the constants are used only when no
            // season is there.
            int priceCash1 = gachaSeason.Get(0) == null ? 240 : gachaSeason.Get(0).stock.priceCash1;
            int priceCash10 = gachaSeason.Get(0) == null ? (2560-400) : gachaSeason.Get(0).stock.priceCash10;

            if (packet.gachatype == 0)
            {
                MyAccount.Stock stock = MyAccount.Inst.stock;
                Content.Flyweight.VIP vip = Content.Flyweight.VIP.Pool.Get(stock.viplevel);
                var freeGachaCount = 1 + vip.GetEffectValue("ve_daily_mitogacha_count_bonus");
                var remainFreeGachaCount = freeGachaCount - stock.dailyreset_mitogachacount;
                
                if (0 != remainFreeGachaCount)
                {
                }
            }

            if (packet.gachatype == 1) // 캐쉬 소모
            {
                // Type 1 reports priceCash1 and type 10 reports priceCash10, while type 0 reports
                // no cash spent.
                MonoSingletonUndyingPassive<GPManager>.INST.OnConsumeCoin("cash", priceCash1, "Gacha", "Gacha Cash 1");
            }
            else if (packet.gachatype == 10) // 캐쉬 소모
            {
                MonoSingletonUndyingPassive<GPManager>.INST.OnConsumeCoin("cash", priceCash10, "Gacha", "Gacha Cash 11");
            }

            // Account listeners are notified and UserInfoReq is sent for every successful draw
            // type.
            Proxy.NotifyContentChanged(Contents.MyAccount, MyAccount.Inst, packet);
            Proxy.Send(UserInfoReq.Instance());

            // A boost ratio above 1 also requests the car and item lists from the server.
            if (packet.event_gacha_boost_ratio > 1)
            {
                Proxy.Send(ListCarReq.Instance());
                Proxy.Send(UserItemReq.Instance());
            }
        }
    }
}
