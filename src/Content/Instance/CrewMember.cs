namespace RALNEZO.Content.Instance
{
    //************************************************************ CrewMember

    /// <summary>
    /// A member of a crew, with the crew-battle slot the member played today.
    /// </summary>
    public class CrewMember : IInstance
    {
        private Stock mStock;
        private BattleSlotInfo mBattleSlot;

        public CrewMember(Stock _stock)
        {
            stock = _stock;
        }

        public CrewMember(GetMyGuildStateRes.Guildmember info) { Set(info.UserNo, info.guildid, info.nickname, info.charid, info.charlevel, info.state, info.lastdate); }
        public CrewMember(ApplyGuildRes.Guildmember info) { Set(info.UserNo, info.guildid, info.nickname, info.charid, info.charlevel, info.state, info.lastdate); }
        public CrewMember(ListGuildMemberRes.Guildmembers info) { Set(info.UserNo, info.guildid, info.nickname, info.charid, info.charlevel, info.state, info.lastdate); }

        public Stock stock
        {
            get { return mStock; }
            set
            {
                mStock = value;
                Dirty();
            }
        }

        public BattleSlotInfo battleSlot
        {
            get { return mBattleSlot; }
            set
            {
                mBattleSlot = value;
                Dirty();
            }
        }

        private void Set(long userNo, long crewID, string userName, string characterID, long charLevel, long permission, long lastLogin)
        {
            mStock.ID = userNo;
            mStock.crewID = crewID;
            mStock.userName = userName;
            mStock.characterID = characterID;
            mStock.charLevel = charLevel;
            mStock.permission = permission;
            mStock.lastLogin = lastLogin;
            Dirty();
        }

        //************************************************************ Stock

        public struct Stock
        {
            public long ID; // 유저번호
            public long crewID;
            public string userName;
            public string characterID;
            public long charLevel;
            /// <summary>
            /// The member state as the server sends it (Consts.Crew.Permission): 2 applied, 3
            /// member, 4 manager, 5 master; below 2 the member has left.
            /// </summary>
            public long permission;
            public long lastLogin; // server milliseconds
        }

        /// <summary>
        /// The crew-battle slot the member took on a day and how it went.
        /// </summary>
        public struct BattleSlotInfo
        {
            public long dayID;
            public long usedSlot;
            public long startDate;
            public Define.Quest questType;
            public long battleState;
            public long battlePoint;
            public long resultScore;
            public string usedCharacterID;
            public long usedCharacterLevel;
        }
    }
}
