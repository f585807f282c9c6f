/*
 * Announces that the current vehicle has run out of fuel, with no payload. Execute notifies
 * handlers registered for this type and returns the pooled object, so EXECUTE() is enough to send
 * it.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 현재 차량의 연료가 모두 떨어졌음(주 연료칸, 부칸 전부)을 알림
	public class RunOutFuel : IEvent {
		public RunOutFuel() {

		}

		public override void Init() {
		}

		public override void Dispose() {

		}

		public override void Execute() {
			// Init and Dispose are empty, so there is nothing to reset between uses of the pooled
			// object.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<RunOutFuel>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			RunOutFuel e = Instance();
			e.Execute();
		}
		public static RunOutFuel Instance() {
			RunOutFuel e = Singleton<SimplePool<RunOutFuel>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(RunOutFuel), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(RunOutFuel), handler);
		}
	}
}
