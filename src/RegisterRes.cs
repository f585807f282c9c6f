/*
 * Defines a pooled response message carrying an error code, a context, a user id, a status and a
 * client version, passed to the shared EventManager through Notify. Instance calls Init on each
 * object taken from SimplePool, so it starts from type code 102 and zeroed fields. Execute returns
 * the object to the pool after notifying.
 */
namespace RALNEZO
{
    public class RegisterRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;
        public string userid;
        public long status;
        public long clientver;

        public RegisterRes() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<RegisterRes>>.Inst.limit = 0;
            type = 102;
            errorcode = 0;
            context = 0;
            userid = string.Empty;
            status = 0;
            clientver = default(long);
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<RegisterRes>>.Inst.Release(this);
        }

        /// <summary>
        /// Takes a freshly reset object and executes it at once, so handlers see only the defaults
        /// set by Init, such as errorcode 0 and an empty userid.
        /// </summary>
        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static RegisterRes Instance()
        {
            var instance = Singleton<SimplePool<RegisterRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(RegisterRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(RegisterRes), handler); }
    }
}
