namespace RALNEZO.Content.Instance
{
    //************************************************************ Banner

    /// <summary>
    /// A line of text that scrolls across the lobby banner strip, from a server notify event: a
    /// notice banner, or news of another player's upgrade or gacha car. A looping banner comes back
    /// intervalSec seconds after it was last spotted.
    /// </summary>
    public class Banner : IInstance
    {
        private Stock mStock;

        /// <summary>
        /// The notice banner of the server; nparam is its interval in seconds.
        /// </summary>
        public Banner(NotifyEventRes packet, bool loop)
        {
            Set(packet, loop);
        }

        /// <summary>
        /// News of a car upgrade (loop false) or a gacha car (loop true).
        /// </summary>
        public Banner(bool loop, NotifyEventRes packet)
        {
            Set(packet, loop);
        }

        /// <summary>
        /// News of a part upgrade, shown once.
        /// </summary>
        public Banner(NotifyEventRes packet)
        {
            Set(packet, false);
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

        private void Set(NotifyEventRes packet, bool loop)
        {
            mStock.type = (Define.NotifyEventType)packet.eventtype;
            mStock.title = packet.title;
            mStock.text = packet.text;
            mStock.loop = loop;
            mStock.intervalSec = packet.nparam;
            mStock.lastSpotted = float.MinValue;
            Dirty();
        }

        public struct Stock
        {
            public Define.NotifyEventType type;
            public string title;
            public string text;
            public bool loop;
            public float intervalSec;
            /// <summary>
            /// Time.time when the banner last left the strip.
            /// </summary>
            public float lastSpotted;
        }
    }
}
