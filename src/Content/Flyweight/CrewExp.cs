/*
 * A crew level row keyed by its level number: Load skips the base id column and builds the id from
 * the level, which lets CrewExpPool look rows up by level.
 */
namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A level and the total exp it takes.
    /// </summary>
    public class CrewExp : Entity
    {
        public static CrewExpPool POOL { get { return TableLoaderSingle<CrewExpPool>.INST; } }

        public int Level { get; private set; }
        public int TotalExp { get; private set; }

        public override void Load(CSVRow row)
        {
            int level, totalExp;
            row.Get(Consts.level, out level);
            row.Get(Consts.total_exp, out totalExp);

            SetID(level.ToString());
            Level = level;
            TotalExp = totalExp;
        }
    }
}
