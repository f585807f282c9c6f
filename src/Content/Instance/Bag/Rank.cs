using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Rank

    /// <summary>
    /// Rankings the server sent: the ranking boards, cached a while per (category, rank type),
    /// and the rankings of single stages.
    /// </summary>
    public class Rank : IInstance
    {
        public static Rank Inst;

        private Dictionary<long, RankCache> serverRanks = new Dictionary<long, RankCache>();
        private Dictionary<string, StageRankingRes.Stages> stageRanks = new Dictionary<string, StageRankingRes.Stages>();

        public Rank()
        {
            Inst = this;
        }

        /// <summary>
        /// The cache key of a board: category (0 friends, 1 all, 2 crews) and rank type.
        /// </summary>
        public static long CacheKey(long category, long rankType)
        {
            return category * 100 + rankType;
        }

        /// <summary>
        /// The cached board, or null when that board was never asked for.
        /// </summary>
        public RankCache GetServerRank(long key)
        {
            RankCache cache;
            serverRanks.TryGetValue(key, out cache);
            return cache;
        }

        /// <summary>
        /// True when the board must be asked of the server: it is not cached yet (an empty cache
        /// is made for the answer) or its time is up.
        /// </summary>
        public bool IsUpdateServerRank(long key)
        {
            RankCache cache = GetServerRank(key);
            if (null == cache)
            {
                serverRanks.Add(key, new RankCache());
                return true;
            }

            return cache.updatableAt <= Time.time;
        }

        public StageRankingRes.Stages GetStageRank(string stageID)
        {
            StageRankingRes.Stages stage;
            stageRanks.TryGetValue(stageID, out stage);
            return stage;
        }

        public void AddStageRank(string stageID, StageRankingRes.Stages stage)
        {
            stageRanks[stageID] = stage;
            Dirty();
        }

        public void RemoveStageRank(string stageID)
        {
            if (stageRanks.Remove(stageID))
                Dirty();
        }

        //************************************************************ RankCache

        public class RankCache
        {
            public List<OtherAccount> accounts = new List<OtherAccount>();
            public List<Instance.Crew> crews = new List<Instance.Crew>();
            /// <summary>
            /// Time.time after which the board is asked for again.
            /// </summary>
            public float updatableAt;
        }
    }
}
