using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The in-game scene's traffic: the traffic car and the head light prefabs that traffic cars put
    /// on, and the traffic cars on the road. Every trafficCreation.checkInterval, once the player has
    /// moved popOnMove metres since the last car, it puts one on the road (popChance percent of the
    /// time, no more than trafficCount) popDistance ahead of the player in a random lane, driving the
    /// lane's way at TrafficPref.maxSpeedKM; a car that passes into a cell more than
    /// withdarwDistFromPlayerCell cells from the player's, or whose cell goes, comes off the road.
    /// </summary>
    public class TrafficManager : MonoBehaviour, EventManager.IHandler
    {
        public static TrafficManager Inst = null;

        public GameObject trafficCar;
        public GameObject leftLight;
        public GameObject rightLight;

        private readonly List<GameObject> traffics = new List<GameObject>();
        private double poppedAt;

        public uint CurTrafficCount
        {
            get { return (uint)traffics.Count; }
        }

        private void Awake()
        {
            Inst = this;
        }

        private void OnEnable()
        {
            PassingCell.Register(this);
            PreCellDeallocation.Register(this);
            InvokeRepeating("Pop", 0f, MonoSingletonUndying<Pref>.Inst.trafficCreation.checkInterval);
        }

        private void OnDisable()
        {
            PassingCell.Unregister(this);
            PreCellDeallocation.Unregister(this);
            CancelInvoke();
        }

        private void OnDestroy()
        {
            if (this == Inst)
            {
                Inst = null;
            }
        }

        private void Pop()
        {
            var pref = MonoSingletonUndying<Pref>.Inst.trafficCreation;
            PlayerStock player = PlayerStock.Inst;
            if (null == player || null == player.cell || pref.trafficCount <= traffics.Count || player.TotalMoved < poppedAt + pref.popOnMove)
            {
                return;
            }
            poppedAt = player.TotalMoved;
            if (pref.popChance < Random.Range(0f, 100f))
            {
                return;
            }

            Cell cell;
            Vector3 pos = player.cell.ParallelMove(player.transform.position, pref.popDistance, out cell);
            pos = Utility.CalcRandomLaneCenter(cell, pos);
            var cars = Content.Flyweight.Traffic.POOL.GetValueList();
            Content.Flyweight.Traffic flyweight = cars[Random.Range(0, cars.Count)];

            var go = Instantiate(trafficCar, pos, cell.transform.rotation) as GameObject;
            go.GetComponent<TrafficStock>().reverseDrive = cell.track.IsOnReversSide(cell.transform.InverseTransformPoint(pos));
            go.SetParent(cell.trafficHolder);
            go.SetActive(true);

            Traffic traffic = go.GetComponent<Traffic>();
            traffic.ID = flyweight.ID;
            traffic.stock.iFlyweight = flyweight;
            traffic.stock.cell = cell;
            traffic.stock.maxSpeed = Utility.KMH2MSec(MonoSingletonUndying<Pref>.Inst.traffic.maxSpeedKM);
            string path = string.Format("Vehicle/Traffic/{0}/{1}.prefab", flyweight.ID, flyweight.ID);
            traffic.SetGeomBody(Instantiate(Loader.Inst.GetLoadedResource<GameObject>(flyweight.ID, path)) as GameObject);
            Deploy(go);
        }

        /// <summary>Puts a traffic car on the road.</summary>
        public void Deploy(GameObject traffic)
        {
            traffics.Add(traffic);
            traffic.GetComponent<Traffic>().OnDeploy();
        }

        public void WithDraw(GameObject traffic)
        {
            traffic.GetComponent<Traffic>().OnWithdraw();
            traffics.Remove(traffic);
            Destroy(traffic);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is PreCellDeallocation)
            {
                foreach (Traffic traffic in (iEvent as PreCellDeallocation).cell.trafficHolder.GetComponentsInChildren<Traffic>(true))
                {
                    WithDraw(traffic.gameObject);
                }
            }
            else if (iEvent is PassingCell)
            {
                var passing = iEvent as PassingCell;
                if (Define.Car.Traffic != passing.stock.type || null == passing.cell || !traffics.Contains(passing.stock.gameObject))
                {
                    return;
                }
                if (MonoSingletonUndying<Pref>.Inst.trafficCreation.withdarwDistFromPlayerCell < Mathf.Abs(passing.cell.index - PlayerStock.Inst.cellIndex))
                {
                    WithDraw(passing.stock.gameObject);
                    return;
                }
                passing.stock.cell = passing.cell;
                passing.stock.gameObject.SetParent(passing.cell.trafficHolder);
            }
        }
    }
}
