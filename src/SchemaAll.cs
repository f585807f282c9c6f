/*
 * Defines pooled event objects: the caller fills public fields, and registered handlers read them.
 * Every class follows the same lifecycle. Instance takes an object from its SimplePool and calls
 * Init, which restores a fixed type value and sets every other field to zero or string.Empty.
 * Execute passes the object to EventManager.Notify, then Dispose calls Init again and Release
 * hands the object back to the pool. Lists and nested Info records are emptied or reset in place,
 * so the objects inside a pooled instance are reused along with it. Handlers are attached and
 * detached by class Type through Register and Unregister.
 */
using System.Collections.Generic;

namespace RALNEZO
{
	/// <summary>
	/// Event carrying scalar fields plus a list of nested Item records. Senders fill it between
	/// Instance and Execute, and handlers registered under this class read it.
	/// </summary>
	public class StartStageRes : IEvent
	{
		/// <summary>
		/// Restored to 214 by every Init, including the one Dispose runs. A value a sender writes
		/// here lasts only until Execute finishes.
		/// </summary>
		public long type;
		public long errorcode;
		public long context;
		public string id;
		public long price_mito;
		public long price_cash;
		public long friendpoint;
		/// <summary>
		/// The list is allocated once per object and only cleared, never replaced, by Init. A
		/// handler that keeps this reference will find the list empty after Execute.
		/// </summary>
		public List<Item> item = new List<Item>();

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		/// <summary>
		/// Nested record held in item. The outer Init clears the list but does not call Init on the
		/// entries it removes.
		/// </summary>
		public class Item
		{
			public Item()
			{
			}

			/// <summary>
			/// Sets all seven fields to 0 or string.Empty. After this, id is string.Empty rather
			/// than the null a newly constructed Item starts with.
			/// </summary>
			public void Init()
			{
				this.gid = 0L;
				this.id = string.Empty;
				this.stack = 0L;
				this.upgrade = 0L;
				this.optionval = 0L;
				this.cargid = 0L;
				this.carslot = 0L;
			}

			public long gid;
			public string id;
			public long stack;
			public long upgrade;
			public long optionval;
			public long cargid;
			public long carslot;

			#region extend1
			#endregion
			#region extend2
			#endregion
		}
		#endregion
		/// <summary>
		/// Leaves fields at language defaults (type 0, id null). Instance calls Init immediately
		/// after Create to replace them.
		/// </summary>
		public StartStageRes() { }

		public override void Init()
		{
			// Runs on every Instance and every Dispose, so this class's pool limit is written as 0
			// each time an object is handed out or reset.
			SimplePool<StartStageRes>.Inst.limit = 0;

			// Fixed value for this class. For example, if a sender writes type = 5, the field
			// reads 214 again once Dispose has run.
			this.type = 214L;
			this.errorcode = 0L;
			this.context = 0L;
			this.id = string.Empty;
			// Clear keeps the same List instance and its capacity. The Item objects removed here
			// are simply dropped.
			this.item.Clear();
			this.price_mito = 0L;
			this.price_cash = 0L;
			this.friendpoint = 0L;

			#region extend1
			#endregion
		}

		/// <summary>
		/// Delegates to Init, so a disposed object is in the same state Instance returns. Execute
		/// calls this before Release.
		/// </summary>
		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		/// <summary>
		/// The order matters. Handlers see the sender's values during Notify, then Dispose wipes
		/// them and Release returns the object to the pool. Neither the sender nor a handler should
		/// touch this reference after Execute returns.
		/// </summary>
		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<StartStageRes>.Inst.Release(this);
		}

		/// <summary>
		/// Fires an event carrying only Init defaults: type 214, zero numbers, empty id and an
		/// empty item list.
		/// </summary>
		public static void EXECUTE()
		{
			var evt = StartStageRes.Instance();
			evt.Execute();
		}

		/// <summary>
		/// Create may return a recycled object or a new one whose strings are still null. Calling
		/// Init here gives the caller the same defaults either way.
		/// </summary>
		public static StartStageRes Instance()
		{
			var inst = SimplePool<StartStageRes>.Inst.Create();
			inst.Init();
			return inst;
		}

