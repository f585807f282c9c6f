/*
 * Passes a string key and up to three string values through the EventManager, letting senders and
 * handlers agree on meanings without a dedicated event class. Instance() hands out a cleared
 * pooled object, the sender fills the strings, and Execute notifies handlers and then clears and
 * releases it.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 이벤트를 발생시킨 후 특정한 처리를 하기 위해 object 정보를 저장하여 넘김
	public class CommonEvent : IEvent {
		public string key;
		public string value1;
		public string value2;
		public string value3;

		public CommonEvent() {

		}

		public override void Init() {
			// All four strings are reset to empty rather than null, so handlers can call string
			// methods on fields the sender never set.
			key = string.Empty;
			value1 = string.Empty;
			value2 = string.Empty;
			value3 = string.Empty;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<CommonEvent>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			CommonEvent e = Instance();
			e.Execute();
		}
		public static CommonEvent Instance() {
			CommonEvent e = Singleton<SimplePool<CommonEvent>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(CommonEvent), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(CommonEvent), handler);
		}
	}

}
