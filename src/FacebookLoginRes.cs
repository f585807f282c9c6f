/*
 * Carries the Facebook login response, an error code, the Facebook id and a numeric result, as a
 * pooled event.
 */
namespace RALNEZO
{
	/// <summary>
	/// 페이스북 로그인 응답
	/// </summary>
	public class FacebookLoginRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public string facebookid;
		public long result;
		public FacebookLoginRes() { }
	
		public override void Init()
		{
			// Setting the pool limit here means every Init, whether from Instance or Dispose,
			// leaves it at 0.
			Singleton<SimplePool<FacebookLoginRes>>.Inst.limit = 0;
			type = 272L;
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
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<FacebookLoginRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			FacebookLoginRes p = Instance();
			p.Execute();
		}
		
		public static FacebookLoginRes Instance()
		{
			// Takes an object from the pool and resets it; the caller fills it and calls Execute,
			// which releases it again.
			var p = Singleton<SimplePool<FacebookLoginRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(FacebookLoginRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(FacebookLoginRes), handler);
		}
	}
}
