/*
 * Loads the opening table into a pool of Opening pages keyed by ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public class OpeningPool : FlyweightPool<OpeningPool, Opening>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.opening);

            DoLoad(Load, Link, null);
        }
    }
}
