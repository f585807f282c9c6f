/*
 * Sends a daily attendance action through the EventManager using a pooled event that holds one
 * enum field. Instance() resets it, the sender sets action, and Execute notifies handlers and then
 * resets and releases it.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class DailyAttendState : IEvent {
		public Define.DailyAttendAction action;

		public DailyAttendState() {

		}

		public override void Init() {
			// Unlike most events here, the reset value is Close, so EXECUTE() without setting a
			// field asks handlers to close.
			action = Define.DailyAttendAction.Close;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<DailyAttendState>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			DailyAttendState e = Instance();
			e.Execute();
		}
		public static DailyAttendState Instance() {
			DailyAttendState e = Singleton<SimplePool<DailyAttendState>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(DailyAttendState), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(DailyAttendState), handler);
		}
	}
}
