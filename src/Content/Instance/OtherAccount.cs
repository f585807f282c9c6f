/*
 * Describes another player seen through friend lists, nickname search, rankings, profile lookups
 * or PvP matchmaking. Each server response has its own constructor, which copies only the fields
 * that response carries and leaves the rest at their defaults. It also decides whether the local
 * player may help this player or send them stamina, each allowed again one day after the last
 * recorded action.
 */
using Facebook;
using System;

namespace RALNEZO.Content.Instance
{
    //************************************************************ Account

    public class OtherAccount : Account
    {
        /// <summary>
        /// Stock is a class, so the getter hands out the shared object, and edits made through it
        /// are not followed by Dirty.
        /// </summary>
        private Stock mStock = new Stock();

        public OtherAccount(FindNicknameRes.User info)
        {
            mStock.GID = info.UserNo;
            mStock.nickName = info.nickname;
            // Search results carry no memo, friend state or action dates, so those stay 0 or null.
            mStock.lastDate = info.LastDate;
            mFacebookID = info.facebookid;
            character = new Character(info);
            Dirty();
        }

        public OtherAccount(ListFriendRes.Friend info)
        {
            mStock.GID = info.FriendUserNo;
            mStock.nickName = info.nickname;
            mStock.memo = info.memo;
            mStock.state = info.state;
            mStock.lastDate = info.LastDate;
            mStock.staminaDate = info.staminadate;
            mStock.helpDate = info.helpdate;
            mFacebookID = info.facebookid;
            character = new Character(info);
            Dirty();
        }

        public OtherAccount(AddFriendRes.Friend info)
        {
            mStock.GID = info.FriendUserNo;
            mStock.nickName = info.nickname;
            mStock.memo = info.memo;
            mStock.state = info.state;
            mStock.lastDate = info.LastDate;
            mStock.staminaDate = info.staminadate;
            mStock.helpDate = info.helpdate;
            mFacebookID = info.facebookid;
            character = new Character(info);
            Dirty();
        }

        /// <summary>
        /// Ranking entries fill only the pair for the given rank type, through Rank, plus the
        /// country.
        /// </summary>
        public OtherAccount(Define.RankType rankType, RankingRes.Ranking info)
        {
            mStock.GID = info.UserNo;
            mStock.nickName = info.nickname;
            mFacebookID = info.facebookid;
            mStock.country = info.nation;

            mRank = new Rank(rankType, info);
            character = new Character(info);

            Dirty();
        }

        public OtherAccount(UserInfo2Res.Info info)
        {
            mStock.GID = info.UserNo;
            mStock.nickName = info.nickname;
            mStock.vipLevel = info.viplevel;
            mStock.crewName = info.guildname;
            mStock.country = info.nation;

            mFacebookID = info.facebookid;

            // Profile and PvP responses must carry a non-zero user number.
            Evaluation.ASSERT(0 != mStock.GID);

            character = new Character(info);
            vehicle = new Vehicle(info);
            mRank = new Rank(info);

            Dirty();
        }

        public OtherAccount(PvpGetPlayersRes.Players info)
        {
            mStock.GID = info.UserNo;
            mStock.nickName = info.nickname;

            mFacebookID = info.facebookid;

            Evaluation.ASSERT(0 != mStock.GID);

            character = new Character(info);
            vehicle = new Vehicle(info);
            mRank = new Rank(info);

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

        //// ---------------------------------------------------------- //
        //// Properties
        //// ------------------------------------------------- //

        public override long GID { get { return stock.GID; } }

        public override string nickName { get { return stock.nickName; } }

        public void Open(ref Stock _stock)
        {
            stock = _stock;
        }

        public bool CanIHelp(System.DateTime now)
        {
            // helpDate is in server milliseconds; it is converted to local time and one day is
            // added to find when help opens again.
            System.DateTime signDate = Singleton<DCTime>.Inst.ServerMilisec2Local(stock.helpDate).AddDays(1);
            System.TimeSpan remainSec = signDate - now;

            // A date of 0 means the player was never helped. Otherwise, help recorded 23 hours ago
            // leaves one hour and returns false, while after 25 hours the span is negative and
            // help is allowed; a span of exactly zero also allows it.
            if (0 == stock.helpDate)                return true;
            if (false == (0 < remainSec.Ticks))     return true;
            
            return false;
        }

        public bool CanISendMitron(System.DateTime now)
        {
            // Same one-day rule as CanIHelp, applied to the date of the last stamina send.
            System.DateTime signDate = Singleton<DCTime>.Inst.ServerMilisec2Local(stock.staminaDate).AddDays(1);
            System.TimeSpan remainSec = signDate - now;

            if (0 == stock.staminaDate)             return true;
            if (false == (0 < remainSec.Ticks))     return true;

            return false;
        }

        //************************************************************ Stock

        public class Stock
        {
            public long GID;
            public string nickName;
            public string memo;

            public long state; // 친구관계 상태(0:일반유저,1:친구,2:보낸신청,3:받은신청)
            public long lastDate; // 마지막 접속 일자
            public long staminaDate;
            public long helpDate;

            public long vipLevel;
            public string crewName;
            public string country;

            /// <summary>
            /// True only when state equals Consts.FriendState.Both.
            /// </summary>
            public bool isFriend { get { return Consts.FriendState.Both == state; } }
        }
    }
}
