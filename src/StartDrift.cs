/*
 * Signals the start of a drift, with no data. EXECUTE() takes a pooled object, notifies this
 * type's handlers, and returns the object to the pool; Init and Dispose have nothing to reset.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class StartDrift : IEvent {
		public StartDrift() {

		}

		public override void Init() {

		}

		public override void Dispose() {

		}

		public override void Execute() {
			// Any handler that keeps this object past notification may see it reused.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<StartDrift>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			StartDrift e = Instance();
			e.Execute();
		}
		public static StartDrift Instance() {
			StartDrift e = Singleton<SimplePool<StartDrift>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(StartDrift), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(StartDrift), handler);
		}
	}

}
