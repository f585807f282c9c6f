using System.Collections.Generic;

namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ EventStage

    /// <summary>
    /// The event stages open now, from the server's event stage list.
    /// </summary>
    public class EventStage : IBag<Instance.EventStage>
    {
        public static EventStage Inst;

        public EventStage()
        {
            Inst = this;
        }

        public Instance.EventStage Get(string id)
        {
            return Find(stage => stage.stock.ID == id);
        }

        /// <summary>
        /// The event stages of one nation, in the order the server listed them.
        /// </summary>
        public List<IStage> Collect(string nationID)
        {
            return list.FindAll(stage => stage.stock.nationID == nationID).ConvertAll<IStage>(stage => stage);
        }
    }
}
