/*
 * Carries the gacha list response as a pooled event. It holds pricecash, pricecash10 and a list of
 * seasons, each with one Seasoninfo (id and times) plus two lists, listmito and listcash, whose
 * entries share the same fields. Execute notifies handlers, then Dispose empties the seasons list
 * and zeroes the other values before release.
 */
namespace RALNEZO
{
	/// <summary>
	/// 가챠리스트 응답
	/// </summary>
	public class GachaListRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public long pricecash;
		public long pricecash10;
		public System.Collections.Generic.List<Seasons> seasons = new System.Collections.Generic.List<Seasons>( );
		public class Seasons
		{
			/// <summary>
			/// Created together with each Seasons object and reset in place by Seasons.Init, which
			/// skips it if it was set to null.
			/// </summary>
			public Seasoninfo seasoninfo = new Seasoninfo();
			public System.Collections.Generic.List<Listmito> listmito = new System.Collections.Generic.List<Listmito>( );
			public System.Collections.Generic.List<Listcash> listcash = new System.Collections.Generic.List<Listcash>( );
			
			/// <summary>
			/// Resets a season's nested data in place, but the outer Init does not call it:
			/// clearing seasons drops whole Seasons objects instead.
			/// </summary>
			public void Init()
			{
				if(seasoninfo != null)
				{
					seasoninfo.Init();
				}
				listmito.Clear();
				listcash.Clear();
			}
		}
		public class Seasoninfo
		{
			public long season_id;
			public long curtime;
			public long starttime;
			public long endtime;
			
			public void Init()
			{
				season_id = 0L;
				curtime = 0L;
				starttime = 0L;
				endtime = 0L;
			}
		}
		public class Listmito
		{
			public long season_id;
			public string gachagrade_id;
			public long mitocash;
			public string car_id;
			public long level;
			
			public void Init()
			{
				season_id = 0L;
				gachagrade_id = string.Empty;
				mitocash = 0L;
				car_id = string.Empty;
				level = 0L;
			}
		}
		public class Listcash
		{
			public long season_id;
			public string gachagrade_id;
			public long mitocash;
			public string car_id;
			public long level;
			
			public void Init()
			{
				season_id = 0L;
				gachagrade_id = string.Empty;
				mitocash = 0L;
				car_id = string.Empty;
				level = 0L;
			}
		}
		public GachaListRes() { }
	
		public override void Init()
		{
			Singleton<SimplePool<GachaListRes>>.Inst.limit = 0;
			type = 180L;
			errorcode = 0L;
			context = 0L;
			pricecash = 0L;
			pricecash10 = 0L;
			// Only the top list is cleared; the Seasons objects it held, with their nested lists,
			// are dropped rather than reset.
			seasons.Clear();
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<GachaListRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			GachaListRes p = Instance();
			p.Execute();
		}
		
		public static GachaListRes Instance()
		{
			var p = Singleton<SimplePool<GachaListRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(GachaListRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(GachaListRes), handler);
		}
	}
}
