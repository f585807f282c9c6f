/*
 * VIP pool: it loads the VIP table and adds a lookup by level number rather than id.
 */
namespace RALNEZO.Content.Flyweight
{
    public class VIPPool : FlyweightPool<VIPPool, VIP>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.vip);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// The row of a level, or null.
        /// </summary>
        public VIP Get(long level)
        {
            // This scans every entry and matches the Level column, not the id; the first match
            // wins, and no match asserts and then gives null.
            foreach (var pair in list)
            {
                if (level == pair.Value.Level)
                    return pair.Value;
            }

            Evaluation.ASSERT(false, "[RALNEZO] Cannot find VIP level : " + level);
            return null;
        }
    }
}
