/*
 * Loads the achievement table at Consts.achievePath with the pool's own Load and Link.
 */
namespace RALNEZO.Content.Flyweight
{
    public class AchievePool : FlyweightPool<AchievePool, Achieve>
    {
        void Awake()
        {
            paths.Add(Consts.achievePath);

            DoLoad(Load, Link, null);
        }
    }
}
