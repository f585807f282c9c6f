using System.Collections.Generic;

namespace RALNEZO.Content.Instance
{
    //************************************************************ Crew

    /// <summary>
    /// A crew (the server's guild): the player's own, one found by a search, a ranked one or a
    /// crew-battle rival, with the members and battle scores known of it.
    /// </summary>
    public class Crew : IInstance
    {
        private Stock mStock;
        private List<CrewMember> members = new List<CrewMember>();
        private List<BattleScore> scores = new List<BattleScore>();

        public long crewBattleRank;
        public long crewBattleTotalScore;

        public Crew(long id)
        {
            mStock.ID = id;
            Dirty();
        }

        public Crew(GetMyGuildStateRes.Guild info) { Set(info.guildid, info.guildname, info.level, info.exp, info.introduce, info.notice, info.membercount, info.nation); }
        public Crew(ApplyGuildRes.Guild info) { Set(info.guildid, info.guildname, info.level, info.exp, info.introduce, info.notice, info.membercount, info.nation); }
        public Crew(FindGuildByNameRes.Guilds info) { Set(info.guildid, info.guildname, info.level, info.exp, info.introduce, info.notice, info.membercount, info.nation); }

        /// <summary>
        /// A row of the crew ranking, which carries the crew in the user fields: UserNo is the
        /// crew id, nickname its name, charlevel its level, score and rank its battle standing.
        /// </summary>
        public Crew(RankingRes.Ranking info)
        {
            Set(info.UserNo, info.nickname, info.charlevel, 0, string.Empty, string.Empty, 0, info.nation);
            crewBattleRank = info.rank;
            crewBattleTotalScore = info.score;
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

        /// <summary>
        /// A fresh list of the members, applicants included.
        /// </summary>
        public List<CrewMember> MemberList { get { return new List<CrewMember>(members); } }

        public List<BattleScore> ScoreList { get { return new List<BattleScore>(scores); } }

        /// <summary>
        /// Adds a member, or replaces the one with the same user number.
        /// </summary>
        public void Add(CrewMember member)
        {
            Remove(member.stock.ID);
            members.Add(member);
            Dirty();
        }

        public CrewMember Get(long userNo)
        {
            return members.Find(m => m.stock.ID == userNo);
        }

        public void Remove(long userNo)
        {
            if (0 < members.RemoveAll(m => m.stock.ID == userNo))
                Dirty();
        }

        /// <summary>
        /// The battle score of a day, or false and null when none is known.
        /// </summary>
        public bool GetScore(long dayID, out BattleScore score)
        {
            score = scores.Find(s => s.dayID == dayID);
            return null != score;
        }

        /// <summary>
        /// Keeps one score a day: a score for a day already known replaces it.
        /// </summary>
        public void AddScore(BattleScore score)
        {
            scores.RemoveAll(s => s.dayID == score.dayID);
            scores.Add(score);
            Dirty();
        }

        private void Set(long id, string name, long level, long exp, string introduce, string notice, long memberCount, string nation)
        {
            mStock.ID = id;
            mStock.name = name;
            mStock.level = level;
            mStock.exp = exp;
            mStock.introduce = introduce;
            mStock.notice = notice;
            mStock.memberCount = memberCount;
            mStock.crewNation = nation;
            Dirty();
        }

        //************************************************************ Stock

        public struct Stock
        {
            public long ID; // guild id, 0: no crew
            public string name;
            public long level;
            public long exp;
            public string introduce;
            public string notice;
            public long memberCount;
            public string crewNation;
        }

        /// <summary>
        /// One day of crew battle from this crew's side.
        /// </summary>
        public class BattleScore
        {
            public long dayID; // 0: today, 1: a week ago ...
            public long battleNumber; // 1 or 2: the side this crew played on
            public long battleType; // number of slots (3 vs 3, 5 vs 5)
            public long rivalCrewGID;
            public long startDate;
            public long win;
            public long loss;
            public long tie;
            public long point;
            public long joinCount;
            /// <summary>
            /// 0 not decided, 1 won, 2 lost, 3 tied.
            /// </summary>
            public long battleState;
        }
    }
}
