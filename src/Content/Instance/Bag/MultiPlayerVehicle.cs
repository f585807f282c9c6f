namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ MultiPlayerVehicle

    /// <summary>
    /// Other players' cars (viewed players, PvP rivals).
    /// </summary>
    public class MultiPlayerVehicle : IBag<Instance.Vehicle>
    {
        public static MultiPlayerVehicle Inst;

        public MultiPlayerVehicle()
        {
            Inst = this;
        }

        /// <summary>
        /// Adds a car, or replaces the one with the same GID, with the known parts fitted to it.
        /// </summary>
        public override void Add(Instance.Vehicle vehicle)
        {
            RemoveAll(v => v.stock.GID == vehicle.stock.GID);
            base.Add(vehicle);

            if (null != MultiPlayerItem.Inst)
                Vehicle.Fit(vehicle, MultiPlayerItem.Inst);
        }

        public Instance.Vehicle Get(long gid)
        {
            return Find(vehicle => vehicle.stock.GID == gid);
        }
    }
}
