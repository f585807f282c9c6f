/*
 * Loads the event stage table into a pool of EventStage rows keyed by their ID.
 */
namespace RALNEZO.Content.Flyweight
{
    public class EventStagePool : FlyweightPool<EventStagePool, EventStage>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.eventStage);

            DoLoad(Load, Link, null);
        }
    }
}
