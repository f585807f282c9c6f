namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ MultiPlayerItem

    /// <summary>
    /// The parts fitted to other players' cars (viewed players, PvP rivals), kept to dress those
    /// cars.
    /// </summary>
    public class MultiPlayerItem : IBag<Instance.Item>
    {
        public static MultiPlayerItem Inst;

        public MultiPlayerItem()
        {
            Inst = this;
        }

        /// <summary>
        /// Adds a part, or replaces the one with the same GID, and fits it to its car when that car
        /// is known.
        /// </summary>
        public override void Add(Instance.Item item)
        {
            RemoveAll(i => i.stock.GID == item.stock.GID && i != item);
            if (list.Contains(item))
                return;

            base.Add(item);
            item.Link();
        }

        public void Apply(long gid, IContent target)
        {
            Item.Apply(list, gid, target);
        }
    }
}
