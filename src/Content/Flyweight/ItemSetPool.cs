/*
 * Loads the item set table into a pool of ItemSet entities keyed by ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public class ItemSetPool : FlyweightPool<ItemSetPool, ItemSet>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.itemSet);

            DoLoad(Load, Link, null);
        }
    }
}
