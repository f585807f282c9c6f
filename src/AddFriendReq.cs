/*
 * Carries friend-add request fields through the shared EventManager using pooled instances. A
 * sender gets one from Instance, fills the fields and calls Execute. Execute notifies handlers
 * registered for this type, resets the fields and releases the object back to its SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    public class AddFriendReq : IEvent
    {
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public long userno;
		public string memo;
        public AddFriendReq() { }

        public override void Init()
        {
			Singleton<SimplePool<AddFriendReq>>.Inst.limit = 0; // unlimited
            // Rewritten on every Init, so even a pooled instance whose type was changed starts
            // again at 153.
            type = 153;
			userid = string.Empty;
			sessionid = 0;
			context = 0;
			userno = 0;
			memo = string.Empty;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            // Dispose runs after Notify returns, so handlers must read the fields during the call;
            // a reference kept afterwards sees empty strings and zeros.
            Dispose();
            Singleton<SimplePool<AddFriendReq>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static AddFriendReq Instance()
        {
            var instance = Singleton<SimplePool<AddFriendReq>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(AddFriendReq), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(AddFriendReq), handler);
        }

    }
}
