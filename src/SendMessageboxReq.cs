/*
 * Defines a pooled request message with a user, a session and a context, plus a friend user
 * number, a message type, a message text and an item parameter string, passed to the shared
 * EventManager. Instance takes an object from SimplePool and resets it. Execute notifies, resets
 * the object and releases it.
 */
namespace RALNEZO
{
    public class SendMessageboxReq : IEvent
    {
        public long type;
        public string userid;
        public long sessionid;
        public long context;
        public long FriendUserNo;
        public long msgtype;
        public string msgtext;
        public string itemparam;

        public SendMessageboxReq() : base() { }

        /// <summary>
        /// Both text fields are reset to empty strings rather than null, so code reading msgtext or
        /// itemparam on a fresh object gets a non-null string.
        /// </summary>
        public override void Init()
        {
            Singleton<SimplePool<SendMessageboxReq>>.Inst.limit = 0;
            type = 231;
            userid = string.Empty;
            sessionid = 0;
            context = 0;
            FriendUserNo = default(long);
            msgtype = default(long);
            msgtext = string.Empty;
            itemparam = string.Empty;
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<SendMessageboxReq>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static SendMessageboxReq Instance()
        {
            var instance = Singleton<SimplePool<SendMessageboxReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(SendMessageboxReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(SendMessageboxReq), handler); }
    }
}
