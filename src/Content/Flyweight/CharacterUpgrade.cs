/*
 * Holds one driver's level steps under a single id: the first row of an id arrives through Load,
 * and the pool passes later rows with the same id to Add. Each Add sorts the list by level again.
 * Link turns every step's skill ids and values into Option values, and Get picks the step for a
 * level.
 */
using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A driver's level line, one table per driver: one row per level step, all under one id. A
    /// level reads the row of the highest step not above it.
    /// </summary>
    public class CharacterUpgrade : Entity
    {
        public static CharacterUpgradePool POOL { get { return TableLoaderSingle<CharacterUpgradePool>.INST; } }

        public class Level
        {
            public int level;
            public RALNEZO.Ability.Status statRaw;
            public Option.Value skill1;
            public Option.Value skill2;

            public string skill1ID;
            public string skill2ID;
        }

        private List<Level> levels = new List<Level>();

        /// <summary>
        /// These read the lowest and highest steps; they and Get expect at least one step, and Load
        /// always adds one.
        /// </summary>
        public Option.Value MinSkill1 { get { return levels[0].skill1; } }
        public Option.Value MaxSkill1 { get { return levels[levels.Count - 1].skill1; } }
        public Option.Value MaxSkill2 { get { return levels[levels.Count - 1].skill2; } }

        public override void Load(CSVRow row)
        {
            base.Load(row);
            Add(row);
        }

        public void Add(CSVRow row)
        {
            Level lv = new Level();

            row.Get(Consts.level, out lv.level);
            row.Get(Consts.stat_speed, out lv.statRaw.speedAbstract);
            row.Get(Consts.stat_accel, out lv.statRaw.accelAbstract);
            row.Get(Consts.stat_crash, out lv.statRaw.crashAbstract);
            row.Get(Consts.stat_boost, out lv.statRaw.boostAbstract);
            row.Get(Consts.skill1, out lv.skill1ID);
            // The skill values are parsed into the skill fields here and read back in Link
            // together with the ids.
            row.Get("value1", out lv.skill1.value);
            row.Get(Consts.skill2, out lv.skill2ID);
            row.Get("value2", out lv.skill2.value);

            levels.Add(lv);
            // Sorting after each add keeps Get's scan correct whatever order the rows arrive in.
            levels.Sort((a, b) => a.level.CompareTo(b.level));
        }

        public override void Link()
        {
            foreach (Level lv in levels)
            {
                lv.skill1 = Option.Value.Link(lv.skill1ID, lv.skill1.value);
                lv.skill2 = Option.Value.Link(lv.skill2ID, lv.skill2.value);
            }
        }

        public Level Get(int level)
        {
            // Example: with steps 1, 5 and 10, level 7 gives step 5; level 0 gives step 1, because
            // the lowest step is the fallback.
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
