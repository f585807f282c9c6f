/*
 * Drives the mail panel. Showing it asks the server for the message list and builds a sorted view
 * of the local message bag, skipping messages in state 3. That view is rebuilt whenever a
 * MessageList content change arrives or a modify response succeeds, and the circular scroll view
 * pulls its rows from the view by index. The take-all button sends one modify request per listed
 * message. Each successful response marks its message state 3 and notifies other listeners before
 * the list is rebuilt. Event registrations made on awake are removed on destroy.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using RALNEZO.Network;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO
{
    public class MessageUIManager : DCFloatingPanel
    {
        /// <summary>
        /// Used only as the denominator in the count label; nothing here caps the list at this
        /// size.
        /// </summary>
        const int maxCount = 50;

        public UILabel messageCount;
        public GameObject takeAllButton;
        
        /// <summary>
        /// Set on show and cleared on close, so showing the panel again while it is open sends no
        /// second list request.
        /// </summary>
        bool isOpen = false;

        private CircularScrollView circular;
        /// <summary>
        /// Rebuilt in place by UpdateList; it stays null until the first rebuild.
        /// </summary>
        private List<Message> sortedList;

        protected override void _Awake()
        {
            Evaluation.ASSERT(messageCount);
            Evaluation.ASSERT(takeAllButton);

            circular = GetComponent<CircularScrollView>();
            Evaluation.ASSERT(circular);
            // The scroll view calls back with a recycled row and its index whenever that row needs
            // content.
            circular.onChangeItemPos = OnChangeContents;

            SceneLoadCompleted.Register(this);
            MailButtonEvent.Register(this);
            ContentChanged.Register(this);
            ModifyMessageboxRes.Register(this);

            UIEventListener.Get(takeAllButton).onClick += TakeAllMessage;
        }

        protected override void _OnDestroy()
        {
            UIEventListener.Get(takeAllButton).onClick -= TakeAllMessage;

            SceneLoadCompleted.Unregister(this);
            MailButtonEvent.Unregister(this);
            ContentChanged.Unregister(this);
            ModifyMessageboxRes.Unregister(this);

            takeAllButton = null;
        }

        public override void OnEvent(RALNEZO.IEvent iEvent)
        {
            base.OnEvent(iEvent);

            if(iEvent is MailButtonEvent)
            {
                var repCode = (iEvent as MailButtonEvent);

                if (repCode.action == Define.MessageAction.ClosePanel)
                {
                    Close();
                }

            }
            else if(iEvent is ContentChanged)
            {
                var contents = iEvent as ContentChanged;
                // Only the list-level content change rebuilds here; the per-message changes raised
                // by OnPacket use a different content kind.
                if (contents.contents != Define.Contents.MessageList)
                    return;
                
                UpdateList();
            }
            else if( iEvent is ModifyMessageboxRes )
            {
                OnPacket(iEvent as ModifyMessageboxRes);
            }
        }

        void OnPacket(ModifyMessageboxRes packet)
        {
            // The response carries its originating request, which holds the gid of the message it
            // acted on.
            var request = packet.trigger as ModifyMessageboxReq;
            Evaluation.ASSERT(null != request);

            if (packet.errorcode == 0 && request != null)
            {
                long gid = request.gid;
                var message = Bag.Message.Inst.Get(gid);
                if( message != null )
                {
                    var stock = message.stock;
                    stock.msgState = 3;         // DEL
                    message.stock = stock;

                    Network.Proxy.NotifyContentChanged(Define.Contents.Message, message, packet);
                    UpdateList();
                }
            }
        }

        void TakeAllMessage(GameObject go)
        {
            foreach(var message in sortedList)
            {
                if (message.stock.GID != 0)
                {
                    var req = ModifyMessageboxReq.Instance();
                    req.gid = message.stock.GID;
                    req.msgstate = Consts.MessageState.TookItemAndDelete;
                    Network.Proxy.Send(req, false);
                }
            }

            // This runs before any response arrives, so it reflects the bag as it stands now; each
            // successful response later rebuilds the list again in OnPacket.
            UpdateList();
        }

        protected override void _Show()
        {
            if (isOpen)
                return;

            MessageListReq();
            UpdateList();

            isOpen = true;
        }

        protected override void _Close()
        {
            isOpen = false;
        }


        void MessageListReq()
        {
            Network.Proxy.Send(ListMessageboxReq.Instance(), false);
        }
        
        void OnChangeContents( GameObject go, int index)
        {
            var item = go.GetComponent<MessageNode>();
            Evaluation.ASSERT(item);

            // Rows past the end of the list are reset to blank rather than indexed, and so is
            // every row when the list is empty or not yet built.
            if (sortedList == null || sortedList.Count == 0 || index >= sortedList.Count)
            {
                item.Init();
            }
            else
            {
                item.Open(sortedList[index]);
            }
        }

        void UpdateList()
        {
            var updatedList = from message in Bag.Message.Inst.MessageList
                              where !(3 == message.stock.msgState)
                              select message;

            if (sortedList == null)
                sortedList = updatedList.ToList<Message>();
            else
            {
                sortedList.Clear();
                sortedList.AddRange(updatedList);
            }

            // 진행중인 우편목록의 sort (최종갱신일 > 등록일 > 우편번호) 최신,높은번호
            sortedList.Sort(MessageNode.Sorter);

            // 개수 초기화
            circular.ItemCount = sortedList.Count;
            circular.ResetPosition();
            messageCount.text = string.Format("{0} / {1}", sortedList.Count, maxCount);

            // 말풍선 갱신!
            if (sortedList.Count == 0)
            {
                // With no messages left, the lobby's new-mail bubble is hidden; a non-empty list
                // leaves the bubble unchanged here.
                var action = BubblePopupAction.Instance();
				action.action = Define.LobbyAction.MessageUpdate;
                action.imageType = Define.BubbleImageType.New;
                action.imageVisible = false;

                action.Execute();
            }
        }
    }
}
