/*
 * Defines a pooled request message with a user, a session, a context and a character id string,
 * passed to the shared EventManager through Notify. Instance takes objects from SimplePool and
 * resets them. Execute notifies, resets them again and releases them.
 */
namespace RALNEZO
{
    public class SelectCharacterReq : IEvent
    {
        public long type;
        public string userid;
        public long sessionid;
        public long context;
        public string id;

        public SelectCharacterReq() : base() { }

        /// <summary>
        /// Init runs twice per cycle, once in Instance and once through Dispose in Execute. Each
        /// run must leave the object ready for reuse, with type 163 and empty strings.
        /// </summary>
        public override void Init()
        {
            Singleton<SimplePool<SelectCharacterReq>>.Inst.limit = 0;
            type = 163;
            userid = string.Empty;
            sessionid = 0;
            context = 0;
            id = string.Empty;
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<SelectCharacterReq>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static SelectCharacterReq Instance()
        {
            var instance = Singleton<SimplePool<SelectCharacterReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(SelectCharacterReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(SelectCharacterReq), handler); }
    }
}
