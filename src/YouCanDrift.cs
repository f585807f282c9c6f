/*
 * Reports whether the player can drift, with the direction, a distance, and the player and start
 * positions, through a pooled event. The sender fills the fields after Instance(), and Execute
 * notifies handlers before zeroing them and returning the object to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class YouCanDrift : IEvent {
		public bool can;
		public bool toRight;
		public float distance;
		public Vector3 playerPos;
		public Vector3 startPos;
		public YouCanDrift() {

		}

		public override void Init() {
			can = false;
			toRight = false;
			distance = 0f;
			// Positions reset to Vector3.zero, so an unfilled event reports both points at the
			// world origin with distance 0.
			playerPos = Vector3.zero;
			startPos = Vector3.zero;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<YouCanDrift>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			YouCanDrift e = Instance();
			e.Execute();
		}
		public static YouCanDrift Instance() {
			YouCanDrift e = Singleton<SimplePool<YouCanDrift>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(YouCanDrift), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(YouCanDrift), handler);
		}
	}

}
