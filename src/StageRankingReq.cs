/*
 * Defines a pooled request message with a user, a session, a context and a list of stage id
 * strings, passed to the shared EventManager through Notify. Instance resets an object from
 * SimplePool. Execute notifies, resets the object and releases it.
 */
namespace RALNEZO
{
    using System.Collections.Generic;

    public class StageRankingReq : IEvent
    {
        public long type;
        public string userid;
        public long sessionid;
        public long context;
        /// <summary>
        /// Each object keeps one list, emptied with Clear on each Init, so ids added for one
        /// request are gone when Instance next returns the object.
        /// </summary>
        public List<string> stageid = new List<string>();

        public StageRankingReq() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<StageRankingReq>>.Inst.limit = 0;
            type = 245;
            userid = string.Empty;
            sessionid = 0;
            context = 0;
            stageid.Clear();
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<StageRankingReq>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static StageRankingReq Instance()
        {
            var instance = Singleton<SimplePool<StageRankingReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(StageRankingReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(StageRankingReq), handler); }
    }
}
