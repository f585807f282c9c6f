using System.Collections.Generic;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// The enchant steps of one part: by upgrade level, what the step costs and the stat it adds.
    /// </summary>
    public class PartsUpgradeStat : Entity
    {
        public static PartsUpgradeStatPool POOL { get { return TableLoaderSingle<PartsUpgradeStatPool>.INST; } }

        public struct Step
        {
            public int cost;
            public int stat;
        }

        private Dictionary<int, Step> steps = new Dictionary<int, Step>();

        public override void Load(CSVRow row)
        {
            base.Load(row);
            Add(row);
        }

        public void Add(CSVRow row)
        {
            int upgrade;
            Step step;

            row.Get(Consts.upgrade, out upgrade);
            row.Get(Consts.price, out step.cost);
            row.Get(Consts.stat, out step.stat);

            steps[upgrade] = step;
        }

        /// <summary>
        /// A level with no row gives a zero step.
        /// </summary>
        public Step Get(int upgrade)
        {
            Step step;
            steps.TryGetValue(upgrade, out step);
            return step;
        }
    }
}
