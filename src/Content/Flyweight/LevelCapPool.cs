/*
 * Loads the level cap table and adds a lookup by level number.
 */
namespace RALNEZO.Content.Flyweight
{
    public class LevelCapPool : FlyweightPool<LevelCapPool, LevelCap>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.levelCap);

            DoLoad(Load, Link, null);
        }

        /// <summary>
        /// Turns the level into the same text LevelCap uses as its ID, e.g. 12 becomes "12".
        /// </summary>
        public bool Get(int level, out LevelCap entity)
        {
            return Get(level.ToString(), out entity);
        }
    }
}
