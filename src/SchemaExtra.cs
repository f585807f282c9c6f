/*
 * Defines pooled event objects for in-game notifications, using the same Instance, Execute,
 * Dispose and Register lifecycle as the message classes. These classes have no type field, and
 * their Init does not write a pool limit. Fields are enums, strings or object references. Init or
 * Dispose resets them, except for NoticeEvent.stock, which neither touches.
 */
namespace RALNEZO
{
	public class NetworkStateEvent : IEvent
	{
		public Define.NetworkStateAction action;
		public string nickName;
		public string friendNickname;
		public string nation;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public NetworkStateEvent() { }

		public override void Init()
		{
			// Setting action to None lets a handler tell apart an event sent without choosing an
			// action, for example one raised through EXECUTE.
			this.action = Define.NetworkStateAction.None;
			this.nickName = string.Empty;
			this.friendNickname = string.Empty;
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
			SimplePool<NetworkStateEvent>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = NetworkStateEvent.Instance();
			evt.Execute();
		}

		public static NetworkStateEvent Instance()
		{
			var inst = SimplePool<NetworkStateEvent>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(NetworkStateEvent), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(NetworkStateEvent), handler);
		}
	}
	public class NoticeEvent : IEvent
	{
		public Define.NoticeEventAction action;
		/// <summary>
		/// Init resets only action. stock keeps whatever reference it held through Dispose, so
		/// after Instance it holds the previous use's value unless the sender assigns it.
		/// </summary>
		public RALNEZO.Content.Instance.Notice.Stock stock;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public NoticeEvent() { }

		public override void Init()
		{
			this.action = Define.NoticeEventAction.None;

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
			SimplePool<NoticeEvent>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = NoticeEvent.Instance();
			evt.Execute();
		}

		public static NoticeEvent Instance()
		{
			var inst = SimplePool<NoticeEvent>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(NoticeEvent), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(NoticeEvent), handler);
		}
	}
	public class OnRivalCollision : IEvent
	{
		public Rival me;
		public UnityEngine.GameObject other;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public OnRivalCollision() { }

		public override void Init()
		{
			// Clearing both references means a pooled instance stops referring to the Rival and
			// GameObject from its last collision.
			this.me = null;
			this.other = null;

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
			SimplePool<OnRivalCollision>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = OnRivalCollision.Instance();
			evt.Execute();
		}

		public static OnRivalCollision Instance()
		{
			var inst = SimplePool<OnRivalCollision>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(OnRivalCollision), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(OnRivalCollision), handler);
		}
	}
	public class PanelReady : IEvent
	{
		public Panel panel;

		#region extend1
		#endregion
		#region extend2
		#endregion
		#region Schema
		#endregion
		public PanelReady() { }

		public override void Init()
		{
			// global:: resolves Panel from the global namespace rather than from RALNEZO.
			this.panel = global::Panel.None;

			#region extend1
			#endregion
		}

		public override void Dispose()
		{
			// Resets panel directly instead of calling Init. The result matches Init for as long
			// as Init sets only this field.
			this.panel = global::Panel.None;

			#region extend2
			#endregion
		}

		public override void Execute()
		{
			EventManager.Inst.Notify(this);
			Dispose();
			SimplePool<PanelReady>.Inst.Release(this);
		}

		public static void EXECUTE()
		{
			var evt = PanelReady.Instance();
			evt.Execute();
		}

		public static PanelReady Instance()
		{
			var inst = SimplePool<PanelReady>.Inst.Create();
			inst.Init();
			return inst;
		}

		public static void Register(EventManager.IHandler handler)
		{
			EventManager.Inst.Register(typeof(PanelReady), handler);
		}

		public static void Unregister(EventManager.IHandler handler)
		{
			EventManager.Inst.Unregister(typeof(PanelReady), handler);
		}
	}
}
