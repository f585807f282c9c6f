/*
 * Tracks car durability in PvP only; in any other mode the component destroys itself in DcStart.
 * Maximum durability comes from the player's or the rival's CrashPower. Hits on traffic or guard
 * rails subtract damage read from BinaryProperty, and each change is broadcast as
 * DurabilityChanged. When durability first reaches 0, a coroutine caps and lowers the car's speed,
 * shows a repairman object and refills durability over time before lifting the cap. The repairman
 * prefab loads asynchronously and is placed only after an AppearVehicles event for this car's
 * layer.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO
{
    public class DurabilityController : DCIngameMonoFast, EventManager.IHandler
    {
        /// <summary>
        /// Static, so the loaded prefab is shared by every instance; GameOver and OnDestroy clear
        /// it.
        /// </summary>
        private static GameObject repairemanPrefab = null;

        private CarStock stock;

        private bool beingRepair;

        private GameObject repairmanInst;

        /// <summary>
        /// Set when AppearVehicles reports a vehicle on this object's layer; the repairman is
        /// instantiated only after that.
        /// </summary>
        private bool isAppearBody = false;

        private void Awake()
        {
            StartCoroutine(PrepareRepairman());
        }

        private IEnumerator PrepareRepairman()
        {
            if (null != repairmanInst)
                yield break;

            AssetRequest request = AssetRequest.Create();
            request.AsyncLoadAsset("Particle", "Particle/Common/repairman.prefab", OnRepairmanLoaded);

            // Waits for both the async load callback and this car's body appearing.
            while (null == repairemanPrefab || isAppearBody == false)
                yield return null;

            // The repairman is attached to a descendant named "repairman"; if there is none, it
            // goes on the car's root.
            Transform dummy = gameObject.transform.FindDownward("repairman");
            if (null == dummy)
            {
                Dev.Log.Error("Cannot find dummy <repairman> from : " + gameObject.name);
                dummy = gameObject.transform;
            }

            repairmanInst = Instantiate(repairemanPrefab) as GameObject;
            GameObject go = repairmanInst;
            go.SetParent(dummy);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localPosition = Vector3.zero;
            // Created hidden; it is shown only during a repair.
            go.SetActive(false);
        }

        protected override void DcStart()
        {
            // Outside PvP the component is removed before any handler registers.
            if (MonoSingletonUndyingPassive<IngameAttb>.INST.Type != Define.IngameType.PvpMode)
            {
                GameObject.Destroy(this);
                return;
            }

            stock = gameObject.GetComponent<CarStock>();
            if(null == stock)
            {
                Dev.Log.Error("Cannot find CarStock from " + gameObject.name);
                return;
            }

            // Any other CarStock type keeps whatever maxDurability it already has.
            if(stock is PlayerStock)
            {
                Status statPlayer = PlayerAbilityWrapper.GetStat();
                stock.maxDurability = statPlayer.CrashPower;
            }
            else if(stock is RivalStock)
            {
                RivalStock rivalStock = stock as RivalStock;
                stock.maxDurability = rivalStock.stat.CrashPower;
            }

            stock.curDurability = stock.maxDurability;

            PlayerCollision.Register(this);
            OnRivalCollision.Register(this);
            AppearVehicles.Register(this);
            GameOver.Register(this);
        }

        private void OnDestroy()
        {
            PlayerCollision.Unregister(this);
            OnRivalCollision.Unregister(this);
            AppearVehicles.Unregister(this);
            GameOver.Unregister(this);

            if ( null != repairmanInst)
            {
                GameObject.Destroy(repairmanInst);
                repairmanInst = null;
            }

            repairemanPrefab = null;
        }

        private void Update()
        {
            update();
        }

        protected override void DcUpdate()
        {
        }

        public void OnEvent(IEvent iEvent)
        {
            if(iEvent is PlayerCollision)
            {
                PlayerCollision event2 = iEvent as PlayerCollision;
                // Player collision events reach every car, so only the player's own car handles them.
                if(!(stock is PlayerStock))
                {
                    return;
                }
                if(event2.colState != Define.ColState.Enter)
                {
                    return;
                }

                if(beingRepair)
                {
                    return;
                }

                if(stock.IsInDrift)
                {
                    return;
                }

                if (PlayerAbilityWrapper.IsExist(Ability.Type.Shield) || PlayerAbilityWrapper.IsExist(Ability.Type.SkidRush))
				{
					return;
				}

                ProcessCollision(event2.col.gameObject);
            }
            else if(iEvent is OnRivalCollision)
            {
                OnRivalCollision event2 = iEvent as OnRivalCollision;
                // Rival collision events name the car they concern; every other car ignores them.
                if(event2.me.stock != stock)
                {
                    return;
                }

                if (beingRepair)
                {
                    return;
                }

                if (stock.IsInDrift)
                {
                    return;
                }

                ProcessCollision(event2.other);
            }
            else if(iEvent is GameOver )
            {
                repairemanPrefab = null;
            }
            else if(iEvent is AppearVehicles)
            {
                var evt = iEvent as AppearVehicles;
                var veh = evt.gameObjRef.Target as GameObject;

                if (veh.layer == gameObject.layer)
                    isAppearBody = true;
            }
        }

        private void ProcessCollision(GameObject col)
        {
            // Hits on an inactive car are ignored.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            int layer = col.layer;
            int trafficLayer = MonoSingletonUndying<Layers>.Inst.trafficLayer;
            int guardRailLayer = MonoSingletonUndying<Layers>.Inst.guardRailLayer;

            int damage = 0;
            if (layer == trafficLayer)
            {
                damage = BinaryProperty.GetInt("PVP.TrafficDamage");
            }
            else if (layer == guardRailLayer)
            {
                damage = BinaryProperty.GetInt("PVP.GuardRailDamage");
            }
            else
            {
                return;
            }

            int prevValue = stock.curDurability;

            stock.curDurability -= damage;
            stock.curDurability = Mathf.Max(0, stock.curDurability);

            Notify();

            // Repair starts only on the hit that moves durability from above 0 to 0. A hit that
            // lands on a car already at 0 changes nothing, and beingRepair blocks further hits
            // until the repair ends.
            if(0 != stock.curDurability || prevValue == stock.curDurability)
            {
                return;
            }

            beingRepair = true;
            StartCoroutine( OnDurabilityExhausted() );
        }

        private void OnRepairmanLoaded(ref AssetRequest request)
        {
            repairemanPrefab = request.Asset as GameObject;
        }

        private IEnumerator OnDurabilityExhausted()
        {
            Dev.Log.Error("Durability Exhausted : " + gameObject.name);

            // The cap starts at the current speed, so the car cannot speed up while it is being
            // slowed.
            stock.forcedMaxSpeed = stock.curSpeed;

            float maxSpeed = BinaryProperty.GetFloat("PVP.MaxSpeedKM");
            maxSpeed = Utility.KMH2MSec(maxSpeed);

            float elapsed = 0f;
            if (maxSpeed < stock.curSpeed)
            {
                float slowDownSec = BinaryProperty.GetFloat("PVP.SlowDownSec");
                // Lowers the cap linearly to maxSpeed. At 50 with maxSpeed 30 and 2 s, the cap
                // falls by 10 per second for 2 s.
                float slowDownSpd = (stock.curSpeed - maxSpeed) / slowDownSec;

                while (elapsed < slowDownSec)
                {
                    stock.forcedMaxSpeed -= slowDownSpd * Time.deltaTime;
                    elapsed += Time.deltaTime;

                    yield return null;
                }
            }

            // The prefab may still be loading, so the repair waits for the instance to exist.
            while (null == repairmanInst)
                yield return null;

            stock.forcedMaxSpeed = maxSpeed;
            elapsed = 0f;
            repairmanInst.SetActive(true);

            float waitRecharge = 2.0f;
            yield return new WaitForSeconds(waitRecharge);

            // The first 2 s are spent waiting, so the remaining refill time is the configured
            // duration minus 2, but never less than 2. A duration of 6 gives 4 s, and a duration
            // of 3 gives 2 s.
            float repairSec = BinaryProperty.GetFloat("PVP.RepairDurationSec") - waitRecharge;
            repairSec = Mathf.Max(waitRecharge, repairSec);
            float chargeSpd = stock.maxDurability / repairSec;

            while (elapsed < repairSec)
            {
                // Refills linearly from 0, truncated to an integer. With max 100 over 4 s, the
                // rate is 25 per second and the value is 50 after 2 s.
                stock.curDurability = (int)(chargeSpd * elapsed);
                Notify();

                elapsed += Time.deltaTime;

                yield return null;
            }

            repairmanInst.SetActive(false);
            stock.curDurability = stock.maxDurability;
            // float.MaxValue removes the speed cap once the repair is finished.
            stock.forcedMaxSpeed = float.MaxValue;
            Notify();

            beingRepair = false;
        }

        private void Notify()
        {
            DurabilityChanged dc = DurabilityChanged.Instance();
            dc.stock = stock;
            dc.cur = stock.curDurability;
            dc.max = stock.maxDurability;
            dc.Execute();
        }
    }
}
