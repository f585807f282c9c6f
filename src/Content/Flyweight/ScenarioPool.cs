/*
 * Scenario pool: Awake queues the scenario table for the loading controller to read.
 */
namespace RALNEZO.Content.Flyweight
{
    public class ScenarioPool : FlyweightPool<ScenarioPool, Scenario>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.scenario);

            DoLoad(Load, Link, null);
        }
    }
}
