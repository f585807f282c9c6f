/*
 * Signals that a Facebook invite flow has finished, with no payload. Execute notifies this type's
 * handlers and returns the pooled object, so senders usually call EXECUTE().
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class FacebookInviteFinished : IEvent {
		public FacebookInviteFinished() {

		}

		public override void Init() {

		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			// As with every event here, returning the object to the pool follows notification, so
			// handlers must not hold the reference afterward.
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<FacebookInviteFinished>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			FacebookInviteFinished e = Instance();
			e.Execute();
		}
		public static FacebookInviteFinished Instance() {
			FacebookInviteFinished e = Singleton<SimplePool<FacebookInviteFinished>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(FacebookInviteFinished), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(FacebookInviteFinished), handler);
		}
	}

}
