/*
 * Spawns, pools and retires HUV cars around the player's track cells. Awake gives the Loading step
 * two callbacks: OnStartLoad fetches the car and guard rail prefabs, and Load builds one pooled
 * car per stage flyweight. Once the manager is enabled, PrepareDeploy runs on a timer, reserves a
 * slot against max, and schedules Deploy. Deploy takes a car from the pool or builds one and
 * parents it under the cell holding the spawn point. Cell events then move cars between cell
 * holders or withdraw them back into the pool.
 */
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Helper;

namespace RALNEZO
{
    using System.Collections.Generic;
    using UnityEngine;

    public class HUVManager : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Filled by OnStartLoad; Capture(flyweight, ...) instantiates both, so they must be loaded
        /// before any car is built.
        /// </summary>
        GameObject sysPrefab = null;
        GameObject guardPrefab = null;

        public static HUVManager Inst;

        Transform tx = null;

        /// <summary>
        /// Pool of inactive cars keyed by flyweight IDNum, so it holds at most one car per model,
        /// and Release caps it at 10 entries.
        /// </summary>
        Dictionary<int, GameObject> recycleBin = new Dictionary<int, GameObject>();
        /// <summary>
        /// Flyweights still to be prebuilt; Load takes them from the front and drops the list once
        /// it is empty.
        /// </summary>
        List<Content.Flyweight.HUV> loadList = new List<Content.Flyweight.HUV>(2);
        long huvIndex = 1;

        int cur = 0;                 // Number of HUV in grid.
        int max = 1;                 // Can you have this many HUV at a time?
        int incommingCnt = 0;        // Not in grid actually. but it will.

        void OnDestroy()
        {
            if (recycleBin != null)
            {
                recycleBin.Clear();
                recycleBin = null;
            }

            Inst = null;
        }

#region factory
        /// <summary>
        /// Queues the current stage's flyweights, then hands the shared Loading instance this
        /// manager's callbacks. The count is read before Execute, so it equals the number of Load
        /// calls that return 1.
        /// </summary>
        void InitializeFactory()
        {
            PrepareLoad();

            var loading = Loading.Instance();
            loading.cat = Loading.Cat.Ingame;
            loading.step = Loading.Step.Regist;
            loading.count = loadList.Count;
            loading.loader = Load;
            loading.onStart = OnStartLoad;
            loading.Execute();
        }

        void PrepareLoad()
        {
            HUVGroup huvgroup = StageHelper.HuvGroupFly(MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst);
            if (huvgroup == null || huvgroup.Count == 0)
            {
                return;
            }

            foreach (Content.Flyweight.HUV huv in huvgroup.HUVs)
            {
                this.loadList.Add(huv);
            }
        }

        void OnStartLoad()
        {
            sysPrefab = Loader.Inst.GetLoadedResource<GameObject>("Resource", "Prefab/System/HUVCar.prefab");
            guardPrefab = Loader.Inst.GetLoadedResource<GameObject>("Resource", "Prefab/System/GuidRail.prefab");

            Evaluation.ASSERT(sysPrefab);
            Evaluation.ASSERT(guardPrefab);
        }

        /// <summary>
        /// Builds a car from the head of loadList, hides it and passes it to Release so it lands in
        /// the pool. Returns 1 per car built and 0 once nothing is left, so a stage with two
        /// flyweights yields 1, 1, then 0.
        /// </summary>
        int Load()
        {
            if (loadList.Count == 0)
            {
                loadList = null;
                return 0;
            }

            Content.Flyweight.HUV loadData = loadList[0];
            loadList.RemoveAt(0);
            GameObject huvObj = Capture(loadData, Vector3.zero, Quaternion.identity);
            huvObj.SetActive(false);
            Release(huvObj);

            return 1;
        }
#endregion

        /// <summary>
        /// Random.Range with int arguments excludes the upper bound, so a group of 3 gives an index
        /// from 0 to 2. A pooled car of that flyweight is moved into place and taken out of the
        /// bin; otherwise a new car is built. Returns null when the stage has no HUVs.
        /// </summary>
        GameObject Capture(Vector3 pos, Quaternion rot)
        {
            HUVGroup huvgroup = StageHelper.HuvGroupFly(MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst);
            if (huvgroup == null || huvgroup.Count == 0)
            {
                return null;
            }

            int randIdx = UnityEngine.Random.Range(0, huvgroup.Count);
            Content.Flyweight.HUV flyweight = huvgroup.HUVs[randIdx];

            Dev.Log.Normal("HUV [" + flyweight.IDNum + "]");

            GameObject huvObj = null;
            if (recycleBin.TryGetValue(flyweight.IDNum, out huvObj))
            {
                huvObj.transform.position = pos;
                huvObj.transform.rotation = rot;

                recycleBin.Remove(flyweight.IDNum);
                Dev.Log.Normal("HUV [" + flyweight.IDNum + "] created from recyclebin");
                return huvObj;
            }

            return Capture(flyweight, pos, rot);
        }

