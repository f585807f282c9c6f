using System.Collections.Generic;

namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Item

    /// <summary>
    /// The player's inventory: parts (fitted to a car or not) and stacks of usable items.
    /// </summary>
    public class Item : IBag<Instance.Item>
    {
        public static Item Inst;

        /// <summary>
        /// Room for unfitted items; set from the user info (a base plus what was bought).
        /// </summary>
        public int Capacity;

        public Item()
        {
            Inst = this;
        }

        /// <summary>
        /// Room left: Capacity less the items not fitted to a car.
        /// </summary>
        public int CalcEmptySpace
        {
            get
            {
                int used = list.FindAll(item => 0 == item.stock.carGID).Count;
                return Capacity - used;
            }
        }

        /// <summary>
        /// A fresh list of the items.
        /// </summary>
        public List<Instance.Item> ItemList { get { return new List<Instance.Item>(list); } }

        /// <summary>
        /// Adds an item, or replaces the one with the same GID; a part names its car, and is fitted
        /// to it when the car is in the garage.
        /// </summary>
        public override void Add(Instance.Item item)
        {
            Instance.Item old = Get(item.stock.GID);
            if (old == item)
                return;

            if (null != old)
                Remove(old.stock.GID);
            base.Add(item);
            item.Link();
        }

        public Instance.Item Get(long gid)
        {
            return Find(item => item.stock.GID == gid);
        }

        public void Remove(long gid)
        {
            Instance.Item item = Get(gid);
            if (null == item)
                return;

            item.Unequip();
            RemoveAll(i => i == item);
        }

        /// <summary>
        /// Drops the stacks that are used up.
        /// </summary>
        public void ClearInvalidItems()
        {
            RemoveAll(item => item.stock.stack <= 0);
        }

        /// <summary>
        /// The stack of a usable (extra) item by its table id, or null when the player holds none.
        /// </summary>
        public Instance.Item GetExtraItem(string id)
        {
            return Find(item => item.stock.ID == id && 0 < item.stock.stack);
        }

        /// <summary>
        /// Shows the decoration parts fitted to the car with that GID on target (the car being
        /// viewed), one SetDecorationEvent per part.
        /// </summary>
        public void Apply(long gid, IContent target)
        {
            Apply(list, gid, target);
        }

        /// <summary>
        /// Also used by MultiPlayerItem for the parts of other players' cars. Each part gives its
        /// colour from its option value, and the decal also its texture.
        /// </summary>
        public static void Apply(List<Instance.Item> items, long gid, IContent target)
        {
            foreach (Instance.Item item in items)
            {
                Instance.Item.Stock stock = item.stock;
                // Performance parts (slots 0 to 7) have nothing to show.
                if (0 == gid || gid != stock.carGID || stock.carSlot < Paint.Type.Paint)
                    continue;

                SetDecorationEvent evt = SetDecorationEvent.Instance();
                evt.vehicleGID = gid;
                evt.iContent = target;

                switch (stock.carSlot)
                {
                    case Paint.Type.Paint:
                        evt.action = Define.SetDecorationAction.CarPaint;
                        evt.attribPaint = new Flyweight.ItemAttrib.Paint();
                        evt.attribPaint.color = Utility.StringColorToColor(stock.optionVal, "Paint", stock.ID);
                        break;

                    case Paint.Type.Decal:
                        evt.action = Define.SetDecorationAction.CarDecal;
                        evt.attribDecal = new Flyweight.ItemAttrib.Decal();
                        evt.attribDecal.texture = Flyweight.ItemAttrib.Decal.POOL.Get(stock.ID).ItemTexture;
                        evt.attribDecal.color = Utility.StringColorToColor(stock.optionVal, "Decal", stock.ID);
                        break;

                    case Paint.Type.Light:
                        evt.action = Define.SetDecorationAction.CarLight;
                        evt.attribLight = new Flyweight.ItemAttrib.Light();
                        evt.attribLight.color = Utility.StringColorToColor(stock.optionVal, "Light", stock.ID);
                        break;

                    case Paint.Type.Muffler:
                        evt.action = Define.SetDecorationAction.CarMuffler;
                        evt.attribBoost = new Flyweight.ItemAttrib.Booster();
                        evt.attribBoost.color = Utility.StringColorToColor(stock.optionVal, "Booster", stock.ID);
                        break;
                }

                evt.Execute();
            }
        }

        /// <summary>
        /// The car slots of the decoration parts (see Vehicle.Stock.parts).
        /// </summary>
        public static class Paint
        {
            public static class Type
            {
                public const int Paint = 8;
                public const int Decal = 9;
                public const int Light = 10;
                public const int Muffler = 11;
            }
        }
    }
}
