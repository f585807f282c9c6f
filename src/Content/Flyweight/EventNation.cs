namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A nation of the event map (Table/Server/WorldList rows of type event).
    /// </summary>
    public class EventNation : NormalNation
    {
        public static new EventNationPool POOL { get { return TableLoaderSingle<EventNationPool>.INST; } }
    }
}
