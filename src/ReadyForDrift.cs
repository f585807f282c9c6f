/*
 * Tells handlers a drift is about to start and in which direction, through a pooled event. The
 * sender sets toRight after Instance(), and Execute notifies handlers, then resets it and returns
 * the object to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class ReadyForDrift : IEvent {
		public bool toRight;	// drift 이펙트 등에 사용되기 위한 정보(true -> right direction false -> left)
		public ReadyForDrift() {

		}

		public override void Init() {
			// false means left, so EXECUTE() without setting the flag always reports a left drift.
			toRight = false;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<ReadyForDrift>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			ReadyForDrift e = Instance();
			e.Execute();
		}
		public static ReadyForDrift Instance() {
			ReadyForDrift e = Singleton<SimplePool<ReadyForDrift>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(ReadyForDrift), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(ReadyForDrift), handler);
		}
	}

}
