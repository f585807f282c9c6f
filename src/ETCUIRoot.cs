/*
 * Builds a persistent UI root at runtime: Awake raises it, puts it on the GUI layer, adds a
 * fixed-size UIRoot and a kinematic, gravity-free Rigidbody, then listens for Loading events. At
 * the lobby's DoStart step it adds the NPC dialog prefab as a child and unregisters, so the dialog
 * is added once.
 */
using UnityEngine;

namespace RALNEZO
{
	public class ETCUIRoot : MonoSingletonUndyingPassive<ETCUIRoot>, EventManager.IHandler
	{
		private void Awake()
		{
			transform.localPosition = new Vector3(0,100,0);
			gameObject.layer 		= LayerMask.NameToLayer("GUI");

			UIRoot uiRoot			= gameObject.AddComponent<UIRoot>();
			uiRoot.scalingStyle 	= UIRoot.Scaling.FixedSize;
			// FixedSize scaling with manualHeight 720 lays the UI out at a 720-unit virtual height
			// on any screen.
			uiRoot.manualHeight		= 720;

			Rigidbody rigidbody 	= gameObject.AddComponent<Rigidbody>();
			rigidbody.mass 			= 1f;
			rigidbody.drag 			= 0f;
			rigidbody.angularDrag 	= .05f;
			rigidbody.useGravity 	= false;
			rigidbody.isKinematic 	= true;
			rigidbody.interpolation 			= RigidbodyInterpolation.None;
			rigidbody.collisionDetectionMode 	= CollisionDetectionMode.Discrete;

			Loading.Register(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is Loading)
			{
				Loading eventClass = iEvent as Loading;

				if( eventClass.cat != Loading.Cat.Lobby )				return;
				if( eventClass.step != Loading.Step.DoStart )			return;

				Load();

				Loading.Unregister(this);
			}
		}

		void Load()
		{
			GameObject go = MonoSingletonUndying<Loader>.Inst.GetLoadedResource<GameObject>("Resources", "Prefab/System/02Tutorial/NPCDialog.prefab");
			Evaluation.ASSERT(go);

			go = NGUITools.AddChild(this.gameObject, go);
			Evaluation.ASSERT(go);
		}
	}
}
