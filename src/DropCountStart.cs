/*
 * Signals the start of a drop count with no payload; the event type is the whole message. Execute
 * notifies this type's handlers and then returns the pooled object, so EXECUTE() is the usual way
 * to send it.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class DropCountStart : IEvent {
		public DropCountStart() {

		}

		public override void Init() {

		}

		public override void Dispose() {
			// Init is empty, so this reset does nothing; it keeps the same shape as events that
			// have fields.
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<DropCountStart>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			DropCountStart e = Instance();
			e.Execute();
		}
		public static DropCountStart Instance() {
			DropCountStart e = Singleton<SimplePool<DropCountStart>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(DropCountStart), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(DropCountStart), handler);
		}
	}
}
