/*
 * Carries a gacha draw result as a pooled event. It holds the gachatype and
 * event_gacha_boost_ratio values, a list of new cars with id and level, and a list of new items
 * with the same fields as equip response items. Execute notifies handlers, then resets and
 * releases the object.
 */
namespace RALNEZO
{
	/// <summary>
	/// 새로뽑은 포켓몬 응답
	/// </summary>
	public class GachaCarRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public long gachatype;
		public long event_gacha_boost_ratio;
		public System.Collections.Generic.List<Newcar> newcar = new System.Collections.Generic.List<Newcar>( );
		public class Newcar
		{
			public long gid;
			public string id;
			public long level;
			
			/// <summary>
			/// Resets one car record; the outer Init clears newcar instead of calling this on each
			/// element.
			/// </summary>
			public void Init()
			{
				gid = 0L;
				id = string.Empty;
				level = 0L;
			}
		}
		public System.Collections.Generic.List<Newitem> newitem = new System.Collections.Generic.List<Newitem>( );
		public class Newitem
		{
			public long gid;
			public string id;
			public long stack;
			public long upgrade;
			public long optionval;
			public long cargid;
			public long carslot;
			
			public void Init()
			{
				gid = 0L;
				id = string.Empty;
				stack = 0L;
				upgrade = 0L;
				optionval = 0L;
				cargid = 0L;
				carslot = 0L;
			}
		}
		public GachaCarRes() { }
	
		public override void Init()
		{
			Singleton<SimplePool<GachaCarRes>>.Inst.limit = 0;
			type = 178L;
			errorcode = 0L;
			context = 0L;
			gachatype = 0L;
			// Both lists are emptied and kept, and event_gacha_boost_ratio is reset last; the
			// order of these resets does not matter because none reads another.
			newcar.Clear();
			newitem.Clear();
			event_gacha_boost_ratio = 0L;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<GachaCarRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			GachaCarRes p = Instance();
			p.Execute();
		}
		
		public static GachaCarRes Instance()
		{
			var p = Singleton<SimplePool<GachaCarRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(GachaCarRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(GachaCarRes), handler);
		}
	}
}
