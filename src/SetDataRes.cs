/*
 * Defines a pooled response message holding a fixed type code, an error code and a context, passed
 * to the shared EventManager through Notify. Instance resets an object taken from SimplePool, and
 * Execute notifies, resets and releases it.
 */
namespace RALNEZO
{
    public class SetDataRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;

        public SetDataRes() : base() { }

        public override void Init()
        {
            // Writes 0 into the pool's limit field every time Init runs, which is on each Instance
            // call and again inside each Execute.
            Singleton<SimplePool<SetDataRes>>.Inst.limit = 0;
            type = 422;
            errorcode = 0;
            context = 0;
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<SetDataRes>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static SetDataRes Instance()
        {
            var instance = Singleton<SimplePool<SetDataRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(SetDataRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(SetDataRes), handler); }
    }
}
