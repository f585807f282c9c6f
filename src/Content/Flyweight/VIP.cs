namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A VIP level: its id is the localize key of its name, next_level_to_cash the cash bought to
    /// reach the next level. The effects of a level are its column of the VIPEffect table.
    /// </summary>
    public class VIP : Entity
    {
        public static VIPPool Pool { get { return TableLoaderSingle<VIPPool>.INST; } }

        public int Level { get; private set; }
        public string Image { get; private set; }
        public int NextLevelToCash { get; private set; }

        public override void Load(CSVRow row)
        {
            base.Load(row);

            int level, cash;
            string image;
            row.Get(Consts.level, out level);
            row.Get(Consts.image, out image);
            row.Get("next_level_to_cash", out cash);

            Level = level;
            Image = image;
            NextLevelToCash = cash;
        }

        /// <summary>
        /// The effect's value at this level; an unknown effect or level gives 0.
        /// </summary>
        public int GetEffectValue(string effectid)
        {
            System.Collections.Generic.List<int> values = TableLoaderSingle<VIPEffectPool>.INST.Get(effectid);
            if (null == values || values.Count <= Level || Level < 0)
                return 0;

            return values[Level];
        }
    }
}
