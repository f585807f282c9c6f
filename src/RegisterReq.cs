/*
 * Defines a pooled request message with a fixed type code and registration fields, such as
 * nickname, store, app id, client and OS versions and nation, passed to the shared EventManager.
 * Instance pulls an object from SimplePool and resets it. Execute hands it to Notify, resets it
 * through Dispose, then releases it back to the pool.
 */
namespace RALNEZO
{
    public class RegisterReq : IEvent
    {
        public long type;
        public long context;
        public string nickname;
        public long store;
        public string appid;
        public long clientver;
        public long osver;
        public string nation;

        public RegisterReq() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<RegisterReq>>.Inst.limit = 0;
            type = 101;
            context = 0;
            nickname = string.Empty;
            store = default(long);
            appid = string.Empty;
            clientver = default(long);
            osver = default(long);
            nation = string.Empty;
        }

        public override void Dispose() { Init(); }

        /// <summary>
        /// The order matters. Handlers read the filled-in fields during Notify, and Dispose then
        /// wipes them before Release, so the pooled object carries no old values.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<RegisterReq>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static RegisterReq Instance()
        {
            var instance = Singleton<SimplePool<RegisterReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(RegisterReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(RegisterReq), handler); }
    }
}
