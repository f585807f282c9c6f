/*
 * Reports main and sub fuel levels, each with a maximum, plus a warning flag, through a pooled
 * event. The sender fills the values after Instance(), and Execute notifies handlers, then zeroes
 * everything and returns the object to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 연비(연료) 정보 변경을 나타낸다.
	public class FuelChanged : IEvent {
		public float mainMax;
		public float mainCurrent;
		public float subMax;
		public float subCurrent;
		public bool warning;

		public FuelChanged() {

		}

		public override void Init() {
			// All maxima reset to 0, so a ratio such as mainCurrent / mainMax on an unfilled event
			// is 0f/0f, which gives NaN in float arithmetic.
			mainMax = 0f;
			mainCurrent = 0f;
			subMax = 0f;
			subCurrent = 0f;
			warning = false;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<FuelChanged>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			FuelChanged e = Instance();
			e.Execute();
		}
		public static FuelChanged Instance() {
			FuelChanged e = Singleton<SimplePool<FuelChanged>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(FuelChanged), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(FuelChanged), handler);
		}
	}

}
