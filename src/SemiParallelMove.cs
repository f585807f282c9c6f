/*
 * Drives a car along its track cell each physics step while it drifts sideways at a random speed.
 * ResetShift picks the sideways speed shortly after every enable. FixedUpdate pushes the car
 * sideways, then lets the cell advance it and set its heading, and stores the resulting
 * displacement on CarStock. A GameOver event removes the component.
 */
using UnityEngine;

namespace RALNEZO
{
    public class SemiParallelMove : MonoBehaviour, EventManager.IHandler
    {
        Transform tx;

        CarStock mStock;
        public float shiftSpeed;

        float maxShiftSpeed = 2f;

        /// <summary>
        /// Same as Create: adds the component when it is missing and always enables it.
        /// </summary>
        public static SemiParallelMove Get(GameObject go)
        {
            return Create(go);
        }

        public static SemiParallelMove Create(GameObject go)
        {
            SemiParallelMove c = go.GetComponent<SemiParallelMove>();

            if (null == c)
            {
                c = go.AddComponent<SemiParallelMove>();
            }

            c.enabled = true;

            return c;
        }

        public static void Disable(GameObject go)
        {
            SemiParallelMove c = go.GetComponent<SemiParallelMove>();

            if (null != c)
            {
                c.enabled = false;
            }
        }

        void Awake()
        {
            tx = transform;
            mStock = gameObject.GetComponent<CarStock>();
            GameOver.Register(this);
        }

        void OnEnable()
        {
            // Random.Range with integers excludes the upper bound, so the delay is 0 or 1 second;
            // until then shiftSpeed keeps its previous or inspector value.
            Invoke("ResetShift", Random.Range(0, 2));
        }

        void OnDestroy()
        {
            GameOver.Unregister(this);
        }

        void FixedUpdate()
        {
            // A zero delta means time is paused; skipping here leaves worldDelta at its value from
            // the last moving step.
            if (Time.deltaTime == 0f)
            {
                return;
            }

            Cell iCell = mStock.cell;
            if (null == iCell)
            {
                Dev.Log.Warning(string.Format("[DC] This [{0}] is not created by manager.", gameObject.name));
                return;
            }

            mStock.UpdateSpeed();

            // Forward distance per second; for example, curSpeed 20 and factor 1 at a 0.02 s step
            // give deltaT 0.4 units.
            float delta = mStock.curSpeed * mStock.speedModifyFactor;

            float deltaT = delta * Time.deltaTime;
            float shiftDeltaT = ( shiftSpeed * Time.deltaTime );

            Vector3 shift = tx.right * shiftDeltaT;

            CarStock.PositionInfo info = mStock.posInfo;

            Vector3 beforMove = tx.position;
            tx.position += shift;

            Quaternion atTurn;
            tx.position = iCell.ParallelMove(tx.position, deltaT, ref info, out atTurn);

            tx.rotation = atTurn;

            // Measured from the position before both the sideways shift and the cell move.
            mStock.worldDelta = tx.position - beforMove;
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

        void ResetShift()
        {
            float minShift = -maxShiftSpeed;
            float maxShift = +maxShiftSpeed;

            // Uniform in [-2, 2]; negative values push along -right, toward the car's left.
            shiftSpeed = Random.Range(minShift, maxShift);
        }
    }
}
