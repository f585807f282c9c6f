using UnityEngine;

namespace RALNEZO {
	public class InverseParallelMove : MonoBehaviour, EventManager.IHandler {
		private CarStock mStock;
		private Rigidbody rig;
		
		public static InverseParallelMove Get(GameObject go) {
			return InverseParallelMove.Create(go);
		}
		
		public static InverseParallelMove Create(GameObject go) {
            // Exist ParallelMove!!!
            {
			    var com = go.GetComponent<ParallelMove>();
			    if(null != com) {
				    #if UNITY_EDITOR
				    Debug.LogWarning("Please clean up preference by hand or code!!!  ParallelMove is already exist!!!");
				    #endif
				    GameObject.Destroy(com);
			    }
            }

            // Get
            var thisCom = go.GetComponent<InverseParallelMove>();

		    if(null == thisCom) {
			    thisCom = go.AddComponent<InverseParallelMove>();
		    }
			
		    thisCom.enabled = true;
			
		    return thisCom;
		}
		
		public static void Disable(GameObject go) {
			var com = go.GetComponent<InverseParallelMove>();
			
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

			if(null == c) {
				Dev.Log.Warning("[DC] This [" + gameObject.name + "] is not created by manager.");
				TrafficManager.Inst.WithDraw(gameObject);
				return;
			}
			
			mStock.UpdateSpeed();
			float speed = mStock.curSpeed * mStock.speedModifyFactor;
            float frameMove = speed * Time.deltaTime;

            var newPosInfo = mStock.posInfo;
            var pos = rig.position;
            Quaternion trRot;
            var stepPos = c.ParallelMoveInverse(rig.position, frameMove, ref newPosInfo, out trRot); /// 시작 점에서 부터 한칸씩 전진하도록 하는 값을 얻음

            rig.MovePosition(stepPos);
            rig.MoveRotation(trRot);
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
