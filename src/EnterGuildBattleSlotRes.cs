/*
 * Holds the response to a guild battle slot occupation as a pooled event. Instance takes an object
 * from this type's SimplePool and resets it, and the caller then fills the fields. Execute passes
 * the object to EventManager.Notify for handlers registered under this type, then resets it and
 * releases it to the pool.
 */
namespace RALNEZO
{
	/// <summary>
	/// 길드 슬랏 점유
	/// </summary>
	public class EnterGuildBattleSlotRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		/// <summary>
		/// Created once per event object and reset in place by Init, so pooled reuse keeps the same
		/// Slotstate instance.
		/// </summary>
		public Slotstate slotstate = new Slotstate();
		/// <summary>
		/// 슬랏 정보
		/// </summary>
		public class Slotstate
		{
			public long dayid;
			public long guildid;
			public long slot;
			public long mode;
			/// <summary>
			/// 슬랏점유
			/// </summary>
			public long UserNo;
			public long startdate;
			public long resultpoint;
			public long winner;
			public long getpoint;
			public string nickname;
			public string charid;
			public long charlevel;
			
			public void Init()
			{
				dayid = 0L;
				guildid = 0L;
				slot = 0L;
				mode = 0L;
				UserNo = 0L;
				startdate = 0L;
				resultpoint = 0L;
				winner = 0L;
				getpoint = 0L;
				nickname = string.Empty;
				charid = string.Empty;
				charlevel = 0L;
			}
		}
		public EnterGuildBattleSlotRes() { }
	
		public override void Init()
		{
			Singleton<SimplePool<EnterGuildBattleSlotRes>>.Inst.limit = 0;
			type = 356L;
			errorcode = 0L;
			context = 0L;
			// A slotstate set to null is skipped here and stays null for the next reuse.
			if(slotstate != null)
			{
				slotstate.Init();
			}
			
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			// Clears every field right after Notify, so handlers must copy what they need before
			// returning.
			Dispose();
			Singleton<SimplePool<EnterGuildBattleSlotRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			EnterGuildBattleSlotRes p = Instance();
			p.Execute();
		}
		
		public static EnterGuildBattleSlotRes Instance()
		{
			var p = Singleton<SimplePool<EnterGuildBattleSlotRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(EnterGuildBattleSlotRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(EnterGuildBattleSlotRes), handler);
		}
	}
}
