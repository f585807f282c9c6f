/*
 * Carries a request for the invite count, holding only the user id, session and context, as a
 * pooled event.
 */
namespace RALNEZO
{
	/// <summary>
	/// 초대횟수 요청
	/// </summary>
	public class FacebookInviteCountReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public FacebookInviteCountReq() { }
	
		public override void Init()
		{
			// Runs on every Init, including the one inside Dispose, so the shared pool's limit is
			// 0 after each reset of this type.
			Singleton<SimplePool<FacebookInviteCountReq>>.Inst.limit = 0;
			type = 277L;
			userid = string.Empty;
			sessionid = 0L;
			context = 0L;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			// Release follows Dispose, so the object goes back to the pool already cleared.
			Singleton<SimplePool<FacebookInviteCountReq>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			FacebookInviteCountReq p = Instance();
			p.Execute();
		}
		
		public static FacebookInviteCountReq Instance()
		{
			var p = Singleton<SimplePool<FacebookInviteCountReq>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(FacebookInviteCountReq), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(FacebookInviteCountReq), handler);
		}
	}
}
