/*
 * Delivers a loaded Facebook picture, as an ID and a texture, to handlers through a pooled event.
 * The sender fills both after Instance(), and Execute notifies handlers, then clears them and
 * releases the object.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	public class FacebookPictureLoaded : IEvent {
		public string id;
		public Texture texture;

		public FacebookPictureLoaded() {

		}

		public override void Init() {
			id = string.Empty;
			// Clearing the texture reference keeps the pooled object from keeping the last loaded
			// picture alive.
			texture = null;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<FacebookPictureLoaded>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			FacebookPictureLoaded e = Instance();
			e.Execute();
		}
		public static FacebookPictureLoaded Instance() {
			FacebookPictureLoaded e = Singleton<SimplePool<FacebookPictureLoaded>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(FacebookPictureLoaded), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(FacebookPictureLoaded), handler);
		}
	}
}
