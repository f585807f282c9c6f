/*
 * Signals a perfect drift, with no payload. EXECUTE() takes a pooled object, notifies handlers of
 * this type, and returns the object to the pool; Init and Dispose have nothing to reset.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class PerfectDrift : IEvent {
		public PerfectDrift() {

		}

		public override void Init() {

		}

		public override void Dispose() {

		}

		public override void Execute() {
			// Registration is keyed by exact type, so only PerfectDrift handlers receive this
			// event.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<PerfectDrift>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			PerfectDrift e = Instance();
			e.Execute();
		}
		public static PerfectDrift Instance() {
			PerfectDrift e = Singleton<SimplePool<PerfectDrift>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(PerfectDrift), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(PerfectDrift), handler);
		}
	}

}
