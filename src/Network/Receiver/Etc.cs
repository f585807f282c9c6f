/*
 * Handles assorted server pushes and responses: notification events, the notice page, promotion
 * code results, and notice Close actions. Start and OnDestroy register and unregister four event
 * types, and OnEvent branches on the runtime type inline rather than through separate methods.
 * NotifyEventRes is switched on its event type, to reload the message box, check attendance, queue
 * banners or change the chat channel. A CrewCommission event only sets a flag, which the next
 * notice Close consumes to show a one-time message.
 */
using UnityEngine;
using System;

using static RALNEZO.Define;
using DC.SimpleRPC;
using RALNEZO.Content.Event;
using RALNEZO.Content.Quest;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;
using RALNEZO.Content.Flyweight;
using RALNEZO.GameMode;

namespace RALNEZO.Network.Receiver
{
    public class Etc : MonoSingletonUndyingPassive<Etc>, EventManager.IHandler
    {
        /// <summary>
        /// Set by a CrewCommission notification and cleared when a notice Close shows the
        /// delegation message. A Close arriving while the flag is false does nothing.
        /// </summary>
        bool isCrewCommission = false;

        public Etc() { }

        private void Start()
        {
            NotifyEventRes.Register(this);
            NoticePageRes.Register(this);
            UsePromotionCodeRes.Register(this);
            NoticeEvent.Register(this);
        }

        void OnDestroy()
        {
            NotifyEventRes.Unregister(this);
            NoticePageRes.Unregister(this);
            UsePromotionCodeRes.Unregister(this);
            NoticeEvent.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is NotifyEventRes)// 업적이나 알림을 처리해야 하는 모든 경우가 들어옴.
            {
                NotifyEventRes packet = iEvent as NotifyEventRes;

                // Cases with empty blocks are accepted without action. Only values not listed
                // reach the default branch, which logs an error.
                switch ((Define.NotifyEventType)packet.eventtype)
                {
                    case Define.NotifyEventType.DailyMission:
                        {
                        }
                        break;
                    case Define.NotifyEventType.MainMission:
                        {
                        }
                        break;
                    case Define.NotifyEventType.UpdateMainMission:
                        {
                        }
                        break;
                    case Define.NotifyEventType.RegisterCrew:
                        {
                        }
                        break;
                    case Define.NotifyEventType.RankingReward:
                        {
                            // Reward-related notifications request the message box list again so
                            // that new entries appear.
                            Proxy.Send(ListMessageboxReq.Instance());
                        }
                        break;
                    case Define.NotifyEventType.AttendenceChain:
                        {
                            Proxy.Send(ListMessageboxReq.Instance());
                            // Attendance also passes the packet to the attend book for checking.
                            MyAccount.Inst.AttendBook.Check(packet);
                        }
                        break;
                    case Define.NotifyEventType.LoginReward:
                        {
                            Proxy.Send(ListMessageboxReq.Instance());
                        }
                        break;
                    case Define.NotifyEventType.Banner: // 공지사항/배너 전용 알림
                        {
                            // Banner-type cases skip a text that Bag.Banner already holds, so a
                            // repeated push is not queued twice. This case replaces the remote
                            // banner, while the vehicle and parts cases append to the end using
                            // different Banner constructors.
                            if (false == Bag.Banner.Inst.IsExist(packet.text))
                            {
                                Content.Instance.Banner banner = new Content.Instance.Banner(packet, true);
                                Bag.Banner.Inst.SetRemoteBanner(banner);
                                Proxy.NotifyContentChanged(Contents.Banner, Bag.Notice.Inst, packet);
                            }
                        }
                        break;
                    case Define.NotifyEventType.ChangeChatChannel:
                        {
                            // The packet's sparam becomes the stock's channel.
                            MyAccount.Stock stock = MyAccount.Inst.stock;
                            stock.channel = packet.sparam;
                        }
                        break;
                    case Define.NotifyEventType.VehicleUpgrade: // 개조 코드
                        {
                            if (false == Bag.Banner.Inst.IsExist(packet.text))
                            {
                                Content.Instance.Banner banner = new Content.Instance.Banner(false, packet);// Notify
                                Bag.Banner.Inst.AddLast(banner);
                                Proxy.NotifyContentChanged(Contents.Banner, Bag.Notice.Inst, packet);
                            }
                        }
                        break;
                    case Define.NotifyEventType.VehicleGacha:
                        {
                            if (false == Bag.Banner.Inst.IsExist(packet.text))
                            {
                                Content.Instance.Banner banner = new Content.Instance.Banner(true, packet);
                                Bag.Banner.Inst.AddLast(banner);
                                Proxy.NotifyContentChanged(Contents.Banner, Bag.Notice.Inst, packet);
                            }
                        }
                        break;
                    case Define.NotifyEventType.PartsUpgrade: // 업컷 배너는 별다른 처리를 안함.
                        {
                            if (false == Bag.Banner.Inst.IsExist(packet.text))
                            {
                                Content.Instance.Banner banner = new Content.Instance.Banner(packet);
                                Bag.Banner.Inst.AddLast(banner);
                                Proxy.NotifyContentChanged(Contents.Banner, Bag.Notice.Inst, packet);
                            }
                        }
                        break;
                    case Define.NotifyEventType.CrewCommission:
                        {
                            // The message itself waits for the next notice Close event.
                            isCrewCommission = true;
                        }
                        break;
                    default:
                        {
                            Dev.Log.Error("[DC] Unknown event type of NotifyEventRes : " + packet.eventtype);
                        }
                        break;
                }
            }
            else if (iEvent is NoticePageRes)
            {
                // The notice list is cleared before it is filled, so each page response replaces
                // the whole list. There is no errorcode check and no notification.
                var noticeInfo = Bag.Notice.Inst;
                noticeInfo.Clear();

                var packet = iEvent as NoticePageRes;
                foreach (NoticePageRes.Noticearray item in packet.noticearray)
                {
                    var notice = new Content.Instance.Notice(item);
                    noticeInfo.Add(notice);
                }
            }
            else if (iEvent is UsePromotionCodeRes)
            {
                var packet = iEvent as UsePromotionCodeRes;
                if (packet.errorcode == 0)// 성공
                {
                    // On success with empty server text, a localized thank-you message is shown
                    // instead.
                    var msg = packet.msgstr;
                    if (string.IsNullOrEmpty(msg))
                        msg = Content.Flyweight.Localize.POOL.Create("Thank_Enjoy_fun").ToString();

                    Content.Instance.Localize title = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                    MessageBox.Open(title.ToString(), msg, MessageBox.Type.Message);

                    // The message box list is requested again after a successful code.
                    Proxy.Send(ListMessageboxReq.Instance());
                }
            }
            else if (iEvent is NoticeEvent)
            {
            	var packet = iEvent as NoticeEvent;
            	// Only Close actions matter, and each CrewCommission notification produces the
            	// message at most once.
            	if (packet.action == Define.NoticeEventAction.Close)
            	{
                    if (!isCrewCommission)
                        return;

                    isCrewCommission = false;
                    Content.Instance.Localize title = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
                    Content.Instance.Localize msg = Content.Flyweight.Localize.POOL.Create("crew_master_delegation");
                    MessageBox.Open(title.ToString(), msg.ToString(), MessageBox.Type.Message);
            	}
            }
        }

    }
}
