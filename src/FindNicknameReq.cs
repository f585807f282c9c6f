/*
 * Carries a friend search by nickname as a pooled event; handlers registered for this class
 * receive it during Execute, after which it is reset and returned to the pool.
 */
namespace RALNEZO
{
	/// <summary>
	/// 친구찾기 요청
	/// </summary>
	public class FindNicknameReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		/// <summary>
		/// 찾을 닉네임
		/// </summary>
		public string nickname;
		public FindNicknameReq() { }
	
		public override void Init()
		{
			Singleton<SimplePool<FindNicknameReq>>.Inst.limit = 0;
			type = 151L;
			userid = string.Empty;
			sessionid = 0L;
			context = 0L;
			// nickname resets to an empty string rather than null, so a handler reading an
			// unfilled request gets an empty search text.
			nickname = string.Empty;
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<FindNicknameReq>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			// Sends the search with an empty nickname, since nothing is filled before Execute.
			FindNicknameReq p = Instance();
			p.Execute();
		}
		
		public static FindNicknameReq Instance()
		{
			var p = Singleton<SimplePool<FindNicknameReq>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(FindNicknameReq), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(FindNicknameReq), handler);
		}
	}
}
