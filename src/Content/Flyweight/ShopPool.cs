/*
 * Shop pool: Awake queues the shop table, which the loading controller reads later.
 */
namespace RALNEZO.Content.Flyweight
{
    public class ShopPool : FlyweightPool<ShopPool, Shop>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.shop);

            DoLoad(Load, Link, null);
        }
    }
}
