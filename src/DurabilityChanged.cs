/*
 * Reports a stock's durability as a max and current value through a pooled event. The sender fills
 * stock and the two counts after Instance(), and Execute notifies handlers, then clears the stock
 * reference, resets the counts and releases the object.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 시뮬레이션 결과 내구도과 계산되었을때 이를 알려주기 위한 이벤트
	public class DurabilityChanged : IEvent {
		public CarStock stock;
		public int max;
		public int cur;
		public DurabilityChanged() {

		}

		public override void Init() {
			stock = null;
			// max defaults to 1, so cur/max on an unfilled event is 0/1 instead of a division by
			// zero.
			max = 1;
			cur = 0;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<DurabilityChanged>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			DurabilityChanged e = Instance();
			e.Execute();
		}
		public static DurabilityChanged Instance() {
			DurabilityChanged e = Singleton<SimplePool<DurabilityChanged>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(DurabilityChanged), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(DurabilityChanged), handler);
		}
	}

}
