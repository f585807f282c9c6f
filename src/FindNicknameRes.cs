/*
 * Carries the friend search response as a pooled event. It holds the searched nickname and a list
 * of User records with number, nickname, model, level, LastDate and Facebook id. Execute notifies
 * handlers, then Dispose clears the fields and the list before the object is released.
 */
namespace RALNEZO
{
	/// <summary>
	/// 친구찾기 응답
	/// </summary>
	public class FindNicknameRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		/// <summary>
		/// 찾는 닉네임
		/// </summary>
		public string nickname;
		public System.Collections.Generic.List<User> user = new System.Collections.Generic.List<User>( );
		/// <summary>
		/// 친구 정보
		/// </summary>
		public class User
		{
			/// <summary>
			/// 유저역할번호
			/// </summary>
			public long UserNo;
			/// <summary>
			/// 닉네임
			/// </summary>
			public string nickname;
			/// <summary>
			/// 모델
			/// </summary>
			public string charid;
			/// <summary>
			/// 레벨
			/// </summary>
			public long charlevel;
			public long LastDate;
			/// <summary>
			/// 페이스북 ID
			/// </summary>
			public string facebookid;
			
			/// <summary>
			/// Resets one User in place with empty strings and zeros; Init of the response drops
			/// the records through user.Clear instead of calling this.
			/// </summary>
			public void Init()
			{
				UserNo = 0L;
				nickname = string.Empty;
				charid = string.Empty;
				charlevel = 0L;
				LastDate = 0L;
				facebookid = string.Empty;
			}
		}
		public FindNicknameRes() { }
	
		public override void Init()
		{
			Singleton<SimplePool<FindNicknameRes>>.Inst.limit = 0;
			type = 152L;
			errorcode = 0L;
			context = 0L;
			nickname = string.Empty;
			// The list is cleared, not reallocated, so its old User objects are dropped rather
			// than reset for reuse.
			user.Clear();
		}
		
		public override void Dispose()
		{
			 Init(); 
		}
		
		public override void Execute()
		{
			Singleton<EventManager>.Inst.Notify(this);
			Dispose();
			Singleton<SimplePool<FindNicknameRes>>.Inst.Release(this);
		}
		
		public static void EXECUTE()
		{
			FindNicknameRes p = Instance();
			p.Execute();
		}
		
		public static FindNicknameRes Instance()
		{
			var p = Singleton<SimplePool<FindNicknameRes>>.Inst.Create();
			p.Init();
			return p;
		}
		
		public static void Register(EventManager.IHandler handler) 
		{
			Singleton<EventManager>.Inst.Register(typeof(FindNicknameRes), handler);
		}
		
		public static void Unregister(EventManager.IHandler handler)
		{
			Singleton<EventManager>.Inst.Unregister(typeof(FindNicknameRes), handler);
		}
	}
}
