/*
 * Loads the crew exp table; Get(int) finds a row by turning the level into the id that CrewExp
 * builds.
 */
namespace RALNEZO.Content.Flyweight
{
    public class CrewExpPool : FlyweightPool<CrewExpPool, CrewExp>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.crewExp);

            DoLoad(Load, Link, null);
        }

        public bool Get(int level, out CrewExp entity)
        {
            return Get(level.ToString(), out entity);
        }
    }
}
