/*
 * Signals a switch to reverse driving, with no data. EXECUTE() takes a pooled object, notifies
 * handlers registered for this type, and returns the object to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class EnterReverseDrive : IEvent {
		public EnterReverseDrive() {

		}

		public override void Init() {

		}

		public override void Dispose() {

		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<EnterReverseDrive>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			EnterReverseDrive e = Instance();
			e.Execute();
		}
		public static EnterReverseDrive Instance() {
			EnterReverseDrive e = Singleton<SimplePool<EnterReverseDrive>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			// Each handler registration is per type, so a handler interested in both reverse and
			// regular driving registers twice.
			Singleton<EventManager>.Inst.Register(typeof(EnterReverseDrive), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(EnterReverseDrive), handler);
		}
	}
}
