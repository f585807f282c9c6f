/*
 * Defines a pooled response message with an error code, a context and a car's gid, id and level,
 * passed to the shared EventManager through Notify. Instance takes an object from SimplePool and
 * resets it. Execute notifies, resets the object through Dispose and releases it.
 */
namespace RALNEZO
{
    public class SelectCarRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;
        public long gid;
        public string id;
        public long level;

        public SelectCarRes() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<SelectCarRes>>.Inst.limit = 0;
            type = 174;
            errorcode = 0;
            context = 0;
            gid = default(long);
            id = string.Empty;
            level = default(long);
        }

        /// <summary>
        /// Dispose only re-runs Init, which sets type back to 174 and the car fields to their
        /// defaults. It frees nothing; the release to the pool happens separately in Execute.
        /// </summary>
        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<SelectCarRes>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static SelectCarRes Instance()
        {
            var instance = Singleton<SimplePool<SelectCarRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(SelectCarRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(SelectCarRes), handler); }
    }
}
