/*
 * Keeps the client's view of today's crew battle in a persistent singleton and draws nothing
 * itself. Each server response is wrapped in a CrewPacketWrapper. Its constructors find which side
 * of the packet is the player's crew, create or reuse the rival crew in the crew bag and fill both
 * crews' BattleScore for the day. For slot-state packets they also build BattleSlot entries that
 * attach slot data to crew members. UpdateBattleInfo copies a wrapper into the manager when its
 * day matches, and Timer, IsBattle and the slot list expose that state to the UI.
 * CrewBattleMonitor at the end only sets up the current and history battle widgets and raises the
 * current-battle page action.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO
{
/// <summary>
/// Lives across scenes as a MonoSingletonUndyingPassive and handles CrewActionEvent and
/// ContentChanged. DayID is the key each wrapper is compared against before its data is accepted.
/// </summary>
public class CrewBattleManager : MonoSingletonUndyingPassive<CrewBattleManager>, EventManager.IHandler
{
    /// <summary>
    /// Holds the weekly totals shown on the scoreboard; Empty zeroes every counter in place.
    /// </summary>
    public struct Score
    {
        public long battleCount;
        public long win;
        public long loss;
        public long tie;
        public long point;

        public void Empty()
        {
            battleCount = 0;
            win = 0;
            loss = 0;
            tie = 0;
            point = 0;
        }
    };

    /// <summary>
    /// One numbered battle position pairing the player's crew member with the rival's; either
    /// member is null when nobody holds that side.
    /// </summary>
    public class BattleSlot
    {
        public BattleSlot(GetGuildBattleSlotStateRes.Guild1 slot1, GetGuildBattleSlotStateRes.Guild2 slot2, Content.Instance.Crew myCrew, Content.Instance.Crew rivalCrew)
        {
            slotNumber = slot1.slot;
            questType = Utility.GetQuestType(slot1.mode);

            // guild1 is not necessarily the player's crew, so the side is picked by crew ID. If
            // slot1's guild is myCrew, slot1 fills member; otherwise slot2 does and slot1 goes to
            // the rival.
            if (myCrew.stock.ID == slot1.guildid)
            {
                member = GetSlotMember(slot1, myCrew);
                rivalMemeber = GetSlotMember(slot2, rivalCrew);
            }
            else
            {
                member = GetSlotMember(slot2, myCrew);
                rivalMemeber = GetSlotMember(slot1, rivalCrew);
            }
        }

        /// <summary>
        /// Guild1 and Guild2 are separate packet types read field for field the same way, hence two
        /// matching overloads. A UserNo of 0 or a null crew yields null; otherwise the packet
        /// fields are copied into a fresh Stock and BattleSlotInfo.
        /// </summary>
        Content.Instance.CrewMember GetSlotMember(GetGuildBattleSlotStateRes.Guild1 slot, Content.Instance.Crew targetCrew)
        {
            if (slot.UserNo == 0 || targetCrew == null)
                return null;

            var stock = new Content.Instance.CrewMember.Stock();
            var slotInfo = new Content.Instance.CrewMember.BattleSlotInfo();

            stock.ID = slot.UserNo;
            stock.crewID = slot.guildid;
            stock.userName = slot.nickname;
            stock.characterID = slot.charid;
            stock.charLevel = slot.charlevel;

            slotInfo.dayID = slot.dayid;
            slotInfo.questType = Utility.GetQuestType(slot.mode);
            slotInfo.usedSlot = slot.slot;
            slotInfo.startDate = slot.startdate;
            slotInfo.resultScore = slot.resultpoint;
            slotInfo.battleState = slot.winner;
            slotInfo.battlePoint = slot.getpoint;
            slotInfo.usedCharacterID = slot.charid;
            slotInfo.usedCharacterLevel = slot.charlevel;

            return CreateMember(stock, slotInfo, targetCrew);
        }

        Content.Instance.CrewMember GetSlotMember(GetGuildBattleSlotStateRes.Guild2 slot, Content.Instance.Crew targetCrew)
        {
            if (slot.UserNo == 0 || targetCrew == null)
                return null;

            var stock = new Content.Instance.CrewMember.Stock();
            var slotInfo = new Content.Instance.CrewMember.BattleSlotInfo();

            stock.ID = slot.UserNo;
            stock.crewID = slot.guildid;
            stock.userName = slot.nickname;
            stock.characterID = slot.charid;
            stock.charLevel = slot.charlevel;

            slotInfo.dayID = slot.dayid;
            slotInfo.questType = Utility.GetQuestType(slot.mode);
            slotInfo.usedSlot = slot.slot;
            slotInfo.startDate = slot.startdate;
            slotInfo.resultScore = slot.resultpoint;
            slotInfo.battleState = slot.winner;
            slotInfo.battlePoint = slot.getpoint;
            slotInfo.usedCharacterID = slot.charid;
            slotInfo.usedCharacterLevel = slot.charlevel;

            return CreateMember(stock, slotInfo, targetCrew);
        }

        /// <summary>
        /// Reuses the crew's existing member with that ID, so its stored stock is kept and only
        /// battleSlot is replaced. The freshly built stock is used only when the member is added
        /// for the first time.
        /// </summary>
        Content.Instance.CrewMember CreateMember(Content.Instance.CrewMember.Stock stock,
                                                 Content.Instance.CrewMember.BattleSlotInfo slotInfo,
                                                 Content.Instance.Crew targetCrew)
        {
            var member = targetCrew.Get(stock.ID);
            if (member == null)
            {
                member = new Content.Instance.CrewMember(stock);
                targetCrew.Add(member);
            }

            member.battleSlot = slotInfo;

            return member;
        }

        public long slotNumber;
        public Define.Quest questType;
        public Content.Instance.CrewMember member;
        public Content.Instance.CrewMember rivalMemeber;
    };

    /// <summary>
    /// Converts one server response into values for the manager, but constructing it already
    /// changes shared data. It may add the rival crew to the crew bag and rewrites the rival's
    /// stock. It also stores both BattleScores on the crews when the packet's day is not after the
    /// manager's DayID.
    /// </summary>
    public class CrewPacketWrapper
    {
        public CrewPacketWrapper(GetGuildBattleStateRes packet)
        {
            DayID = packet.state.dayid;
            MathState = packet.state.matched;
            BattleState = packet.state.winner;
            StartTime = packet.state.startdate;
            EndTime = packet.state.enddate;

            MyCrew = Content.Instance.MyAccount.Inst.crew;

            // The packet lists two guilds in either order; whichever ID is not the player's crew
            // is the rival.
            var rivalCrewID = (packet.state.guildid1 == MyCrew.stock.ID) ?
                               packet.state.guildid2 : packet.state.guildid1;

            Content.Instance.Crew rival = null;
            // Reuses the rival from the crew bag or registers a new one by ID, so later lookups by
            // that ID return this same object.
            if (Content.Instance.Bag.Crew.Inst.Get(rivalCrewID, out rival) == false)
            {
                rival = new Content.Instance.Crew(rivalCrewID);
                Content.Instance.Bag.Crew.Inst.Add(rival);
            }

            RivalCrew = rival;

            Content.Instance.Crew.BattleScore myScore = null;
            // An existing score for the day is edited in place. A new one is stored only if the
            // AddScore step at the end runs.
            if (MyCrew.GetScore(packet.state.dayid, out myScore) == false)
            {
                myScore = new Content.Instance.Crew.BattleScore();
            }

            Content.Instance.Crew.BattleScore rivalScore = null;
            if (RivalCrew.GetScore(packet.state.dayid, out rivalScore) == false)
            {
                rivalScore = new Content.Instance.Crew.BattleScore();
            }

            var rivalStock = RivalCrew.stock;

            // battleNumber records the player's side: 1 when the player's crew is guild1, 2 when
            // it is guild2. Win counts and points are swapped to match.
            if (packet.state.guildid1 == MyCrew.stock.ID)
            {
                myScore.dayID = DayID;
                myScore.battleNumber = 1;
                myScore.battleType = packet.state.battletype;
                myScore.rivalCrewGID = packet.state.guildid2;
                myScore.startDate = packet.state.startdate;
                myScore.win = packet.state.wincount1;
                myScore.loss = packet.state.wincount2;
                // Ties are the slots left after wins and losses, e.g. battleType 5 with 2 wins and
                // 1 loss gives 5 - 3 = 2 ties.
                myScore.tie = myScore.battleType - (myScore.win + myScore.loss);
                myScore.point = packet.state.getpoint1;

                rivalStock.name = packet.state.guildname2;
                rivalStock.ID = packet.state.guildid2;
                rivalStock.level = packet.state.level2;
                rivalStock.crewNation = packet.state.nation2;

                rivalScore.dayID = DayID;
                rivalScore.battleNumber = 2;
                rivalScore.battleType = packet.state.battletype;
                rivalScore.rivalCrewGID = packet.state.guildid1;
                rivalScore.startDate = packet.state.startdate;
                rivalScore.win = packet.state.wincount2;
                rivalScore.loss = packet.state.wincount1;
                rivalScore.tie = rivalScore.battleType - (rivalScore.win + rivalScore.loss);
                rivalScore.point = packet.state.getpoint2;
            }
            else
            {
                myScore.dayID = DayID;
                myScore.battleNumber = 2;
                myScore.battleType = packet.state.battletype;
                myScore.rivalCrewGID = packet.state.guildid1;
                myScore.startDate = packet.state.startdate;
                myScore.win = packet.state.wincount2;
                myScore.loss = packet.state.wincount1;
                myScore.tie = myScore.battleType - (myScore.win + myScore.loss);
                myScore.point = packet.state.getpoint2;

                rivalStock.name = packet.state.guildname1;
                rivalStock.level = packet.state.level1;
                rivalStock.crewNation = packet.state.nation1;

                rivalScore.dayID = DayID;
                rivalScore.battleNumber = 1;
                rivalScore.battleType = packet.state.battletype;
                rivalScore.rivalCrewGID = packet.state.guildid2;
                rivalScore.startDate = packet.state.startdate;
                rivalScore.win = packet.state.wincount1;
                rivalScore.loss = packet.state.wincount2;
                rivalScore.tie = rivalScore.battleType - (rivalScore.win + rivalScore.loss);
                rivalScore.point = packet.state.getpoint1;
            }

            // Writing the edited stock back makes the changes hold whether stock is a struct copy
            // or a shared object.
            RivalCrew.stock = rivalStock;

            // Scores are stored only for days up to the manager's current DayID. A next-day state
            // packet therefore refreshes times without adding a score for a day not yet played.
            if (MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID >= DayID)
            {
                MyCrew.AddScore(myScore);
                RivalCrew.AddScore(rivalScore);
            }
        }

        /// <summary>
        /// Uses the same side resolution and score filling as the state-packet constructor, plus
        /// slot parsing. It is the only constructor that sets PlayedTodayBattle and slotArray.
        /// </summary>
        public CrewPacketWrapper(GetGuildBattleSlotStateRes packet)
        {
            PlayedTodayBattle = false;
            DayID = packet.state.dayid;
            MathState = packet.state.matched;
            BattleState = packet.state.winner;
            StartTime = packet.state.startdate;
            EndTime = packet.state.enddate;

            MyCrew = Content.Instance.MyAccount.Inst.crew;

            var rivalCrewID = (packet.state.guildid1 == MyCrew.stock.ID) ?
                               packet.state.guildid2 : packet.state.guildid1;

            Content.Instance.Crew rival = null;

            if (Content.Instance.Bag.Crew.Inst.Get(rivalCrewID, out rival) == false)
            {
                rival = new Content.Instance.Crew(rivalCrewID);
                Content.Instance.Bag.Crew.Inst.Add(rival);
            }

            RivalCrew = rival;

            Content.Instance.Crew.BattleScore myScore = null;
            if (MyCrew.GetScore(packet.state.dayid, out myScore) == false)
            {
                myScore = new Content.Instance.Crew.BattleScore();
            }

            Content.Instance.Crew.BattleScore rivalScore = null;
            if (RivalCrew.GetScore(packet.state.dayid, out rivalScore) == false)
            {
                rivalScore = new Content.Instance.Crew.BattleScore();
            }

            var rivalStock = RivalCrew.stock;

            if (packet.state.guildid1 == MyCrew.stock.ID)
            {
                myScore.dayID = DayID;
                myScore.battleNumber = 1;
                myScore.battleType = packet.state.battletype;
                myScore.rivalCrewGID = packet.state.guildid2;
                myScore.startDate = packet.state.startdate;
                myScore.win = packet.state.wincount1;
                myScore.loss = packet.state.wincount2;
                myScore.tie = myScore.battleType - (myScore.win + myScore.loss);
                myScore.point = packet.state.getpoint1;

                rivalStock.name = packet.state.guildname2;
                rivalStock.ID = packet.state.guildid2;
                rivalStock.level = packet.state.level2;
                rivalStock.crewNation = packet.state.nation2;

                rivalScore.dayID = DayID;
                rivalScore.battleNumber = 2;
                rivalScore.battleType = packet.state.battletype;
                rivalScore.rivalCrewGID = packet.state.guildid1;
                rivalScore.startDate = packet.state.startdate;
                rivalScore.win = packet.state.wincount2;
                rivalScore.loss = packet.state.wincount1;
                rivalScore.tie = rivalScore.battleType - (rivalScore.win + rivalScore.loss);
                rivalScore.point = packet.state.getpoint2;
            }
            else
            {
                myScore.dayID = DayID;
                myScore.battleNumber = 2;
                myScore.battleType = packet.state.battletype;
                myScore.rivalCrewGID = packet.state.guildid1;
                myScore.startDate = packet.state.startdate;
                myScore.win = packet.state.wincount2;
                myScore.loss = packet.state.wincount1;
                myScore.tie = myScore.battleType - (myScore.win + myScore.loss);
                myScore.point = packet.state.getpoint2;

                rivalStock.name = packet.state.guildname1;
                rivalStock.level = packet.state.level1;
                rivalStock.crewNation = packet.state.nation1;

                rivalScore.dayID = DayID;
                rivalScore.battleNumber = 1;
                rivalScore.battleType = packet.state.battletype;
                rivalScore.rivalCrewGID = packet.state.guildid2;
                rivalScore.startDate = packet.state.startdate;
                rivalScore.win = packet.state.wincount1;
                rivalScore.loss = packet.state.wincount2;
                rivalScore.tie = rivalScore.battleType - (rivalScore.win + rivalScore.loss);
                rivalScore.point = packet.state.getpoint1;
            }

            RivalCrew.stock = rivalStock;

            var joinMember = 0;
            var joinRivalMember = 0;
            var slotList = new System.Collections.Generic.List<BattleSlot>();
            // Slots are built only when both guild lists are non-empty. Both lists are indexed by
            // the same i up to battletype, so each must then hold at least battletype entries.
            if (packet.guild1.Count > 0 && packet.guild2.Count > 0)
            {
                for (int i = 0; i < (int)packet.state.battletype; i++)
                {
                    var battleSlot = new BattleSlot(packet.guild1[i], packet.guild2[i], MyCrew, RivalCrew);
                    slotList.Add(battleSlot);

                    if (battleSlot.member != null)
                    {
                        // A member counts as joined only if the slot's start time, converted from
                        // server milliseconds to local time, falls strictly between today's local
                        // midnight and the next one.
                        var startDate = RALNEZO.Singleton<DCTime>.Inst.ServerMilisec2Local(battleSlot.member.battleSlot.startDate);
                        if (System.DateTime.Today.Ticks < startDate.Ticks && System.DateTime.Today.AddDays(1).Ticks > startDate.Ticks)
                        {
                            joinMember++;
                            // Once true it stays true for the rest of the loop; it becomes true
                            // only when the slot's member is the logged-in player.
                            if (!PlayedTodayBattle)
                                PlayedTodayBattle = (battleSlot.member.stock.ID == Content.Instance.MyAccount.Inst.crewMyInfo.stock.ID) ? true : false;
                        }
                    }

                    // Rival members are counted whenever present, without the date check applied
                    // to the player's crew.
                    if (battleSlot.rivalMemeber != null)
                    {
                        joinRivalMember++;
                    }
                }

                // These assignments sit inside the guard, so joinCount keeps its previous value
                // when no slots arrived.
                myScore.joinCount = joinMember;
                rivalScore.joinCount = joinRivalMember;
            }

            // slotArray stays null when no slot was built, which makes UpdateBattleInfo keep its
            // current slot list.
            if (slotList.Count > 0)
            {
                slotArray = slotList.ToArray();
            }

            if (MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID >= DayID)
            {
                MyCrew.AddScore(myScore);
                RivalCrew.AddScore(rivalScore);
            }
        }

        /// <summary>
        /// Stores the packet's battle type on the manager as PresetBattleType first, then fills the
        /// same fields as the state-packet constructor.
        /// </summary>
        public CrewPacketWrapper(SetGuildBattleTypeRes packet)
        {
            MonoSingletonUndyingPassive<CrewBattleManager>.INST.PresetBattleType = packet.battletype;
            DayID = packet.state.dayid;
            MathState = packet.state.matched;
            BattleState = packet.state.winner;
            StartTime = packet.state.startdate;
            EndTime = packet.state.enddate;

            MyCrew = Content.Instance.MyAccount.Inst.crew;

            var rivalCrewID = (packet.state.guildid1 == MyCrew.stock.ID) ?
                               packet.state.guildid2 : packet.state.guildid1;

            Content.Instance.Crew rival = null;
            if (Content.Instance.Bag.Crew.Inst.Get(rivalCrewID, out rival) == false)
            {
                rival = new Content.Instance.Crew(rivalCrewID);
                Content.Instance.Bag.Crew.Inst.Add(rival);
            }

            RivalCrew = rival;

            Content.Instance.Crew.BattleScore myScore = null;
            if (MyCrew.GetScore(packet.state.dayid, out myScore) == false)
            {
                myScore = new Content.Instance.Crew.BattleScore();
            }

            Content.Instance.Crew.BattleScore rivalScore = null;
            if (RivalCrew.GetScore(packet.state.dayid, out rivalScore) == false)
            {
                rivalScore = new Content.Instance.Crew.BattleScore();
            }

            var rivalStock = RivalCrew.stock;

            if (packet.state.guildid1 == MyCrew.stock.ID)
            {
                myScore.dayID = DayID;
                myScore.battleNumber = 1;
                myScore.battleType = packet.state.battletype;
                myScore.rivalCrewGID = packet.state.guildid2;
                myScore.startDate = packet.state.startdate;
                myScore.win = packet.state.wincount1;
                myScore.loss = packet.state.wincount2;
                myScore.tie = myScore.battleType - (myScore.win + myScore.loss);
                myScore.point = packet.state.getpoint1;

                rivalStock.name = packet.state.guildname2;
                rivalStock.ID = packet.state.guildid2;
                rivalStock.level = packet.state.level2;
                rivalStock.crewNation = packet.state.nation2;

                rivalScore.dayID = DayID;
                rivalScore.battleNumber = 2;
                rivalScore.battleType = packet.state.battletype;
                rivalScore.rivalCrewGID = packet.state.guildid1;
                rivalScore.startDate = packet.state.startdate;
                rivalScore.win = packet.state.wincount2;
                rivalScore.loss = packet.state.wincount1;
                rivalScore.tie = rivalScore.battleType - (rivalScore.win + rivalScore.loss);
                rivalScore.point = packet.state.getpoint2;
            }
            else
            {
                myScore.dayID = DayID;
                myScore.battleNumber = 2;
                myScore.battleType = packet.state.battletype;
                myScore.rivalCrewGID = packet.state.guildid1;
                myScore.startDate = packet.state.startdate;
                myScore.win = packet.state.wincount2;
                myScore.loss = packet.state.wincount1;
                myScore.tie = myScore.battleType - (myScore.win + myScore.loss);
                myScore.point = packet.state.getpoint2;

                rivalStock.name = packet.state.guildname1;
                rivalStock.level = packet.state.level1;
                rivalStock.crewNation = packet.state.nation1;

                rivalScore.dayID = DayID;
                rivalScore.battleNumber = 1;
                rivalScore.battleType = packet.state.battletype;
                rivalScore.rivalCrewGID = packet.state.guildid2;
                rivalScore.startDate = packet.state.startdate;
                rivalScore.win = packet.state.wincount1;
                rivalScore.loss = packet.state.wincount2;
                rivalScore.tie = rivalScore.battleType - (rivalScore.win + rivalScore.loss);
                rivalScore.point = packet.state.getpoint1;
            }

            RivalCrew.stock = rivalStock;

            if (MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID >= DayID)
            {
                MyCrew.AddScore(myScore);
                RivalCrew.AddScore(rivalScore);
            }
        }

        public long DayID { get; private set; }
        public Content.Instance.Crew MyCrew { get; private set; }
        public Content.Instance.Crew RivalCrew { get; private set; }

        public long MathState { get; private set; }
        public long BattleState { get; private set; }
        public long StartTime { get; private set; }
        public long EndTime { get; private set; }
        public bool PlayedTodayBattle { get; private set; }
        /// <summary>
        /// Public field that stays null unless the slot-state constructor built at least one slot.
        /// </summary>
        public RALNEZO.CrewBattleManager.BattleSlot[] slotArray;
    };

    /// <summary>
    /// Both values come straight from the server packet. IsBattle treats matched 1 together with
    /// winner 0 as a live battle.
    /// </summary>
    private long matchState = 0;
    private long battleState = 0;

    private long startTime = 0;

    private long endTime = 0;

    /// <summary>
    /// Start time of the next day's battle, in server milliseconds; it is set only from a later-day
    /// wrapper while BattleOver is true.
    /// </summary>
    private long tomorrowStart = 0;

    private Score weeklyScore;
    private System.Collections.Generic.List<BattleSlot> battleSlots = new System.Collections.Generic.List<BattleSlot>();

    public long PresetBattleType { get; set; }
    public long DayID { get; private set; }
    public Content.Instance.Crew MyCrew { get; private set; }
    public Content.Instance.Crew RivalCrew { get; private set; }
    public bool PlayedBattle { get; private set; }
    public bool BattleOver { get; private set; }

    public bool IsBattle { get { return matchState == 1 && battleState == 0; } }

    /// <summary>
    /// AsReadOnly wraps the live list, so callers see later Clear and AddRange changes but cannot
    /// modify it.
    /// </summary>
    public System.Collections.Generic.IList<BattleSlot> BattleSlots { get { return battleSlots.AsReadOnly(); } }
    /// <summary>
    /// Score is a struct, so the getter returns a copy. Editing a field of the result leaves
    /// weeklyScore unchanged; assign a whole value through the setter instead.
    /// </summary>
    public Score WeeklyScore { get { return weeklyScore; } set { weeklyScore = value; } }

    /// <summary>
    /// Counts down to endTime during a battle. Otherwise it counts to tomorrowStart once the day's
    /// battle is over, or to startTime before it starts. A negative span clamps to 00:00:00. Only
    /// Hours, Minutes and Seconds are printed, so whole days are dropped: 1 day, 2 hours and 5
    /// minutes left shows 02:05:00.
    /// </summary>
    public string Timer
    {
        get
        {
            if (IsBattle)
            {
                var endTimeRemain = RALNEZO.Singleton<DCTime>.Inst.ServerMilisec2Local(endTime) - System.DateTime.Now;
                if (endTimeRemain.Ticks <= 0)
                    endTimeRemain = System.TimeSpan.Zero;
                return string.Format("{0:00}:{1:00}:{2:00}", endTimeRemain.Hours, endTimeRemain.Minutes, endTimeRemain.Seconds);
            }
            else
            {
                var endTime = (BattleOver) ? tomorrowStart : startTime;
                var endTimeRemain = RALNEZO.Singleton<DCTime>.Inst.ServerMilisec2Local(endTime) - System.DateTime.Now;
                if (endTimeRemain.Ticks <= 0)
                    endTimeRemain = System.TimeSpan.Zero;
                return string.Format("{0:00}:{1:00}:{2:00}", endTimeRemain.Hours, endTimeRemain.Minutes, endTimeRemain.Seconds);
            }
        }
    }

    /// <summary>
    /// Any out-of-range index, including a negative one, returns null instead of throwing.
    /// </summary>
    public BattleSlot GetSlot(int index)
    {
        if (index >= battleSlots.Count || 0 > index)
            return null;

        return battleSlots[index];
    }

    public void OnEvent(IEvent iEvent)
    {
        if (iEvent is ContentChanged)
        {
            var contentEvt = iEvent as ContentChanged;

            if (contentEvt.contents == Define.Contents.MyAccount)
            {
                if (contentEvt.triggerPacket is GetMyGuildStateRes )
                {
                    var crewGID = Content.Instance.MyAccount.Inst.crew.stock.ID;
                    var myPermission = (int)Content.Instance.MyAccount.Inst.crewMyInfo.stock.permission;

                    // Requests battle info only for a player who is in a crew (non-zero crew ID)
                    // and whose permission is above 2.
                    var bJoinCrew = (crewGID != 0 && myPermission > 2);
                    if(bJoinCrew)
                        ReqBattleInfo();
                }
                else if (contentEvt.triggerPacket is EndGuildBattleSlotRes)
                {
                    // Finishing a slot marks PlayedBattle before re-requesting, and
                    // UpdateBattleInfo never clears it once it is set.
                    PlayedBattle = true;
                    ReqBattleInfo();
                }
            }
        }
        else if (iEvent is CrewActionEvent)
        {
            // The cast makes overload resolution pick the private CrewActionEvent overload;
            // without it the call would resolve back to this method.
            OnEvent((iEvent as CrewActionEvent));
        }
    }

    /// <summary>
    /// Resets per-day state and sets DayID to today's local date as a yyyyMMdd number, so later
    /// days compare greater. PlayedBattle, BattleOver, tomorrowStart and weeklyScore are not
    /// touched here.
    /// </summary>
    public void ClearBattleInfo()
    {
        DayID = System.Convert.ToInt64(System.DateTime.Now.ToString("yyyyMMdd"));

        battleState = 0;
        PresetBattleType = 0;
        startTime = 0;
        endTime = 0;
        matchState = 0;

        MyCrew = null;
        RivalCrew = null;
        battleSlots.Clear();
    }

    /// <summary>
    /// Asks for the slot state of the current DayID and for the battle history; nothing here waits
    /// for the replies.
    /// </summary>
    public void ReqBattleInfo()
    {
        var reqBattleSlot = RALNEZO.GetGuildBattleSlotStateReq.Instance();
        reqBattleSlot.dayid = DayID;
        RALNEZO.Network.Proxy.Send(reqBattleSlot, false);

        var reqHisBattle = RALNEZO.GetGuildBattleHistoryReq.Instance();
        RALNEZO.Network.Proxy.Send(reqHisBattle, false);
    }

    /// <summary>
    /// A wrapper is accepted fully only when its day equals DayID. A different-day wrapper is used
    /// only while BattleOver is true and its day is later, and then it supplies just tomorrowStart
    /// for Timer. Every other wrapper is ignored.
    /// </summary>
    public void UpdateBattleInfo(CrewPacketWrapper wrapper)
    {
        if (DayID == wrapper.DayID)
        {
            MyCrew = wrapper.MyCrew;
            RivalCrew = wrapper.RivalCrew;

            matchState = wrapper.MathState;
            battleState = wrapper.BattleState;
            startTime = wrapper.StartTime;
            endTime = wrapper.EndTime;

            // Sticky flag: it stays true once set and otherwise takes the wrapper's
            // PlayedTodayBattle.
            PlayedBattle = (PlayedBattle) ? true : wrapper.PlayedTodayBattle;

            // Any non-zero winner value counts as over, which also makes IsBattle false.
            BattleOver = (battleState == 0) ? false : true;

            if (wrapper.slotArray != null)
            {
                battleSlots.Clear();
                battleSlots.AddRange(wrapper.slotArray);
            }

            // A finished battle requests the next local day's state. When that day's wrapper
            // reaches this method, its later DayID sends it to the else branch, where it sets
            // tomorrowStart.
            if (BattleOver == true)
            {
                var reqTomorrow = RALNEZO.GetGuildBattleStateReq.Instance();
                reqTomorrow.dayid = System.Convert.ToInt64(System.DateTime.Today.AddDays(1).ToString("yyyyMMdd"));
                RALNEZO.Network.Proxy.Send(reqTomorrow, false);
            }
        }
        else if (BattleOver)
        {
            if (wrapper.DayID > DayID)
                tomorrowStart = wrapper.StartTime;
        }
    }

    /// <summary>
    /// Registers for both event types before resetting state; OnDestroy unregisters the same two.
    /// </summary>
    void Awake()
    {
        RALNEZO.CrewActionEvent.Register(this);
        RALNEZO.ContentChanged.Register(this);

        ClearBattleInfo();
        PlayedBattle = false;
        BattleOver = false;
    }

    void OnDestroy()
    {
        RALNEZO.CrewActionEvent.Unregister(this);
        RALNEZO.ContentChanged.Unregister(this);
    }

    /// <summary>
    /// Starting a crew battle is forwarded as a Stage content-change notification carrying the
    /// account and the original event.
    /// </summary>
    void OnEvent(CrewActionEvent evt)
    {
        if (evt.action == Define.CrewAction.StartCrewBattle)
        {
            RALNEZO.Network.Proxy.NotifyContentChanged(RALNEZO.Define.Contents.Stage, Content.Instance.MyAccount.Inst, evt);
        }
    }
};

}



namespace RALNEZO {
/// <summary>
/// Subject : Script Continer for CrewBattle
/// </summary>
public class CrewBattleMonitor : RALNEZO.SubPanel
{
    protected override void _Start()
    {
        // Both widgets are attached before the CurrentBattlePage action is raised; extraData is
        // left unset here, unlike in the CrewBattleInfo handlers.
        CrewBattleList battleList = ICrewUI.Setup<CrewBattleList>(this.transform, "WIDGET.CurrentBattle");
        HistoryCrewBattle historyCrew = ICrewUI.Setup<HistoryCrewBattle>(this.transform, "WIDGET.HistoryBattle");

        var crewAction = RALNEZO.CrewActionEvent.Instance();
        crewAction.action = RALNEZO.Define.CrewAction.CurrentBattlePage;
        crewAction.Execute();
    }
}
}
