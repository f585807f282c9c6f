/*
 * Defines a pooled response message with an error code, a context and a character's id, level and
 * exp, passed to the shared EventManager through Notify. Instance hands out a reset object from
 * SimplePool, and Execute notifies, resets and releases it.
 */
namespace RALNEZO
{
    public class SelectCharacterRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;
        public string id;
        public long level;
        public long exp;

        public SelectCharacterRes() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<SelectCharacterRes>>.Inst.limit = 0;
            type = 164;
            errorcode = 0;
            context = 0;
            id = string.Empty;
            level = default(long);
            exp = default(long);
        }

        public override void Dispose() { Init(); }

        /// <summary>
        /// A handler that needs level or exp after Notify returns must copy them, because Dispose
        /// sets both back to 0 before the object goes back to the pool.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<SelectCharacterRes>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static SelectCharacterRes Instance()
        {
            var instance = Singleton<SimplePool<SelectCharacterRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(SelectCharacterRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(SelectCharacterRes), handler); }
    }
}
