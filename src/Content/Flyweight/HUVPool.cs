/*
 * Loads the HUV table into a pool of HUV entities keyed by ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public class HUVPool : FlyweightPool<HUVPool, HUV>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.huv);

            DoLoad(Load, Link, null);
        }
    }
}
