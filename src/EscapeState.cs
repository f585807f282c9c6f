/*
 * Sends an escape-state signal with no payload through the EventManager. The pooled instance is
 * handed out by Instance(), sent by Execute, and then released back to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class EscapeState : IEvent {
		public EscapeState() {

		}

		public override void Init() {

		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			// Handlers should not keep this object after notification, because the pool can hand
			// it out again.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<EscapeState>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			EscapeState e = Instance();
			e.Execute();
		}
		public static EscapeState Instance() {
			EscapeState e = Singleton<SimplePool<EscapeState>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(EscapeState), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(EscapeState), handler);
		}
	}
}
