/*
 * Sends a cinematic camera command as a pooled event. The sender fills in action and calls
 * Execute, which notifies handlers of this type and then resets the object and returns it to the
 * pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 씨네마틱 카메라 작업 원할 때 사용
	public class CinematicCamActions : IEvent {

		public Define.CinematicAction action;

		public CinematicCamActions() {

		}

		public override void Init() {
			// None is the reset value, so EXECUTE(), which sets no fields, always sends None.
			action = Define.CinematicAction.None;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<CinematicCamActions>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			CinematicCamActions e = Instance();
			e.Execute();
		}
		public static CinematicCamActions Instance() {
			// Init runs on every object handed out, so the fields start at their defaults whether
			// or not this object went through Dispose earlier.
			CinematicCamActions e = Singleton<SimplePool<CinematicCamActions>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(CinematicCamActions), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(CinematicCamActions), handler);
		}
	}

}
