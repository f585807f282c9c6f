/*
 * Holds the signed-in player's account: a static instance, a Stock object with currencies, stamina
 * and daily counters, and crew and attendance data. An account constructed while Bag.Item.Inst is
 * null first creates the content bags and an ability container object, and every construction sets
 * Inst to itself. RefreshTimeCarList limits the owned-car list request to once per 20 minutes.
 */
using UnityEngine;
using RALNEZO.Content;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance.Bag;

namespace RALNEZO.Content.Instance
{
    //************************************************************ Account

    public class MyAccount : Account
    {
        /// <summary>
        /// Set by every constructor, so the most recently created account wins.
        /// </summary>
        public static MyAccount Inst;

        private Crew mCrew;
        private CrewMember mCrewMyInfo;
        /// <summary>
        /// Local-clock ticks of the last car list request; a value of 0 means RefreshTimeCarList
        /// never sends.
        /// </summary>
        private long reqCarListTime;
        private AttendBook mAttendance;

        private Stock mStock = new Stock();

        public MyAccount()
        {
            if (null == Bag.Item.Inst) Initialize();
            Inst = this;
        }

        public MyAccount(ref Stock _stock)
        {
            if (null == Bag.Item.Inst) Initialize();
            Inst = this;

            // Stock is a class, so the account keeps the caller's object itself rather than a
            // copy.
            stock = _stock;
        }

        public override long GID { get { return stock.GID; } }
        public override string nickName { get { return stock.nickName; } }

        public AttendBook AttendBook
        {
            get
            {
                // Created on first access and reused afterwards.
                if (null == mAttendance)
                {
                    mAttendance = new AttendBook();
                }
                return mAttendance;
            }
        }

        public Crew crew
        {
            get { return mCrew; }
            set
            {
                mCrew = value;
                Dirty();
            }
        }

        public CrewMember crewMyInfo
        {
            get { return mCrewMyInfo; }
            set
            {
                mCrewMyInfo = value;
                Dirty();
            }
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

        private void Initialize()
        {
            // The bags are created here but not stored.
            new RALNEZO.Content.Instance.Bag.Item();
            new RALNEZO.Content.Instance.Bag.MultiPlayerItem();
            new RALNEZO.Content.Instance.Bag.Vehicle();
            new RALNEZO.Content.Instance.Bag.MultiPlayerVehicle();
            new RALNEZO.Content.Instance.Bag.Character();
            new RALNEZO.Content.Instance.Bag.NormalStage();
            new RALNEZO.Content.Instance.Bag.EventStage();
            new RALNEZO.Content.Instance.Bag.Friend();
            new RALNEZO.Content.Instance.Bag.Stranger();
            new RALNEZO.Content.Instance.Bag.Message();
            new RALNEZO.Content.Instance.Bag.Notice();
            new RALNEZO.Content.Instance.Bag.Banner();            
            new RALNEZO.Content.Instance.Bag.Mission();
            new RALNEZO.Content.Instance.Bag.Crew();
            new RALNEZO.Content.Instance.Bag.GachaSeason();
            new RALNEZO.Content.Instance.Bag.Rank();

            // A new scene object carries the ability container, and Immortal is applied to the
            // component right after it is created.
            var containerRoot = new GameObject();
            containerRoot.name = "AbilityContainer";
            mAbility = containerRoot.AddComponent<RALNEZO.Ability.Container>();
            mAbility.Immortal();

            // Starting the timer here means the first automatic refresh waits 20 minutes after
            // initialization.
            reqCarListTime = System.DateTime.Now.Ticks;
        }

        public void ReqOwnedCarList()
        {
            reqCarListTime = System.DateTime.Now.Ticks;
            RALNEZO.Network.Proxy.Send(ListCarReq.Instance(), false);
        }

        public void RefreshTimeCarList()
        {
            // Elapsed time since the last request: after 25 minutes a new request is sent and the
            // timer restarts, while after 10 minutes it returns without sending. A backward clock
            // change gives a negative span, which is also below 20.
            System.TimeSpan check = new System.TimeSpan(System.DateTime.Now.Ticks - reqCarListTime);
            if (reqCarListTime == 0 || check.TotalMinutes < 20) return;            
            ReqOwnedCarList();
        }

        public class Stock
        {
            public long serverSec;
            public long GID;
            public string nickName;
            public string ucbGameAccount;
            public string userid;
            public string channel;
            public long mito;
            public long cash;
            public long friendpoint;
            public long stamina; // 미트론
            public long staminagen; // 미트론 충전 시작 시간
            public long viplevel;
            public long stordBuyCash;
            public long dailyreset_mitogachacount;
            public long dailyreset_eventstagecount;
            public long dailyreset_eventStageCashCount;
            public long dailyreset_eventStageFreeCount;
            public long dailyreset_buyStamina;
            public System.DateTime lastMitoGachaDate;
            public float staminaChargeAt;
            public long numPvpPlayedToday;
            public string country;
        }
    }
}
