/*
 * Carries an error code request tied to a user id and session as a pooled event.
 */
namespace RALNEZO
{
	/// <summary>
	/// 에러코드/메시지
	/// </summary>
	public class ErrorReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long errorcode;
		public long context;
		public ErrorReq() { }
	
		/// <summary>
		/// Called by Instance after taking an object from the pool and by Dispose before release,
		/// so an object obtained through Instance starts, and one passed through Execute ends, with
		/// empty strings and zeros.
		/// </summary>
		public override void Init()
		{
			Singleton<SimplePool<ErrorReq>>.Inst.limit = 0;
			type = 9L;
			userid = string.Empty;
			sessionid = 0L;
			errorcode = 0L;
			context = 0L;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			// Handlers see the filled fields only during this call.
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<ErrorReq>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			ErrorReq p = Instance();
			p.Execute();
		}
		
		public static ErrorReq Instance()
		{
			var p = Singleton<SimplePool<ErrorReq>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(ErrorReq), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(ErrorReq), handler);
		}
	}
}
