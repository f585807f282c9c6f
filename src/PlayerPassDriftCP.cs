/*
 * Reports that the player passed a drift control point, with its zone, point index and whether a
 * new corner was entered. The sender fills these after Instance(), and Execute notifies handlers,
 * then zeroes the fields and releases the object.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class PlayerPassDriftCP : IEvent {
		public int zone;	// 지나간 컨트롤 포인트 영역 번호
		public int cp;		// 지나간(이후 코너의 CP일수 있음) 컨트롤 포인트
		public bool isNewConer;		// 드리프트 진행중 새로운 코너에 진입했는지

		public PlayerPassDriftCP() {

		}

		public override void Init() {
			// zone and cp reset to 0, so an unfilled event is indistinguishable from one for zone
			// 0, point 0.
			zone = 0;
			cp = 0;
			isNewConer = false;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<PlayerPassDriftCP>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			PlayerPassDriftCP e = Instance();
			e.Execute();
		}
		public static PlayerPassDriftCP Instance() {
			PlayerPassDriftCP e = Singleton<SimplePool<PlayerPassDriftCP>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(PlayerPassDriftCP), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(PlayerPassDriftCP), handler);
		}
	}

}
