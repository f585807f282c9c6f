/*
 * Plays out a car's crash by moving its rigidbody directly. Open records the collision into an
 * Info snapshot. FixedUpdate slides and spins the body with decaying speed and may switch on an
 * explosion force. Five seconds after the crash, Widthdraw hands the car back to its manager and
 * removes the component. OnEnable frees the rigidbody's constraints, and OnDisable restores them
 * along with the layer saved in Awake and the renderers. A GameOver event also removes the
 * component.
 */
using UnityEngine;
using System;

namespace RALNEZO
{
    public class VehicleCrash : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Per-crash state, filled by Open and zeroed by Clear when the component is disabled.
        /// </summary>
        public struct Info
        {
            public int hitter;

            public float duration;
            /// <summary>
            /// Time.time at the crash; together with duration it decides whether a delayed
            /// explosion still falls inside the crash.
            /// </summary>
            public float crashedAt;
            
            // for impluse `bounding`
            public Vector3 bodyDir;
            public float bodySpeed;
            
            // for twisting
            public Vector3 contactPos;  // center of gravity, not wheel-center  
            public float bodyAngular;
            public Vector3 contactDir;  
            
            // for explosion
            public bool exp;
            public float expAt;
            public float expRadius;
            public float expForce;
            public float expHeight;
            public Vector3 expPos;
            public Vector3 expLocalPos;

            public void Clear()
            {
                this = new Info();
            }
        }

        Define.Car carType;

        Info info;

        Renderer[] renders;

        /// <summary>
        /// Seconds the renderers stay visible in the Show/Hide cycle; the hidden phase lasts 0.3 of
        /// that time.
        /// </summary>
        public float test = 0.3f;

        Vector3 moveDir;

        Rigidbody rig;

        /// <summary>
        /// Called on every fixed step. It starts as NoExplosion and is swapped to Explosion once
        /// the explosion triggers.
        /// </summary>
        Delegator.VOID explosion;

        /// <summary>
        /// Layer at Awake. Open may move the car to the shadow layer, and enabling or disabling the
        /// component puts it back.
        /// </summary>
        int mylayer;

        RigidbodyConstraints rc;

        public static VehicleCrash Get(GameObject go)
        {
            return Create(go);
        }

        public static VehicleCrash Create(GameObject go)
        {
            VehicleCrash c = go.GetComponent<VehicleCrash>();

            if (null == c)
            {
                c = go.AddComponent<VehicleCrash>();
            }

            c.enabled = true;

            return c;
        }

        public static void Disable(GameObject go)
        {
            VehicleCrash c = go.GetComponent<VehicleCrash>();

            if (null != c)
            {
                c.enabled = false;
            }
        }

        void Awake()
        {
            mylayer = gameObject.layer;
            GameOver.Register(this);
        }

        void OnEnable()
        {
            Utility.SetLayerRecursive(gameObject, mylayer);
            // Saves the constraints so OnDisable can restore them after the crash motion.
            rc = rigidbody.constraints;
            rigidbody.constraints = RigidbodyConstraints.None;

            CancelInvoke(); // cancle showing or hiding
        }

        void OnDisable()
        {
            Utility.SetLayerRecursive(gameObject, mylayer);
            rigidbody.constraints = rc;
            info.Clear();

            CancelInvoke("Show");
            CancelInvoke("Hide");
            // Show re-enables every renderer but also queues Hide; the CancelInvoke below drops
            // that call, so the car is left visible.
            Show();
            renders = null;

            CancelInvoke();
        }

        void OnDestroy()
        {
            CancelInvoke();

            GameOver.Unregister(this);
        }

