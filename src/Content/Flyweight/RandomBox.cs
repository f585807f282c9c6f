using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A box of rewards, one row per entry, all under the box id. type is the box's kind (item,
    /// mito, cash, random); each entry names its rewardtype (item, vehicle, character, mito,
    /// cash), target, count and chance.
    /// </summary>
    public class RandomBox : Entity
    {
        public static RandomBoxPool POOL { get { return TableLoaderSingle<RandomBoxPool>.INST; } }

        public struct Entry
        {
            public string type;
            public string targetID;
            public int count;
            public int chance;
            public long prop_etc;
        }

        public string Type { get; private set; }
        public List<Entry> Items { get; private set; }

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string type;
            row.Get(Consts.type, out type);
            Type = type;

            Items = new List<Entry>();
            Add(row);
        }

        public void Add(CSVRow row)
        {
            Entry entry;
            row.Get(Consts.rewardtype, out entry.type);
            row.Get(Consts.item_id, out entry.targetID);
            row.Get(Consts.item_count, out entry.count);
            row.Get(Consts.chance, out entry.chance);
            row.Get(Consts.prop_etc, out entry.prop_etc);

            Items.Add(entry);
        }

        /// <summary>
        /// Draws one entry by chance and gives its item, vehicle or character; an entry of
        /// another kind, or an empty box, gives null.
        /// </summary>
        public IFlyweight Dice()
        {
            int total = 0;
            foreach (Entry entry in Items)
                total += entry.chance;

            if (0 >= total)
                return null;

            int dice = UnityEngine.Random.Range(0, total);
            foreach (Entry entry in Items)
            {
                dice -= entry.chance;
                if (0 <= dice)
                    continue;

                switch (entry.type)
                {
                    case "item": return Item.POOL.Get(entry.targetID);
                    case "vehicle": return Vehicle.POOL.Get(entry.targetID);
                    case "character": return Character.POOL.Get(entry.targetID);
                }
                return null;
            }
            return null;
        }
    }
}
