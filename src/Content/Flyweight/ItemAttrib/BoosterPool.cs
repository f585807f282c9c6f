/*
 * Loads the booster attribute table into a pool of Booster entries keyed by the decoration item's
 * ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public static partial class ItemAttrib
    {
        public class BoosterPool : FlyweightPool<BoosterPool, Booster>
        {
            void Awake()
            {
                paths.Add(Consts.boosterPath);

                DoLoad(Load, Link, null);
            }
        }
    }
}
