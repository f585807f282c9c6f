/*
 * Asks handlers to remove a vehicle by sending its ID as a string on a pooled event. Instance()
 * clears the ID, the sender sets it, and Execute notifies this type's handlers and then clears and
 * releases the event.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 차량을 사라지게 한다.
	// ID : 사라지게할 차량의 GID
	public class DisappearVehicles : IEvent {
		public string ID;

		public DisappearVehicles() {

		}

		public override void Init() {
			// EXECUTE() sets no ID, so it sends this empty string; handlers should expect that
			// case.
			ID = string.Empty;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<DisappearVehicles>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			DisappearVehicles e = Instance();
			e.Execute();
		}
		public static DisappearVehicles Instance() {
			DisappearVehicles e = Singleton<SimplePool<DisappearVehicles>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(DisappearVehicles), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(DisappearVehicles), handler);
		}
	}

}
