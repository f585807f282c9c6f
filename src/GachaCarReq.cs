/*
 * Carries a gacha draw request for a season, selected by season_id and gachatype, as a pooled
 * event dispatched through EventManager by class.
 */
namespace RALNEZO
{
	/// <summary>
	/// 가챠하기
	/// </summary>
	public class GachaCarReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public long season_id;
		/// <summary>
		/// 1~1개, 0~10개
		/// </summary>
		public long gachatype;
		public GachaCarReq() { }
	
		public override void Init()
		{
			Singleton<SimplePool<GachaCarReq>>.Inst.limit = 0;
			type = 177L;
			userid = string.Empty;
			sessionid = 0L;
			context = 0L;
			season_id = 0L;
			// gachatype resets to 0, so a request sent without setting it carries 0.
			gachatype = 0L;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			// Handlers must read season_id and gachatype here; the following Dispose sets both
			// back to 0 before the object is released to the pool.
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<GachaCarReq>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			GachaCarReq p = Instance();
			p.Execute();
		}
		
		public static GachaCarReq Instance()
		{
			var p = Singleton<SimplePool<GachaCarReq>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(GachaCarReq), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(GachaCarReq), handler);
		}
	}
}