        /// <summary>
        /// Builds a car from the system prefab plus its own guard rail, links the two both ways
        /// through the stock, and attaches the model geometry.
        /// </summary>
        GameObject Capture(Content.Flyweight.HUV flyweight, Vector3 pos, Quaternion rot)
        {
            Dev.Log.Normal("HUV [" + flyweight.IDNum + "] created new one");

            var huvObj = Instantiate(sysPrefab, pos, rot) as GameObject;
            var huv = huvObj.GetComponent<HUV>();
            var railObj = Instantiate(guardPrefab) as GameObject;
            var guardRail = railObj.GetComponent<GuardRail>();

            var stock = huv.stock;
            stock.iFlyweight = flyweight;
            stock.guardRail = guardRail;

            guardRail.Target = huvObj.transform;
            guardRail.CarStock = huv.stock;

            // The model's last path segment names both the resource and the prefab: a Model of
            // "a/b/Car01" gives rsc "Car01" and path "Vehicle/HUV/Car01/Car01.prefab". A Model
            // without '/' is used whole.
            var strs = flyweight.Model.Split('/');
            var rsc = strs[strs.Length-1];
            var path = string.Format("Vehicle/HUV/{0}/{1}.prefab", rsc, rsc);
            var source = Loader.Inst.GetLoadedResource<GameObject>(rsc, path);
            var geomObj = Instantiate(source) as GameObject;
            huv.SetGeomBody(geomObj);
            huv.Close();

            CarVisualSetting.Inst.OnCreation(Define.Car.HUV, huvObj);

            return huvObj;
        }

        /// <summary>
        /// Pools the car only if no car of the same flyweight is pooled and the bin holds fewer
        /// than 10; otherwise it is destroyed. With 10 cars already pooled, an eleventh is
        /// destroyed even if its IDNum is new.
        /// </summary>
        void Release(GameObject huvObj)
        {
            HUV huv = huvObj.GetComponent<HUV>();

            if (!recycleBin.ContainsKey(huv.stock.iFlyweight.IDNum) && recycleBin.Count < 10)
            {
                recycleBin.Add(huv.stock.iFlyweight.IDNum, huvObj);
                huvObj.SetParent(tx);
            }
            else
            {
                var guardRail = huv.stock.guardRail;
                huvObj.transform.SetParent(null);
                Destroy(guardRail);
                Destroy(huvObj);
            }
        }

#region Unity
        void Awake()
        {
            Inst = this;

            tx = transform;

            InitializeFactory();
        }

        void Start()
        {
        }

        void OnEnable()
        {
            PreCellDeallocation.Register(this);
            PassingCell.Register(this);

            // The first spawn attempt comes 30 seconds after enabling, then one every
            // spawnInterval seconds; the interval is read only here.
            InvokeRepeating("PrepareDeploy", 30.0f, Pref.Inst.huv.spawnInterval);
        }

        void OnDisable()
        {
            PreCellDeallocation.Unregister(this);
            PassingCell.Unregister(this);
        }

        /// <summary>
        /// PreCellDeallocation is matched by exact type, while PassingCell is matched with is, so
        /// its subclasses also pass. Passing events for non-HUV cars are ignored, and any other
        /// event type trips the assertion.
        /// </summary>
        public void OnEvent(IEvent iEvent)
        {
            var type = iEvent.GetType();
            if (typeof(PreCellDeallocation) == type)
            {
                var pde = iEvent as PreCellDeallocation;
                OnPreCellWithdraw(pde.cell);
            }
            else if (iEvent is PassingCell)
            {
                var pc = iEvent as PassingCell;
                if (pc.stock.type == Define.Car.HUV)
                {
                    OnHUVPassCell(pc.stock, pc.cell);
                }
            }
            else
            {
                Evaluation.ASSERT(false);
            }
        }
#endregion

        /// <summary>
        /// Withdraws every car parented under a cell's HUV holder; the local tx here is that
        /// holder, not the manager's transform.
        /// </summary>
        public void OnPreCellWithdraw(Cell cell)
        {
            var tx = cell.huvHolder;
            // WithDraw moves the child out of the holder, so the childCount drops on each
            // pass and the loop ends.
            while (tx.childCount != 0)
            {
                WithDraw(tx.GetChild(0).gameObject);
            }

            tx.DetachChildren();
        }

