/*
 * Carries a general command request, with the command passed as one cmd string, as a pooled event
 * routed through EventManager by class.
 */
namespace RALNEZO
{
	public class GeneralCmdReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		/// <summary>
		/// cmd 문자열
		/// </summary>
		public string cmd;
		public GeneralCmdReq() { }
	
		public override void Init()
		{
			Singleton<SimplePool<GeneralCmdReq>>.Inst.limit = 0;
			type = 501L;
			userid = string.Empty;
			sessionid = 0L;
			context = 0L;
			// cmd resets to an empty string, so a request fired through EXECUTE carries an empty
			// command.
			cmd = string.Empty;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			// Released only after Dispose, so on this path the pooled object returns without the
			// previous cmd.
			Singleton<SimplePool<GeneralCmdReq>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			GeneralCmdReq p = Instance();
			p.Execute();
		}
		
		public static GeneralCmdReq Instance()
		{
			var p = Singleton<SimplePool<GeneralCmdReq>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(GeneralCmdReq), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(GeneralCmdReq), handler);
		}
	}
}
