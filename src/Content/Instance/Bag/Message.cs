using System.Collections.Generic;

namespace RALNEZO.Content.Instance.Bag
{
    //************************************************************ Message

    /// <summary>
    /// The mailbox.
    /// </summary>
    public class Message : IBag<Instance.Message>
    {
        public static Message Inst;

        public Message()
        {
            Inst = this;
        }

        /// <summary>
        /// A fresh list of the messages.
        /// </summary>
        public List<Instance.Message> MessageList { get { return new List<Instance.Message>(list); } }

        public Instance.Message Get(long gid)
        {
            return Find(message => message.stock.GID == gid);
        }
    }
}
