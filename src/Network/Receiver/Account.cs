/*
 * Applies account-level responses to the local MyAccount state. Start subscribes to each handled
 * response class, and OnEvent routes an event to the overload for its class. Each overload ignores
 * a response whose errorcode is nonzero. On success an overload changes the account data and
 * publishes a change notice through Proxy, and some also report to GPManager or send a follow-up
 * request. CalcNextStaminaChargeTime turns the server stamina timestamps and the VIP rate into a
 * local time for the next stamina charge.
 */
using UnityEngine;
using System.Collections.Generic;
using RALNEZO.Content.Flyweight;
using System;

namespace RALNEZO.Network.Receiver {
    using Network = RALNEZO;
    public class Account : MonoSingletonUndyingPassive<Account>, EventManager.IHandler {
        //--------------------------------------
        // MonoBehaviour

        //--------------------------------------
        void Start() {
            // Each line subscribes this object to one response class. The set must match the
            // Unregister calls in OnDestroy and the branches in OnEvent.
            Network.LoginRes.Register(this);
            Network.RegisterRes.Register(this);
            Network.FenveviaLoginRes.Register(this);
            Network.FenveviaRegisterNicknameRes.Register(this);
            Network.UserInfoRes.Register(this);
            Network.GeneralCmdRes.Register(this);
            Network.UserInfo2Res.Register(this);
            Network.ModifyMessageboxRes.Register(this);
            Network.GetFacebookInviteRewardRes.Register(this);
            Network.GetRecommendedRewardRes.Register(this);
            Network.BuyFriendPointItemRes.Register(this);
        }

        //--------------------------------------
        void OnDestroy() {
            Network.LoginRes.Unregister(this);
            Network.RegisterRes.Unregister(this);
            Network.FenveviaLoginRes.Unregister(this);
            Network.FenveviaRegisterNicknameRes.Unregister(this);
            Network.UserInfoRes.Unregister(this);
            Network.GeneralCmdRes.Unregister(this);
            Network.UserInfo2Res.Unregister(this);
            Network.ModifyMessageboxRes.Unregister(this);
            Network.GetFacebookInviteRewardRes.Unregister(this);
            Network.GetRecommendedRewardRes.Unregister(this);
            Network.BuyFriendPointItemRes.Unregister(this);
        }

        //--------------------------------------
        public void OnEvent(IEvent iEvent) {
            // Events of any other class fall through every branch and are ignored.
            if (iEvent is Network.LoginRes)
                OnPacket(iEvent as Network.LoginRes);
            else if (iEvent is Network.RegisterRes)
                OnPacket(iEvent as Network.RegisterRes);
            else if (iEvent is Network.FenveviaLoginRes)
                OnPacket(iEvent as Network.FenveviaLoginRes);
            else if (iEvent is Network.FenveviaRegisterNicknameRes)
                OnPacket(iEvent as Network.FenveviaRegisterNicknameRes);
            else if (iEvent is Network.UserInfoRes)
                OnPacket(iEvent as Network.UserInfoRes);
            else if (iEvent is Network.GeneralCmdRes)
                OnPacket(iEvent as Network.GeneralCmdRes);
            else if (iEvent is Network.UserInfo2Res)
                OnPacket(iEvent as Network.UserInfo2Res);
            else if (iEvent is Network.ModifyMessageboxRes)
                OnPacket(iEvent as Network.ModifyMessageboxRes);
            else if (iEvent is Network.GetFacebookInviteRewardRes)
                OnPacket(iEvent as Network.GetFacebookInviteRewardRes);
            else if (iEvent is Network.GetRecommendedRewardRes)
                OnPacket(iEvent as Network.GetRecommendedRewardRes);
            else if (iEvent is Network.BuyFriendPointItemRes)
                OnPacket(iEvent as Network.BuyFriendPointItemRes);
        }

