/*
 * Carries a guild search by name as a pooled event, with a numeric exact field sent alongside the
 * guild name.
 */
namespace RALNEZO
{
	public class FindGuildByNameReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public string guildname;
		public long exact;
		public FindGuildByNameReq() { }
	
		public override void Init()
		{
			Singleton<SimplePool<FindGuildByNameReq>>.Inst.limit = 0;
			type = 333L;
			userid = string.Empty;
			sessionid = 0L;
			context = 0L;
			guildname = string.Empty;
			// exact resets to 0, so a search that never sets it goes out with 0.
			exact = 0L;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			// Handlers get guildname and exact only while Notify runs; Dispose clears them
			// immediately after.
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<FindGuildByNameReq>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			FindGuildByNameReq p = Instance();
			p.Execute();
		}
		
		public static FindGuildByNameReq Instance()
		{
			var p = Singleton<SimplePool<FindGuildByNameReq>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			// Registration is per class, so handlers of the result type are not called for this
			// request.
			Singleton<EventManager>.Inst.Register(typeof(FindGuildByNameReq), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(FindGuildByNameReq), handler);
		}
	}
}
