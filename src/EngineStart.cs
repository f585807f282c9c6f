/*
 * Signals an engine start with no payload. The pooled object passes through Instance(), the
 * handlers of this type, and back to the pool in one Execute call; Dispose calls the empty Init
 * only to keep the shared shape.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class EngineStart : IEvent {
		public EngineStart() {

		}

		public override void Init() {

		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			// Registration is keyed by exact type, so only handlers registered for EngineStart are
			// notified.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<EngineStart>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			EngineStart e = Instance();
			e.Execute();
		}
		public static EngineStart Instance() {
			EngineStart e = Singleton<SimplePool<EngineStart>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(EngineStart), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(EngineStart), handler);
		}
	}

}
