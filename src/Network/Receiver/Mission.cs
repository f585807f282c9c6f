/*
 * Updates the cached daily and main missions from server responses. Start registers for the list,
 * reward and event-notification responses, OnEvent routes them by type, and each handler edits the
 * shared Bag.Mission singleton before calling Proxy.NotifyContentChanged. Daily and main list
 * responses add to the same bag. Reward and daily-progress updates find their mission in that bag
 * by id, so the lists must be received first for those updates to take effect.
 */
using RALNEZO.Content;
using String = System.String;

namespace RALNEZO.Network.Receiver
{
    using Network = RALNEZO;
    public class Mission : MonoSingletonUndyingPassive<Mission>, EventManager.IHandler
    {
        #region MonoSingleton
        private void Start()
        {
            ListMainMissionRes.Register(this);
            RewardMainMissionRes.Register(this);
            ListDailyMissionRes.Register(this);
            NotifyEventRes.Register(this);
        }

        private void OnDestroy()
        {
            ListMainMissionRes.Unregister(this);
            RewardMainMissionRes.Unregister(this);
            ListDailyMissionRes.Unregister(this);
            NotifyEventRes.Unregister(this);
        }
        #endregion

        #region EventManager.IHandler
        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is ListDailyMissionRes)
            {
                this.OnPacket(iEvent as ListDailyMissionRes);
            }
            else if (iEvent is ListMainMissionRes)
            {
                this.OnPacket(iEvent as ListMainMissionRes);
            }
            else if (iEvent is RewardMainMissionRes)
            {
                this.OnPacket(iEvent as RewardMainMissionRes);
            }
            else if (iEvent is NotifyEventRes)
            {
                this.OnPacket(iEvent as NotifyEventRes);
            }
        }
        #endregion

        #region Packet
        /// <summary>
        /// Missions are added without clearing the bag first; how a repeated id is treated is up to
        /// Bag.Mission.Add.
        /// </summary>
        private void OnPacket(ListDailyMissionRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            RALNEZO.Content.Instance.Bag.Mission missions = RALNEZO.Content.Instance.Bag.Mission.Inst;
            foreach (ListDailyMissionRes.Missions stock in packet.missions)
            {
                RALNEZO.Content.Instance.Mission mission = new RALNEZO.Content.Instance.Mission(stock);
                missions.Add(mission);
            }

            Proxy.NotifyContentChanged(Define.Contents.DailyMissionList, missions, packet);
        }

        /// <summary>
        /// Adds each main mission from the response to the shared bag and then announces
        /// MainMissionList.
        /// </summary>
        private void OnPacket(ListMainMissionRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            RALNEZO.Content.Instance.Bag.Mission missions = RALNEZO.Content.Instance.Bag.Mission.Inst;

            bool isNext = false;
            foreach (ListMainMissionRes.Missions stock in packet.missions)
            {
                RALNEZO.Content.Instance.Mission mission = new RALNEZO.Content.Instance.Mission(stock);
                missions.Add(mission);

                if (false == isNext)
                {
                    isNext = mission.stock.isClear && false == mission.stock.isGetReward;
                }
            }

            Proxy.NotifyContentChanged(Define.Contents.MainMissionList, missions, packet);
        }

        private void OnPacket(RewardMainMissionRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            // The mission id is known only when the trigger is a RewardMainMissionReq. That
            // mission's isGetReward is then set to record that its reward has been taken, while
            // the Item receiver applies the packet's currency and items.
            if (packet.trigger is RewardMainMissionReq)
            {
                RewardMainMissionReq req = packet.trigger as RewardMainMissionReq;
                RALNEZO.Content.Instance.Mission mission = RALNEZO.Content.Instance.Bag.Mission.Inst.Get(req.missionid);
                RALNEZO.Content.Instance.Mission.Stock stock = mission.stock;
                stock.isGetReward = true;
                mission.stock = stock;

                Proxy.NotifyContentChanged(Define.Contents.MainMission, mission, packet);
            }
        }

        private void OnPacket(NotifyEventRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            // Only daily events are handled; every other event type is ignored.
            if (Define.EventType.DAILY != packet.eventtype)
            {
                return;
            }

            OnNotifyDaily(packet);
        }
        #endregion

        #region NotifyEventRes
        /// <summary>
        /// sparam carries the mission id and nparam the new progress value, and an unknown id is
        /// ignored. After curValue is updated, a fresh message list is requested and the changed
        /// daily mission is announced.
        /// </summary>
        private void OnNotifyDaily(NotifyEventRes packet)
        {
            RALNEZO.Content.Instance.Mission mission = RALNEZO.Content.Instance.Bag.Mission.Inst.Get(packet.sparam);
            if (null == mission)
            {
                return;
            }

            RALNEZO.Content.Instance.Mission.Stock stock = mission.stock;
            stock.curValue = (int)packet.nparam;
            mission.stock = stock;

            Proxy.Send(ListMessageboxReq.Instance(), false);
            Proxy.NotifyContentChanged(Define.Contents.DailyMission, mission, packet);
        }
        #endregion
    }
}
