/*
 * Pushes a car back inside the track sideways. Start sets symmetric limits at the track half width
 * from Pref minus 2 units. Each LateUpdate, when posInfo.shiftDist, the car's lateral offset, is
 * past either limit, the car moves along its own right axis by exactly the overshoot. A GameOver
 * event destroys the component.
 */
using UnityEngine;

namespace RALNEZO {
    /// <summary>
    /// 트랙 안에서 주행하도록 조절해 준다.
    /// </summary>
    public class KeepInsideTrack : MonoBehaviour, EventManager.IHandler {
        private Transform tx;
        /// <summary>
        /// Negative offsets are to the left and positive to the right, matching the sign of
        /// posInfo.shiftDist.
        /// </summary>
        float rightLimit, leftLimit; // left -, right +        
        CarStock mStock;

        #region Static

        public static KeepInsideTrack Get(GameObject go) {
            return KeepInsideTrack.Create(go);
        }

        public static KeepInsideTrack Create(GameObject go) {
            var com = go.GetComponent<KeepInsideTrack>();

            if (null == com) {
                com = go.AddComponent<KeepInsideTrack>();
            }

            com.enabled = true;

            return com;
        }

        public static void Disable(GameObject go) {
            var com = go.GetComponent<KeepInsideTrack>();

            if (null != com) {
                com.enabled = false;
            }
        }

        #endregion Static

        #region Mono

        void Awake() {
            GameOver.Register(this); /// 죽을 때는 delegation 을 제거 해준다
        }

        void Start() {
            tx = transform;

            mStock = gameObject.GetComponent<CarStock>();
            float trackHalfWidth = MonoSingletonUndying<Pref>.Inst.track.buildtime.trackHalfWidth;
            // Example: trackHalfWidth 10 gives limits -8 and 8.
            trackHalfWidth -= 2.0f; /// 너무 가까이 가면 렉이 많이 걸림 !
            rightLimit = trackHalfWidth; /// Pref 의 TrackHalfWidth 를 받자
            leftLimit = -trackHalfWidth; /// Pref 의 TrackHalfWidth 를 받자
        }

        void OnDestroy() {
            GameOver.Unregister(this);
        }

        void LateUpdate() {
            // A zero deltaTime, such as while paused, skips the correction.
            if(Time.deltaTime == 0.0f){
                return;
            }

            float shift = mStock.posInfo.shiftDist;

            // Over left
            if(shift < leftLimit) {
                // Example: shift -9.5 against leftLimit -8 moves the car 1.5 along tx.right, back
                // onto the limit.
                Vector3 right = tx.right * (leftLimit - shift);
                tx.position += right;
            }
            // Over right
            else if(rightLimit < shift) {
                // Example: shift 9 against rightLimit 8 gives -1, moving the car 1 unit to its
                // left.
                Vector3 right = tx.right * (rightLimit - shift);
                tx.position += right;
            }
        }
        #endregion Mono

        #region EventManager.IHandler
        public void OnEvent(IEvent iEvent) {
            if(iEvent is GameOver) {
                Destroy(this);
            }
        }
        #endregion EventManager.IHandler
    }
}