        //--------------------------------------
        private void OnPacket(Network.RegisterRes packet) {
            if (0 != packet.errorcode)
                return;

            // The stock is read, edited inside the brace block and assigned back as a whole before
            // the change notice, so listeners see the new values. The same pattern recurs below.
            var stock = Content.Instance.MyAccount.Inst.stock; {
                stock.userid = packet.userid;
            }
            Content.Instance.MyAccount.Inst.stock = stock;
            Proxy.NotifyContentChanged(Define.Contents.MyAccount, Content.Instance.MyAccount.Inst, packet);
            // Registration responses report to GPManager.OnRegister, while login responses report
            // to OnLogedIn.
            MonoSingletonUndyingPassive<GPManager>.INST.OnRegister();
        }

        //--------------------------------------
        private void OnPacket(Network.LoginRes packet) {
            if (0 != packet.errorcode)
                return;

            var stock = Content.Instance.MyAccount.Inst.stock; {
                stock.nickName = packet.nickname;
            }
            Content.Instance.MyAccount.Inst.stock = stock;
            Proxy.NotifyContentChanged(Define.Contents.MyAccount, Content.Instance.MyAccount.Inst, packet);
            MonoSingletonUndyingPassive<GPManager>.INST.OnLogedIn();
        }

        //--------------------------------------
        private void OnPacket(Network.FenveviaLoginRes packet) {
            if (0 != packet.errorcode)
                return;

            // User id, nickname and game account are filled together. The registration event then
            // goes to AppsFlyer with the game account appended to a fixed prefix, whether or not a
            // nickname is set.
            var stock = Content.Instance.MyAccount.Inst.stock; {
                stock.userid = packet.userid;
                stock.nickName = packet.nickname;
                stock.ucbGameAccount = packet.ucbgameaccount;
            }
            Content.Instance.MyAccount.Inst.stock = stock;
            Dev.Log.Warning(string.Format("FenveviaLoginRes AppsFlyer.trackEvent( registration, FENVEVIA{0} )", stock.ucbGameAccount));
            AppsFlyer.trackEvent("registration", string.Format("FENVEVIA{0}", stock.ucbGameAccount));
            // An empty nickname means login succeeded but no nickname is set yet, so no login
            // notice fires; FenveviaRegisterNicknameRes finishes the flow later.
            if (false == string.IsNullOrEmpty(packet.nickname)) {
                Proxy.NotifyContentChanged(Define.Contents.MyAccount, Content.Instance.MyAccount.Inst, packet);
                MonoSingletonUndyingPassive<GPManager>.INST.OnLogedIn();
            }
        }

        //--------------------------------------
        private void OnPacket(Network.FenveviaRegisterNicknameRes packet) {
            if (0 != packet.errorcode)
                return;

            var stock = Content.Instance.MyAccount.Inst.stock; {
                stock.nickName = packet.nickname;
            }
            Content.Instance.MyAccount.Inst.stock = stock;
            Proxy.NotifyContentChanged(Define.Contents.MyAccount, Content.Instance.MyAccount.Inst, packet);
            MonoSingletonUndyingPassive<GPManager>.INST.OnRegister();
        }

