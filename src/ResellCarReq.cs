/*
 * Defines a pooled request message naming a user, a session, a context and one gid, passed to the
 * shared EventManager through Notify. Instance resets a pooled object, and Execute notifies,
 * resets and releases it in that order.
 */
namespace RALNEZO
{
    public class ResellCarReq : IEvent
    {
        public long type;
        public string userid;
        public long sessionid;
        public long context;
        public long gid;

        public ResellCarReq() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<ResellCarReq>>.Inst.limit = 0;
            type = 183;
            userid = string.Empty;
            sessionid = 0;
            context = 0;
            gid = default(long);
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<ResellCarReq>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        /// <summary>
        /// Init runs after Create so that, whatever state the object comes back in, type is set
        /// back to 183 and userid, sessionid, context and gid are cleared.
        /// </summary>
        public static ResellCarReq Instance()
        {
            var instance = Singleton<SimplePool<ResellCarReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(ResellCarReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(ResellCarReq), handler); }
    }
}
