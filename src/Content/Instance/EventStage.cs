namespace RALNEZO.Content.Instance
{
    //************************************************************ EventStage

    /// <summary>
    /// A stage open only on certain days, as the server's event stage list gives it; its table
    /// entry (Flyweight.EventStage) is linked by id.
    /// </summary>
    public class EventStage : IStage
    {
        private Stock mStock;

        public EventStage(ListEventStageRes.Stage info)
        {
            isEventStage = true;

            mStock.ID = info.id;
            mStock.nationID = info.nation_id;
            mStock.stamina = info.stamina;
            mStock.questID = info.quest_id;
            mStock.itemParam = info.itemparam;
            mStock.startDate = info.startdate;
            mStock.endDate = info.enddate;
            mStock.state = ToClientState(info.state);
            mStock.param = info.param;
            mStock.cDate = info.cdate;

            mStock.flyweight = null;
            if (false == Flyweight.EventStage.POOL.Get(mStock.ID, out mStock.flyweight))
            {
                Evaluation.ASSERT(false, "[RALNEZO] Cannot find event stage [" + mStock.ID + "]");
            }

            Dirty();
        }

        public Stock stock
        {
            get { return mStock; }
            set
            {
                mStock = value;
                Dirty();
            }
        }

        public override bool IsPlayedNever()
        {
            return (Define.StageState.None == stock.state);
        }

        /// <summary>
        /// The server lists only the event stages that are open.
        /// </summary>
        public override bool IsLocked()
        {
            return false;
        }

        // Same server states as the normal stages: 0 none, 1 played, 2 cleared.
        public override long ToServerState(Define.StageState state)
        {
            switch (state)
            {
                case Define.StageState.Cleared: return 2;
                case Define.StageState.Played:  return 1;
                default:                        return 0;
            }
        }

        public override Define.StageState ToClientState(long state)
        {
            switch (state)
            {
                case 1L: return Define.StageState.Played;
                case 2L: return Define.StageState.Cleared;
                default: return Define.StageState.None;
            }
        }

        //************************************************************ Stock

        public struct Stock
        {
            public string ID;
            public Flyweight.EventStage flyweight;

            public string nationID;
            public long stamina;
            public string questID;
            /// <summary>
            /// The reward, in the form Gift.Create reads.
            /// </summary>
            public string itemParam;
            public long startDate;
            public long endDate;

            public Define.StageState state;
            public string param;
            public long cDate;
        }
    }
}
