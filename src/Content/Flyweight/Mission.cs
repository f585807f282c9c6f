/*
 * Reads one mission row: its localize key, type, target value and rank, plus mito and cash rewards
 * that become a list of gifts. Main and daily missions share this type and are reached through two
 * separate pools.
 */
using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A main (Table/Server/Mission) or daily (Table/Server/DailyMission) mission: its type, the
    /// value to reach and its rewards. name is a localize key.
    /// </summary>
    public class Mission : Entity
    {
        public static MainMissionPool MAIN_POOL { get { return TableLoaderSingle<MainMissionPool>.INST; } }
        public static DailyMissionPool DAILY_POOL { get { return TableLoaderSingle<DailyMissionPool>.INST; } }

        public string NameID { get; private set; }
        /// <summary>
        /// Looked up on every read, so the text follows the current language.
        /// </summary>
        public string Name { get { return Localize.POOL.Create(NameID).ToString(); } }
        public string Type { get; private set; }
        /// <summary>
        /// Held as a long, so target values beyond the int range are kept.
        /// </summary>
        public long Value { get; private set; }
        public string Rank { get; private set; }
        public List<Gift> Gifts { get; private set; }

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string name, type, rank;
            long value;
            int mito, cash;
            row.Get(Consts.name, out name);
            row.Get(Consts.type, out type);
            row.Get(Consts.value, out value);
            row.Get(Consts.rank, out rank);
            row.Get(Consts.reward_mito, out mito);
            row.Get(Consts.reward_cash, out cash);

            NameID = name;
            Type = type;
            Value = value;
            Rank = rank;

            // Only a positive reward becomes a gift. A row with both rewards at zero gives an
            // empty list, and mito 500 with cash 0 gives a single Mito gift of 500.
            Gifts = new List<Gift>();
            if (0 < mito)
                Gifts.Add(new Gift { content = Define.Contents.Mito, value = mito });
            if (0 < cash)
                Gifts.Add(new Gift { content = Define.Contents.Cash, value = cash });
        }
    }
}
