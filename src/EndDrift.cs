/*
 * Signals that a drift ended, with no data. Execute notifies the handlers of this type and returns
 * the pooled instance; Init and Dispose are empty because there is nothing to reset.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class EndDrift : IEvent {
		public EndDrift() {

		}

		public override void Init() {

		}

		public override void Dispose() {

		}

		public override void Execute() {
			// Notification comes before release, so handlers receive the object while it is still
			// out of the pool.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<EndDrift>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			EndDrift e = Instance();
			e.Execute();
		}
		public static EndDrift Instance() {
			EndDrift e = Singleton<SimplePool<EndDrift>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(EndDrift), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(EndDrift), handler);
		}
	}

}