        public void Open(
            Define.Car car
            , Collision col
            , Vector3 masCenter     // forward vector
            , Vector3 bodyDir       // for bounding
            , float expForceAmp
            , float expRadius
            , float expChance
            , float crashDuration
            , float expHeight
            )
        {
            carType = car;

            // While the player is drifting, the crashed car is moved onto the shadow layer.
            bool bBoosted = PlayerStock.Inst.IsInDrift;
            if (bBoosted)
            {
                Utility.SetLayerRecursive(gameObject, MonoSingletonUndying<Layers>.Inst.shadowLayer);
            }

            // The collided object must carry a CarStock, and the collision must have at least one
            // contact. The other car's speed, not this one's, drives the slide and the explosion
            // force.
            CarStock stock = col.gameObject.GetComponent<CarStock>();

            ContactPoint crashPoint = col.contacts[0];

            // The lower bound keeps 1 / duration in FixedUpdate finite.
            info.duration = Mathf.Clamp(crashDuration, 0.1f, 9999f);
            info.hitter = col.gameObject.layer;

            info.crashedAt = Time.time;

            info.bodyDir = bodyDir;
            info.bodySpeed = stock.curSpeed * 1.1f;               // on impact the speed is increased by 10%
            info.bodyAngular = UnityEngine.Random.Range(180f, 520f);

            info.contactPos = crashPoint.point;
            // Horizontal unit direction from the contact point toward masCenter; moveDir turns
            // toward it over time.
            info.contactDir = masCenter - info.contactPos;
            info.contactDir.y = 0;
            info.contactDir.Normalize();

            // expChance 0.25 explodes in about one crash in four, and 1 always explodes.
            info.exp = UnityEngine.Random.Range(0f, 1f) <= expChance ? true : false;
            info.expForce = stock.curSpeed * expForceAmp;
            info.expRadius = expRadius;
            info.expPos = info.contactPos;
            info.expHeight = expHeight;
            // The explosion is scheduled 0 to 0.5 s after the crash.
            info.expAt = Time.time + UnityEngine.Random.Range(0f, 0.5f);

            info.expLocalPos = transform.InverseTransformPoint(info.expPos);
            // A contact on the car's local left side reverses the spin direction.
            if (info.expLocalPos.x < 0)
            {
                info.bodyAngular *= -1f;
            }

            moveDir = info.bodyDir; // to moving direction is body direction

            renders = gameObject.GetComponentsInChildren<Renderer>();
            rig = rigidbody;

            explosion = NoExplosion;

            // The car is returned five seconds after the crash, whatever the duration.
            Invoke("Widthdraw", 5f);
        }

        public void FixedUpdate()
        {
            float deltaTime = Time.fixedDeltaTime;


            // Turns the travel direction toward contactDir by at most deltaTime of vector length
            // per step.
            moveDir = Vector3.MoveTowards(moveDir, info.contactDir, deltaTime);

            float move = info.bodySpeed * deltaTime;
            rig.MovePosition(rig.position + (moveDir * move));

            
            Quaternion turn = Quaternion.AngleAxis(info.bodyAngular * deltaTime, transform.up);
            rig.MoveRotation(rig.rotation * turn);
            

            // Each step removes dt / duration of the current speed and spin. With duration 2 and
            // dt 0.02, both shrink by 1% per step, to about 37% after 2 s.
            float ratio = 1f / info.duration;
            info.bodyAngular -= info.bodyAngular * ratio * deltaTime;    // !! `deceleration` for power-on-turn
            info.bodySpeed -= info.bodySpeed * ratio * deltaTime;        // air fierction
            
            explosion();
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

        void NoExplosion()
        {
            if (!info.exp)
            {
                return;
            }

            // If the explosion time is later than the crash's end, the explosion never happens:
            // with duration 0.3 and expAt 0.4 s after the crash, it is skipped.
            if (info.crashedAt + info.duration < info.expAt)
            {
                return;
            }

            if (Time.time < info.expAt)
            {
                return;
            }

            // don't put this line to `Expolosion` to do things on next frame
            info.expPos = rig.position - moveDir * 2f;
            info.expPos.y += info.expHeight;
            
            explosion = Explosion;
        }

        void Explosion()
        {
            // Applied again on every fixed step after the switch, not just once.
            rig.AddExplosionForce(info.expForce, info.expPos, info.expRadius);
        }

        public void Trace()
        {
            Dev.Break();
        }

        public void Widthdraw()
        {
            // Returns the car to the manager that matches the type given to Open; any other type
            // fails the assertion.
            if (carType == Define.Car.HUV)
            {
                HUVManager.Inst.WithDraw(gameObject);
            }
            else if (carType == Define.Car.Traffic)
            {
                TrafficManager.Inst.WithDraw(gameObject);
            }
            else
            {
                Evaluation.ASSERT(false);
            }

            Destroy(this);
        }

        public void Show()
        {
            if (null == renders)
            {
                return;
            }

            foreach (Renderer r in renders)
            {
                r.enabled = true;
            }

            Invoke("Hide", test);
        }

        public void Hide()
        {
            if (null == renders)
            {
                return;
            }

            foreach (Renderer r in renders)
            {
                r.enabled = false;
            }

            Invoke("Show", test * 0.3f);
        }
    }
}
