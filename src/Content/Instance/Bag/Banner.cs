namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Banner

    /// <summary>
    /// The banners waiting for the lobby strip, first to show first.
    /// </summary>
    public class Banner : IBag<Instance.Banner>
    {
        public static Banner Inst;

        public Banner()
        {
            Inst = this;
        }

        public bool IsExist(string text)
        {
            return null != Find(banner => banner.stock.text == text);
        }

        public Instance.Banner Peek()
        {
            return 0 == list.Count ? null : list[0];
        }

        public Instance.Banner Pop()
        {
            Instance.Banner banner = Peek();
            if (null != banner)
            {
                list.RemoveAt(0);
                Dirty();
            }
            return banner;
        }

        public void AddLast(Instance.Banner banner)
        {
            Add(banner);
        }

        /// <summary>
        /// Adds a banner and orders the queue by when each is due again (lastSpotted +
        /// intervalSec).
        /// </summary>
        public void AddAndSort(Instance.Banner banner)
        {
            list.Add(banner);
            list.Sort((a, b) => (a.stock.lastSpotted + a.stock.intervalSec).CompareTo(b.stock.lastSpotted + b.stock.intervalSec));
            Dirty();
        }

        /// <summary>
        /// The server's notice banner replaces the one it sent before.
        /// </summary>
        public void SetRemoteBanner(Instance.Banner banner)
        {
            RemoveAll(b => Define.NotifyEventType.Banner == b.stock.type);
            AddAndSort(banner);
        }
    }
}
