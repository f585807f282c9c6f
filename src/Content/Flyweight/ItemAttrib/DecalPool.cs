/*
 * Loads the decal attribute table into a pool of Decal entries keyed by the item's ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public static partial class ItemAttrib
    {
        public class DecalPool : FlyweightPool<DecalPool, Decal>
        {
            void Awake()
            {
                paths.Add(Consts.decalPath);

                DoLoad(Load, Link, null);
            }
        }
    }
}
