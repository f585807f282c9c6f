/*
 * Three persistent singleton components receive server responses: one for stages, one for
 * searching other players by nickname, and one for vehicles. Each registers its response types in
 * Start and unregisters them in OnDestroy, and OnEvent passes each event to the private OnPacket
 * overload for its runtime type. A handler writes the packet into shared client state: the bag
 * singletons, the MyAccount stock and Singleton<GameRecord>. It then calls
 * Proxy.NotifyContentChanged so listeners can refresh. Some handlers also send follow-up requests
 * or open message boxes. Most handlers return at once when errorcode is nonzero, leaving all local
 * state unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;
using RALNEZO;
using RALNEZO.Network.Receiver;
using RALNEZO.GameMode;
using RALNEZO.Content;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Helper;
using RALNEZO.Content.Flyweight;

namespace RALNEZO.Network.Receiver
{
    #region Stage
    /// <summary>
    /// 스테이지 수신 패킷 핸들러.
    /// </summary>
    public class Stage : MonoSingletonUndyingPassive<Stage>, EventManager.IHandler
    {
        /// <summary>
        /// 핸들링할 패킷 등록.
        /// </summary>
        private void Start()
        {
            // Each Register here has a matching Unregister in OnDestroy. A new response type needs
            // both calls and a branch in OnEvent.
            ListStageRes.Register(this);
            ListEventStageRes.Register(this);
            EndStageRes.Register(this);
            PvpStartRes.Register(this);
            PvpEndRes.Register(this);
            StartStageRes.Register(this);
        }
        /// <summary>
        /// 핸들링할 패킷 해제.
        /// </summary>
        private void OnDestroy()
        {
            // Unregisters the same six types that Start registered.
            ListStageRes.Unregister(this);
            ListEventStageRes.Unregister(this);
			EndStageRes.Unregister(this);
            PvpStartRes.Unregister(this);
            PvpEndRes.Unregister(this);
            StartStageRes.Unregister(this);
        }
        /// <summary>
        /// 이벤트 수신 핸들러.
        /// </summary>
        public void OnEvent(IEvent iEvent)
        {
            // Sends the event to the overload for its runtime type. An event of any other type
            // falls through every branch and is ignored.
            if (iEvent is ListStageRes)         { OnPacket(iEvent as ListStageRes); }
            else if (iEvent is ListEventStageRes)   { OnPacket(iEvent as ListEventStageRes); }
            else if (iEvent is EndStageRes)     { OnPacket(iEvent as EndStageRes); }
            else if (iEvent is StartStageRes)   { OnPacket(iEvent as StartStageRes); }
            else if (iEvent is PvpStartRes)		{ OnPacket(iEvent as PvpStartRes); }
            else if (iEvent is PvpEndRes)		{ OnPacket(iEvent as PvpEndRes); }
        }

        /// <summary>
        ///	스테이지 정보 리스트 수신 응답.
        /// </summary>
        private void OnPacket(ListStageRes packet)
        {
            // A failed response leaves the bag as it was and sends no notification.
            if (packet.errorcode != 0) { return; }

            // Merges rather than replaces. A stage already in the bag is updated in place, and
            // only an unknown id gets a new instance. Stages missing from this packet stay in the
            // bag, unlike the event-stage list, which is cleared first.
            Content.Instance.Bag.NormalStage bag = Content.Instance.Bag.NormalStage.Inst;
            foreach (ListStageRes.Stage stageInfo in packet.stage)
            {
                // A state of 0 from the server is rewritten to 1 before it reaches the instance,
                // so no instance built or updated here holds 0.
                if (stageInfo.state == 0) { stageInfo.state = 1; }
                Content.Instance.NormalStage stage = bag.Get(stageInfo.id);
                if (stage != null) { stage.Update(stageInfo); continue; }
                bag.Add(new Content.Instance.NormalStage(stageInfo));
            }

            // The whole bag is sent as the payload, not only the stages in this packet.
            Proxy.NotifyContentChanged(Define.Contents.StageList, bag, packet);
        }

        /// <summary>
        /// 이벤트  날짜에 따른 이벤트 스테이지 리스트 수신 응답.(특정일자에만 받는다.)
        /// </summary>
        private void OnPacket(ListEventStageRes packet)
        {
            if (packet.errorcode != 0) { return; }
            Content.Instance.Bag.EventStage bag = Content.Instance.Bag.EventStage.Inst;
            // The event-stage list is rebuilt from scratch, so any event stage the server no
            // longer sends disappears.
            bag.Clear();
            foreach (ListEventStageRes.Stage stageInfo in packet.stage)
            {
                bag.Add(new Content.Instance.EventStage(stageInfo));
            }
            // Uses the same StageList key as the normal stage list, so a StageList listener can
            // receive either bag type as the payload.
            Proxy.NotifyContentChanged(Define.Contents.StageList, bag, packet);
        }

        /// <summary>
        ///	PVP 스테이지 종료 응답.
        /// </summary>
        private void OnPacket(PvpEndRes packet)
        {
            if (packet.errorcode != 0) { return; }

            // The account stock is read into a local copy. Mito and cash rewards are added to that
            // copy, which is written back after the loop.
            MyAccount.Stock stock = MyAccount.Inst.stock;
            List<PvpEndRes.Reward> reward = packet.reward;
            for (int index = 0; index < reward.Count; index++)
            {
                PvpEndRes.Reward rewardInfo = reward[index];
                GameRecord.Reward newInfo = new GameRecord.Reward();
                // Maps rewardtype to a record: 1 item (count = rewardvalue), 2 vehicle (count 1,
                // rewardvalue is the level), 3 mito and 4 cash (added to the stock), 0 and 5 leave
                // the record empty. Example: type 2, id 7, value 3 gives Vehicle id 7, count 1,
                // level 3.
                switch (rewardInfo.rewardtype)
                {
                case 0:                     break;
                case 1 /* item */:          newInfo.content = Define.Contents.Item; newInfo.id = rewardInfo.rewardid; newInfo.count = (int)rewardInfo.rewardvalue;       break;
                case 2 /* vehicle */:       newInfo.content = Define.Contents.Vehicle; newInfo.id = rewardInfo.rewardid; newInfo.count = 1; newInfo.level = (int)rewardInfo.rewardvalue; break;
                case 3 /* mito */:          newInfo.content = Define.Contents.Mito; newInfo.count = (int)rewardInfo.rewardvalue; stock.mito += newInfo.count;                                break;
                case 4 /* cash */:          newInfo.content = Define.Contents.Cash; newInfo.count = (int)rewardInfo.rewardvalue; stock.cash += newInfo.count;                                break;
                case 5:                     break;
                // An unknown type logs an error and returns from the whole handler. Records added
                // before it stay in GameRecord, and the stock write-back and notifications after
                // the loop do not run.
                default: Dev.Log.Error("Unknown reward type : " + rewardInfo.rewardtype); return;
                }
                // Every recognised type, including the empty cases 0 and 5, adds one entry to
                // GameRecord.
                Singleton<GameRecord>.Inst.Add(newInfo);
            }
            MyAccount.Inst.stock = stock;

            // All three notifications carry MyAccount.Inst as the payload, whatever the content
            // key.
            Proxy.NotifyContentChanged(Define.Contents.MyAccount,	MyAccount.Inst, packet);
            Proxy.NotifyContentChanged(Define.Contents.Vehicle,		MyAccount.Inst, packet);
            Proxy.NotifyContentChanged(Define.Contents.Item,		MyAccount.Inst, packet);
        }

        /// <summary>
        ///	스테이지 종료 응답.
        /// </summary>
        private void OnPacket(EndStageRes packet)
        {
            if (packet.errorcode != 0) { return; }

            // earnedMito and earnedCash start at the base reward, and box rewards below add to
            // them. earnedCash later decides whether a coin event is reported.
            EndStageRes.Result result = packet.result;
            EndStageRes.Reward reward = packet.reward;
            MyAccount.Stock myStock = MyAccount.Inst.stock;

            myStock.mito += reward.mito;
            myStock.cash += reward.cash;
            long           earnedMito = reward.mito;
            long           earnedCash = reward.cash;

            // The exp reward is added to the character, and ForceUpdateLevel recomputes the level
            // from total exp. Example: level 4 before and level 6 after gives changedLevel 2, and
            // OnLevelUp is later called with 6.
            Content.Instance.Character.Stock character = MyAccount.Inst.character.stock;
            character.totalExp += reward.exp;
            int     levelBefore = character.level;
            int     levelNow = character.ForceUpdateLevel();
            MyAccount.Inst.character.stock = character;

            // GameRecord takes the server's result values. The long counters are narrowed to int
            // by cast.
            Singleton<GameRecord>.Inst.score = result.point;
            Singleton<GameRecord>.Inst.bestScore = result.bestpoint;
            Singleton<GameRecord>.Inst.distance = result.distance;
            Singleton<GameRecord>.Inst.huvkillcnt = (int)result.huvkillcnt;
            Singleton<GameRecord>.Inst.crashcnt = (int)result.crashcnt;
            Singleton<GameRecord>.Inst.driftcntperfect = (int)result.driftcntperfect;
            Singleton<GameRecord>.Inst.driftcntgood = (int)result.driftcntgood;
            Singleton<GameRecord>.Inst.driftcntbad = (int)result.driftcntbad;
            // Only the value 1 counts as quest success; any other value is false.
            Singleton<GameRecord>.Inst.questsuccess = result.questsuccess == 1;
            Singleton<GameRecord>.Inst.bonusPointBoost = (int)result.bonuspoint;
            Singleton<GameRecord>.Inst.changedLevel = levelNow - levelBefore;
            // The GameRecord mito field holds only the base reward. Mito from boxes goes to the
            // stock and earnedMito, not here.
            Singleton<GameRecord>.Inst.mito = (int)reward.mito;
            Singleton<GameRecord>.Inst.experience = reward.exp;

            // Local best records are saved only for normal stages. The third argument picks the
            // score record (true) or the distance record (false), and each bool result is stored
            // as the matching updated flag.
            if (!IngameAttb.INST.IStageInst.isEventStage)
            {
                Content.Flyweight.IStage IStageFlyweight = StageHelper.IFlyweight(IngameAttb.INST.IStageInst);
                Singleton<GameRecord>.Inst.bestScoreUpdated = Utility.SaveStageRecord(IStageFlyweight, result.point, true);
                Singleton<GameRecord>.Inst.bestDistUpdated = Utility.SaveStageRecord(IStageFlyweight, result.distance, false);
            }

            // Update PlayerPrefs
            PlayerPrefs.Save();

            // Box reward types are compared case-insensitively, and "item" and "parts" both become
            // Item content. An unrecognised type hits the continue, so it is neither recorded nor
            // counted.
            foreach (EndStageRes.Boxreward rewardScrap in reward.boxreward)
            {
                GameRecord.Reward rewardBox = new GameRecord.Reward();
                if (string.Compare(rewardScrap.type, "item",    true) == 0 ||
                    string.Compare(rewardScrap.type, "parts",   true) == 0)
                {
                    rewardBox.content = Define.Contents.Item;
                    rewardBox.id = rewardScrap.result_id;
                    rewardBox.count = (int)rewardScrap.count;
                    rewardBox.itemId = rewardScrap.id;
                    // The bag is not edited locally. Each item or parts entry sends its own item
                    // request, so two such boxes send two requests.
                    Proxy.Send(UserItemReq.Instance());
                }
                else if (string.Compare(rewardScrap.type, "car", true) == 0)
                {
                    rewardBox.content = Define.Contents.Vehicle;
                    rewardBox.id = rewardScrap.result_id;
                    rewardBox.count = (int)rewardScrap.count;
                    // prop_etc is read as the vehicle level through int.Parse, which throws
                    // FormatException on text that is not a number.
                    rewardBox.level = int.Parse(rewardScrap.prop_etc);
                    rewardBox.itemId = rewardScrap.id;
                    // A car box asks for the owned car list instead of adding the vehicle locally.
                    MyAccount.Inst.ReqOwnedCarList();
                }
                else if (string.Compare(rewardScrap.type, "cash", true) == 0)
                {
                    rewardBox.content = Define.Contents.Cash;
                    rewardBox.count = (int)rewardScrap.count;
                    rewardBox.itemId = rewardScrap.id;
                    // A cash box raises both the stock copy and earnedCash, so box cash counts
                    // toward the coin event.
                    myStock.cash += rewardBox.count;
                    earnedCash += rewardBox.count;
                }
                else if (string.Compare(rewardScrap.type, "mito", true) == 0)
                {
                    rewardBox.content = Define.Contents.Mito;
                    rewardBox.count = (int)rewardScrap.count;
                    rewardBox.itemId = rewardScrap.id;
                    myStock.mito += rewardBox.count;
                    earnedMito += rewardBox.count;
                }
                else if (string.Compare(rewardScrap.type, "stamina", true) == 0)
                {
                    // Stamina is only recorded in GameRecord; the account stock is not changed.
                    rewardBox.content = Define.Contents.Stamina;
                    rewardBox.count = (int)rewardScrap.count;
                    rewardBox.itemId = rewardScrap.id;
                }
                else { continue; }
                Singleton<GameRecord>.Inst.Add(rewardBox);
            }
            // Written back once, after the base and all box rewards have been applied to the copy.
            MyAccount.Inst.stock = myStock;

            // Branches on the same isEventStage flag that decided the record saving above.
            if (!IngameAttb.INST.IStageInst.isEventStage)
            {
                ProcessNormalStage(packet);
            }
            else
            {
                ProcessEventStage(packet);
            }

            // The level-up event fires only when the level rose, and it passes the new level and
            // this stage id.
            if (0 < Singleton<GameRecord>.Inst.changedLevel)
            {
				GPManager.INST.OnLevelUp(levelNow, packet.id);
            }

			// Reports only cash, using the base amount plus cash boxes. Mito earnings are never
			// reported here.
			if (0 < earnedCash) { GPManager.INST.OnObtainCoin("cash", earnedCash, "End Stage", string.Format("stageID : {0}", packet.id)); }

            // notify
            Proxy.NotifyContentChanged(Define.Contents.Character,   MyAccount.Inst.character,   packet);
            Proxy.NotifyContentChanged(Define.Contents.MyAccount,   MyAccount.Inst,             packet);
			// After the local updates, the full user info is requested from the server.
			Proxy.Send(UserInfoReq.Instance());

			StageRankingReq RankingReq = StageRankingReq.Instance();                                                            // 순위갱신되도록 이거 추가함.
            // The ranking request lists only the stage that just ended.
            RankingReq.stageid.Add(packet.id);
            Proxy.Send(RankingReq);
        }

        /// <summary>
        ///	스테이지 시작 응답.
        /// </summary>
        private void OnPacket(StartStageRes packet)
        {
            // On failure the loading shield is deactivated and nothing else changes: no items,
            // stock or notifications.
            if (packet.errorcode != 0)
            {
                LoadingShieldAction LoadingShield = LoadingShieldAction.Instance();
                LoadingShield.active = false;
                LoadingShield.Execute();
                return;
            }

            // The stage held by GameModeManager is taken as the one that started. Its id is
            // checked against the packet's id below.
            Content.Instance.IStage iStageInst = GameModeManager.INST.Stage;

            // 스테이지 ID 가 다르면 안된다.
            Evaluation.ASSERT(packet.id == StageHelper.ID(iStageInst), "[DC] Stage ID is not equal with local and server. " + packet.id);

            // 아이템 재고 갱신
            Content.Instance.Bag.Item bag = Content.Instance.Bag.Item.Inst;
            // Each returned item overwrites the local stack of the item with the same gid. A gid
            // not in the bag is skipped. ClearInvalidItems runs only after all stacks are set.
            foreach (StartStageRes.Item item in packet.item)
            {
                Content.Instance.Item EquippedItem = bag.Get(item.gid);
                if (EquippedItem != null)
                {
                    Content.Instance.Item.Stock EquippedItemStock = EquippedItem.stock;
                    EquippedItemStock.stack = (int)item.stack;
                    EquippedItem.stock = EquippedItemStock;
                }
            }
            bag.ClearInvalidItems();

            // 소모된 스태미너, 미토, 코인 갱신
            MyAccount.Stock myStock = MyAccount.Inst.stock;
            // The stamina cost comes from local stage data, not the packet. staminagen is the
            // current server time in seconds, rounded by adding 0.5 before the truncating cast.
            // Example: 1234567 ms gives 1234.567 + 0.5, which truncates to 1235.
            myStock.stamina -= StageHelper.Stamina(iStageInst);
            myStock.staminagen = (long)(Singleton<DCTime>.Inst.Time2ServerMilisec(DateTime.Now) / 1000.0 + 0.5);
            // Mito and cash are reduced by the packet's prices, while friendpoint is replaced
            // outright rather than adjusted.
            myStock.mito -= packet.price_mito;
            myStock.cash -= packet.price_cash;
            myStock.friendpoint = packet.friendpoint;
            MyAccount.Inst.stock = myStock;
            // Only cash spending produces a coin event; mito spending is not reported.
            if (0 < packet.price_cash)
            {
				GPManager.INST.OnConsumeCoin("cash", packet.price_cash, "Buy Stage Start Item", "Stage Start Item");
            }

            //힘 주인 찾기
            StartStageReq eventRequest = packet.trigger as StartStageReq;
            // The helper id comes from the request that triggered this response, not from the
            // response itself.
            Evaluation.ASSERT(eventRequest, "Receiver.State : packet(" + packet.type + ") has no trigger event");
            
            // Friends are searched first and strangers only when no friend matches. If neither bag
            // holds the id, no helper is stamped.
            Content.Instance.OtherAccount helper = Content.Instance.Bag.Friend.Inst.Get(eventRequest.friendhelp);
            if(helper == null)
            {
                helper = Content.Instance.Bag.Stranger.Inst.Get(eventRequest.friendhelp);
            }
            
            if (helper != null)
            {
                Content.Instance.OtherAccount.Stock helpStock = helper.stock;
                // helpDate is stored in server milliseconds, unlike staminagen above, which is in
                // seconds.
                helpStock.helpDate = Singleton<DCTime>.Inst.Time2ServerMilisec(DateTime.Now);
                helper.stock = helpStock;
            }
            
            // notify
            Proxy.NotifyContentChanged(Define.Contents.MyAccount, MyAccount.Inst, packet);
            // This StageList notification carries a single stage instance, not a bag.
            Proxy.NotifyContentChanged(Define.Contents.StageList, iStageInst, packet);
        }
        /// <summary>
        ///	PvP 스테이지 시작 응답.
        /// </summary>
        private void OnPacket(PvpStartRes packet)
        {
            // On failure the loading shield is deactivated and a stage-button event reopens the
            // stage mode screen.
            if (packet.errorcode != 0)
            {
                LoadingShieldAction LoadingShield = LoadingShieldAction.Instance();
                LoadingShield.active = false;
                LoadingShield.Execute();

                StageButtonEvent StageBtnEvent = StageButtonEvent.Instance();
                StageBtnEvent.action = Define.StageAction.OpenStageMode;
                StageBtnEvent.Execute();
                return;
            }

            MyAccount.Stock myStock = MyAccount.Inst.stock;
            // The daily PvP count is raised locally, only on a successful start.
            myStock.numPvpPlayedToday++;
            MyAccount.Inst.stock = myStock;

            // notify
            Proxy.NotifyContentChanged(Define.Contents.MyAccount, MyAccount.Inst, packet);
            // This StageList notification carries MyAccount.Inst, so StageList listeners can get
            // an account, a stage or a bag as the payload.
            Proxy.NotifyContentChanged(Define.Contents.StageList, MyAccount.Inst, packet);
        }
        /// <summary>
        ///	스테이지 정보 리스트 갱신.
        /// </summary>
        private void ProcessNormalStage(EndStageRes packet)
        {
            // Cleared is never downgraded. Any other state becomes Cleared when questsuccess is 1,
            // otherwise Failed. Example: Failed with questsuccess 1 becomes Cleared; Cleared with
            // questsuccess 0 stays Cleared.
            Content.Instance.NormalStage normalStage = IngameAttb.INST.IStageInst as Content.Instance.NormalStage;
            if (normalStage != null)
            {
                Content.Instance.NormalStage.Stock normalStageStock = normalStage.stock;
                if (normalStageStock.state != Define.StageState.Cleared)
                {
                    normalStageStock.state = packet.result.questsuccess == 1 ? Define.StageState.Cleared : Define.StageState.Failed;
                }
                normalStage.stock = normalStageStock;
                
                Content.Instance.Bag.NormalStage bag = Content.Instance.Bag.NormalStage.Inst;
                // The bag receives a new NormalStage built from the updated stock, not the current
                // instance itself.
                Content.Instance.NormalStage filteredState = new Content.Instance.NormalStage(normalStage.stock);
                bag.OnChange(filteredState);
                Proxy.NotifyContentChanged(Define.Contents.Stage, normalStage, packet);
            }
            else
            {
                // Reached only when the current stage is not a NormalStage, even though
                // isEventStage was false.
                Evaluation.ASSERT(false, "게임 초기화 중(테이블 링크)에, 인스턴스가 생성되야 한다. ");
            }
        }

        /// <summary>
        ///	이벤트 스테이지 정보 갱신.
        /// </summary>
        private void ProcessEventStage(EndStageRes packet)
        {
            // Follows the same state rule as ProcessNormalStage, but no bag is updated; only the
            // Stage notification is sent.
            Content.Instance.EventStage eventStage = IngameAttb.INST.IStageInst as Content.Instance.EventStage;
            if (eventStage != null)
            {
                Content.Instance.EventStage.Stock eventStageData = eventStage.stock;
                if (eventStageData.state != Define.StageState.Cleared)
                {
                    eventStageData.state = packet.result.questsuccess == 1 ? Define.StageState.Cleared : Define.StageState.Failed;
                }
                eventStage.stock = eventStageData;

                Proxy.NotifyContentChanged(Define.Contents.Stage, eventStage, packet);
            }
            else
            {
                Evaluation.ASSERT(false, "ListEventStageReq로부터 인스턴스가 생성되야 한다. ");
            }
        }
    
    }
    #endregion // Stage


    #region Stranger
    /// <summary>
    /// 낯선이 수신 패킷 핸들러.
    /// </summary>
    public class Stranger : MonoSingletonUndyingPassive<Stranger>, EventManager.IHandler
    {
        /// <summary>
        /// 핸들링할 패킷 등록.
        /// </summary>
        private void Start()
        {
            // This component handles nickname search responses only.
            FindNicknameRes.Register(this);
        }
        /// <summary>
        /// 핸들링할 패킷 해제.
        /// </summary>
        private void OnDestroy()
        {
            FindNicknameRes.Unregister(this);
        }
        /// <summary>
        /// 이벤트 수신 핸들러.
        /// </summary>
        public void OnEvent(IEvent iEvent)
        {
            if(iEvent is FindNicknameRes)   { OnPacket(iEvent as FindNicknameRes); }
        }

        /// <summary>
        /// 낯선이 찾기 응답.
        /// </summary>
        private void OnPacket(FindNicknameRes packet)
        {
            Content.Instance.Bag.Stranger bag = Content.Instance.Bag.Stranger.Inst;
            // A null or empty user list clears the searched entry, shows a not-found message and
            // notifies Stranger with a null payload. Stranger listeners must therefore accept
            // null.
            if ((packet.user == null) || (packet.user.Count == 0))
            {
                bag.searched = null;
                Content.Instance.Localize strDCMobile = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                Content.Instance.Localize strNotFound = Content.Flyweight.Localize.POOL.Create("not_found");
                MessageBox.Open(strDCMobile.ToString(), strNotFound.ToString(), MessageBox.Type.Message);
                Proxy.NotifyContentChanged(Define.Contents.Stranger, bag.searched, packet);
            }
            else if (packet.user.Count == 1)
            {
                // A single match sets only the searched entry and leaves the stranger list bag as
                // it was.
                bag.searched = new Content.Instance.OtherAccount(packet.user[0]);
                Proxy.NotifyContentChanged(Define.Contents.Stranger, bag.searched, packet);
            }
            else
            {
                // Two or more matches replace the stranger list, clear the searched entry and
                // notify under StrangerList instead of Stranger.
                bag.searched = null;
                bag.Clear();
                foreach (FindNicknameRes.User info in packet.user)
                {
                    bag.Add(new Content.Instance.OtherAccount(info));
                }
                Proxy.NotifyContentChanged(Define.Contents.StrangerList, bag, packet);
            }
        }
    }
    #endregion // Stranger


    #region Vehicle
    /// <summary>
    /// 차량 수신 패킷 핸들러.
    /// </summary>
    public class Vehicle : MonoSingletonUndyingPassive<Vehicle>, EventManager.IHandler
    {
        /// <summary>
        /// 핸들링할 패킷 등록.
        /// </summary>
        private void Start()
        {
            // Registers nine response types; each needs a matching Unregister in OnDestroy and a
            // branch in OnEvent.
            ListCarRes.Register(this);
            SelectCarRes.Register(this);
            BuyCarRes.Register(this);
            UpgradeCarRes.Register(this);
            ModifyMessageboxRes.Register(this);
            ResellCarRes.Register(this);
            GetFacebookInviteRewardRes.Register(this);
            GetRecommendedRewardRes.Register(this);
            UserInfo2Res.Register(this);
        }
        /// <summary>
        /// 핸들링할 패킷 해제.
        /// </summary>
        private void OnDestroy()
        {
            ListCarRes.Unregister(this);
            SelectCarRes.Unregister(this);
            BuyCarRes.Unregister(this);
            UpgradeCarRes.Unregister(this);
            ModifyMessageboxRes.Unregister(this);
            ResellCarRes.Unregister(this);
            GetFacebookInviteRewardRes.Unregister(this);
            GetRecommendedRewardRes.Unregister(this);
            UserInfo2Res.Unregister(this);
        }
        /// <summary>
        /// 이벤트 수신 핸들러.
        /// </summary>
        public void OnEvent(IEvent iEvent)
        {
            // Dispatches by runtime type; an unregistered type is ignored.
            if (iEvent is ListCarRes)                   { OnPacket(iEvent as ListCarRes); }
            else if (iEvent is SelectCarRes)            { OnPacket(iEvent as SelectCarRes); }
            else if (iEvent is BuyCarRes)               { OnPacket(iEvent as BuyCarRes); }
            else if (iEvent is UpgradeCarRes)           { OnPacket(iEvent as UpgradeCarRes); }
            else if (iEvent is ModifyMessageboxRes)     { OnPacket(iEvent as ModifyMessageboxRes); }
            else if (iEvent is ResellCarRes)            { OnPacket(iEvent as ResellCarRes); }
            else if (iEvent is GetFacebookInviteRewardRes)    { OnPacket(iEvent as GetFacebookInviteRewardRes); }
            else if (iEvent is GetRecommendedRewardRes)       { OnPacket(iEvent as GetRecommendedRewardRes); }
            else if (iEvent is UserInfo2Res)                  { OnPacket(iEvent as UserInfo2Res); }
        }

        /// <summary>
        /// 차량 리스트 응답.
        /// </summary>
        private void OnPacket(ListCarRes packet)
        {
            if (packet.errorcode != 0) { return; }

            Content.Instance.Bag.Vehicle bag = Content.Instance.Bag.Vehicle.Inst;
            // The vehicle bag is rebuilt from the server's list, so local vehicles missing from it
            // are dropped.
            bag.Clear();
            foreach (ListCarRes.Car info in packet.car)
            {
                bag.Add(new Content.Instance.Vehicle(info));
            }
            Proxy.NotifyContentChanged(Define.Contents.VehicleList, bag, packet);
        }

        private void OnPacket(UserInfo2Res packet)
        {
        }
        /// <summary>
        /// 차량 선택 응답.
        /// </summary>
        private void OnPacket(SelectCarRes packet)
        {
            if (packet.errorcode != 0) { return; }

            // The vehicle is looked up by gid and its level is taken from the packet. It then
            // becomes the account's main vehicle.
            Content.Instance.Vehicle select = Content.Instance.Bag.Vehicle.Inst.Get(packet.gid);
            if (select != null)
            {
                Content.Instance.Vehicle.Stock stock = select.stock;
                stock.level = (int)packet.level;
                select.stock = stock;
                
                MyAccount.Inst.vehicle = select;
                Proxy.NotifyContentChanged(Define.Contents.MainVehicle, select, packet);
            }
            else
            {
                Content.Instance.Localize titleDCMobile = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                Content.Instance.Localize msgNoCar = Content.Flyweight.Localize.POOL.Create("you_dont_have_a_vehicle");
                // The message shows packet.id, while the lookup above used packet.gid.
                MessageBox.Open(titleDCMobile.ToString(), string.Format("{0} [{1}]", msgNoCar.ToString(), packet.id), MessageBox.Type.Message);
            }
        }

        /// <summary>
        /// 차량 구매 응답.
        /// </summary>
        private void OnPacket(BuyCarRes packet)
        {
            if (packet.errorcode != 0) { return; }

            Content.Flyweight.Vehicle flyweight = null;
            // If the id is not in the flyweight pool, nothing happens: no price is deducted, no
            // vehicle is added and no notification is sent.
            if (Content.Flyweight.Vehicle.POOL.Get(packet.id, out flyweight))
            {
                // The purchase is free only when the flyweight allows it and the vehicle bag is
                // still empty. Otherwise mito is charged when PriceMito is nonzero, else cash.
                // Example: PriceMito 500 and PriceCash 10 takes 500 mito and leaves isCash false.
                bool isFirstFree = (flyweight.FirstFree && 0 == Content.Instance.Bag.Vehicle.Inst.Count);
                bool isCash = false;

                if (!isFirstFree)
                {
                    MyAccount.Stock accountStock = MyAccount.Inst.stock;
                    if (flyweight.PriceMito != 0)
                    {
                        accountStock.mito -= flyweight.PriceMito;
                        isCash = false;
                    }
                    else if(flyweight.PriceCash != 0)
                    {
                        accountStock.cash -= flyweight.PriceCash;
                        isCash = true;
                    }
                    else
                    {
                        Dev.Log.Error("vehicle price Mito : 0, cash : 0");
                    }

                    MyAccount.Inst.stock = accountStock;
                    Proxy.NotifyContentChanged(Define.Contents.MyAccount, MyAccount.Inst, packet);
                }

                Content.Instance.Bag.Vehicle bagVehicle = Content.Instance.Bag.Vehicle.Inst;

                // Computed before the new vehicle is added, so it describes the account before
                // this purchase. It also requires that no main vehicle is set.
                bool IsFirst = (MyAccount.Inst.vehicle == null) && (bagVehicle.Count == 0);

                Content.Instance.Vehicle buyVehicle = new Content.Instance.Vehicle(packet);
                bagVehicle.Add(buyVehicle);
                
                Content.Flyweight.Vehicle BuyFlyweight = buyVehicle.stock.flyweight;
				GPManager.INST.OnGetEquipment(BuyFlyweight.ID, BuyFlyweight.Type);

                // A coin event is reported only for a paid cash purchase.
                if (!isFirstFree && isCash)
                {
					GPManager.INST.OnConsumeCoin((isCash ? "cash" : "mito"), (isCash ? flyweight.PriceCash : flyweight.PriceMito), "Buy Vehicle", flyweight.Name);
                }

                Proxy.NotifyContentChanged(Define.Contents.VehicleList, buyVehicle, packet);

                // Runs after the VehicleList notification and decides which prompt to show.
                EquipVehicle(IsFirst, buyVehicle);
            }
        }
        
        /// <summary>
        /// Offline, no prompt is shown and no selection request is sent. For a first vehicle, the
        /// only button sends SelectCarReq. Otherwise the player can confirm, which sends it, or
        /// cancel, which does nothing. The reply is handled by the SelectCarRes overload.
        /// </summary>
        private void EquipVehicle(bool isFirst, Content.Instance.Vehicle vehicle)
        {
            if (!BinaryProperty.isOnline)
            {
                return;
            }

            Content.Instance.Localize titleMsg = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
            if (isFirst)
            {
                Content.Instance.Localize msgBuyVehicleFirst = Content.Flyweight.Localize.POOL.Create("Riding_on_the_car");
                MessageBox.Open(titleMsg.ToString(), msgBuyVehicleFirst.ToString(), () =>
                {
                    SelectCarReq SelectCarReq = SelectCarReq.Instance();
                    // The lambda captures the vehicle and reads its GID only when the button is
                    // pressed.
                    SelectCarReq.gid = vehicle.stock.GID;
                    Proxy.Send(SelectCarReq);
                }
                , MessageBox.Type.Message);
            }
            else
            {
                Content.Instance.Localize msgBuyVehicle = Content.Flyweight.Localize.POOL.Create("are_you_sure_you_want_to_get_in");
                MessageBox.Open(titleMsg.ToString(), msgBuyVehicle.ToString(), () =>
                {
                    SelectCarReq SelectCarReq = SelectCarReq.Instance();
                    SelectCarReq.gid = vehicle.stock.GID;
                    Proxy.Send(SelectCarReq);
                },
                () => { }, MessageBox.Type.Message);
            }
        }

        /// <summary>
        /// 차량 합성 응답.
        /// </summary>
        private void OnPacket(UpgradeCarRes packet)
        {
            if (packet.errorcode != 0) { return; }

            // The upgrade price is always deducted in mito, before the success value is checked.
            MyAccount.Stock accountStock = MyAccount.Inst.stock;
            accountStock.mito -= packet.price;
            MyAccount.Inst.stock = accountStock;
            Proxy.NotifyContentChanged(Define.Contents.MyAccount, MyAccount.Inst, packet);

            // Every item equipped on the material car is unequipped, with one Item notification
            // per item, before the material car is removed from the bag.
            foreach (Content.Instance.Item item in Content.Instance.Bag.Item.Inst)
            {
                Content.Instance.Item.Stock iStock = item.stock;
                if (iStock.carGID == packet.materialgid)
                {
                    item.Unequip();
                    Proxy.NotifyContentChanged(Define.Contents.Item, MyAccount.Inst, packet);
                }
            }
            // The material car is removed whatever the result. Only a success value of 1 raises
            // the target's level, only 0 shows the failure message, and any other value does
            // neither.
            Content.Instance.Bag.Vehicle.Inst.Remove(packet.materialgid);

            if (packet.success == 1)
            {
                // The target gid must be in the vehicle bag, because the result of Get is used
                // without a null check.
                Content.Instance.Vehicle vehicle = Content.Instance.Bag.Vehicle.Inst.Get(packet.gid);
                Content.Instance.Vehicle.Stock stock = vehicle.stock;
                stock.level = (int)packet.level;
                vehicle.stock = stock;
            }
            else if (packet.success == 0)
            {
                Content.Instance.Localize strDCMobile = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                Content.Instance.Localize msgFailedToMix = Content.Flyweight.Localize.POOL.Create("sorry_failed_to_upgrade");
                MessageBox.Open(strDCMobile.ToString(), msgFailedToMix.ToString(), MessageBox.Type.Message);
            }
            Proxy.NotifyContentChanged(Define.Contents.VehicleList, Content.Instance.Bag.Vehicle.Inst, packet);

            // MainVehicle is notified only when the upgraded car is the current main vehicle.
            if (MyAccount.Inst.vehicle != null)
            {
                if (packet.gid == MyAccount.Inst.vehicle.stock.GID)
                {
                    Proxy.NotifyContentChanged(Define.Contents.MainVehicle, MyAccount.Inst.vehicle, packet);
                }
            }
        }

        /// <summary>
        /// 차량 추가 응답.
        /// </summary>
        private void OnPacket(ModifyMessageboxRes packet)
        {
            if (packet.errorcode != 0) { return; }
            // A missing car or a gid of 0 means the response carries no vehicle, so nothing is
            // added.
            if (packet.car == null || packet.car.gid == 0) { return; }

			Content.Flyweight.Vehicle instFlyweight = null;
			// The car is added only when its id exists in the flyweight pool; otherwise the
			// response is ignored.
			if (Content.Flyweight.Vehicle.POOL.Get(packet.car.id, out instFlyweight))
			{
				Content.Instance.Vehicle instVehicle = new Content.Instance.Vehicle(packet.car);
				Content.Instance.Bag.Vehicle.Inst.Add(instVehicle);
				Proxy.NotifyContentChanged(Define.Contents.VehicleList, instVehicle, packet);

                Content.Flyweight.Vehicle BuyFlyweight = instVehicle.stock.flyweight;
				GPManager.INST.OnGetEquipment(BuyFlyweight.ID, BuyFlyweight.Type);
			}
		}

        /// <summary>
        /// 차량 방출 응답.
        /// </summary>
        private void OnPacket(ResellCarRes packet)
        {
            if (packet.errorcode != 0) { return; }

            MyAccount.Stock accountStock = MyAccount.Inst.stock;
            accountStock.mito += packet.mito;
            
            // Items equipped on the sold car are unequipped first, each sending an Item
            // notification, and then the car is removed from the bag.
            foreach (Content.Instance.Item item in Content.Instance.Bag.Item.Inst)
            {
                Content.Instance.Item.Stock iStock = item.stock;
                if (iStock.carGID == packet.cardel.gid)
                {
                    item.Unequip();
                    Proxy.NotifyContentChanged(Define.Contents.Item, MyAccount.Inst, packet);
                }
            }
            
            Content.Instance.Vehicle delVehicle = Content.Instance.Bag.Vehicle.Inst.Get(packet.cardel.gid);
                        
            Content.Instance.Bag.Vehicle.Inst.Remove(packet.cardel.gid);

            // The account and vehicle list notifications are sent after the removal, so the list
            // payload no longer contains the sold car.
            Proxy.NotifyContentChanged(Define.Contents.MyAccount, MyAccount.Inst, packet);
            Proxy.NotifyContentChanged(Define.Contents.VehicleList, Content.Instance.Bag.Vehicle.Inst, packet);

        }

        private void OnPacket(GetFacebookInviteRewardRes packet)
        {
            if (packet.errorcode != 0) { return; }


        }

        private void OnPacket(GetRecommendedRewardRes packet)
        {
            if (packet.errorcode != 0) { return; }

        }
    }
    #endregion

}