        //--------------------------------------
        private void OnPacket(Network.UserInfoRes packet) {
            if (0 != packet.errorcode)
                return;

            // The main character and vehicle are resolved from the bags by the ids in the
            // response, so they come from whatever the bags hold at this point. Each change is
            // published as its own notice.
            string id = packet.info.curcharacter;
            Content.Instance.MyAccount.Inst.character = Content.Instance.Bag.Character.Inst.Get(id);
            Proxy.NotifyContentChanged(Define.Contents.MainCharacter, Content.Instance.MyAccount.Inst.character, packet);

            long gid = packet.info.curcar;
            Content.Instance.MyAccount.Inst.vehicle = Content.Instance.Bag.Vehicle.Inst.Get(gid);
            Proxy.NotifyContentChanged(Define.Contents.MainVehicle, Content.Instance.MyAccount.Inst.vehicle, packet);

            // The server time seeds DCTime and is also stored as serverSec below.
            DCTime.Inst.Init(packet.time);

            int invenSizeExtra = (int)(packet.info.inven_size_add_cash + packet.info.inven_size_add_mito);
            int garageSizeExtra = (int)(packet.info.garage_size_add_cash + packet.info.garage_size_add_mito);
            int friendCountExtra = (int)(packet.info.friend_count_add_cash + packet.info.friend_count_add_mito);

            // Each capacity is a fixed base plus the purchased extras. With inven_size_add_cash 5
            // and inven_size_add_mito 10, the item bag holds 20 + 15 = 35. Friends start from a
            // base of 15.
            Content.Instance.Bag.Item.Inst.Capacity = 20 + invenSizeExtra;
            Content.Instance.Bag.Vehicle.Inst.Capacity = 20 + garageSizeExtra;
            Content.Instance.Bag.Friend.Inst.Capacity = 15 + friendCountExtra;

            var stock = Content.Instance.MyAccount.Inst.stock; {
                stock.GID = MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.userNo;
                stock.serverSec = packet.time;
                stock.mito = packet.info.gold;
                stock.cash = packet.info.diamond;
                stock.stamina = packet.info.stamina;
                stock.staminagen = packet.info.staminagen;
                stock.friendpoint = packet.info.friendpoint;
                stock.viplevel = packet.info.viplevel;
                stock.stordBuyCash = packet.info.vipexp;
                stock.country = packet.info.nation;
                stock.numPvpPlayedToday = packet.info.dailyreset_pvpcount;
                stock.dailyreset_mitogachacount = packet.info.dailyreset_mitogachacount;
                stock.dailyreset_eventstagecount = packet.info.dailyreset_eventstagecount;
                stock.dailyreset_eventStageCashCount = packet.info.dailyreset_eventstagecashcount;
                stock.dailyreset_eventStageFreeCount = packet.info.dailyreset_eventstagefreecount;
                stock.dailyreset_buyStamina = packet.info.dailyreset_buystamina;
                // last_mito_gacha_date is read as milliseconds from the Unix epoch, and the
                // resulting DateTime has an unspecified kind.
                stock.lastMitoGachaDate = new DateTime(1970, 1, 1).AddMilliseconds(packet.info.last_mito_gacha_date);
                // staminaChargeAt holds a Unity Time.time value, not a server time. It is -1 when
                // staminagen is 0.
                stock.staminaChargeAt = CalcNextStaminaChargeTime(stock.viplevel);
            }
            Content.Instance.MyAccount.Inst.stock = stock;
            Proxy.NotifyContentChanged(Define.Contents.MyAccount, Content.Instance.MyAccount.Inst, packet);
        }

        //--------------------------------------
        private void OnPacket(Network.UserInfo2Res packet) {
            if (0 != packet.errorcode)
                return;

            // Rank data is stored only when the response is about this user, but the change notice
            // fires either way.
            if (packet.info.UserNo == MonoSingletonUndyingPassive<Zenbeto.Network.Manager>.INST.userNo) {
                var rank = new Content.Instance.Rank(packet.info);
                Content.Instance.MyAccount.Inst.rank = rank;
            }

            Proxy.NotifyContentChanged(Define.Contents.MyAccount, Content.Instance.MyAccount.Inst, packet);
        }

        //--------------------------------------
        private void OnPacket(Network.ModifyMessageboxRes packet) {
            if (packet.errorcode != 0)
                return;

            // A mail with a non-empty item list or a nonzero car gid returns without touching the
            // stock or sending a notice. Only mails that carry nothing but cash, mito or stamina
            // are applied here.
            if (null != packet.item && 0 != packet.item.Count)
                return;

            if (null != packet.car && 0 != packet.car.gid)
                return;

            var stock = Content.Instance.MyAccount.Inst.stock; {
                stock.cash += packet.cash;
                stock.mito += packet.mito;
                stock.stamina += packet.stamina;
            }
            Content.Instance.MyAccount.Inst.stock = stock;

            // Only a positive cash gain is reported to GPManager.
            if (0 < packet.cash)
                MonoSingletonUndyingPassive<GPManager>.INST.OnObtainCoin("cash", packet.cash, "Mail", "Reward");

            Proxy.NotifyContentChanged(Define.Contents.MyAccount, Content.Instance.MyAccount.Inst, packet);
        }

        //--------------------------------------
        private void OnPacket(Network.GetFacebookInviteRewardRes packet) {
            if (0 != packet.errorcode)
                return;

            // No stock change happens here. A fresh message box list is requested instead.
            Proxy.Send(Network.ListMessageboxReq.Instance());
        }

