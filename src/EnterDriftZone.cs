/*
 * Defines two payload-free pooled events, one for entering a drift zone and one for leaving it.
 * Each one notifies only the handlers registered for its own type and returns itself to its own
 * pool in Execute. A listener that tracks whether the player is inside a zone needs to register
 * for both types separately.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class EnterDriftZone : IEvent {
		public EnterDriftZone() {

		}

		public override void Init() {

		}

		public override void Dispose() {

		}

		public override void Execute() {
			// The handler list is looked up by typeof(this) inside Notify, so a LeaveDriftZone
			// handler never receives this event.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<EnterDriftZone>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			EnterDriftZone e = Instance();
			e.Execute();
		}
		public static EnterDriftZone Instance() {
			EnterDriftZone e = Singleton<SimplePool<EnterDriftZone>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(EnterDriftZone), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(EnterDriftZone), handler);
		}
	}

	/// <summary>
	/// This type mirrors EnterDriftZone exactly but has its own pool and handler list; changes to
	/// one do not affect the other.
	/// </summary>
	public class LeaveDriftZone : IEvent {
		public LeaveDriftZone() {

		}

		public override void Init() {

		}

		public override void Dispose() {

		}

		public override void Execute() {
			// Both Init and Dispose are empty, so the only work here is notification and then
			// returning the object to the LeaveDriftZone pool.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<LeaveDriftZone>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			LeaveDriftZone e = Instance();
			e.Execute();
		}
		public static LeaveDriftZone Instance() {
			LeaveDriftZone e = Singleton<SimplePool<LeaveDriftZone>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(LeaveDriftZone), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(LeaveDriftZone), handler);
		}
	}

}
