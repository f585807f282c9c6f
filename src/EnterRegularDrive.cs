/*
 * Signals a switch to regular driving, with no data. EXECUTE() takes a pooled object, notifies
 * handlers registered for this type, and returns the object to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class EnterRegularDrive : IEvent {
		public EnterRegularDrive() {

		}

		public override void Init() {

		}

		public override void Dispose() {

		}

		public override void Execute() {
			// Because Dispose is empty, the order of Dispose and Release matters only in form
			// here; events with fields reset before release.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<EnterRegularDrive>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			EnterRegularDrive e = Instance();
			e.Execute();
		}
		public static EnterRegularDrive Instance() {
			EnterRegularDrive e = Singleton<SimplePool<EnterRegularDrive>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(EnterRegularDrive), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(EnterRegularDrive), handler);
		}
	}
}
