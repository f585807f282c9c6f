/*
 * Sends a crew action code plus an integer argument as a pooled event. The sender sets both fields
 * after Instance(), and Execute notifies this type's handlers, then resets the fields and releases
 * the object.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class CrewActionEvent : IEvent {
		public Define.CrewAction action;
		public int extraData;

		public CrewActionEvent() {

		}

		public override void Init() {
			action = Define.CrewAction.None;
			// extraData is 0 unless the sender sets it; its meaning depends on the handler and is
			// not fixed here.
			extraData = 0;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<CrewActionEvent>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			CrewActionEvent e = Instance();
			e.Execute();
		}
		public static CrewActionEvent Instance() {
			CrewActionEvent e = Singleton<SimplePool<CrewActionEvent>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(CrewActionEvent), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(CrewActionEvent), handler);
		}
	}
}
