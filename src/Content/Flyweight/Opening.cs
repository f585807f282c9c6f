namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A page of the opening shown at first start.
    /// </summary>
    public class Opening : Entity
    {
        public static OpeningPool POOL { get { return TableLoaderSingle<OpeningPool>.INST; } }
    }
}
