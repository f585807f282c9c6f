/*
 * Carries the equip response as a pooled event with two lists of item records, item and itemdel,
 * whose element types have the same fields. Execute hands the object to EventManager.Notify.
 * Dispose then resets the header fields and empties both lists before the object returns to the
 * pool.
 */
namespace RALNEZO
{
	/// <summary>
	/// 장착응답
	/// </summary>
	public class EquipItemRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public System.Collections.Generic.List<Item> item = new System.Collections.Generic.List<Item>( );
		public class Item
		{
			public long gid;
			public string id;
			public long stack;
			public long upgrade;
			public long optionval;
			public long cargid;
			public long carslot;
			
			/// <summary>
			/// Resets one record in place; the outer Init does not call it, since it clears the
			/// list and drops the records instead.
			/// </summary>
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
		public System.Collections.Generic.List<Itemdel> itemdel = new System.Collections.Generic.List<Itemdel>( );
		public class Itemdel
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
		public EquipItemRes() { }
	
		public override void Init()
		{
			Singleton<SimplePool<EquipItemRes>>.Inst.limit = 0;
			type = 202L;
			errorcode = 0L;
			context = 0L;
			// The lists themselves are kept and only emptied, so a handler holding a reference to
			// item or itemdel sees it empty once Execute finishes.
			item.Clear();
			itemdel.Clear();
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<EquipItemRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			EquipItemRes p = Instance();
			p.Execute();
		}
		
		public static EquipItemRes Instance()
		{
			var p = Singleton<SimplePool<EquipItemRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(EquipItemRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(EquipItemRes), handler);
		}
	}
}
