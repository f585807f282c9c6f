/*
 * Carries a friend-add response, with an error code and one nested Friend record, through the
 * shared EventManager using pooled instances. Instance resets a pooled object and returns it, and
 * the sender fills it. Execute then notifies handlers registered for this type, resets the object
 * and releases it to the SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    public class AddFriendRes : IEvent
    {
		public long type;
		public long errorcode;
		public long context;
		
		/// <summary>
		/// Friend record with its own Init; the outer Init resets it in place rather than replacing
		/// it.
		/// </summary>
		public class Friend
		{
			public long FriendUserNo;
			public long state;
			public string nickname;
			public string memo;
			public long CreateDate;
			public long staminadate;
			public long helpdate;
			public string charid;
			public long charlevel;
			public long LastDate;
			public string facebookid;
			
			
            public void Init()
            {
				FriendUserNo = 0;
				state = 0;
				nickname = string.Empty;
				memo = string.Empty;
				CreateDate = 0;
				staminadate = 0;
				helpdate = 0;
				charid = string.Empty;
				charlevel = 0;
				LastDate = 0;
				facebookid = string.Empty;
            }
		}
		/// <summary>
		/// Created once per AddFriendRes and kept across pool cycles, so a handler that holds this
		/// reference after Execute sees it cleared by the next Init.
		/// </summary>
		public Friend friend = new Friend();
        public AddFriendRes() { }

        public override void Init()
        {
			Singleton<SimplePool<AddFriendRes>>.Inst.limit = 0; // unlimited
            type = 154;
			errorcode = 0;
			context = 0;
			// Skipped if a sender set friend to null; the field then stays null on later reuses,
			// since Init never creates a new Friend.
			if( friend!=null ) friend.Init();
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<AddFriendRes>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static AddFriendRes Instance()
        {
            var instance = Singleton<SimplePool<AddFriendRes>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(AddFriendRes), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(AddFriendRes), handler);
        }

    }
}
