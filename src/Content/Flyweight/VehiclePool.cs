/*
 * Vehicle pool: Awake queues the car table, which the loading controller reads later.
 */
namespace RALNEZO.Content.Flyweight
{
    public class VehiclePool : FlyweightPool<VehiclePool, Vehicle>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.vehicle);

            DoLoad(Load, Link, null);
        }
    }
}
