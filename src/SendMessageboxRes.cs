/*
 * Defines a pooled response message carrying only a fixed type code, an error code and a context
 * value, passed to the shared EventManager through Notify. Instance resets an object from
 * SimplePool, and Execute notifies, resets and releases it.
 */
namespace RALNEZO
{
    public class SendMessageboxRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;

        public SendMessageboxRes() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<SendMessageboxRes>>.Inst.limit = 0;
            type = 232;
            errorcode = 0;
            context = 0;
        }

        public override void Dispose() { Init(); }

        /// <summary>
        /// Notify comes first so handlers see the errorcode before Dispose puts it back to 0.
        /// Release comes last so the pool receives the object already reset.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<SendMessageboxRes>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static SendMessageboxRes Instance()
        {
            var instance = Singleton<SimplePool<SendMessageboxRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(SendMessageboxRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(SendMessageboxRes), handler); }
    }
}
