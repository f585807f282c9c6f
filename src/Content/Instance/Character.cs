namespace RALNEZO.Content.Instance
{
    //************************************************************ Character

    /// <summary>
    /// A driver: one the player owns (from the character list) or the one another player drives.
    /// </summary>
    public class Character : IInstance
    {
        private Stock mStock;

        public Character(ListCharacterRes.Character info) { Set(info.id, info.level, info.exp); }
        public Character(BuyCharacterRes packet) { Set(packet.id, packet.level, packet.exp); }
        public Character(FindNicknameRes.User info) { Set(info.charid, info.charlevel, -1); }
        public Character(ListFriendRes.Friend info) { Set(info.charid, info.charlevel, -1); }
        public Character(AddFriendRes.Friend info) { Set(info.charid, info.charlevel, -1); }
        public Character(RankingRes.Ranking info) { Set(info.charid, info.charlevel, -1); }
        public Character(UserInfo2Res.Info info) { Set(info.charid, info.charlevel, -1); }
        public Character(PvpGetPlayersRes.Players info) { Set(info.charid, info.charlevel, -1); }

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
        /// The stats this driver adds at its level, skills included.
        /// </summary>
        public Status GetStatWithSkill()
        {
            return GetStatWithSkill(mStock.level);
        }

        /// <summary>
        /// The stats of this driver at a level, as its table entry gives them.
        /// </summary>
        public Status GetStatWithSkill(int level)
        {
            if (null == mStock.flyweight)
                return new Status();

            return mStock.flyweight.GetStatWithSkill(level);
        }

        /// <summary>
        /// Another player's driver comes with its level only (exp -1); the player's own also with
        /// its total exp.
        /// </summary>
        private void Set(string id, long level, long exp)
        {
            mStock.ID = id;
            mStock.level = (int)level;
            mStock.totalExp = exp < 0 ? 0 : exp;

            mStock.flyweight = null;
            if (false == Flyweight.Character.POOL.Get(id, out mStock.flyweight))
                Dev.Log.Error("cannot find character [" + id + "]");

            if (0 <= exp)
                mStock.UpdateLocalExp();

            Dirty();
        }

        //************************************************************ Stock

        public struct Stock
        {
            public string ID;
            public Flyweight.Character flyweight;

            public int level;
            public long totalExp;
            /// <summary>
            /// Exp gained within the current level, and the exp that level takes.
            /// </summary>
            public long localExp;
            public long localExpCap;

            /// <summary>
            /// Works level, localExp and localExpCap out of totalExp with the level table
            /// (LevelCap: the total exp at which each level ends); past the table's last level the
            /// level stays there. For example with ends at 100 and 400, 250 total exp is level 2
            /// with 150 of 300.
            /// </summary>
            public int ForceUpdateLevel()
            {
                Flyweight.LevelCapPool caps = Flyweight.LevelCap.POOL;
                Flyweight.LevelCap cap;

                int newLevel = 1;
                while (caps.Get(newLevel, out cap) && cap.TotalExp <= totalExp && caps.Contains((newLevel + 1).ToString()))
                    ++newLevel;

                level = newLevel;
                UpdateLocalExp();
                return level;
            }

            /// <summary>
            /// localExp and localExpCap for the current level: the exp since the end of the level
            /// before, and what the level takes.
            /// </summary>
            public void UpdateLocalExp()
            {
                Flyweight.LevelCap cap, before;
                long begin = Flyweight.LevelCap.POOL.Get(level - 1, out before) ? before.TotalExp : 0;
                long end = Flyweight.LevelCap.POOL.Get(level, out cap) ? cap.TotalExp : begin;

                localExp = System.Math.Min(totalExp, end) - begin;
                localExpCap = end - begin;
            }
        }
    }
}
