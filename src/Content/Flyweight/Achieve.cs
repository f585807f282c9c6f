namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// An achievement.
    /// </summary>
    public class Achieve : IFlyweight
    {
        public static AchievePool POOL { get { return TableLoaderSingle<AchievePool>.INST; } }
    }
}
