/*
 * Track pool: Awake queues the track table, which the loading controller reads later.
 */
namespace RALNEZO.Content.Flyweight
{
    public class TrackPool : FlyweightPool<TrackPool, Track>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.track);

            DoLoad(Load, Link, null);
        }
    }
}
