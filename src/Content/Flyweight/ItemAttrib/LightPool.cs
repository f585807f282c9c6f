/*
 * Loads the light attribute table into a pool of Light entries keyed by the item's ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public static partial class ItemAttrib
    {
        public class LightPool : FlyweightPool<LightPool, Light>
        {
            void Awake()
            {
                paths.Add(Consts.lightPath);

                DoLoad(Load, Link, null);
            }
        }
    }
}
