/*
 * Announces the end of a game through a pooled event, with a flag telling handlers whether it was
 * an abort. The sender sets abort after Instance(), and Execute notifies handlers before resetting
 * the flag and releasing the object.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 정상적인 엔딩을 알림
	public class EndGame : IEvent {
		public bool abort;

		public EndGame() {

		}

		public override void Init() {
			// false is the reset value, so EXECUTE() always sends a non-abort ending.
			abort = false;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<EndGame>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			EndGame e = Instance();
			e.Execute();
		}
		public static EndGame Instance() {
			EndGame e = Singleton<SimplePool<EndGame>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(EndGame), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(EndGame), handler);
		}
	}
}
