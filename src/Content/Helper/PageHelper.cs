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

        /// <summary>
        /// As the item shop checks a price: true when the account holds it in cash (useCash) or
        /// mito; else false, with the not_enough_cash / not_enough_mito box whose Shop answer opens
        /// the currency page.
        /// </summary>
        public static bool CanPay(bool useCash, long price)
        {
            var stock = Instance.MyAccount.Inst.stock;
            if ((useCash ? stock.cash : stock.mito) >= price)
                return true;
            MessageBox.Open(Flyweight.Localize.POOL.Create("DC_Mobile").ToString(), Flyweight.Localize.POOL.Create(useCash ? "not_enough_cash" : "not_enough_mito").ToString(),
                Flyweight.Localize.POOL.Create("Shop").ToString(), Flyweight.Localize.POOL.Create("Cancel").ToString(), OpenMitoShop, delegate() {}, MessageBox.Type.Message);
            return false;
        }

        private static void Open(Define.ShopAction action)
        {
            ShopButtonEvent evt = ShopButtonEvent.Instance();
            evt.action = action;
            evt.Execute();
        }
    }
}
