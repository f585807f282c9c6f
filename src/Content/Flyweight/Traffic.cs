namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A traffic car on the road.
    /// </summary>
    public class Traffic : Entity
    {
        public static TrafficPool POOL { get { return TableLoaderSingle<TrafficPool>.INST; } }
    }
}
