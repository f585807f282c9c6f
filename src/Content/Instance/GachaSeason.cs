namespace RALNEZO.Content.Instance
{
    //************************************************************ GachaSeason

    /// <summary>
    /// Gacha prices and the current and next season, as the gacha list gave them.
    /// </summary>
    public class GachaSeason : IInstance
    {
        private Stock mStock;

        public GachaSeason(ref Stock _stock)
        {
            stock = _stock;
        }

        public Stock stock
        {
            get { return mStock; }
            set
            {
                mStock = value;
                Dirty();
            }
        }

        public struct Stock
        {
            public int priceCash1;
            public int priceCash10;
            public GachaListRes.Seasons curSeason;
            public GachaListRes.Seasons nextSeason;
        }
    }
}
