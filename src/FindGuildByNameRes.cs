/*
 * Carries guild search results as a pooled event. These are a list of Guilds records, each with
 * id, name texts, level, experience, member count, average level, nation and battle type. Execute
 * notifies handlers registered for this class, then clears the list and releases the object.
 */
namespace RALNEZO
{
	public class FindGuildByNameRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public System.Collections.Generic.List<Guilds> guilds = new System.Collections.Generic.List<Guilds>( );
		public class Guilds
		{
			public long guildid;
			public long cdate;
			public string guildname;
			public string introduce;
			public string notice;
			public long level;
			public long exp;
			public long membercount;
			public long avglevel;
			public string nation;
			public long battletype;
			
			/// <summary>
			/// Resets one record, giving its strings empty values rather than null; the outer Init
			/// only empties the guilds list and does not call this.
			/// </summary>
			public void Init()
			{
				guildid = 0L;
				cdate = 0L;
				guildname = string.Empty;
				introduce = string.Empty;
				notice = string.Empty;
				level = 0L;
				exp = 0L;
				membercount = 0L;
				avglevel = 0L;
				nation = string.Empty;
				battletype = 0L;
			}
		}
		
		public FindGuildByNameRes() { }

		public override void Init()
		{
			Singleton<SimplePool<FindGuildByNameRes>>.Inst.limit = 0;
			type = 334L;
			errorcode = 0L;
			context = 0L;
			// The guilds list instance is kept and emptied, so references held by handlers see no
			// entries after Execute.
			guilds.Clear();
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<FindGuildByNameRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			FindGuildByNameRes p = Instance();
			p.Execute();
		}
		
		public static FindGuildByNameRes Instance()
		{
			var p = Singleton<SimplePool<FindGuildByNameRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(FindGuildByNameRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(FindGuildByNameRes), handler);
		}
	}
}
