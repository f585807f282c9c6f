/*
 * Keeps the message box cache in step with the server. Start registers for the message list and
 * message modify responses, and OnEvent routes them by type. The list handler replaces the bag's
 * contents with what the server sent.
 */
using RALNEZO.Content;

namespace RALNEZO.Network.Receiver
{
    using Network = RALNEZO;
    public class Message : MonoSingletonUndyingPassive<Message>, EventManager.IHandler
    {
        private void Start()
        {
            ListMessageboxRes.Register(this);
            ModifyMessageboxRes.Register(this);
        }

        private void OnDestroy()
        {
            ListMessageboxRes.Unregister(this);
            ModifyMessageboxRes.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is ListMessageboxRes)
            {
                this.OnPacket(iEvent as ListMessageboxRes);
            }
            else if (iEvent is ModifyMessageboxRes)
            {
                this.OnPacket(iEvent as ModifyMessageboxRes);
            }
        }

        /// <summary>
        /// A successful list response clears the message bag, rebuilds it from packet.msg in
        /// response order and announces MessageList; an empty list leaves the bag empty.
        /// </summary>
        private void OnPacket(ListMessageboxRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }

            RALNEZO.Content.Instance.Bag.Message messages = RALNEZO.Content.Instance.Bag.Message.Inst;
            messages.Clear();

            foreach (ListMessageboxRes.Msg stock in packet.msg)
            {
                RALNEZO.Content.Instance.Message message = new RALNEZO.Content.Instance.Message(stock);

                messages.Add(message);
            }

            Proxy.NotifyContentChanged(Define.Contents.MessageList, messages, packet);
        }

        /// <summary>
        /// The item changes carried by this response are applied by the Item receiver; here only
        /// the error code is checked.
        /// </summary>
        private void OnPacket(ModifyMessageboxRes packet)
        {
            if (packet.errorcode != (long)Network.Define.RES_CODE.SUCCEEDED)
            {
                return;
            }
        }
    }
}
