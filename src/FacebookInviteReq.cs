/*
 * Carries a request that records who invited the user, keyed by a Facebook id string, as a pooled
 * event dispatched through EventManager by its class.
 */
namespace RALNEZO
{
	/// <summary>
	/// 친구초대정보입력 요청
	/// </summary>
	public class FacebookInviteReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		/// <summary>
		/// 초대한 사람의 facebook id
		/// </summary>
		public string facebookid;
		public FacebookInviteReq() { }
	
		public override void Init()
		{
			Singleton<SimplePool<FacebookInviteReq>>.Inst.limit = 0;
			// type is restored to this class's fixed code on each reset, so it cannot carry over a
			// value written by an earlier user of the pooled object.
			type = 275L;
			userid = string.Empty;
			sessionid = 0L;
			context = 0L;
			facebookid = string.Empty;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<FacebookInviteReq>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			FacebookInviteReq p = Instance();
			p.Execute();
		}
		
		public static FacebookInviteReq Instance()
		{
			var p = Singleton<SimplePool<FacebookInviteReq>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			// Handlers are keyed by typeof(FacebookInviteReq), so they receive only this class and
			// not the response type.
			Singleton<EventManager>.Inst.Register(typeof(FacebookInviteReq), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(FacebookInviteReq), handler);
		}
	}
}
