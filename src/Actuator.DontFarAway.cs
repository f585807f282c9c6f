/*
 * Scales a rival's speed through RivalStock.speedModifyFactor by its distance from the player.
 * Past a forward threshold it slows, past a backward threshold it speeds up, and in between it
 * runs at 1. Create stores the four thresholds and then calls Init, which makes the backward ones
 * negative and precomputes the two band lengths that Update divides by each frame. Awake needs a
 * RivalStock or the component destroys itself, and a GameOver event also destroys it.
 */
using UnityEngine;

namespace RALNEZO {
    /// <summary>
    /// 카메라 가까이에 머무르도록 속도를 조절한다. 
    /// </summary>
    public class DontFarAway : MonoBehaviour, EventManager.IHandler {
        private RivalStock mStock;
        private Transform tx;
        /// <summary>
        /// Forward thresholds are distances ahead of the player (positive); the backward pair is
        /// stored negative after Init whatever sign it is passed with.
        /// </summary>
        private float minForwardFromPlayer, maxForwardFromPlayer; // forward
        private float minBackwardFromPlayer, maxBackwardFromPlayer; // backward
        private float forwardLength;
        private float backwardLength;

        public static DontFarAway Get(GameObject go) {
            DontFarAway com = go.GetComponent<DontFarAway>();

            if (null == com) {
                com = go.AddComponent<DontFarAway>();
            }

            return com;
        }

        public static DontFarAway Create(GameObject go, float minForwardFromPlayer, float maxForwardFromPlayer, float minBackwardFromPlayer, float maxBackwardFromPlayer) {
            DontFarAway com = go.GetComponent<DontFarAway>();

            if (null == com) {
                com = go.AddComponent<DontFarAway>();
            }

            com.enabled = true;
            com.minForwardFromPlayer = minForwardFromPlayer;
            com.maxForwardFromPlayer = maxForwardFromPlayer;
            com.minBackwardFromPlayer = minBackwardFromPlayer;
            com.maxBackwardFromPlayer = maxBackwardFromPlayer;

            // Init must run after the four fields are set, because it flips their signs and
            // derives the band lengths from them.
            com.Init();

            return com;
        }

        public static void Disable(GameObject go) {
            DontFarAway com = go.GetComponent<DontFarAway>();

            if (null != com) {
                com.enabled = false;
            }
        }

        #region Mono

        void Awake() {
            tx = transform;
            mStock = tx.GetComponent<RivalStock>();

            if (null == mStock) {
                Dev.Log.Error("Cannot find RivalStock from " + gameObject.name);
                // Without a RivalStock the component removes itself and never registers for
                // GameOver.
                Destroy(this);
            } else {
                /// 죽을 때는 delegation 을 제거 해준다
                GameOver.Register(this);
            }
        }

        void Init() {
            if (null == mStock) {
                mStock = tx.GetComponent<RivalStock>();
            }

            mStock.speedModifyFactor = 1.0f;

            // Only positive values are flipped, so passing 10 or -10 both leave -10.
            if (0.0f < minBackwardFromPlayer) {
                minBackwardFromPlayer *= -1.0f;
            }

            if (0.0f < maxBackwardFromPlayer) {
                maxBackwardFromPlayer *= -1.0f;
            }

            // Example: min/max forward 10 and 30 give forwardLength 20; min/max backward -10 and
            // -30 give backwardLength -10 - (-30) = 20.
            forwardLength = maxForwardFromPlayer - minForwardFromPlayer;
            backwardLength = minBackwardFromPlayer - maxBackwardFromPlayer;
        }

        void OnDestroy() {
            GameOver.Unregister(this);
        }

        void Update() {
            float dist = mStock.DistanceAbsFrom(PlayerStock.Inst);
            // The distance is treated as signed, positive ahead, and clamped to [maxBackward,
            // maxForward], e.g. [-30, 30], so the factors below stay within their bands.
            dist = Mathf.Clamp(dist, maxBackwardFromPlayer, maxForwardFromPlayer);

            // 앞선 상태
            if (minForwardFromPlayer <= dist) {
                // Falls from 1 at minForward to 0 at maxForward; e.g. dist 20 with 10/30 gives (30
                // - 20) / 20 = 0.5.
                mStock.speedModifyFactor = (maxForwardFromPlayer - dist) / forwardLength;
            }

            // 뒤쳐진 상태
            else if (dist <= minBackwardFromPlayer) {
                // Rises from 1 at minBackward to 2 at maxBackward; e.g. dist -20 with -10/-30
                // gives 1 + (-10 + 20) / 20 = 1.5.
                mStock.speedModifyFactor = 1.0f + ((minBackwardFromPlayer - dist) / backwardLength);
            }
                
            else {
                mStock.speedModifyFactor = 1.0f;
            }
        }
        #endregion Mono

        public void OnEvent(IEvent iEvent) {
            if (iEvent is GameOver) {
                Destroy(this);                
            }
        }
    }
}
