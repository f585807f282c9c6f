/*
 * Carries an error response, a code plus message text, as a pooled event dispatched by type
 * through EventManager.
 */
namespace RALNEZO
{
	/// <summary>
	/// 에러코드/메시지
	/// </summary>
	public class ErrorRes : IEvent
	{
		public long type;
		public long errorcode;
		public string errormsg;
		public long context;
		public ErrorRes() { }
	
		public override void Init()
		{
			Singleton<SimplePool<ErrorRes>>.Inst.limit = 0;
			type = 10L;
			errorcode = 0L;
			errormsg = string.Empty;
			context = 0L;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			// Notify comes before Dispose because Dispose wipes errorcode and errormsg; after
			// Release the same object may be handed out again by Instance.
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<ErrorRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			// Fires with the reset values only, so the error code is 0 and the message empty.
			ErrorRes p = Instance();
			p.Execute();
		}
		
		public static ErrorRes Instance()
		{
			var p = Singleton<SimplePool<ErrorRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(ErrorRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(ErrorRes), handler);
		}
	}
}
