/*
 * Keeps a car near the player by toggling its boost. Each frame it compares its distance from the
 * player with two thresholds. It boosts when the distance falls below minus the front threshold
 * and cancels the boost when the distance exceeds the backward threshold. Between the two it
 * leaves the state alone. Create sets the thresholds, and a GameOver event removes the component.
 */
using UnityEngine;

namespace RALNEZO
{
    public class StayWithPlayer : MonoBehaviour, EventManager.IHandler
    {
        // inject
        CarStock mStock;
        Transform tx;
        float playerOnMyFront;
        float playerOnMyBackward;

        // Global
        public static StayWithPlayer Get(GameObject go)
        {
            // Unlike Create, this neither enables the component nor sets thresholds, so a freshly
            // added component keeps both thresholds at 0.
            StayWithPlayer c = go.GetComponent<StayWithPlayer>();
            
            if (null == c)
            {
                c = go.AddComponent<StayWithPlayer>();
            }

            return c;
        }

        public static StayWithPlayer Create(GameObject go, float playerOnMyFront, float playerOnMyBackward)
        {
            StayWithPlayer c = go.GetComponent<StayWithPlayer>();
            
            if (null == c)
            {
                c = go.AddComponent<StayWithPlayer>();
            }

            c.enabled = true;
            c.playerOnMyFront = playerOnMyFront;
            c.playerOnMyBackward = playerOnMyBackward;

            return c;
        }

        public static void Disable(GameObject go)
        {
            StayWithPlayer c = go.GetComponent<StayWithPlayer>();

            if (null != c)
            {
                c.enabled = false;
            }      
        }

        void Awake()
        {
            tx = transform;
            mStock = tx.GetComponent<CarStock>();

            GameOver.Register(this);
        }

        void OnDestroy()
        {
            GameOver.Unregister(this);
        }

        void Update()
        {
            float dist = mStock.DistanceAbsFrom(PlayerStock.Inst);

            // With front 10 and backward 30, dist -15 boosts, dist 40 cancels, and anything from
            // -10 to 30 changes nothing, which keeps the car from flipping state every frame.
            if (dist < -playerOnMyFront)
            {
                // PLAYER KEEPS LESS LEG
                mStock.InstancBoost();
            }
            else if (playerOnMyBackward < dist)
            {
                // PLAYER KEEPS MORE LEG
                mStock.BoostCancel();
            }
        }

        #region interfaces

        public void OnEvent(IEvent iEvent) 
        {
            if (iEvent is GameOver)
            {
                Destroy(this);
            }
        }

        #endregion
    }
}
