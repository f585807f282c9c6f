/*
 * Announces that a shared content object changed, tagged with a Define.Contents value. The event
 * comes from the pool with all fields cleared, the sender sets the ones it knows, and Execute
 * notifies handlers before clearing the references and returning the object to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 공유되는 content 객체가 수정되었음을 알림
	// iContent : 수정된 객체
	// triggerPacket : 수정되는 원인이 된 서버 패킷(GServerPacket)
	public class ContentChanged : IEvent {
		public Define.Contents contents;
		public IContent iContent;
		public IEvent triggerPacket;

		public ContentChanged() {

		}

		public override void Init() {
			contents = Define.Contents.None;
			// Both references are null unless the sender sets them, so handlers must allow for a
			// change with no object or no triggering packet.
			iContent = null;
			triggerPacket = null;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<ContentChanged>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			ContentChanged e = Instance();
			e.Execute();
		}
		public static ContentChanged Instance() {
			ContentChanged e = Singleton<SimplePool<ContentChanged>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(ContentChanged), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(ContentChanged), handler);
		}
	}

}