		/// <summary>
		/// The handler is stored under typeof(StartStageRes), the same key Notify receives through
		/// this object's class.
		/// </summary>
		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(StartStageRes), handler);
		}

		/// <summary>
		/// Uses the same Type key as Register, so pass the handler object that was registered.
		/// </summary>
		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(StartStageRes), handler);
		}
	}
	/// <summary>
	/// Holds only numbers and strings, so Init resets everything in place and a pooled reuse
	/// allocates nothing.
	/// </summary>
	public class FenveviaLoginReq : IEvent
	{
		public long type;
		public long context;
		public string ucbsession;
		public long store;
		public string push;
		public string appid;
		public long clientver;
		public long osver;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public FenveviaLoginReq() { }

		public override void Init()
		{
			SimplePool<FenveviaLoginReq>.Inst.limit = 0;

			// This is 113, and FenveviaLoginRes uses 114. Every Req/Res pair in this file follows
			// that pattern: an odd Req value and a Res value one higher.
			this.type = 113L;
			this.context = 0L;
			this.ucbsession = string.Empty;
			this.store = 0L;
			this.push = string.Empty;
			this.appid = string.Empty;
			this.clientver = 0L;
			this.osver = 0L;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		/// <summary>
		/// Same notify, dispose, release order as StartStageRes.Execute. Any field read after this
		/// call holds its default.
		/// </summary>
		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<FenveviaLoginReq>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = FenveviaLoginReq.Instance();
			evt.Execute();
		}

		public static FenveviaLoginReq Instance()
		{
			var inst = SimplePool<FenveviaLoginReq>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(FenveviaLoginReq), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(FenveviaLoginReq), handler);
		}
	}
	/// <summary>
	/// Carries errorcode alongside the payload. Init sets errorcode to 0 with every other number,
	/// so a recycled object never carries an earlier error.
	/// </summary>
	public class FenveviaLoginRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public string userid;
		public long sessionid;
		public long UserNo;
		public string ucbgameaccount;
		public string nickname;
		public string nation;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public FenveviaLoginRes() { }

		public override void Init()
		{
			// SimplePool<T>.Inst is reached through the closed generic type, so each class here
			// writes the limit of its own pool only.
			SimplePool<FenveviaLoginRes>.Inst.limit = 0;

			this.type = 114L;
			this.errorcode = 0L;
			this.context = 0L;
			this.userid = string.Empty;
			this.sessionid = 0L;
			this.UserNo = 0L;
			this.ucbgameaccount = string.Empty;
			this.nickname = string.Empty;
			this.nation = string.Empty;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<FenveviaLoginRes>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = FenveviaLoginRes.Instance();
			evt.Execute();
		}

		public static FenveviaLoginRes Instance()
		{
			var inst = SimplePool<FenveviaLoginRes>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(FenveviaLoginRes), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(FenveviaLoginRes), handler);
		}
	}
	/// <summary>
	/// Same pooled shape as the login request. All six data fields are strings or numbers that Init
	/// resets.
	/// </summary>
	public class FenveviaRegisterNicknameReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public string nickname;
		public string recommender;
		public string nation;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public FenveviaRegisterNicknameReq() { }

		public override void Init()
		{
			SimplePool<FenveviaRegisterNicknameReq>.Inst.limit = 0;

			// Paired with FenveviaRegisterNicknameRes, which uses 116.
			this.type = 115L;
			this.userid = string.Empty;
			this.sessionid = 0L;
			this.context = 0L;
			this.nickname = string.Empty;
			this.recommender = string.Empty;
			this.nation = string.Empty;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		/// <summary>
		/// After Notify returns, the nickname, recommender and nation strings are set back to
		/// string.Empty before the object goes back to the pool.
		/// </summary>
		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<FenveviaRegisterNicknameReq>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = FenveviaRegisterNicknameReq.Instance();
			evt.Execute();
		}

		public static FenveviaRegisterNicknameReq Instance()
		{
			var inst = SimplePool<FenveviaRegisterNicknameReq>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(FenveviaRegisterNicknameReq), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(FenveviaRegisterNicknameReq), handler);
		}
	}
	/// <summary>
	/// Response shape with errorcode plus two strings. Init restores type 116 and empties nickname
	/// and nation.
	/// </summary>
	public class FenveviaRegisterNicknameRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public string nickname;
		public string nation;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public FenveviaRegisterNicknameRes() { }

		public override void Init()
		{
			SimplePool<FenveviaRegisterNicknameRes>.Inst.limit = 0;

			// One above the 115 used by FenveviaRegisterNicknameReq, matching the pairing used
			// throughout the file.
			this.type = 116L;
			this.errorcode = 0L;
			this.context = 0L;
			this.nickname = string.Empty;
			this.nation = string.Empty;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<FenveviaRegisterNicknameRes>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = FenveviaRegisterNicknameRes.Instance();
			evt.Execute();
		}

		public static FenveviaRegisterNicknameRes Instance()
		{
			var inst = SimplePool<FenveviaRegisterNicknameRes>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(FenveviaRegisterNicknameRes), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(FenveviaRegisterNicknameRes), handler);
		}
	}
	/// <summary>
	/// Request carrying two gid values. Both are plain numbers, and nothing here checks that they
	/// differ or are non-zero.
	/// </summary>
	public class UpgradeCarReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public long targetgid;
		public long materialgid;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public UpgradeCarReq() { }

		public override void Init()
		{
			SimplePool<UpgradeCarReq>.Inst.limit = 0;

			// Paired with UpgradeCarRes at 182.
			this.type = 181L;
			this.userid = string.Empty;
			this.sessionid = 0L;
			this.context = 0L;
			this.targetgid = 0L;
			this.materialgid = 0L;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UpgradeCarReq>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UpgradeCarReq.Instance();
			evt.Execute();
		}

		public static UpgradeCarReq Instance()
		{
			var inst = SimplePool<UpgradeCarReq>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UpgradeCarReq), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UpgradeCarReq), handler);
		}
	}
	/// <summary>
	/// The response echoes materialgid from the request shape and adds success, level and price.
	/// All of these reset to 0.
	/// </summary>
	public class UpgradeCarRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public long success;
		public long gid;
		public string id;
		public long level;
		public long materialgid;
		public long price;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public UpgradeCarRes() { }

		public override void Init()
		{
			SimplePool<UpgradeCarRes>.Inst.limit = 0;

			// One above UpgradeCarReq's 181.
			this.type = 182L;
			this.errorcode = 0L;
			this.context = 0L;
			this.success = 0L;
			this.gid = 0L;
			this.id = string.Empty;
			this.level = 0L;
			this.materialgid = 0L;
			this.price = 0L;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UpgradeCarRes>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UpgradeCarRes.Instance();
			evt.Execute();
		}

		public static UpgradeCarRes Instance()
		{
			var inst = SimplePool<UpgradeCarRes>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UpgradeCarRes), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UpgradeCarRes), handler);
		}
	}
	/// <summary>
	/// Extends the UpgradeCarReq shape with additivegid. All three gid fields reset to 0 in Init.
	/// </summary>
	public class UpgradeItemReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public long targetgid;
		public long materialgid;
		public long additivegid;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public UpgradeItemReq() { }

		public override void Init()
		{
			SimplePool<UpgradeItemReq>.Inst.limit = 0;

			// Paired with UpgradeItemRes at 204.
			this.type = 203L;
			this.userid = string.Empty;
			this.sessionid = 0L;
			this.context = 0L;
			this.targetgid = 0L;
			this.materialgid = 0L;
			this.additivegid = 0L;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UpgradeItemReq>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UpgradeItemReq.Instance();
			evt.Execute();
		}

		public static UpgradeItemReq Instance()
		{
			var inst = SimplePool<UpgradeItemReq>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UpgradeItemReq), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UpgradeItemReq), handler);
		}
	}
	/// <summary>
	/// Mirrors the three gid fields of UpgradeItemReq as gid, materialgid and additivegid. It also
	/// carries success, upgrade and price, all reset to 0.
	/// </summary>
	public class UpgradeItemRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public long success;
		public long gid;
		public string id;
		public long upgrade;
		public long materialgid;
		public long additivegid;
		public long price;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public UpgradeItemRes() { }

		public override void Init()
		{
			SimplePool<UpgradeItemRes>.Inst.limit = 0;

			// One above UpgradeItemReq's 203.
			this.type = 204L;
			this.errorcode = 0L;
			this.context = 0L;
			this.success = 0L;
			this.gid = 0L;
			this.id = string.Empty;
			this.upgrade = 0L;
			this.materialgid = 0L;
			this.additivegid = 0L;
			this.price = 0L;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UpgradeItemRes>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UpgradeItemRes.Instance();
			evt.Execute();
		}

		public static UpgradeItemRes Instance()
		{
			var inst = SimplePool<UpgradeItemRes>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UpgradeItemRes), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UpgradeItemRes), handler);
		}
	}
	/// <summary>
	/// Carries a single string payload, promotioncode, which Init sets to string.Empty.
	/// </summary>
	public class UsePromotionCodeReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public string promotioncode;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public UsePromotionCodeReq() { }

		public override void Init()
		{
			SimplePool<UsePromotionCodeReq>.Inst.limit = 0;

			// Paired with UsePromotionCodeRes at 302.
			this.type = 301L;
			this.userid = string.Empty;
			this.sessionid = 0L;
			this.context = 0L;
			this.promotioncode = string.Empty;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UsePromotionCodeReq>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UsePromotionCodeReq.Instance();
			evt.Execute();
		}

		public static UsePromotionCodeReq Instance()
		{
			var inst = SimplePool<UsePromotionCodeReq>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UsePromotionCodeReq), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UsePromotionCodeReq), handler);
		}
	}
	/// <summary>
	/// Returns one number and two strings. Init resets rewardtype to 0 and both strings to
	/// string.Empty.
	/// </summary>
	public class UsePromotionCodeRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public long rewardtype;
		public string itemparam;
		public string msgstr;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public UsePromotionCodeRes() { }

		public override void Init()
		{
			SimplePool<UsePromotionCodeRes>.Inst.limit = 0;

			this.type = 302L;
			this.errorcode = 0L;
			this.context = 0L;
			this.rewardtype = 0L;
			this.itemparam = string.Empty;
			this.msgstr = string.Empty;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UsePromotionCodeRes>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UsePromotionCodeRes.Instance();
			evt.Execute();
		}

		public static UsePromotionCodeRes Instance()
		{
			var inst = SimplePool<UsePromotionCodeRes>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UsePromotionCodeRes), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UsePromotionCodeRes), handler);
		}
	}
	/// <summary>
	/// Unlike the other classes in this file, it has no type, errorcode or context field. Init only
	/// resets its three data fields and the pool limit.
	/// </summary>
	public class UserCarSchema : IEvent
	{
		public long gid;
		public string id;
		public long level;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public UserCarSchema() { }

		public override void Init()
		{
			SimplePool<UserCarSchema>.Inst.limit = 0;

			this.gid = 0L;
			this.id = string.Empty;
			this.level = 0L;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		/// <summary>
		/// Dispatched like every other event even though it has no type field. Handlers find it by
		/// class through Register.
		/// </summary>
		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UserCarSchema>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UserCarSchema.Instance();
			evt.Execute();
		}

		public static UserCarSchema Instance()
		{
			var inst = SimplePool<UserCarSchema>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UserCarSchema), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UserCarSchema), handler);
		}
	}
	/// <summary>
	/// Adds infouserno to the basic session fields. Init sets it to 0 like the rest.
	/// </summary>
	public class UserInfo2Req : IEvent
	{
		public long type;
		public long context;
		public string userid;
		public long sessionid;
		public long infouserno;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public UserInfo2Req() { }

		public override void Init()
		{
			SimplePool<UserInfo2Req>.Inst.limit = 0;

			// Paired with UserInfo2Res at 244.
			this.type = 243L;
			this.context = 0L;
			this.userid = string.Empty;
			this.sessionid = 0L;
			this.infouserno = 0L;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UserInfo2Req>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UserInfo2Req.Instance();
			evt.Execute();
		}

		public static UserInfo2Req Instance()
		{
			var inst = SimplePool<UserInfo2Req>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UserInfo2Req), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UserInfo2Req), handler);
		}
	}
	/// <summary>
	/// Combines one nested Info record with a list of Item records. Its Item type is separate from
	/// StartStageRes.Item and UserItemRes.Item, although the fields match, so moving entries
	/// between them requires copying.
	/// </summary>
	public class UserInfo2Res : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		/// <summary>
		/// Allocated once per object. Init resets it in place instead of replacing it, so handlers
		/// that keep this reference see it reset after Execute.
		/// </summary>
		public Info info = new Info();
		public List<Item> item = new List<Item>();

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		/// <summary>
		/// Nested record reset field by field through its own Init. Any field added here must also
		/// be added to that Init, or its value will survive pooled reuse.
		/// </summary>
		public class Info
		{
			public Info()
			{
			}

			public void Init()
			{
				this.UserNo = 0L;
				this.nickname = string.Empty;
				this.LastDate = 0L;
				this.charid = string.Empty;
				this.charlevel = 0L;
				this.car = string.Empty;
				this.cargid = 0L;
				this.carlevel = 0L;
				this.rankscore = 0L;
				this.rankscoreval = 0L;
				this.rankpvp = 0L;
				this.rankpvpval = 0L;
				this.facebookid = string.Empty;
				this.viplevel = 0L;
				this.guildname = string.Empty;
				this.nation = string.Empty;
			}

			public long UserNo;
			public string nickname;
			public long LastDate;
			public string charid;
			public long charlevel;
			public string car;
			public long cargid;
			public long carlevel;
			public long rankscore;
			public long rankscoreval;
			public long rankpvp;
			public long rankpvpval;
			public string facebookid;
			public long viplevel;
			public string guildname;
			public string nation;

			#region extend1
			#endregion
			#region extend2
			#endregion
		}
		/// <summary>
		/// Same seven fields as the other Item classes. The outer Init only clears the list holding
		/// these records.
		/// </summary>
		public class Item
		{
			public Item()
			{
			}

			public void Init()
			{
				this.gid = 0L;
				this.id = string.Empty;
				this.stack = 0L;
				this.upgrade = 0L;
				this.optionval = 0L;
				this.cargid = 0L;
				this.carslot = 0L;
			}

			public long gid;
			public string id;
			public long stack;
			public long upgrade;
			public long optionval;
			public long cargid;
			public long carslot;

			#region extend1
			#endregion
			#region extend2
			#endregion
		}
		#endregion
		public UserInfo2Res() { }

		public override void Init()
		{
			SimplePool<UserInfo2Res>.Inst.limit = 0;

			this.type = 244L;
			this.errorcode = 0L;
			this.context = 0L;
			// If a sender or handler sets info to null, Init skips it and it stays null through
			// Dispose and later Instance calls, because nothing here reallocates it.
			if (this.info != null)
			{
				this.info.Init();
			}
			// Empties the list without resetting the Item objects it held.
			this.item.Clear();

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UserInfo2Res>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UserInfo2Res.Instance();
			evt.Execute();
		}

		public static UserInfo2Res Instance()
		{
			var inst = SimplePool<UserInfo2Res>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UserInfo2Res), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UserInfo2Res), handler);
		}
	}
	/// <summary>
	/// Smallest request shape in the file: type, context, userid and sessionid, all reset by Init.
	/// </summary>
	public class UserInfoReq : IEvent
	{
		public long type;
		public long context;
		public string userid;
		public long sessionid;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public UserInfoReq() { }

		public override void Init()
		{
			SimplePool<UserInfoReq>.Inst.limit = 0;

			// Paired with UserInfoRes at 132.
			this.type = 131L;
			this.context = 0L;
			this.userid = string.Empty;
			this.sessionid = 0L;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UserInfoReq>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UserInfoReq.Instance();
			evt.Execute();
		}

		public static UserInfoReq Instance()
		{
			var inst = SimplePool<UserInfoReq>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UserInfoReq), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UserInfoReq), handler);
		}
	}
	/// <summary>
	/// Carries a time value and one nested Info record, but no list, so Init only has scalars and
	/// Info to reset.
	/// </summary>
	public class UserInfoRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public long time;
		public Info info = new Info();

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		/// <summary>
		/// Large record of numeric counters and a few strings, all held on one reused object per
		/// pooled UserInfoRes.
		/// </summary>
		public class Info
		{
			public Info()
			{
			}

			/// <summary>
			/// Resets each of the 28 fields, strings to string.Empty and numbers to 0. A field
			/// added to the class must be added here too, or it will keep its value across pooled
			/// reuse.
			/// </summary>
			public void Init()
			{
				this.gold = 0L;
				this.diamond = 0L;
				this.friendpoint = 0L;
				this.stamina = 0L;
				this.staminagen = 0L;
				this.curcar = 0L;
				this.curcharacter = string.Empty;
				this.user_comment = string.Empty;
				this.friend_count_add_mito = 0L;
				this.friend_count_add_cash = 0L;
				this.inven_size_add_mito = 0L;
				this.inven_size_add_cash = 0L;
				this.garage_size_add_mito = 0L;
				this.garage_size_add_cash = 0L;
				this.last_mito_gacha_date = 0L;
				this.viplevel = 0L;
				this.vipexp = 0L;
				this.lastdailyreset = 0L;
				this.dailyreset_mitogachacount = 0L;
				this.dailyreset_ve_daily_bonus = 0L;
				this.dailyreset_eventstagecount = 0L;
				this.dailyreset_eventstagefreecount = 0L;
				this.dailyreset_eventstagecashcount = 0L;
				this.dailyreset_pvpcount = 0L;
				this.dailyreset_buystamina = 0L;
				this.nation = string.Empty;
				this.attendance_streak_complete_week = 0L;
				this.gacha_lucky_point = 0L;
			}

			public long gold;
			public long diamond;
			public long friendpoint;
			public long stamina;
			public long staminagen;
			public long curcar;
			public string curcharacter;
			public string user_comment;
			public long friend_count_add_mito;
			public long friend_count_add_cash;
			public long inven_size_add_mito;
			public long inven_size_add_cash;
			public long garage_size_add_mito;
			public long garage_size_add_cash;
			public long last_mito_gacha_date;
			public long viplevel;
			public long vipexp;
			public long lastdailyreset;
			public long dailyreset_mitogachacount;
			public long dailyreset_ve_daily_bonus;
			public long dailyreset_eventstagecount;
			public long dailyreset_eventstagefreecount;
			public long dailyreset_eventstagecashcount;
			public long dailyreset_pvpcount;
			public long dailyreset_buystamina;
			public string nation;
			public long attendance_streak_complete_week;
			public long gacha_lucky_point;

			#region extend1
			#endregion
			#region extend2
			#endregion
		}
		#endregion
		public UserInfoRes() { }

		public override void Init()
		{
			SimplePool<UserInfoRes>.Inst.limit = 0;

			this.type = 132L;
			this.errorcode = 0L;
			this.context = 0L;
			this.time = 0L;
			// Same null guard as UserInfo2Res: a null info is skipped and stays null.
			if (this.info != null)
			{
				this.info.Init();
			}

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UserInfoRes>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UserInfoRes.Instance();
			evt.Execute();
		}

		public static UserInfoRes Instance()
		{
			var inst = SimplePool<UserInfoRes>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UserInfoRes), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UserInfoRes), handler);
		}
	}
	/// <summary>
	/// Single string param besides the session fields. Init resets it to string.Empty.
	/// </summary>
	public class UserItemReq : IEvent
	{
		public long type;
		public string userid;
		public long sessionid;
		public long context;
		public string param;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public UserItemReq() { }

		public override void Init()
		{
			SimplePool<UserItemReq>.Inst.limit = 0;

			// Paired with UserItemRes at 134.
			this.type = 133L;
			this.userid = string.Empty;
			this.sessionid = 0L;
			this.context = 0L;
			this.param = string.Empty;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UserItemReq>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UserItemReq.Instance();
			evt.Execute();
		}

		public static UserItemReq Instance()
		{
			var inst = SimplePool<UserItemReq>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UserItemReq), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UserItemReq), handler);
		}
	}
	/// <summary>
	/// Paged response: page, pagemax and pagesize sit beside the item list. Nothing here checks
	/// that page is at most pagemax or that item.Count matches pagesize.
	/// </summary>
	public class UserItemRes : IEvent
	{
		public long type;
		public long errorcode;
		public long context;
		public long page;
		public long pagemax;
		public long pagesize;
		public List<Item> item = new List<Item>();

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		/// <summary>
		/// Third copy of the same seven-field Item record, owned by this class.
		/// </summary>
		public class Item
		{
			public Item()
			{
			}

			public void Init()
			{
				this.gid = 0L;
				this.id = string.Empty;
				this.stack = 0L;
				this.upgrade = 0L;
				this.optionval = 0L;
				this.cargid = 0L;
				this.carslot = 0L;
			}

			public long gid;
			public string id;
			public long stack;
			public long upgrade;
			public long optionval;
			public long cargid;
			public long carslot;

			#region extend1
			#endregion
			#region extend2
			#endregion
		}
		#endregion
		public UserItemRes() { }

		public override void Init()
		{
			SimplePool<UserItemRes>.Inst.limit = 0;

			this.type = 134L;
			this.errorcode = 0L;
			this.context = 0L;
			this.page = 0L;
			this.pagemax = 0L;
			this.pagesize = 0L;
			// Clears the list in place, so a list reference taken by a handler is empty once
			// Execute has run.
			this.item.Clear();

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			Init();

			#region extend2
			#endregion
		}

		/// <summary>
		/// Last class in the file, with the same notify, dispose, release sequence as the rest.
		/// </summary>
		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<UserItemRes>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = UserItemRes.Instance();
			evt.Execute();
		}

		public static UserItemRes Instance()
		{
			var inst = SimplePool<UserItemRes>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(UserItemRes), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(UserItemRes), handler);
		}
	}
}
