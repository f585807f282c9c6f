/*
 * Carries the response to the invite record request, the inviter's Facebook id and a numeric
 * result, as a pooled event.
 */
namespace RALNEZO
{
	/// <summary>
	/// 친구초대정보입력 응답
	/// </summary>
	public class FacebookInviteRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		/// <summary>
		/// 초대한 사람
		/// </summary>
		public string facebookid;
		public long result;
		public FacebookInviteRes() { }
	
		public override void Init()
		{
			Singleton<SimplePool<FacebookInviteRes>>.Inst.limit = 0;
			type = 276L;
			errorcode = 0L;
			context = 0L;
			facebookid = string.Empty;
			result = 0L;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			// Handlers must read facebookid and result during Notify; Dispose then sets them back
			// to empty and 0, and Release returns the object to the pool.
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<FacebookInviteRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			FacebookInviteRes p = Instance();
			p.Execute();
		}
		
		public static FacebookInviteRes Instance()
		{
			// Init runs on whatever Create returns, so callers start from empty strings and zeros.
			var p = Singleton<SimplePool<FacebookInviteRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(FacebookInviteRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(FacebookInviteRes), handler);
		}
	}
}
