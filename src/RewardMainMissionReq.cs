/*
 * Defines a pooled request message carrying a user, a session, a context and a mission id string,
 * passed to the shared EventManager through Notify. Instance takes an object from SimplePool and
 * resets it. Execute notifies, then resets and releases the object.
 */
namespace RALNEZO
{
    public class RewardMainMissionReq : IEvent
    {
        public long type;
        public string userid;
        public long sessionid;
        public long context;
        public string missionid;

        public RewardMainMissionReq() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<RewardMainMissionReq>>.Inst.limit = 0;
            type = 255;
            userid = string.Empty;
            sessionid = 0;
            context = 0;
            missionid = string.Empty;
        }

        public override void Dispose() { Init(); }

        /// <summary>
        /// When this returns, the object is back in the pool with missionid and userid emptied, so
        /// callers should not read it again.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<RewardMainMissionReq>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static RewardMainMissionReq Instance()
        {
            var instance = Singleton<SimplePool<RewardMainMissionReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(RewardMainMissionReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(RewardMainMissionReq), handler); }
    }
}
