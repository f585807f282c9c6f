/*
 * Loads the HUV group table into a pool of HUVGroup entities keyed by ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public class HUVGroupPool : FlyweightPool<HUVGroupPool, HUVGroup>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.huvGroup);

            DoLoad(Load, Link, null);
        }
    }
}