        //--------------------------------------
        private void OnPacket(Network.GetRecommendedRewardRes packet) {
            if (0 != packet.errorcode)
                return;
            // Same follow-up as the invite reward: the message box list is requested again.
            Proxy.Send(Network.ListMessageboxReq.Instance());
        }

        //--------------------------------------
        private void OnPacket(Network.BuyFriendPointItemRes packet) {
            if (0 != packet.errorcode)
                return;

            // The first item's rewardstr must hold a JSON object, and the response must contain at
            // least one item.
            Dictionary<string, object> reward = JsonWrapper.Deserialize<Dictionary<string, object>>(packet.item[0].rewardstr);

            object rewardtype;
            // Without a rewardtype the assert fires and nothing changes, not even the friend point
            // cost.
            if (false == reward.TryGetValue("rewardtype", out rewardtype)) {
                Evaluation.ASSERT(false, "BuyFriendPointItemRes check..");
                return;
            }
            int preType = Convert.ToInt32(rewardtype);

            var stock = Content.Instance.MyAccount.Inst.stock; {
                // Each purchase costs a fixed 100 friend points, clamped at zero: 80 points become
                // 0 and 250 become 150.
                stock.friendpoint = Content.Instance.MyAccount.Inst.stock.friendpoint - 100;
                if (0 > stock.friendpoint)
                    stock.friendpoint = 0;
            }

            // 영웅피스 or 차량파츠는 마일리지 상점서 따로 요청하니까 무시
            if (1 != preType && 2 != preType) {
                // A missing key counts as 0, so a reward with only mito 500 adds 500 mito and
                // nothing else.
                long mito = reward.ContainsKey("mito") ? Convert.ToInt64(reward["mito"]) : 0;
                long cash = reward.ContainsKey("cash") ? Convert.ToInt64(reward["cash"]) : 0;
                long stamina = reward.ContainsKey("stamina") ? Convert.ToInt64(reward["stamina"]) : 0;

                stock.cash += cash;
                stock.mito += mito;
                stock.stamina += stamina;
            }

            Content.Instance.MyAccount.Inst.stock = stock;
            Proxy.NotifyContentChanged(Define.Contents.MyAccount, Content.Instance.MyAccount.Inst, packet);
        }

        //--------------------------------------
        private void OnPacket(Network.GeneralCmdRes packet) {
            if (0 != packet.errorcode)
                return;

            // Account data is not read from this response. A full UserInfoReq is sent, and its
            // UserInfoRes handler above refreshes the stock.
            Proxy.Send(Network.UserInfoReq.Instance());
        }

        /// <summary>
        /// Returns the Time.time at which the next stamina charge is due, or -1 when staminagen is
        /// 0.
        /// </summary>
        public float CalcNextStaminaChargeTime(long vipLevel) {
            var stock = Content.Instance.MyAccount.Inst.stock;

            if (0 == stock.staminagen)
                return -1;

            Content.Flyweight.VIP vip = Content.Flyweight.VIP.Pool.Get(vipLevel);
            // The VIP effect is a percentage cut from a 600-second base. A value of 10 gives a
            // ratio of 0.1 and ceil(60) = 60, so one charge takes 540 seconds. The effect must
            // stay below 100 to keep chargeSec positive.
            float chargeRatio = vip.GetEffectValue("ve_decrease_rechargerubytime_rate") * 0.01f;
            int chargeSec = Mathf.CeilToInt(600f * chargeRatio); // 1회 충전 시간 (vip에 따라서 채워지는 속도에 차이가 생김)
            chargeSec = 600 - chargeSec;

            // The time since staminagen, taken modulo one charge, gives the progress into the
            // current charge. With 1000 seconds passed and 540-second charges, 460 remain, so the
            // next charge is 80 seconds away and Time.time + 80 is returned. A remainder of 0
            // yields a full charge period.
            var staminaPassed = stock.serverSec - stock.staminagen;
            var remainDelta = staminaPassed % chargeSec;
            var nextChargeSec = chargeSec - remainDelta;

            return Time.time + nextChargeSec;
        }
        //--------------------------------------
    }
}
