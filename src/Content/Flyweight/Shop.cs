/*
 * Each good in the shop table becomes one Shop. Load copies its columns, and Link, which runs
 * after the tables are read, resolves the sold item into Product.
 */
namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A good of the shop table (Table/Server/Shop): shop_type is parts, additive, Expand, mito,
    /// cash, Paint, Decal, Light or Booster; shop_name and shop_desc are localize keys.
    /// </summary>
    public class Shop : Entity
    {
        /// <summary>
        /// This returns the shared pool instance, which is null until the pool has been created.
        /// </summary>
        public static ShopPool POOL { get { return TableLoaderSingle<ShopPool>.INST; } }

        public string ShopType { get; private set; }
        public string ShopNameID { get; private set; }
        public string ShopName { get { return Localize.POOL.Create(ShopNameID).ToString(); } }
        public string ShopDescID { get; private set; }
        public string ShopDesc { get { return Localize.POOL.Create(ShopDescID).ToString(); } }
        public int PriceCash { get; private set; }
        public int PriceMito { get; private set; }
        public string ItemId { get; private set; }
        public int ItemCount { get; private set; }
        public string ItemIamge { get; private set; }
        public bool Support { get; private set; }
        public bool IsVisibleOnItemShop { get; private set; }
        /// <summary>
        /// The item sold (null when ItemId is no item).
        /// </summary>
        public Item Product { get; private set; }

        /// <summary>
        /// Each column is read into a local first, because an auto-property cannot be passed as an
        /// out argument; the locals are then copied into the private setters.
        /// </summary>
        public override void Load(CSVRow row)
        {
            base.Load(row);

            string shopType, shopName, shopDesc, itemId, itemImage;
            int priceCash, priceMito, itemCount;
            bool support, visible;

            row.Get(Consts.shop_type, out shopType);
            row.Get(Consts.shop_name, out shopName);
            row.Get(Consts.shop_desc, out shopDesc);
            row.Get(Consts.price_cash, out priceCash);
            row.Get(Consts.price_mito, out priceMito);
            row.Get(Consts.item_id, out itemId);
            row.Get(Consts.item_count, out itemCount);
            row.Get(Consts.item_image, out itemImage);
            row.Get(Consts.support, out support);
            // The visibility column is looked up by a literal name, not a Consts entry, so
            // renaming that column in the table means changing this string too.
            row.Get("visible", out visible);

            ShopType = shopType;
            ShopNameID = shopName;
            ShopDescID = shopDesc;
            PriceCash = priceCash;
            PriceMito = priceMito;
            ItemId = itemId;
            ItemCount = itemCount;
            ItemIamge = itemImage;
            Support = support;
            IsVisibleOnItemShop = visible;
        }

        /// <summary>
        /// The item is resolved here rather than in Load, so the item table need not be read before
        /// the shop table; Product stays null until Link runs.
        /// </summary>
        public override void Link()
        {
            Item item;
            Item.POOL.Get(ItemId, out item);
            Product = item;
        }
    }
}
