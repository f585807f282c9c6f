using UnityEngine;

namespace RALNEZO.Content.Instance
{
    //************************************************************ Item

    /// <summary>
    /// An item the player (or a viewed player) owns: a part fitted to a car by carGID and carSlot,
    /// or a stack in the inventory when carGID is 0.
    /// </summary>
    public class Item : IInstance
    {
        private Stock mStock;

        public Item(UserItemRes.Item info) { Set(info.gid, info.id, info.stack, info.upgrade, info.optionval, info.cargid, info.carslot); }
        public Item(BuyShopItemRes.Item info) { Set(info.gid, info.id, info.stack, info.upgrade, info.optionval, info.cargid, info.carslot); }
        public Item(ModifyMessageboxRes.Item info) { Set(info.gid, info.id, info.stack, info.upgrade, info.optionval, info.cargid, info.carslot); }
        public Item(RewardMainMissionRes.Rewarditem info) { Set(info.gid, info.id, info.stack, info.upgrade, info.optionval, info.cargid, info.carslot); }
        public Item(GachaCarRes.Newitem info) { Set(info.gid, info.id, info.stack, info.upgrade, info.optionval, info.cargid, info.carslot); }
        public Item(UserInfo2Res.Item info) { Set(info.gid, info.id, info.stack, info.upgrade, info.optionval, info.cargid, info.carslot); }

        /// <summary>
        /// What is left of a stack after one was used up (an upgrade additive).
        /// </summary>
        public Item(long gid, string id, int count) { Set(gid, id, count, 0, 0, 0, 0); }

        /// <summary>
        /// The part after a successful upgrade, kept on the car and slot the old one was on.
        /// </summary>
        public Item(UpgradeItemRes packet, long cargid, int carslot) { Set(packet.gid, packet.id, 1, packet.upgrade, 0, cargid, carslot); }

        /// <summary>
        /// A part a PvP rival has fitted, known only by its id (and colour); it gets a dummy GID.
        /// </summary>
        public Item(string id, int color) { Set(IInstance.DummyGid, id, 1, 0, color, 0, 0); }
        public Item(string id) { Set(IInstance.DummyGid, id, 1, 0, 0, 0, 0); }

        public Stock stock
        {
            get { return mStock; }
            set
            {
                mStock = value;
                Dirty();
            }
        }

        /// <summary>
        /// The table entry behind a content object: the item's own, or the entry itself.
        /// </summary>
        public static Flyweight.Item GetFlyweight(IContent iContent)
        {
            if (iContent is Item)
                return (iContent as Item).stock.flyweight;

            return iContent as Flyweight.Item;
        }

        public void Update(ModifyMessageboxRes.Item info) { Unequip(); Set(info.gid, info.id, info.stack, info.upgrade, info.optionval, info.cargid, info.carslot); Link(); }
        public void Update(RewardMainMissionRes.Rewarditem info) { Unequip(); Set(info.gid, info.id, info.stack, info.upgrade, info.optionval, info.cargid, info.carslot); Link(); }

        /// <summary>
        /// Fits this part to the car with that GID, in the player's garage or among the viewed
        /// players' cars.
        /// </summary>
        public void Equip(long carGID, int carSlot)
        {
            Unequip();

            mStock.carGID = carGID;
            mStock.carSlot = carSlot;
            Dirty();

            Link();
        }

        /// <summary>
        /// Takes this part off its car; carGID becomes 0.
        /// </summary>
        public void Unequip()
        {
            if (0 == mStock.carGID)
                return;

            Vehicle vehicle = FindVehicle(mStock.carGID);
            if (null != vehicle)
                vehicle.OnPartsUnequip(this);

            mStock.carGID = 0;
            Dirty();
        }

        /// <summary>
        /// Puts this part into the parts of the car it names, when that car is known.
        /// </summary>
        public void Link()
        {
            if (0 == mStock.carGID || null == mStock.flyweight)
                return;

            Vehicle vehicle = FindVehicle(mStock.carGID);
            if (null != vehicle)
                vehicle.OnPartsEquip(this);
        }

        private static Vehicle FindVehicle(long carGID)
        {
            Vehicle vehicle = null;
            if (null != Bag.Vehicle.Inst)
                vehicle = Bag.Vehicle.Inst.Get(carGID);
            if (null == vehicle && null != Bag.MultiPlayerVehicle.Inst)
                vehicle = Bag.MultiPlayerVehicle.Inst.Get(carGID);
            return vehicle;
        }

        private void Set(long gid, string id, long stack, long upgrade, long optionVal, long carGID, long carSlot)
        {
            mStock.GID = gid;
            mStock.ID = id;
            mStock.stack = (int)stack;
            mStock.upgrade = (int)upgrade;
            mStock.optionVal = optionVal;
            mStock.carGID = carGID;
            mStock.carSlot = (int)carSlot;

            mStock.flyweight = null;
            if (false == string.IsNullOrEmpty(id) && false == Flyweight.Item.POOL.Get(id, out mStock.flyweight))
                Dev.Log.Error("cannot find item [" + id + "]");

            Dirty();
        }

        //************************************************************ Stock

        public struct Stock
        {
            public long GID;
            public string ID;
            public Flyweight.Item flyweight;

            /// <summary>
            /// Count held; 0 or less means used up.
            /// </summary>
            public int stack;
            public int upgrade;
            /// <summary>
            /// The item option: for paint, decal, light and booster parts their colour.
            /// </summary>
            public long optionVal;

            /// <summary>
            /// The car the part is fitted to (0: none) and its slot there (see Vehicle.Stock.parts).
            /// </summary>
            public long carGID;
            public int carSlot;
        }
    }
}
