/*
 * Defines a pooled request message with a user, a session, a context and a battletype value,
 * passed to the shared EventManager through Notify. Instance takes a reset object from SimplePool.
 * Execute notifies, resets the fields and releases the object.
 */
namespace RALNEZO
{
    public class SetGuildBattleTypeReq : IEvent
    {
        public long type;
        public string userid;
        public long sessionid;
        public long context;
        public long battletype;

        public SetGuildBattleTypeReq() : base() { }

        /// <summary>
        /// Init also serves as Dispose, so this one method defines the clean state.
        /// </summary>
        public override void Init()
        {
            Singleton<SimplePool<SetGuildBattleTypeReq>>.Inst.limit = 0;
            type = 359;
            userid = string.Empty;
            sessionid = 0;
            context = 0;
            battletype = default(long);
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<SetGuildBattleTypeReq>>.Inst.Release(this);
        }

        /// <summary>
        /// EXECUTE fills nothing in, so handlers receive type 359 with an empty userid and a
        /// battletype of 0.
        /// </summary>
        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static SetGuildBattleTypeReq Instance()
        {
            var instance = Singleton<SimplePool<SetGuildBattleTypeReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(SetGuildBattleTypeReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(SetGuildBattleTypeReq), handler); }
    }
}
