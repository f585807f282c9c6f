/*
 * Takes the server's guild ("crew") responses and writes them into client state: the shared
 * Bag.Crew collection, the player's crew and member record on MyAccount, and CrewBattleManager.
 * Start registers the instance for eleven response types and OnDestroy unregisters the same set.
 * OnEvent routes each event by its runtime type to the matching OnPacket overload. Every handler
 * returns at once on a nonzero errorcode; otherwise it changes state, and most then call
 * Proxy.NotifyContentChanged so listeners refresh. Several handlers read MyAccount.Inst.crew, so
 * the GetMyGuildStateRes or ApplyGuildRes path that sets it is expected to run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using static RALNEZO.Define;
using DC.SimpleRPC;
using RALNEZO.GameMode;
using RALNEZO.Content.Event;
using RALNEZO.Content.Quest;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO.Network.Receiver
{
    /*
        < 이벤트명에 Res가 있는 대상은 인텔리센스에서만 참조하세요 >
    */

    public class Crew : MonoSingletonUndyingPassive<Crew>, EventManager.IHandler
    {
        public Crew() {}

        /// <summary>
        /// Registration lives in Unity's Start, so responses reach this instance only once the
        /// component is running. The list here must match OnDestroy and the type checks in OnEvent:
        /// a type missing here is never delivered, and one missing in OnDestroy stays subscribed
        /// after destruction.
        /// </summary>
        void Start()
        {
            GetMyGuildStateRes.Register(this);
            ListGuildMemberRes.Register(this);
            GrantGuildMemberPositionRes.Register(this);
            FindGuildByNameRes.Register(this);
            ApplyGuildRes.Register(this);
            GetGuildBattleStateRes.Register(this);
            GetGuildBattleSlotStateRes.Register(this);
            SetGuildBattleTypeRes.Register(this);
            EnterGuildBattleSlotRes.Register(this);

            EndGuildBattleSlotRes.Register(this);
            GetGuildBattleHistoryRes.Register(this);
        }

        /// <summary>
        /// Unregisters the same eleven types registered in Start, so the event manager stops
        /// delivering to a destroyed instance.
        /// </summary>
        void OnDestroy()
        {
            GetMyGuildStateRes.Unregister(this);
            ListGuildMemberRes.Unregister(this);
            GrantGuildMemberPositionRes.Unregister(this);
            FindGuildByNameRes.Unregister(this);
            ApplyGuildRes.Unregister(this);
            GetGuildBattleStateRes.Unregister(this);
            GetGuildBattleSlotStateRes.Unregister(this);
            SetGuildBattleTypeRes.Unregister(this);
            EnterGuildBattleSlotRes.Unregister(this);

            EndGuildBattleSlotRes.Unregister(this);
            GetGuildBattleHistoryRes.Unregister(this);
        }

        /// <summary>
        /// Dispatches on the event's runtime type, and an event that matches no check is ignored.
        /// Adding a response type needs a branch here as well as the Register and Unregister calls.
        /// </summary>
        public void OnEvent(IEvent iEvent)
        {
            if(iEvent is GetMyGuildStateRes)
                OnPacket(iEvent as GetMyGuildStateRes);
            else if(iEvent is ListGuildMemberRes)
                OnPacket(iEvent as ListGuildMemberRes);
            else if(iEvent is GrantGuildMemberPositionRes)
                OnPacket(iEvent as GrantGuildMemberPositionRes);
            else if(iEvent is FindGuildByNameRes)
                OnPacket(iEvent as FindGuildByNameRes);
            else if(iEvent is ApplyGuildRes)
                OnPacket(iEvent as ApplyGuildRes);
            else if(iEvent is GetGuildBattleStateRes)
                OnPacket(iEvent as GetGuildBattleStateRes);
            else if(iEvent is GetGuildBattleSlotStateRes)
                OnPacket(iEvent as GetGuildBattleSlotStateRes);
            else if(iEvent is SetGuildBattleTypeRes)
                OnPacket(iEvent as SetGuildBattleTypeRes);
            else if(iEvent is EnterGuildBattleSlotRes)
                OnPacket(iEvent as EnterGuildBattleSlotRes);
            else if(iEvent is EndGuildBattleSlotRes)
                OnPacket(iEvent as EndGuildBattleSlotRes);
            else if(iEvent is GetGuildBattleHistoryRes)
                OnPacket(iEvent as GetGuildBattleHistoryRes);
        }

        /// <summary>
        /// Looks up the packet's guild id in Bag.Crew and reuses that crew, or creates and adds
        /// one, so a crew already seen through a search keeps a single instance. The player's own
        /// member record is added to it, both are stored on MyAccount, and the guild's battle type
        /// becomes CrewBattleManager's preset.
        /// </summary>
        private void OnPacket(GetMyGuildStateRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            RALNEZO.Content.Instance.Crew crew;
            if (false == Bag.Crew.Inst.Get(packet.guild.guildid, out crew))
            {
                crew = new RALNEZO.Content.Instance.Crew(packet.guild);
                Bag.Crew.Inst.Add(crew);
            }

            CrewMember mine = new CrewMember(packet.guildmember);
            crew.Add(mine);

            MyAccount.Inst.crew = crew;
            MyAccount.Inst.crewMyInfo = mine;
            CrewBattleManager.INST.PresetBattleType = packet.guild.battletype;

            Proxy.NotifyContentChanged(Contents.MyAccount, MyAccount.Inst, packet);
        }

        /// <summary>
        /// Adds the listed members to the player's current crew, which GetMyGuildStateRes or
        /// ApplyGuildRes must have set. The assert flags a missing crew or a crew whose ID is 0.
        /// </summary>
        private void OnPacket(ListGuildMemberRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            RALNEZO.Content.Instance.Crew crew = MyAccount.Inst.crew;
            if (crew == null || crew.stock.ID == 0)
            {
                Evaluation.ASSERT(false, "Check MyAccount Crew");
            }
            
            // An empty member list returns before the notification, so listeners are not told of a
            // change.
            if (packet.guildmembers.Count == 0)
                return;

            foreach (ListGuildMemberRes.Guildmembers item in packet.guildmembers)
            {
                // Entries whose state is below 2 are skipped, matching the position handler, which
                // removes members whose permission falls below 2. So a state of 1 is left out, and
                // states of 2 and above are added.
                if (item.state < 2)
                    continue;

                CrewMember member = new CrewMember(item);
                crew.Add(member);
            }

            Proxy.NotifyContentChanged(Contents.Crew, Bag.Crew.Inst, packet);
        }

        /// <summary>
        /// Applies a new position and last-login date to one member, found in the player's crew by
        /// UserNo. An unknown member ends the handler without notifying.
        /// </summary>
        private void OnPacket(GrantGuildMemberPositionRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            RALNEZO.Content.Instance.Crew crew = MyAccount.Inst.crew;
            if (crew == null || crew.stock.ID == 0)
            {
                Evaluation.ASSERT(false, "Check MyAccount Crew");
            }

            CrewMember member = crew.Get(packet.guildmember.UserNo);
            if (member == null)
                return; //업데이트 대상 멤버를 못찾음

            // The member's stock is read out, two fields are changed, and the whole stock is
            // assigned back.
            CrewMember.Stock stock = member.stock;
            stock.permission = packet.guildmember.state;
            stock.lastLogin = packet.guildmember.lastdate;
            member.stock = stock;

            // 2 : 길드원.. 길드원 이하면 길드에서 탈퇴처리..
            if (member.stock.permission < 2)
                crew.Remove(member.stock.ID);

            // Notification also fires after a removal, so the member list refreshes either way.
            Proxy.NotifyContentChanged(Contents.Crew, Bag.Crew.Inst, packet);
        }

        /// <summary>
        /// Merges search results into Bag.Crew. A guild already held gets its level, exp,
        /// introduce, notice and member count overwritten, and its other stock fields stay as they
        /// were. An unknown guild is built from the result entry and added. The crew variable
        /// serves as the out target on each pass.
        /// </summary>
        private void OnPacket(FindGuildByNameRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            RALNEZO.Content.Instance.Crew crew = null;
            foreach (FindGuildByNameRes.Guilds item in packet.guilds)
            {
                if (Bag.Crew.Inst.Get(item.guildid, out crew))
                {
                    RALNEZO.Content.Instance.Crew.Stock stock = crew.stock;
                    stock.level = item.level;
                    stock.exp = item.exp;
                    stock.introduce = item.introduce;
                    stock.notice = item.notice;
                    stock.memberCount = item.membercount;
                    crew.stock = stock;
                }
                else
                {
                    crew = new RALNEZO.Content.Instance.Crew(item);
                    Bag.Crew.Inst.Add(crew);
                }
            }

            Proxy.NotifyContentChanged(Contents.Crew, Bag.Crew.Inst, packet);
        }

        /// <summary>
        /// Follows the same joining steps as the GetMyGuildStateRes handler. It differs only in the
        /// notification, which goes out as Contents.Crew with Bag.Crew instead of
        /// Contents.MyAccount.
        /// </summary>
        private void OnPacket(ApplyGuildRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            RALNEZO.Content.Instance.Crew crew;
            if (false == Bag.Crew.Inst.Get(packet.guild.guildid, out crew))
            {
                crew = new RALNEZO.Content.Instance.Crew(packet.guild);
                Bag.Crew.Inst.Add(crew);
            }

            CrewMember mine = new CrewMember(packet.guildmember);
            crew.Add(mine);

            MyAccount.Inst.crew = crew;
            MyAccount.Inst.crewMyInfo = mine;
            CrewBattleManager.INST.PresetBattleType = packet.guild.battletype;

            Proxy.NotifyContentChanged(Contents.Crew, Bag.Crew.Inst, packet);
        }

        private void OnPacket(GeneralCmdRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            GeneralCmdReq cmd = packet.trigger as GeneralCmdReq;
            string[] split = cmd.cmd.Split(' ');

            if (0 != string.Compare("/guild", split[0]))
                return;
        }

        /// <summary>
        /// Wraps the packet in CrewPacketWrapper so that UpdateBattleInfo takes one type. The
        /// battle state, slot state and battle type handlers differ only in the packet they wrap.
        /// </summary>
        private void OnPacket(GetGuildBattleStateRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            CrewBattleManager.CrewPacketWrapper wrapper = new CrewBattleManager.CrewPacketWrapper(packet);
            CrewBattleManager.INST.UpdateBattleInfo(wrapper);

            Proxy.NotifyContentChanged(Contents.CrewBattle, MyAccount.Inst.crew, packet);
        }

        private void OnPacket(GetGuildBattleSlotStateRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            CrewBattleManager.CrewPacketWrapper wrapper = new CrewBattleManager.CrewPacketWrapper(packet);
            CrewBattleManager.INST.UpdateBattleInfo(wrapper);

            Proxy.NotifyContentChanged(Contents.CrewBattle, MyAccount.Inst.crew, packet);
        }

        private void OnPacket(SetGuildBattleTypeRes packet)
        {
            if (packet.errorcode != 0)
                return;

            CrewBattleManager.CrewPacketWrapper wrapper = new CrewBattleManager.CrewPacketWrapper(packet);
            CrewBattleManager.INST.UpdateBattleInfo(wrapper);

            Proxy.NotifyContentChanged(Contents.CrewBattle, MyAccount.Inst.crew, packet);
        }

        /// <summary>
        /// Resolves the slot from the server's slot number. An unknown slot asserts and returns
        /// without notifying.
        /// </summary>
        private void OnPacket(EnterGuildBattleSlotRes packet)
        {
            if (packet.errorcode != 0)
                return;

            int slotNumber = (int)packet.slotstate.slot;
            CrewBattleManager.BattleSlot slot = CrewBattleManager.INST.GetSlot(slotNumber);

            if(slot == null)
            {
                Evaluation.ASSERT(slot);
                return;
            }
            //플레이중인경우 여기서 내 슬롯을 진입할 수 가 없다. 이미 슬롯 상태창에서 디테일버튼을 눌렀을차례고, 아마 본인일 것.
            //그러나 다른사람이 예약한 슬롯의 경우 슬롯 상태창에서 디테일버튼을 누르면 진입하는데, 만약 그 슬롯에 실제 플레이를 하고 있으나 선점 예약 만료된 슬롯인 경우 롤백 시킨다.
            if (MyAccount.Inst.stock.GID == packet.slotstate.UserNo)
            {
                // The slot belongs to this player: a crew battle mode is built on a random normal
                // stage, with the slot's quest type and number, and StageSelected launches it.
                CrewBattleMode mode = CrewBattleMode.Create();
                mode.StageInst = Utility.GetRandomNormalStage();
                mode.MissionMode = slot.questType;
                mode.SlotNumber = slot.slotNumber;
                StageSelected action = StageSelected.Instance();
                action.gameMode = mode;
                action.Execute();
            }
            else// 다른 슬롯을 예약한 상태로 시도
            {
                // The slot belongs to another player: battle info is requested again so the slot
                // view catches up, and a message box says the battle is being played.
                CrewBattleManager.INST.ReqBattleInfo();
                MessageBox.Open(Content.Flyweight.Localize.POOL.Get("DC_Mobile").ToString(), "This Battle is played.", () => { }, MessageBox.Type.Message);
            }
            // Notification runs on both branches.
            Proxy.NotifyContentChanged(Contents.CrewBattle, MyAccount.Inst.crew, packet);
        }

        /// <summary>
        /// Records the finished slot in the player's crew member battle info and attaches that
        /// member to the slot. Box rewards become GameRecord entries, and cash and mito rewards are
        /// added to the account stock. The handler then notifies crew-battle and account listeners
        /// and asks the server for fresh user info.
        /// </summary>
        private void OnPacket(EndGuildBattleSlotRes packet)
        {
            if (packet.errorcode != 0)
                return;
            MyAccount.Stock mine = MyAccount.Inst.stock;
            CrewMember crewMine = MyAccount.Inst.crewMyInfo;

            // The assert only reports; a missing slot only skips the slot.member update further down.
            CrewBattleManager.BattleSlot slot = CrewBattleManager.INST.GetSlot((int)packet.slotstate.slot);
            Evaluation.ASSERT(slot);

            //배틀슬롯_정보
            CrewMember.BattleSlotInfo battleSlotInfo = crewMine.battleSlot;
            // Each slot field is copied from the packet's slotstate, except the quest type, which
            // Utility.GetQuestType derives from the mode.
            battleSlotInfo.dayID = packet.slotstate.dayid;
            battleSlotInfo.usedSlot = packet.slotstate.slot;
            battleSlotInfo.startDate = packet.slotstate.startdate;
            battleSlotInfo.questType = Utility.GetQuestType(packet.slotstate.mode);
            battleSlotInfo.battleState = packet.slotstate.winner;
            battleSlotInfo.battlePoint = packet.slotstate.getpoint;
            battleSlotInfo.resultScore = packet.slotstate.resultpoint;
            battleSlotInfo.usedCharacterID = packet.slotstate.charid;
            battleSlotInfo.usedCharacterLevel = packet.slotstate.charlevel;
            // The edited battle slot info is assigned back as a whole.
            crewMine.battleSlot = battleSlotInfo;
            
            if (slot != null)
                slot.member = crewMine;

            //적재
            foreach (EndGuildBattleSlotRes.Boxreward reward in packet.boxreward)
            {
                // The reward type is matched ignoring case, and item and parts share one branch. A
                // type outside item, parts, car, cash and mito still adds a record, with default
                // field values.
                GameRecord.Reward record = new GameRecord.Reward();
                if (0 == string.Compare(reward.type, "item", true) ||
                    0 == string.Compare(reward.type, "parts", true))
                {
                    record.content = RALNEZO.Define.Contents.Item;
                    record.id = reward.result_id;
                    record.count = (int)reward.count;
                    record.itemId = reward.id;
                }
                else if (0 == string.Compare(reward.type, "car", true))
                {
                    record.content = RALNEZO.Define.Contents.Vehicle;
                    record.id = reward.result_id;
                    record.count = (int)reward.count;
                    // Car rewards carry their level as text in prop_etc. int.Parse throws
                    // FormatException if that text is not an integer.
                    record.level = int.Parse(reward.prop_etc);
                    record.itemId = reward.id;
                }
                else if (0 == string.Compare(reward.type, "cash", true))
                {
                    record.content = RALNEZO.Define.Contents.Cash;
                    record.count = (int)reward.count;
                    record.itemId = reward.id;
                    // Cash and mito change the stock read at the top of the handler, while item
                    // and car rewards are only recorded in GameRecord.
                    mine.cash += record.count;
                }
                else if (0 == string.Compare(reward.type, "mito", true))
                {
                    record.content = RALNEZO.Define.Contents.Mito;
                    record.count = (int)reward.count;
                    record.itemId = reward.id;
                    mine.mito += record.count;
                }
                GameRecord.Inst.Add(record);
            }

            Proxy.NotifyContentChanged(Contents.CrewBattle, MyAccount.Inst.crew, packet);
            Proxy.NotifyContentChanged(Contents.MyAccount, MyAccount.Inst, packet);
            // UserInfoReq asks the server for the account's own values after these local edits.
            Proxy.Send(UserInfoReq.Instance());
        }

        /// <summary>
        /// Rebuilds the weekly score. WeeklyScore is emptied, then each history entry is turned
        /// into a BattleScore seen from the player's crew and added to MyCrew, while points and
        /// win, loss, tie and battle counts build up. MyAccount.Inst.crew must already be set.
        /// </summary>
        private void OnPacket(GetGuildBattleHistoryRes packet)
        {
            if (packet.errorcode != 0)
                return;

            long myCrewId = MyAccount.Inst.crew.stock.ID;

            // The score is read here, changed through the loop, and assigned back to WeeklyScore
            // at the end.
            CrewBattleManager.Score score = CrewBattleManager.INST.WeeklyScore;
            score.Empty();

            // 지금까지의 전적을 저장하자
            foreach (var history in packet.history)
            {
                //진행중인 결과는 기록하지 않는다.
                if (CrewBattleManager.INST.DayID == history.dayid && (0 == history.winner))
                    continue;
                // The check above skips only entries for the current DayID that have winner 0. A
                // past entry with winner 0 still reaches this point.
                RALNEZO.Content.Instance.Crew.BattleScore battleData = new RALNEZO.Content.Instance.Crew.BattleScore();

                // When the player's crew is guildid1 it is side 1 (battleNumber 1) and takes the
                // side-1 counts. Otherwise it is taken as side 2 and the fields are swapped.
                if (history.guildid1 == myCrewId)
                {
                    battleData.dayID = history.dayid;                               //0: 지난주 , 1: 2주전
                    battleData.battleNumber = 1L;                                   //참여번호
                    battleData.rivalCrewGID = history.guildid2;                     //상대 정보
                    
                    battleData.battleType = history.battletype;                     //배틀타입(3대3)
                    battleData.startDate = history.startdate;

                    battleData.win = history.wincount1;                             //슬롯승리 수
                    battleData.loss = history.wincount2;                            //슬롯 실패수
                    // Ties are derived with the battle type used as a slot count: a battle type of
                    // 3 with 2 wins and 0 losses gives 1 tie.
                    battleData.tie = battleData.battleType - (battleData.win + battleData.loss);
                    battleData.point = history.getpoint1;                           //내가 획득한 포인트
                    
                    RALNEZO.Content.Instance.Crew opponent;
                    // An opponent not yet in Bag.Crew gets a crew holding only its ID, name, level
                    // and nation, so the history can show it.
                    if (false == Bag.Crew.Inst.Get(battleData.rivalCrewGID, out opponent)) // 로컬에는 만들어놓자.
                    {
                        opponent = new RALNEZO.Content.Instance.Crew(battleData.rivalCrewGID);
                        RALNEZO.Content.Instance.Crew.Stock opponentStock = opponent.stock;
                        opponentStock.ID = battleData.rivalCrewGID;
                        opponentStock.name = history.guildname2;
                        opponentStock.level = history.level2;
                        opponentStock.crewNation = history.nation2;
                        opponent.stock = opponentStock;
                        Bag.Crew.Inst.Add(opponent);
                    }
                    // The weekly point total sums this crew's side points over every entry that is
                    // not skipped.
                    score.point += history.getpoint1;//주간점수
                }
                else
                {
                    battleData.dayID = history.dayid;                               //0: 지난주 , 1: 2주전
                    battleData.battleNumber = 2L;                                   //참여번호
                    battleData.rivalCrewGID = history.guildid1;                     //상대 정보

                    battleData.battleType = history.battletype;                     //배틀타입(3대3)
                    battleData.startDate = history.startdate;

                    battleData.win = history.wincount2;
                    battleData.loss = history.wincount1;
                    battleData.tie = battleData.battleType - (battleData.win + battleData.loss);
                    battleData.point = history.getpoint2;
                    
                    RALNEZO.Content.Instance.Crew opponent;
                    if (false == Bag.Crew.Inst.Get(battleData.rivalCrewGID, out opponent)) // 로컬에는 만들어놓자.
                    {
                        opponent = new RALNEZO.Content.Instance.Crew(battleData.rivalCrewGID);
                        RALNEZO.Content.Instance.Crew.Stock opponentStock = opponent.stock;
                        opponentStock.ID = battleData.rivalCrewGID;
                        opponentStock.name = history.guildname1;
                        opponentStock.level = history.level1;
                        opponentStock.crewNation = history.nation1;
                        opponent.stock = opponentStock;
                        Bag.Crew.Inst.Add(opponent);
                    }
                    score.point += history.getpoint2;//주간점수
                }

                //없으면 진행중
                if (history.winner == 0) // 진행중
                {
                }
                //무승부
                else if (history.winner == 3L)
                {
                    // Winner 3 is a draw. Any other nonzero winner is the number of the winning
                    // side.
                    battleData.battleState = 3L;
                    score.tie++;
                }
                else if (battleData.battleNumber == history.winner)
                {
                    // The winner equals this crew's side number, which is a win. For example,
                    // battleNumber 1 with winner 1 gives state 1, and battleNumber 2 with winner 1
                    // falls to the loss branch with state 2.
                    battleData.battleState = 1L;
                    score.win++;
                }
                else
                {
                    battleData.battleState = 2L;
                    score.loss++;
                }

                // Every entry that is not skipped is added and counted. A past entry with winner 0
                // keeps battleState at its default value.
                CrewBattleManager.INST.MyCrew.AddScore(battleData);
                score.battleCount++;
            }

            CrewBattleManager.INST.WeeklyScore = score;
        }
    }
}
