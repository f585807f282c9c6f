/*
 * Reaches the achievement table through POOL, the TableLoaderSingle instance of AchievePool.
 */
namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// An achievement.
    /// </summary>
    public class Achieve : Entity
    {
        public static AchievePool POOL { get { return TableLoaderSingle<AchievePool>.INST; } }
    }
}
