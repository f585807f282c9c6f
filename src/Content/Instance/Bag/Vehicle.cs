using System.Collections.Generic;

namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Vehicle

    /// <summary>
    /// The player's garage.
    /// </summary>
    public class Vehicle : IBag<Instance.Vehicle>
    {
        public static Vehicle Inst;

        /// <summary>
        /// Garage room; set from the user info (a base plus what was bought).
        /// </summary>
        public int Capacity;

        public Vehicle()
        {
            Inst = this;
        }

        /// <summary>
        /// A fresh list of the cars.
        /// </summary>
        public List<Instance.Vehicle> VehicleList { get { return new List<Instance.Vehicle>(list); } }

        /// <summary>
        /// Adds a car, or replaces the one with the same GID, with the parts of the inventory that
        /// are fitted to it.
        /// </summary>
        public override void Add(Instance.Vehicle vehicle)
        {
            Remove(vehicle.stock.GID);
            base.Add(vehicle);

            if (null != Item.Inst)
                Fit(vehicle, Item.Inst);
        }

        public Instance.Vehicle Get(long gid)
        {
            return Find(vehicle => vehicle.stock.GID == gid);
        }

        public void Remove(long gid)
        {
            RemoveAll(vehicle => vehicle.stock.GID == gid);
        }

        /// <summary>
        /// Fits to a car the parts of items that name it. Also used by MultiPlayerVehicle.
        /// </summary>
        public static void Fit(Instance.Vehicle vehicle, IEnumerable<Instance.Item> items)
        {
            foreach (Instance.Item item in items)
            {
                if (vehicle.stock.GID == item.stock.carGID && null != item.stock.flyweight)
                    vehicle.OnPartsEquip(item);
            }
        }
    }
}
