/*
 * Carries a Facebook action and an API query string to handlers through a pooled event. The sender
 * sets both fields after Instance(), and Execute notifies handlers, then clears the fields and
 * returns the object to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 페이스북 이벤트를 받고, 대응되는 페이스북의 함수를 호출하도록 한다.
	public class FacebookEvent : IEvent {
		public	Define.FacebookAction	action;
		public string apiQuery;

		public FacebookEvent() {

		}

		public override void Init() {
			action = Define.FacebookAction.None;
			// The query resets to an empty string, not null, so an unset query can still be passed
			// to string methods.
			apiQuery = string.Empty;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<FacebookEvent>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			FacebookEvent e = Instance();
			e.Execute();
		}
		public static FacebookEvent Instance() {
			FacebookEvent e = Singleton<SimplePool<FacebookEvent>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(FacebookEvent), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(FacebookEvent), handler);
		}
	}

}
