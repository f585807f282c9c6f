/*
 * Keeps an object at its authored local pose, but moves it with the cinematic camera while a
 * cinematic plays. On a Play action it builds an empty proxy as a child of WeatherControl's target
 * camera at the saved local pose and enables itself, so FixedUpdate copies the proxy's world pose
 * each step. On End it destroys the proxy, disables itself and restores the saved pose.
 */
using UnityEngine;


namespace RALNEZO
{
	public class LocalTransformSwitcher : MonoBehaviour, EventManager.IHandler
	{
		Transform myTx;

		Vector3 initialPos;
		Quaternion initialRot;
		
		Transform switchedTarget;

		void Start()
		{
			// Both components write this transform every physics step, so they must not share an
			// object.
			Evaluation.ASSERT(null == this.gameObject.GetComponent<LocalTransformWithSpeed>(), "[DC] cannot be with the LocalTransformWithSpeed");

			myTx = this.transform;
			initialPos = myTx.localPosition;
			initialRot = myTx.localRotation;

			CinematicCamActions.Register(this);

			this.enabled = false;
		}

		void OnDestroy()
		{
			CinematicCamActions.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is CinematicCamActions)
			{
				var e = iEvent as CinematicCamActions;
				if (e.action == Define.CinematicAction.Play)
				{
					Switch(false);
				}
				else if(e.action == Define.CinematicAction.End)
				{
					Switch(true);
				}
			}
		}

		void FixedUpdate()
		{
			if (null == switchedTarget)
			{
				return;
			}

			myTx.position = switchedTarget.position;
			myTx.rotation = switchedTarget.rotation;
		}

		public void Switch(bool isMainCam)
		{
			var parent = WeatherControl.Inst.TargetCamera.transform;

			if (null != switchedTarget)
			{
				Object.Destroy(switchedTarget.gameObject);
			}

			if (isMainCam)
			{
				this.enabled = false;
				myTx.localPosition = initialPos;
				myTx.localRotation = initialRot;
			}
			else
			{
				this.enabled = true;

				GameObject go = new GameObject(this.gameObject.name + " is following this");
				switchedTarget = go.transform;
				switchedTarget.SetParent(parent);
				switchedTarget.localPosition = initialPos;
				switchedTarget.localRotation = initialRot;
			}
		}
	}
}
