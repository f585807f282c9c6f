/*
 * Reports combo progress as a max/cur pair on a pooled event. The sender sets both counts after
 * Instance() and calls Execute; the counts are then reset to 1 and 0 before the object goes back
 * to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class ComboSuccess : IEvent {
		public int max;
		public int cur;

		public ComboSuccess() {

		}

		public override void Init() {
			// max starts at 1, so a ratio cur/max taken from an unfilled event is 0/1 = 0 instead
			// of a division by zero.
			max = 1;
			cur = 0;
		}

		public override void Dispose() {
			// The reset is written out here instead of calling Init, so any new field has to be
			// reset in both places.
			max = 1;
			cur = 0;
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<ComboSuccess>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			ComboSuccess e = Instance();
			e.Execute();
		}
		public static ComboSuccess Instance() {
			ComboSuccess e = Singleton<SimplePool<ComboSuccess>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(ComboSuccess), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(ComboSuccess), handler);
		}
	}

}
