namespace RALNEZO.Content.Helper
{
    /// <summary>
    /// Opens a shop page from anywhere, as the shop's own tab buttons (ShopButton) do; the
    /// "go to the shop" answers of the not-enough-mito and no-room messages use these.
    /// </summary>
    public static class PageHelper
    {
        /// <summary>
        /// The currency page, where mito packs are sold for cash.
        /// </summary>
        public static void OpenMitoShop()
        {
            Open(Define.ShopAction.OpenCash);
        }

        public static void OpenDecoShop()
        {
            Open(Define.ShopAction.OpenDecoration);
        }

        /// <summary>
        /// The item page, which also sells the room expansions.
        /// </summary>
        public static void OpenItemShop()
        {
            Open(Define.ShopAction.OpenItems);
        }

        private static void Open(Define.ShopAction action)
        {
            ShopButtonEvent evt = ShopButtonEvent.Instance();
            evt.action = action;
            evt.Execute();
        }
    }
}
