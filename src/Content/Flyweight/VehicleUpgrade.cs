using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A car's upgrade line: one row per level step, all rows under one id. A level reads the row
    /// of the highest step not above it, so rows at levels 1, 20 and 40 cover levels 1 to MaxLevel.
    /// </summary>
    public class VehicleUpgrade : Entity
    {
        public static VehicleUpgradePool POOL { get { return TableLoaderSingle<VehicleUpgradePool>.INST; } }

        public class Level
        {
            public int level;
            public int upgradeMito;
            public int resellMito;
            public Option.Value skill;
            public RALNEZO.Ability.Status statRaw;

            public string skillID;
            public string statID;
        }

        private List<Level> levels = new List<Level>();

        public int MaxLevel { get; private set; }

        public override void Load(CSVRow row)
        {
            base.Load(row);
            Add(row);
        }

        /// <summary>
        /// Adds the level of one more row of this line.
        /// </summary>
        public void Add(CSVRow row)
        {
            Level lv = new Level();
            int skillValue;

            row.Get(Consts.level, out lv.level);
            row.Get(Consts.price, out lv.upgradeMito);
            row.Get(Consts.resell, out lv.resellMito);
            row.Get(Consts.skill, out lv.skillID);
            row.Get(Consts.value, out skillValue);
            row.Get(Consts.stat, out lv.statID);
            lv.skill.value = skillValue;

            levels.Add(lv);
            levels.Sort((a, b) => a.level.CompareTo(b.level));

            if (MaxLevel < lv.level)
                MaxLevel = lv.level;
        }

        public override void Link()
        {
            foreach (Level lv in levels)
            {
                lv.skill = Option.Value.Link(lv.skillID, lv.skill.value);

                VehicleStat stat;
                if (VehicleStat.POOL.Get(lv.statID, out stat))
                    lv.statRaw = stat.Stat;
            }
        }

        public Level Get(int level)
        {
            Level found = levels[0];
            foreach (Level lv in levels)
            {
                if (level < lv.level)
                    break;
                found = lv;
            }
            return found;
        }
    }
}
