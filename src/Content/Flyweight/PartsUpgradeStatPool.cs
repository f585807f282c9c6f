namespace RALNEZO.Content.Flyweight
{
    public class PartsUpgradeStatPool : FlyweightPool<PartsUpgradeStatPool, PartsUpgradeStat>
    {
        void Awake()
        {
            paths.Add(Consts.partsUpgradeStat);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// Rows that repeat an item id add an upgrade level to that item.
        /// </summary>
        protected override void Load(CSVRow row)
        {
            string id;
            row.Get(Consts.id, out id);

            PartsUpgradeStat parts;
            if (Get(id, out parts))
            {
                parts.Add(row);
                return;
            }

            base.Load(row);
        }

        /// <summary>
        /// Mito that enchanting the item from this upgrade level costs; 0 for an item or level
        /// with no row.
        /// </summary>
        public int GetEnchantCost(string itemID, int upgrade)
        {
            PartsUpgradeStat parts;
            return Get(itemID, out parts) ? parts.Get(upgrade).cost : 0;
        }

        /// <summary>
        /// Stat that the item's enchant level adds; 0 for an item or level with no row.
        /// </summary>
        public int GetEnchantStat(string itemID, int upgrade)
        {
            PartsUpgradeStat parts;
            return Get(itemID, out parts) ? parts.Get(upgrade).stat : 0;
        }
    }
}
