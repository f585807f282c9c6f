/*
 * Holds a player's normal and PvP rank-and-score pairs. They are filled from a ranking list entry,
 * a profile response or a PvP opponent entry, and any pair a response does not carry stays at 0.
 */
using UnityEngine;

namespace RALNEZO.Content.Instance
{
    //************************************************************ Rank

    public class Rank : IInstance
    {
        private Stock mStock;

        public Rank(ref Stock _stock)
        {
            stock = _stock;
        }

        public Rank(Define.RankType rankType, RankingRes.Ranking info)
        {
            switch (rankType)
            {
                case Define.RankType.NormalScore:
                    mStock.normalScore.point = info.score;
                    mStock.normalScore.rank = info.rank;
                    break;

                case Define.RankType.PVPScore:
                    mStock.pvpScore.point = info.score;
                    mStock.pvpScore.rank = info.rank;
                    break;

                // An unsupported rank type is logged as an error, and both pairs stay at 0.
                default:
                    Dev.Log.Error("Invalid rank type : " + rankType);
                    break;
            }

            Dirty();
        }

        public Rank(UserInfo2Res.Info info)
        {
            // Profile responses carry both pairs: the "val" fields become points and the plain
            // fields become ranks.
            mStock.normalScore.point = info.rankscoreval;
            mStock.normalScore.rank = info.rankscore;
            mStock.pvpScore.point = info.rankpvpval;
            mStock.pvpScore.rank = info.rankpvp;

            Dirty();
        }

        public Rank(PvpGetPlayersRes.Players info)
        {
            mStock.normalScore.point = 0;
            mStock.normalScore.rank = 0;
            // For PvP opponents the point field holds the server's distance value, and the normal
            // pair is zeroed explicitly.
            mStock.pvpScore.point = info.distance;
            mStock.pvpScore.rank = info.rank;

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

        public struct Stock
        {
            public RankInfo normalScore;
            public RankInfo pvpScore;

            public struct RankInfo
            {
                public long rank;
                public long point;
            }
        }
    }
}
