namespace RALNEZO.Content.Flyweight
{
    public class PacketResultPool : FlyweightPool<PacketResultPool, PacketResult>
    {
        void Awake()
        {
            paths.Add(Consts.localizePacketResultPath);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// The text of a result by its key, with the code; a key with no row gives the key itself.
        /// </summary>
        public Instance.PacketResult Create(int num, string ID)
        {
            PacketResult fly;
            if (Get(ID, out fly))
                return new Instance.PacketResult(fly, num);

            return new Instance.PacketResult(ID, num);
        }
    }
}
