/*
 * Defines a pooled request message with a user, a session, a context and a single gid, passed to
 * the shared EventManager through Notify. Instance hands out a reset object from SimplePool.
 * Execute notifies, resets the fields through Dispose and returns the object to the pool.
 */
namespace RALNEZO
{
    public class SelectCarReq : IEvent
    {
        public long type;
        public string userid;
        public long sessionid;
        public long context;
        public long gid;

        public SelectCarReq() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<SelectCarReq>>.Inst.limit = 0;
            type = 173;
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
            Singleton<SimplePool<SelectCarReq>>.Inst.Release(this);
        }

        /// <summary>
        /// Nothing fills the fields between Instance and Execute, so this sends an object holding
        /// only the defaults from Init: type 173 and a gid of 0.
        /// </summary>
        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static SelectCarReq Instance()
        {
            var instance = Singleton<SimplePool<SelectCarReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(SelectCarReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(SelectCarReq), handler); }
    }
}
