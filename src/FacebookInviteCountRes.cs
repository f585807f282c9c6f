/*
 * Carries the invite count response as a pooled event: a total in cnt plus one Rewarded record per
 * entry. Its Execute notifies handlers, clears the object and releases it to the pool.
 */
namespace RALNEZO
{
	/// <summary>
	/// 초대횟수 응답
	/// </summary>
	public class FacebookInviteCountRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public long cnt;
		public System.Collections.Generic.List<Rewarded> rewarded = new System.Collections.Generic.List<Rewarded>( );
		public class Rewarded
		{
			/// <summary>
			/// 보상받은 초대횟수
			/// </summary>
			public long id_cnt;
			public long state;
			public string rewardstr;
			
			/// <summary>
			/// Resets a single record; the outer Init empties rewarded instead of calling this on
			/// each element.
			/// </summary>
			public void Init()
			{
				id_cnt = 0L;
				state = 0L;
				rewardstr = string.Empty;
			}
		}
		public FacebookInviteCountRes() { }
	
		public override void Init()
		{
			Singleton<SimplePool<FacebookInviteCountRes>>.Inst.limit = 0;
			type = 278L;
			errorcode = 0L;
			context = 0L;
			cnt = 0L;
			// Only the list is emptied, not replaced, so the same List instance is reused across
			// pooled events.
			rewarded.Clear();
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			// Handlers read cnt and rewarded here; both are reset right after.
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<FacebookInviteCountRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			FacebookInviteCountRes p = Instance();
			p.Execute();
		}
		
		public static FacebookInviteCountRes Instance()
		{
			var p = Singleton<SimplePool<FacebookInviteCountRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(FacebookInviteCountRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(FacebookInviteCountRes), handler);
		}
	}
}
