/*
 * Carries decal icon data, such as a render texture, content, decal and car identifiers, and an
 * active flag, to handlers of this type. A pooled instance is reset by Instance(), filled by the
 * sender, and reset again by Execute after notification, before it goes back to the pool.
 */
namespace RALNEZO {
	using UnityEngine;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;

	// Decal Icon container에서 쓰이는 이벤트
	public class DecalIconInfoEvent : IEvent {
		public Define.DecalInfoAction action;
		public Texture decalRenTex;
		public IContent iContent;
		public string decalID;
		public bool active;
		public string carID;
		public string carModelID;

		public DecalIconInfoEvent() {

		}

		public override void Init() {
			action = Define.DecalInfoAction.None;
			// The texture and content references are cleared so a pooled object does not keep the
			// previous sender's objects alive.
			decalRenTex = null;
			iContent = null;
			// Identifier strings reset to empty rather than null; active resets to false.
			decalID = string.Empty;
			active = false;
			carID = string.Empty;
			carModelID = string.Empty;
		}

		public override void Dispose() {
			Init();
		}

		public override void Execute() {
			Singleton<EventManager>.Inst.Notify(this);
			this.Dispose();
			Singleton<SimplePool<DecalIconInfoEvent>>.Inst.Release(this);
		}
		public static void EXECUTE() {
			DecalIconInfoEvent e = Instance();
			e.Execute();
		}
		public static DecalIconInfoEvent Instance() {
			DecalIconInfoEvent e = Singleton<SimplePool<DecalIconInfoEvent>>.Inst.Create();
			e.Init();
			return e;
		}
		public static void Register(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Register(typeof(DecalIconInfoEvent), handler);
		}
		public static void Unregister(EventManager.IHandler handler) {
			Singleton<EventManager>.Inst.Unregister(typeof(DecalIconInfoEvent), handler);
		}
	}

}
