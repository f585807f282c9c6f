/*
 * Drives a car forward along its track cell on each physics step. CarStock.UpdateSpeed and
 * speedModifyFactor give this step's distance. The cell's ParallelMove turns that distance into a
 * position and rotation, which are applied through the Rigidbody, and the displacement read back
 * is stored as worldDelta. Create removes any InverseParallelMove on the same object so that one
 * mover drives the car. GameOver destroys the component.
 */
using UnityEngine;

namespace RALNEZO {
	public class ParallelMove : MonoBehaviour, EventManager.IHandler {
		private CarStock mStock;
		private Rigidbody rig;
		
		public static ParallelMove Get(GameObject go) {
			return ParallelMove.Create(go);
		}
		
		public static ParallelMove Create(GameObject go) {
            // Exist InverseParallelMove!!!
			{
				var com = go.GetComponent<InverseParallelMove>();
				if(null != com) {
					// Unity's Destroy takes effect at the end of the frame, so the other mover may
					// still run once in this frame.
					Destroy(com);
				}
			}

            // Get
            var thisCom = go.GetComponent<ParallelMove>();

		    if(null == thisCom) {
			    thisCom = go.AddComponent<ParallelMove>();
		    }
			
		    thisCom.enabled = true;
			
		    return thisCom;
		}
		
		public static void Disable(GameObject go) {
			var com = go.GetComponent<ParallelMove>();

			if(null != com) {
				com.enabled = false;
			}
		}
		
		void Awake() {
            this.rig = this.rigidbody;
			this.mStock = gameObject.GetComponent<CarStock>();
            GameOver.Register(this); /// 죽을 때는 delegation 을 제거 해준다
		}
		
		void OnDestroy() {
			GameOver.Unregister(this);
		}
		
		void FixedUpdate () {
			var c = mStock.cell;

			// A car without a cell is only warned about and does not move this step.
			if(null == c) {
				Dev.Log.Warning("[DC] This [" + gameObject.name + "] is not created by manager.");
				return;
			}

			mStock.UpdateSpeed();
			// Example: curSpeed 20, factor 0.5 and a fixed step of 0.02 s give 0.2 units of
			// travel.
			float frameMove = (mStock.curSpeed * mStock.speedModifyFactor) * Time.deltaTime;
			var newPosInfo = mStock.posInfo;
			var pos = rig.position;
			Quaternion trRot;
			var stepPos = c.ParallelMove(rig.position, frameMove, ref newPosInfo, out trRot); /// 시작 점에서 부터 한칸씩 전진하도록 하는 값을 얻음

			rig.MovePosition(stepPos);
			rig.MoveRotation(trRot);
			// worldDelta is the displacement read back from the Rigidbody; Reactor.IsBlocked
			// divides it by deltaTime to estimate this car's velocity.
			mStock.worldDelta = rig.position - pos;
		}
		
		#region EventManager.IHandler
        public void OnEvent(IEvent iEvent) {
			if(iEvent is GameOver) {
				Destroy(this);
			}
		}
        #endregion EventManager.IHandler
    }
}
