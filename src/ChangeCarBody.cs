/*
 * Carries a car paint change request to handlers through the shared EventManager, reusing pooled
 * instances instead of allocating one per request. A sender gets an object from Instance(), sets
 * the two references, and calls Execute, which notifies the handlers registered for this exact
 * type. Execute then clears the fields and returns the object to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 차량 도색 변경을 요청 할 때 쓰임
	public class ChangeCarBody : IEvent {
		/// <summary>
		/// These are weak references, so the targets can be collected while the event is in flight;
		/// a handler should check that Target is not null before using it.
		/// </summary>
		public WeakReference gameObjRef;
		public WeakReference geomTxRef;

		public ChangeCarBody() {

		}

		public override void Init() {
			gameObjRef = null;
			geomTxRef = null;
		}

		public override void Dispose() {
			// Dispose reuses Init so that a pooled object is reset the same way whether it is
			// being handed out or returned.
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<ChangeCarBody>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			ChangeCarBody e = Instance();
			e.Execute();
		}
		public static ChangeCarBody Instance() {
			ChangeCarBody e = Singleton<SimplePool<ChangeCarBody>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(ChangeCarBody), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(ChangeCarBody), handler);
		}
	}

}
