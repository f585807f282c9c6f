/*
 * Traffic pool: Awake queues the traffic table for the loading controller to read.
 */
namespace RALNEZO.Content.Flyweight
{
    public class TrafficPool : FlyweightPool<TrafficPool, Traffic>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.traffic);

            DoLoad(Load, Link, null);
        }
    }
}
