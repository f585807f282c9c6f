/*
 * Loads the item table into a pool of Item entities keyed by ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public class ItemPool : FlyweightPool<ItemPool, Item>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.item);

            DoLoad(Load, Link, null);
        }
    }
}
