/*
 * Moves stock.accelPedal between 0 and 1 with iTween value tweens. FixedUpdate watches stock.drive
 * and stock.braking for changes, and OnEvent reacts to collision, gear-change and fuel events.
 * Pushing tweens the pedal toward 1 unless the car is not driving or fuel has run out; releasing
 * tweens it toward 0. Every tween first stops any running pedal tween, and its duration is scaled
 * by how far the pedal still has to travel. iTween feeds each value back through
 * onTweenAccelPedal, and OnDisable both unregisters the handlers and stops the tween.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO
{
    public class AccelPedalController : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Assigned in Start, so FixedUpdate and the event handlers rely on Start having run before
        /// they touch it.
        /// </summary>
        private PlayerStock stock;

        /// <summary>
        /// Braking state seen on the previous tick, kept so that only the edges of braking move the
        /// pedal.
        /// </summary>
        private bool prevBrake;

        private bool prevDrive;

        /// <summary>
        /// Set by RunOutFuel and cleared by the next FuelChanged; while it is set, PushPedal does
        /// nothing.
        /// </summary>
        private bool prevFuelEmpty;

        /// <summary>
        /// One table reused for every tween; it is cleared before each build.
        /// </summary>
        private Hashtable tweenHash = new Hashtable();

        private string tweenName = "PedalTween";

        private string tweenNameDelay = "PedalTweenDealy";

        /// <summary>
        /// iTween calls this method by name on each update, so the string must match
        /// onTweenAccelPedal.
        /// </summary>
        private string tweenCallback = "onTweenAccelPedal";

        private void OnEnable()
        {
            YouCanDrift.Register(this);
            EnterDriftZone.Register(this);
            PlayerPassDriftCP.Register(this);
            LeaveDriftZone.Register(this);
            PlayerCollision.Register(this);
            GearChanged.Register(this);
            RunOutFuel.Register(this);
            FuelChanged.Register(this);
        }

        private void OnDisable()
        {
            YouCanDrift.Unregister(this);
            EnterDriftZone.Unregister(this);
            PlayerPassDriftCP.Unregister(this);
            LeaveDriftZone.Unregister(this);
            PlayerCollision.Unregister(this);
            GearChanged.Unregister(this);
            RunOutFuel.Unregister(this);
            FuelChanged.Unregister(this);
            TweenStop();
        }

        private void Start()
        {
            stock = PlayerStock.Inst;
        }

        private void OnDestroy()
        {
            tweenHash = null;
            base.CancelInvoke();
        }

        private void FixedUpdate()
        {
            // Reacts only when drive changes. Starting to drive pushes with time 0, which gives a
            // zero-length tween and an immediate pedal of 1. Stopping releases over at most 0.5
            // seconds.
            if (prevDrive != stock.drive)
            {
                if (stock.drive)
                {
                    PushPedal(0f);
                }
                else
                {
                    ReleasePedal(0.5f);
                }
                prevDrive = stock.drive;
            }
            // Braking is treated as on once stock.braking rises above float.Epsilon, so the first
            // braking tick releases the pedal and the first non-braking tick pushes it again.
            if (!prevBrake && float.Epsilon < stock.braking)
            {
                ReleasePedal(0.5f);
                prevBrake = true;
            }
            else if (prevBrake && stock.braking < float.Epsilon)
            {
                PushPedal(0f);
                prevBrake = false;
            }
        }

        public void OnEvent(IEvent iEvent)
        {
            System.Type type = iEvent.GetType();
            if (typeof(PlayerCollision) == type)
            {
                PlayerCollision playerCollision = iEvent as PlayerCollision;
                OnPlayerCollision(playerCollision.colState, playerCollision.col, playerCollision.drift);
            }
            else if (typeof(GearChanged) == type)
            {
                // On a gear change while driving, the pedal drops to 0 over at most 0.2 s. After
                // 0.2 s it is pushed again through the public parameterless PushPedal. The earlier
                // CancelInvoke drops any re-push still pending from a previous shift.
                if (stock.drive)
                {
                    Tween(0f, 0.2f);
                    base.CancelInvoke();
                    base.Invoke("PushPedal", 0.2f);
                }
            }
            else if(iEvent is FuelChanged)
            {
                // Only the first fuel change after running out matters; it restores the pedal.
                if(prevFuelEmpty)
                {
                    prevFuelEmpty = false;
                    PushPedal(0f);
                }
            }
            else if (iEvent is RunOutFuel)
            {
                prevFuelEmpty = true;
                ReleasePedal(1f);
            }
        }

        /// <summary>
        /// Collisions during drift, while Shield or SkidRush is active, or with objects outside the
        /// traffic, HUV, rival and guard-rail layers leave the pedal alone. On Enter the pedal
        /// snaps to 0 and climbs back over at most 0.5 s.
        /// </summary>
        private void OnPlayerCollision(Define.ColState colState, GameObject colObj, bool drift)
        {
            if (drift)
            {
                return;
            }
            if (PlayerAbilityWrapper.IsExist(Ability.Type.Shield) || PlayerAbilityWrapper.IsExist(Ability.Type.SkidRush))
            {
                return;
            }
            int layer = colObj.layer;
            int trafficLayer = MonoSingletonUndying<Layers>.Inst.trafficLayer;
            int hUVLayer = MonoSingletonUndying<Layers>.Inst.HUVLayer;
            int rivalLayer = MonoSingletonUndying<Layers>.Inst.rivalLayer;
            int guardRailLayer = MonoSingletonUndying<Layers>.Inst.guardRailLayer;
            if (trafficLayer != layer && hUVLayer != layer && guardRailLayer != layer && rivalLayer != layer)
            {
                return;
            }
            if (colState == Define.ColState.Enter)
            {
                TweenStop();
                stock.accelPedal = 0f;
                PushPedal(0.5f);
            }
        }

        /// <summary>
        /// Parameterless overload so that Invoke can call it by name.
        /// </summary>
        public void PushPedal()
        {
            PushPedal(0f);
        }

        private void PushPedal(float time)
        {
            // Cancels every pending Invoke on this component, including a delayed gear-change
            // push, before deciding whether to push.
            base.CancelInvoke();
            if (!stock.drive || prevFuelEmpty)
            {
                return;
            }
            Tween(1f, time);
        }

        private void ReleasePedal(float time)
        {
            base.CancelInvoke();
            Tween(0f, time);
        }

        private void TweenStop()
        {
            iTween.StopByName(tweenName);
            iTween.StopByName(tweenNameDelay);
        }

        private void Tween(float to, float time)
        {
            TweenStop();
            // Duration scales with the remaining travel. A pedal at 0.4 heading to 1 with time 0.5
            // takes 0.6 × 0.5 = 0.3 s, and time 0 always gives 0 s.
            float num = Mathf.Abs(stock.accelPedal - to) * time;
            tweenHash.Clear();
            tweenHash.Add(iTweenKey.name, tweenName);
            tweenHash.Add(iTweenKey.from, stock.accelPedal);
            tweenHash.Add(iTweenKey.to, to);
            tweenHash.Add(iTweenKey.time, num);
            tweenHash.Add(iTweenKey.onupdate, tweenCallback);
            iTween.ValueTo(base.gameObject, tweenHash);
        }

        private void TweenDelayed(float to, float time, float delay)
        {
            TweenStop();
            float num = Mathf.Abs(stock.accelPedal - to) * time;
            tweenHash.Clear();
            tweenHash.Add(iTweenKey.name, tweenNameDelay);
            tweenHash.Add(iTweenKey.from, stock.accelPedal);
            tweenHash.Add(iTweenKey.to, to);
            tweenHash.Add(iTweenKey.delay, delay);
            tweenHash.Add(iTweenKey.time, num);
            tweenHash.Add(iTweenKey.onupdate, tweenCallback);
            iTween.ValueTo(base.gameObject, tweenHash);
        }

        /// <summary>
        /// Receives each interpolated value from iTween and writes it into the shared stock.
        /// </summary>
        public void onTweenAccelPedal(float value)
        {
            stock.accelPedal = value;
        }
    }
}
