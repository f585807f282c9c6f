/*
 * Loads the daily mission table at Consts.TablePath.dailyMission as Mission rows.
 */
namespace RALNEZO.Content.Flyweight
{
    public class DailyMissionPool : FlyweightPool<DailyMissionPool, Mission>
    {
        void Awake()
        {
            paths.Add(Consts.TablePath.dailyMission);

            DoLoad(Load, Link, null);
        }
    }
}
