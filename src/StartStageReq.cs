/*
 * Defines a pooled request message with a user, a session, a context, a stage id, a list of item
 * strings and a friendhelp value, passed to the shared EventManager. Instance resets an object
 * from SimplePool. Execute notifies, resets the object and releases it.
 */
namespace RALNEZO
{
    using System.Collections.Generic;

    public class StartStageReq : IEvent
    {
        public long type;
        public string userid;
        public long sessionid;
        public long context;
        public string id;
        public List<string> item = new List<string>();
        public long friendhelp;

        public StartStageReq() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<StartStageReq>>.Inst.limit = 0;
            type = 213;
            userid = string.Empty;
            sessionid = 0;
            context = 0;
            id = string.Empty;
            // Clear keeps the same list object, so a caller still holding a reference to item from
            // an earlier use sees it emptied when this object is reset.
            item.Clear();
            friendhelp = default(long);
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<StartStageReq>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static StartStageReq Instance()
        {
            var instance = Singleton<SimplePool<StartStageReq>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(StartStageReq), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(StartStageReq), handler); }
    }
}
