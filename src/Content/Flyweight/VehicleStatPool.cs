/*
 * Car-stat pool: Awake queues the car-stat table, which upgrade rows name by id.
 */
namespace RALNEZO.Content.Flyweight
{
    public class VehicleStatPool : FlyweightPool<VehicleStatPool, VehicleStat>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.carStat);

            DoLoad(Load, Link, null);
        }
    }
}