        /// <summary>
        /// A null object does nothing. Otherwise the car is closed, hidden and released, and cur
        /// drops by one to match the cur++ in Deploy.
        /// </summary>
        public void WithDraw(GameObject huvObj)
        {
            if (null == huvObj)
            {
                return;
            }

            HUV huv = huvObj.GetComponent<HUV>();

            huv.Close();
            huvObj.SetActive(false);
            Release(huvObj);

            cur--;
        }

        /// <summary>
        /// Runs on the repeating timer. With max at 1, either a car on the grid (cur 1) or one
        /// still approaching (incommingCnt 1) blocks a new reservation.
        /// </summary>
        public void PrepareDeploy()
        {
            if (!Pref.Inst.debug.enableHUV)
                return;

            if (max <= cur + incommingCnt)
            {
                return;
            }

            // The slot is reserved now so that later timer ticks see it during the approach delay;
            // Deploy gives it back first thing.
            incommingCnt++;

            HUVApproaching.EXECUTE();
            Invoke("Deploy", Pref.Inst.huv.approachingTime);
        }

        void Deploy()
        {
            PlayerStock playerStock = PlayerStock.Inst;
            incommingCnt--;

            Cell cell = playerStock.cell;
            if (null == cell)
            {
                // No cell no cry
                return;
            }

            var playerPos = playerStock.transform.position;
            float dist = Pref.Inst.huv.spawnDistance;
            Quaternion huvRot;
            CarStock.PositionInfo posInfo = new CarStock.PositionInfo();
            posInfo.Init();
            Vector3 huvPos = cell.ParallelMove(playerPos, dist, ref posInfo, out huvRot);

            // Check the most closed cell
            Cell huvCell = cell;
            // Walks forward along next from the player's cell to the first cell whose surface
            // contains the spawn point; if no cell does, huvCell ends null.
            for ( ; null != huvCell ; huvCell = huvCell.next )
            {
                if (huvCell.IsOnSurface(huvPos, true))
                {
                    break;
                }
            }

            if (null == huvCell)
            {
                // For safety
                Evaluation.ASSERT(false);
                return;
            }

            var huvObj = Capture(huvPos, huvRot);
            if (null == huvObj)
            {
                return;
            }

            huvObj.SetParent(huvCell.huvHolder);

            HUV huv = huvObj.GetComponent<HUV>();
            huv.stock.type = Define.Car.HUV;
            // Resets the reused stock so values from a pooled car's earlier run do not carry over.
            // fleeAt is spawn time plus lifeTime, so a car spawned at 12 s with a lifeTime of 40
            // flees at 52 s.
            huv.stock.VehicleGid = huvIndex++;
            huv.stock.posInfo.Init();
            huv.stock.posInfo.shiftDist = 0.0f;
            huv.stock.cell = huvCell;
            huv.stock.spawnAt = Time.time;
            huv.stock.fleeAt = Time.time + Pref.Inst.huv.lifeTime;

            huv.Open();
            huvObj.SetActiveRecursive(true);            
            huvObj.SetLayerRecursive(MonoSingletonUndying<Layers>.Inst.HUVLayer);

            // Counts the car on the grid only after it is active.
            cur++;

            {
                var e = NPCVehicleSpawned.Instance();
                e.isHUV = true;
                e.go = huvObj;
                e.Execute();
            }
        }

        public void OnHUVPassCell(CarStock huvStock, Cell newCell)
        {
            if (null == newCell)
            {
                WithDraw(huvStock.gameObject);
                return;
            }

            // Check if the cell is same
            if (newCell.index == huvStock.cellIndex)
            {
                return;
            }

            var go = huvStock.gameObject;
            huvStock.cell = newCell;

            long playerCellIndex = PlayerStock.Inst.cellIndex;
            int behind = Pref.Inst.trafficCreation.withdarwDistFromPlayerCell;
            // Cars are kept from the player's cell index up to behind cells ahead of it. With the
            // player at 10 and behind at 3, indices 10 to 13 are reparented, while 9 or 14 are
            // withdrawn.
            if (huvStock.cellIndex < playerCellIndex)
            {
                WithDraw(go);
            }
            else if (playerCellIndex + behind < huvStock.cellIndex)
            {
                WithDraw(go);
            }
            else
            {
                go.SetParent(huvStock.cell.huvHolder);
            }
        }
    }
}
