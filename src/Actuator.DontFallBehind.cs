/*
 * Keeps a car from being left on a track cell that is about to be freed. When a
 * PreCellDeallocation event names the cell the car is on, the car jumps forward along the track
 * past that cell's end, and its cell is updated. Awake caches the transform and CarStock and
 * registers for the event, and OnDestroy unregisters. Get and Create attach the component or reuse
 * an existing one.
 */
using UnityEngine;

namespace RALNEZO {
    /// <summary>
    /// 타겟 트랙 끝으로 차가 떨어지는 것을 방지합니다. 
    /// reverse run 상황 끝부분에 차가 떨어지는 것을 방지 가능
    /// </summary>
    public class DontFallBehind : MonoBehaviour, EventManager.IHandler {
        private CarStock mStock;
        private Transform tx;

        /// <summary>
        /// Returns the existing component or adds one; unlike Create it does not set enabled back
        /// to true.
        /// </summary>
        public static DontFallBehind Get(GameObject go) {
            DontFallBehind com = go.GetComponent<DontFallBehind>();

            if (null == com) {
                com = go.AddComponent<DontFallBehind>();
            }

            return com;
        }

        public static DontFallBehind Create(GameObject go) {
            DontFallBehind com = go.GetComponent<DontFallBehind>();

            if (null == com) {
                com = go.AddComponent<DontFallBehind>();
            }

            com.enabled = true;

            return com;
        }

        /// <summary>
        /// Only clears enabled; registration is done in Awake and OnDestroy, not in
        /// OnEnable/OnDisable, so disabling does not unregister the handler.
        /// </summary>
        public static void Disable(GameObject go) {
            DontFallBehind com = go.GetComponent<DontFallBehind>();

            if (null != com) {
                com.enabled = false;
            }
        }

        void Awake() {
            tx = transform;
            mStock = tx.GetComponent<CarStock>();
            PreCellDeallocation.Register(this);
        }

        void OnDestroy() {
            PreCellDeallocation.Unregister(this);
        }

        #region EventManager.IHandler

        public void OnEvent(IEvent iEvent) {
            if (iEvent is PreCellDeallocation) {
                var preCellDel = iEvent as PreCellDeallocation;

                // Events for any other cell are ignored, so only cars standing on the cell being
                // freed are moved.
                if (mStock.cell != preCellDel.cell) {
                    return;
                }

                Quaternion trRot;
                var posInfo = new CarStock.PositionInfo();

                // creation c 가 아닌 다른 cell
                float remained = mStock.cell.Remained(tx.position);
                // Remained gives the distance left on the cell from the current position; adding
                // 10 overshoots the cell's end so the step lands beyond it, and ParallelMove
                // reports the resulting cell through posInfo.
                Vector3 stepPos = mStock.cell.ParallelMove(tx.position, remained + 10.0f, ref posInfo, out trRot);

                tx.position = stepPos;
                tx.rotation = trRot;
                // Taking the cell from posInfo keeps mStock.cell in step with the new position.
                mStock.cell = posInfo.cell;
            }
        }

        #endregion EventManager.IHandler
    }
}
