/*
 * Sends one user input value for drifting through a pooled event. The sender sets input after
 * Instance(), and Execute notifies handlers and then resets input to None before returning the
 * object to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class DriftInput : IEvent {
		public Define.UserInput	input;

		public DriftInput() {

		}

		public override void Init() {
			input = Define.UserInput.None;
		}

		public override void Dispose() {
			// The reset matches Init but is written out separately, so the two must be kept in
			// step if fields are added.
			input = Define.UserInput.None;
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<DriftInput>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			DriftInput e = Instance();
			e.Execute();
		}
		public static DriftInput Instance() {
			DriftInput e = Singleton<SimplePool<DriftInput>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(DriftInput), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(DriftInput), handler);
		}
	}

}
