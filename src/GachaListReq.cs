/*
 * Carries a request for the gacha list, with only user id, session and context, as a pooled event.
 */
namespace RALNEZO
{
	/// <summary>
	/// 가챠 리스트 
	/// </summary>
	public class GachaListReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public GachaListReq() { }
	
		public override void Init()
		{
			// Resets the shared pool's limit to 0 as part of every reset of this type.
			Singleton<SimplePool<GachaListReq>>.Inst.limit = 0;
			type = 179L;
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
			// Notify must come first: Dispose right after clears userid and sessionid before the
			// object goes back to the pool.
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<GachaListReq>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			GachaListReq p = Instance();
			p.Execute();
		}
		
		public static GachaListReq Instance()
		{
			var p = Singleton<SimplePool<GachaListReq>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(GachaListReq), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(GachaListReq), handler);
		}
	}
}
