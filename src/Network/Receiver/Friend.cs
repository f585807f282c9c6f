/*
 * Keeps Bag.Friend in step with the server's friend responses. A full list replaces it, an add
 * response moves a user from strangers to friends, and a modify response accepts or removes one
 * entry. Start and OnDestroy register and unregister three response types, and OnEvent routes them
 * by runtime type. A received friend request raises the lobby's New bubble for friends.
 */
using UnityEngine;
using System.Collections.Generic;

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

    public class Friend : MonoSingletonUndyingPassive<Friend>, EventManager.IHandler
    {
        public Friend() {}

        void Start()
        {
            ListFriendRes.Register(this);
            AddFriendRes.Register(this);
            ModifyFriendRes.Register(this);
        }

        void OnDestroy()
        {
            ListFriendRes.Unregister(this);
            AddFriendRes.Unregister(this);
            ModifyFriendRes.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is ListFriendRes)
                OnPacket(iEvent as ListFriendRes);
            else if (iEvent is AddFriendRes)
                OnPacket(iEvent as AddFriendRes);
            else if (iEvent is ModifyFriendRes)
                OnPacket(iEvent as ModifyFriendRes);
        }

        private void OnPacket(ListFriendRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            Bag.Friend friendList = Bag.Friend.Inst;
            friendList.Clear();
            bool showSubIcon = false;

            // Only mutual, received-request and sent-request states are kept, and others are
            // dropped. showSubIcon becomes true at the first received request and then stays true.
            foreach (ListFriendRes.Friend item in packet.friend)
            {
                // 1: 활성친구, 3: 대기, 2: 요청
                if (item.state != Consts.FriendState.Both && item.state != Consts.FriendState.RecvReq && item.state != Consts.FriendState.SendReq)
                    continue;

                friendList.Add(new OtherAccount(item));
                if (item.state == Consts.FriendState.RecvReq && false == showSubIcon)
                {
                    showSubIcon = true;
                }
            }

            Proxy.NotifyContentChanged(Contents.FriendList, friendList, packet);
            // The bubble is shown only when a received request exists. When there is none, the
            // bubble is left as it is, not hidden.
            if (showSubIcon)
            {
                BubblePopupAction action = BubblePopupAction.Instance();
                action.action = LobbyAction.FriendUpdate;
                action.imageType = BubbleImageType.New;
                action.imageVisible = showSubIcon;
                action.Execute();
            }
        }

        private void OnPacket(AddFriendRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            // 지금 받은 요청은, 새로운 친구이기때문에, 받으면 무조건 Bag.Friend에 등록해준다.
            OtherAccount friend = new OtherAccount(packet.friend);
            // < 요청을 받은 유저의 경우 >
            // 일단 Bag.Stranger.Inst 배열에서 제거해줌.
            Bag.Stranger.Inst.Remove(friend.stock.GID);
            // Stranger-list listeners are notified before the friend is added, so both views
            // update.
            Proxy.NotifyContentChanged(Contents.StrangerList, Bag.Stranger.Inst, packet);
            // 친구목록에 추가.
            Bag.Friend.Inst.Add(friend);
            Proxy.NotifyContentChanged(Contents.Friend, friend, packet);

            // The bubble is raised only when the added entry is a request this player received.
            if (packet.friend.state == Consts.FriendState.RecvReq)
            {
                BubblePopupAction action = BubblePopupAction.Instance();
                action.action = LobbyAction.FriendUpdate;
                action.imageType = BubbleImageType.New;
                action.imageVisible = true;
                action.Execute();
            }
        }

        private void OnPacket(ModifyFriendRes packet)
        {
            if (packet.errorcode != 0) // 성공(0)/실패(그밖)
                return;

            // Operation 3 turns an existing entry into a friend, and operations 4 and 5 remove it.
            // Each branch fetches the entry before the change, so the notification still carries
            // it after removal. Any other operation value changes nothing.
            if (packet.operation == 3)
            {
                OtherAccount friend = Bag.Friend.Inst.Get(packet.friend.FriendUserNo);
                Bag.Friend.Inst.ChangeToFriend(packet.friend.FriendUserNo);
                Proxy.NotifyContentChanged(Contents.Friend, friend, packet);
                
                BubblePopupAction action = BubblePopupAction.Instance();
                action.action = LobbyAction.FriendUpdate;
                action.imageType = BubbleImageType.New;
                action.imageVisible = true;
                action.Execute();
            }
            // 친구 삭제
            else if (packet.operation == 4)
            {
                OtherAccount friend = Bag.Friend.Inst.Get(packet.friend.FriendUserNo);
                Bag.Friend.Inst.Remove(packet.friend.FriendUserNo);
                Proxy.NotifyContentChanged(Contents.Friend, friend, packet);
            }
            // 친구 요청 거절
            else if (packet.operation == 5)
            {
                OtherAccount friend = Bag.Friend.Inst.Get(packet.friend.FriendUserNo);
                Bag.Friend.Inst.Remove(packet.friend.FriendUserNo);
                Proxy.NotifyContentChanged(Contents.Friend, friend, packet);
            }
        }
    }
}
