/*
 * Carries a Facebook login request, pairing the user id and session with a Facebook id, as a
 * pooled event.
 */
namespace RALNEZO
{
	/// <summary>
	/// 페이스북 로그인 요청
	/// </summary>
	public class FacebookLoginReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public string facebookid;
		public FacebookLoginReq() { }
	
		public override void Init()
		{
			Singleton<SimplePool<FacebookLoginReq>>.Inst.limit = 0;
			type = 271L;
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
			// Dispose and Release follow Notify, so the request is cleared and back in the pool as
			// soon as handlers return.
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<FacebookLoginReq>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			// The object here keeps its reset values, so handlers receive empty ids and a zero
			// session.
			FacebookLoginReq p = Instance();
			p.Execute();
		}
		
		public static FacebookLoginReq Instance()
		{
			var p = Singleton<SimplePool<FacebookLoginReq>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(FacebookLoginReq), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(FacebookLoginReq), handler);
		}
	}
}
