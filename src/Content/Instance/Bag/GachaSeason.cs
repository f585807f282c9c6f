namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ GachaSeason

    /// <summary>
    /// The gacha seasons and prices the server listed; the first entry is read.
    /// </summary>
    public class GachaSeason : IBag<Instance.GachaSeason>
    {
        public static GachaSeason Inst;

        public GachaSeason()
        {
            Inst = this;
        }

        /// <summary>
        /// The entry at index, or null when there is none.
        /// </summary>
        public Instance.GachaSeason Get(int index)
        {
            if (index < 0 || list.Count <= index)
                return null;

            return list[index];
        }
    }
}
