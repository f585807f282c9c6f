namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A stage of the event map.
    /// </summary>
    public class EventStage : IStage
    {
        public static EventStagePool POOL { get { return TableLoaderSingle<EventStagePool>.INST; } }

        protected override NormalNation FindNation(string nationID)
        {
            return EventNation.POOL.Get(nationID);
        }
    }
}
