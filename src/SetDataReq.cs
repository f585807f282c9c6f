/*
 * Defines a pooled request message with a user, a session, a context and a pair of strings, a data
 * tag and a data value, passed to the shared EventManager through Notify. Instance resets an
 * object from SimplePool. Execute notifies, resets the object through Dispose and returns it to
 * the pool.
 */
namespace RALNEZO
{
    public class SetDataReq : IEvent
    {
        public long type;
        public string userid;
        public long sessionid;
        public long context;
        public string datatag;
        public string datavalue;

        public SetDataReq() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<SetDataReq>>.Inst.limit = 0;
            type = 421;
            userid = string.Empty;
            sessionid = 0;
            context = 0;
            datatag = string.Empty;
            datavalue = string.Empty;
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<SetDataReq>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        /// <summary>
        /// Init runs here so the object starts with type 421 and an empty datatag and datavalue,
        /// whatever state Create returns it in.
        /// </summary>
        public static SetDataReq Instance()
        {
            var instance = Singleton<SimplePool<SetDataReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(SetDataReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(SetDataReq), handler); }
    }
}
