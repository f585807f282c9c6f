/*
 * Loads the main mission table into a pool of Mission entities keyed by ID; daily missions have a
 * separate pool.
 */
namespace RALNEZO.Content.Flyweight
{
    public class MainMissionPool : FlyweightPool<MainMissionPool, Mission>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.mainMission);

            DoLoad(Load, Link, null);
        }
    }
}
