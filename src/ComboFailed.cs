/*
 * Signals that a combo failed; it carries no data, so the event type alone is the message. Like
 * the other events, it is taken from a pool, sent to the EventManager, and returned to the pool in
 * the same Execute call.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 콤보가 실패되었음을 알림
	public class ComboFailed : IEvent {

		public ComboFailed() {

		}

		public override void Init() {

		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			// Handlers see the object before it is reset and released; a handler that keeps the
			// reference may later find it reused by another Instance() call.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<ComboFailed>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			ComboFailed e = Instance();
			e.Execute();
		}
		public static ComboFailed Instance() {
			ComboFailed e = Singleton<SimplePool<ComboFailed>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(ComboFailed), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(ComboFailed), handler);
		}
	}

}
