/*
 * Sends decal changes for one vehicle, identified by vehicleGID, to handlers through a pooled
 * event. The sender fills in the action, texture, content, decal ID and active flag after
 * Instance(), and Execute notifies handlers, then clears every field and releases the object.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// 장착하는 데칼을 도색투명 텍스쳐에 반영하는 등의 동작에 사용하는 이벤트
	public class DecalInfoEvent : IEvent {
		public	Define.DecalInfoAction	action;	// 여러가지 이벤트 종류
		public Texture decalRenTex;
		public IContent iContent;
		public string decalID;
		public bool active;		// 추가 또는 삭제될 때
		public long vehicleGID;

		public DecalInfoEvent() {

		}

		public override void Init() {
			action = Define.DecalInfoAction.None;
			decalRenTex = null;
			// Clearing the references on every reset keeps the pool from holding on to textures
			// and content after dispatch.
			iContent = null;
			decalID = string.Empty;
			active = false;
			// 0 is the unset vehicle ID, so a handler cannot tell an unset ID from a real ID of 0.
			vehicleGID = 0L;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<DecalInfoEvent>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			DecalInfoEvent e = Instance();
			e.Execute();
		}
		public static DecalInfoEvent Instance() {
			DecalInfoEvent e = Singleton<SimplePool<DecalInfoEvent>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(DecalInfoEvent), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(DecalInfoEvent), handler);
		}
	}

}
