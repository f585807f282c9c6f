/*
 * Defines a pooled request message with a user, a session, a context, an item gid and a stack
 * count, passed to the shared EventManager through Notify. Instance hands out a reset object from
 * SimplePool. Execute notifies, resets the object through Dispose and releases it.
 */
namespace RALNEZO
{
    public class ResellItemReq : IEvent
    {
        public long type;
        public string userid;
        public long sessionid;
        public long context;
        public long gid;
        public long stack;

        public ResellItemReq() : base() { }

        /// <summary>
        /// Resets every field: type goes back to 139, and gid and stack go to 0, so a pooled object
        /// reused for a new request starts with no leftover values.
        /// </summary>
        public override void Init()
        {
            Singleton<SimplePool<ResellItemReq>>.Inst.limit = 0;
            type = 139;
            userid = string.Empty;
            sessionid = 0;
            context = 0;
            gid = default(long);
            stack = default(long);
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<ResellItemReq>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static ResellItemReq Instance()
        {
            var instance = Singleton<SimplePool<ResellItemReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(ResellItemReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(ResellItemReq), handler); }
    }
}
