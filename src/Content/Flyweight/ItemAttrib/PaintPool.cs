/*
 * Loads the paint attribute table into a pool of Paint entries keyed by the item's ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public static partial class ItemAttrib
    {
        public class PaintPool : FlyweightPool<PaintPool, Paint>
        {
            void Awake()
            {
                paths.Add(Consts.paintPath);

                DoLoad(Load, Link, null);
            }
        }
    }
}
