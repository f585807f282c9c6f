/*
 * Carries the response to a general command, with its outcome as a result string, as a pooled
 * event.
 */
namespace RALNEZO
{
	public class GeneralCmdRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public string result;
		public GeneralCmdRes() { }
	
		public override void Init()
		{
			Singleton<SimplePool<GeneralCmdRes>>.Inst.limit = 0;
			type = 502L;
			errorcode = 0L;
			context = 0L;
			result = string.Empty;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			// Handlers read result and errorcode during Notify; Dispose then resets them to empty
			// and 0, and Release returns the object to the pool.
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<GeneralCmdRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			GeneralCmdRes p = Instance();
			p.Execute();
		}
		
		public static GeneralCmdRes Instance()
		{
			// Init after Create gives the caller an object with type set to this class's code and
			// all else empty.
			var p = Singleton<SimplePool<GeneralCmdRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(GeneralCmdRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(GeneralCmdRes), handler);
		}
	}
}
