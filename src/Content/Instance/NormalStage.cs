/*
 * Tracks the player's progress on one normal stage: ID, state, server parameter and a date, linked
 * to its stage definition from the normal stage pool. Server state numbers 0, 1 and 2 map to None,
 * Played and Cleared and back. A stage with a required stage counts as locked until that stage
 * exists in the normal stage bag with state value 2. Every constructor and Update fill the fields
 * and then relink the definition from the pool.
 */
using UnityEngine;
using RALNEZO.Content.Instance.Bag;
using RALNEZO.Content.Flyweight;

namespace RALNEZO.Content.Instance
{
    //************************************************************ NormalStage

    public class NormalStage : IStage
    {
        //
        //  normal state
        //    NS_NONE       = 0,   // 초기 상태
        //    NS_PLAY       = 1,  // 진행 중
        //    NS_COMPLETE   = 2     // 종료(클리어)
        //

        private Stock mStock;

        private NormalStage()
        {
            isEventStage = false;
        }

        public NormalStage(ListStageRes.Stage info)
        {
            isEventStage = false;

            mStock.ID = info.id;
            mStock.state = ToClientState(info.state);
            mStock.param = info.param;
            mStock.cDate = info.cdate;

            Link(ref mStock);

            Dirty();
        }

        public NormalStage(StartStageRes info)
        {
            isEventStage = false;

            mStock.ID = info.id;
            // A stage that has just started, or is known only by its ID, begins unplayed with no
            // parameter and date 0.
            mStock.state = Define.StageState.None;
            mStock.param = string.Empty;
            mStock.cDate = 0;

            Link(ref mStock);

            Dirty();
        }

        public NormalStage(string id)
        {
            isEventStage = false;

            mStock.ID = id;
            mStock.state = Define.StageState.None;
            mStock.param = string.Empty;
            mStock.cDate = 0;

            Link(ref mStock);

            Dirty();
        }

        public NormalStage(Stock stock)
        {
            isEventStage = false;

            // Copies the fields and relinks from the pool instead of reusing the source's
            // flyweight.
            mStock.ID = stock.ID;
            mStock.state = stock.state;
            mStock.param = stock.param;
            mStock.cDate = stock.cDate;

            Link(ref mStock);

            Dirty();
        }

        public NormalStage(ref Stock _stock)
        {
            isEventStage = false;

            // Links the caller's Stock first; because it is passed by reference, the caller's copy
            // gains the flyweight too. It is then stored through the setter.
            Link(ref _stock);

            stock = _stock;
        }

        public Stock stock
        {
            get 
            { 
                return mStock; 
            }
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

        public override bool IsLocked()
        {
            // A stage without a required stage definition is always open.
            if (null == stock.flyweight.ReqStageFly) return false; // 잠김요구 조건이 없음

            var stage = Bag.NormalStage.Inst.Get(stock.flyweight.ReqStageFly.ID);

            if (null == stage)              return true;
            // Unlocked only when the required stage exists in the bag and its state's integer
            // value is 2; a missing entry counts as locked.
            return false == (2 == (int)stage.stock.state);
        }

        // ---------------------------------------------------------- //
        // 스테이지 주요 상태 체크 기준
        // ---------------------------------------------------- //

        public override long ToServerState(Define.StageState state)
        {
            // Unknown states map to 0, and the reverse mapping turns any server value other than 1
            // or 2 into None, so all three states survive a round trip.
            System.Int32 rt = 0;

            switch (state)
            {
                case Define.StageState.Cleared: rt = 2; break;
                case Define.StageState.Played:  rt = 1; break;
                default:                        rt = 0; break;
            }
            return rt;
        }

        public override Define.StageState ToClientState(long state)
        {
            Define.StageState rt = Define.StageState.None;

            switch (state)
            {
                case 1L: rt = Define.StageState.Played; break;
                case 2L: rt = Define.StageState.Cleared; break;
                default: rt = Define.StageState.None; break;
            }
            return rt;
        }

        /// <summary>
        /// Refreshes an existing instance from a list entry, using the same steps as the list
        /// constructor.
        /// </summary>
        public void Update(ListStageRes.Stage info)
        {
            isEventStage = false;

            mStock.ID = info.id;
            mStock.state = ToClientState(info.state);
            mStock.param = info.param;
            mStock.cDate = info.cdate;

            Link(ref mStock);

            Dirty();
        }

        private void Link(ref Stock stock)
        {
            stock.flyweight = null;

            if (false == Flyweight.NormalStage.POOL.Get(stock.ID, out stock.flyweight))
            {
                // A failed lookup raises an assertion that includes the stage ID.
                Evaluation.ASSERT(false, "[RALNEZO] Cannot find normal stage [" + stock.ID + "]");
            }
        }

        //************************************************************ Stock

        public struct Stock
        {
            public string ID;
            public Flyweight.NormalStage flyweight;

            public Define.StageState state;
            public string param;
            public long cDate;

            /// <summary>
            /// Resets only state, param and cDate, setting cDate to -1 rather than the
            /// constructors' 0; ID and flyweight are kept.
            /// </summary>
            public void Init()
            {
                state = Define.StageState.None;

                param = string.Empty;
                cDate = -1;
            }
        }
    }
}
