/*
 * Carries a request to equip one item on a given car and slot as a pooled event, used in the order
 * Instance, fill, Execute. Execute notifies handlers registered for this type, resets every field
 * through Dispose, and returns the object to its pool.
 */
namespace RALNEZO
{
	/// <summary>
	/// 장착요청
	/// </summary>
	public class EquipItemReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		/// <summary>
		/// 아이템 gid
		/// </summary>
		public long gid;
		/// <summary>
		/// 차량 id
		/// </summary>
		public long cargid;
		/// <summary>
		/// slot index
		/// </summary>
		public long carslot;
		public EquipItemReq() { }
	
		public override void Init()
		{
			// Each reset sets the shared pool's limit back to 0, so a value assigned elsewhere
			// does not outlast the next Init of this type.
			Singleton<SimplePool<EquipItemReq>>.Inst.limit = 0;
			type = 201L;
			userid = string.Empty;
			sessionid = 0L;
			context = 0L;
			gid = 0L;
			cargid = 0L;
			carslot = 0L;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<EquipItemReq>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			EquipItemReq p = Instance();
			p.Execute();
		}
		
		public static EquipItemReq Instance()
		{
			var p = Singleton<SimplePool<EquipItemReq>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(EquipItemReq), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(EquipItemReq), handler);
		}
	}
}
