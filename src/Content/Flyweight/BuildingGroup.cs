namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A group of roadside buildings a stage places.
    /// </summary>
    public class BuildingGroup : Entity
    {
        public static BuildingGroupPool POOL { get { return TableLoaderSingle<BuildingGroupPool>.INST; } }
    }
}
