/*
 * Spawns item boxes and coins ahead of the player as they travel, and recycles them through pooled
 * holder transforms. On each PlayerMoved event, each kind's nextAt threshold is compared with the
 * total distance moved, and a batch is deployed once it is passed. PreCellDeallocation events
 * return every box parented under the cell being freed. Capture reuses the first child of a
 * recycle bin or instantiates the prefab. Release deactivates a box and reparents it to its bin,
 * so an object's parent tells whether it is in play.
 */
using UnityEngine;

namespace RALNEZO
{
public class RandomBoxManager : MonoBehaviour, EventManager.IHandler
{
    public enum DeployPattern
    {
        Straight,
        Row,
        Diagonal,
        Matrix
    }

    /// <summary>
    /// Per-kind spawn settings: distance between batches (interval), distance ahead of the player
    /// (deployDist), next trigger distance (nextAt), count per batch (repeat) and spacing along the
    /// track (repeatDist).
    /// </summary>
    public struct Box
    {
        public GameObject prefab;
        public Transform recycleBin;
        public float interval;
        public float deployDist;
        public double nextAt;
        public int repeat;
        public float repeatDist;
    }

    public static RandomBoxManager Inst;

    public Box randBox = new Box();
    public Box coinBox = new Box();


    void Awake()
    {
        Inst = this;

        LoadRandBoxResource();
    }
    // Use this for initialization
    void Start()
    {
        PreCellDeallocation.Register(this);
        PlayerMoved.Register(this);
    }

    void OnDestroy()
    {
        PreCellDeallocation.Unregister(this);
        PlayerMoved.Unregister(this);

        Inst = null;
    }

    public void OnEvent(IEvent iEvent)
    {
        if (iEvent is PreCellDeallocation)
        {
            PreCellDeallocation packet = iEvent as PreCellDeallocation;
            Transform holder = packet.cell.randomboxHolder;


            // Each Release reparents the child out of the holder, so childCount shrinks. Both
            // Release calls are made because a holder holds either kind, and the call whose
            // component is missing returns on null.
            while (0 < holder.childCount)
            {
                GameObject go = holder.GetChild(0).gameObject;
                Release(go.GetComponent<RandomBox>());
                Release(go.GetComponent<CoinBox>());
            }
        }

        else if (iEvent is PlayerMoved)
        {
            PlayerMoved packet = iEvent as PlayerMoved;

            // The next threshold is counted from the current total, not from the old threshold.
            // E.g. with interval 800 and a total of 850, the next batch comes at 1650, so a large
            // jump spawns only one batch.
            if (randBox.nextAt < packet.totalMoved)
            {
                DeployRandBox();
                randBox.nextAt = packet.totalMoved + randBox.interval;
            }
            if (coinBox.nextAt < packet.totalMoved)
            {
                DeployCoinBox();
                coinBox.nextAt = packet.totalMoved + coinBox.interval;
            }
        }
    }

    /// <summary>
    /// Places repeat boxes, starting deployDist ahead along the track and each repeatDist further.
    /// It stops early when no cell lies there or no box could be captured.
    /// </summary>
    public void DeployRandBox()
    {
        if (false == MonoSingletonUndying<Pref>.Inst.debug.enableRandomBox) { return; }

        Cell cell = null;
        Vector3 playerCenterPos = PlayerStock.Inst.transform.position;
        Vector3 pos = PlayerStock.Inst.cell.ParallelMove(playerCenterPos, randBox.deployDist, out cell);

        for (int rep = 0; rep < randBox.repeat; ++rep)
        {
            if (null == cell) return;

            GameObject go = CaptureRandBox();
            if (null == go) return;

            go.transform.position = pos;
            go.transform.rotation = Quaternion.identity;

            RandomBox rb = go.GetComponent<RandomBox>();
            rb.Open(cell.index);
            go.SetParent(cell.randomboxHolder);

            pos = PlayerStock.Inst.cell.ParallelMove(pos, randBox.repeatDist, out cell);
        }
    }

    

    public void DeployCoinBox()
    {
        if (false == MonoSingletonUndying<Pref>.Inst.debug.enableRandomBox) { return; }

        CoinPatterns(DeployPattern.Straight);
    }

    /// <summary>
    /// w steps along the track, and h steps across it at distBetweenCoin. Straight lays repeat
    /// coins (15 by default) on one random lane, 10 apart. Row, Diagonal and Matrix start at one
    /// edge and negate deployRight to sweep back across; Diagonal also shifts each row sideways by
    /// w steps. Each row goes under the current cell's holder, and pos and cell advance together
    /// after the row.
    /// </summary>
    void CoinPatterns(DeployPattern pattern)
    {
        Cell cell = null;
        Vector3 playerCenterPos = PlayerStock.Inst.transform.position;
        Vector3 pos = PlayerStock.Inst.cell.ParallelMove(playerCenterPos, coinBox.deployDist, out cell);

        Vector3 deployRight = Vector3.one;
        TrackPref.BuildTime trackInfo = MonoSingletonUndying<Pref>.Inst.track.buildtime;

        int width = 1;
        int height = 1;

        float distBetweenCoin = 0;

        switch (pattern)
        {
            case DeployPattern.Straight:
                width = coinBox.repeat;
                height = 1;
                pos = Utility.CalcRandomLaneCenter(cell, pos);

                break;
            case DeployPattern.Row:
                width = 1;
                height = trackInfo.laneCount * 4 - 1;
                pos = StartingPos(cell, pos, trackInfo, out deployRight);
                deployRight = -deployRight;
                distBetweenCoin = trackInfo.laneWidth * 0.5f;
                break;
            case DeployPattern.Diagonal:
                width = trackInfo.laneCount * 4 - 1;
                height = 1;

                pos = StartingPos(cell, pos, trackInfo, out deployRight);
                deployRight = -deployRight;
                distBetweenCoin = trackInfo.laneWidth * 0.5f;
                break;
            case DeployPattern.Matrix:
                width = trackInfo.laneCount*2;
                height = trackInfo.laneCount*2;
                
                pos
                    = StartingPos(cell, pos, trackInfo, out deployRight);
                deployRight = -deployRight;
                distBetweenCoin = trackInfo.laneWidth;
                break;
        }

        Vector3 dPos = pos;

        for (int w = 0; w < width; ++w)
        {
            for (int h = 0; h < height; ++h)
            {
                if (null == cell) return;

                GameObject go = CaptureCoinBox();
                if (null == go) return;

                dPos = pos + (distBetweenCoin * h * deployRight);

                if (pattern == DeployPattern.Diagonal)
                {
                    dPos += (distBetweenCoin * w * deployRight);
                }

                go.transform.position = dPos;
                go.transform.rotation = Quaternion.identity;

                CoinBox cb = go.GetComponent<CoinBox>();
                cb.Open(cell.index);
                go.SetParent(cell.randomboxHolder);
            }

            pos = cell.ParallelMove(pos, coinBox.repeatDist, out cell);
        }
    }

    /// <summary>
    /// Snaps to the cell's center line, turns the returned direction into a sideways axis by
    /// crossing it with up, then offsets toward one side. E.g. 3 lanes of width 2 give an offset of
    /// 6 - 1 = 5.
    /// </summary>
    Vector3 StartingPos
        (Cell cell, Vector3 pos, TrackPref.BuildTime trackInfo,out Vector3 rightDir)
    {
        Vector3 centerPos;

        if (cell.SnapToCenter(pos, out centerPos, out rightDir))
        {
            rightDir = Vector3.Cross(Vector3.up, rightDir);

            float offset =
                trackInfo.laneWidth * trackInfo.laneCount - trackInfo.laneWidth * 0.5f;

            pos = centerPos + offset * rightDir;
        }

        return pos;
    }

    /// <summary>
    /// An item box every 800 units and a coin line every 300, both 80 ahead. nextAt starts at one
    /// interval, so nothing spawns before that distance. The asserts require each prefab to carry a
    /// Rigidbody and its box component, which deployment fetches with GetComponent.
    /// </summary>
    void LoadRandBoxResource()
    {
        randBox.prefab
            = MonoSingletonUndying<Loader>.Inst.GetLoadedResource<GameObject>
                ("System", "System/Common/Sys_Object/RandomBox.prefab")
            ;

        randBox.recycleBin = transform.Find("RecycleBinRandBox");
        randBox.interval
            = 800;
        randBox.deployDist = 80;
        randBox.nextAt = randBox.interval;

        randBox.repeat = 1;
        randBox.repeatDist = 0;

        //==========================

        coinBox.prefab
            = MonoSingletonUndying<Loader>.Inst.GetLoadedResource<GameObject>
                ("System", "System/Common/Sys_Object/CoinObj.prefab")
            ;

        coinBox.recycleBin = transform.Find("RecycleBinCoinBox");
        coinBox.interval
            = 300;
        coinBox.deployDist = 80;
        coinBox.nextAt = coinBox.interval;

        coinBox.repeat = 15;
        coinBox.repeatDist = 10;

        Evaluation.ASSERT(randBox.prefab);
        Evaluation.ASSERT(randBox.prefab.GetComponent<Rigidbody>());
        Evaluation.ASSERT(randBox.prefab.GetComponent<RandomBox>());
        Evaluation.ASSERT(randBox.recycleBin);

        Evaluation.ASSERT(coinBox.prefab);
        Evaluation.ASSERT(coinBox.recycleBin);
        Evaluation.ASSERT(coinBox.prefab.GetComponent<Rigidbody>());
        Evaluation.ASSERT(coinBox.prefab.GetComponent<CoinBox>());
    }

    /// <summary>
    /// Takes child 0 without detaching it. The object leaves the bin only when the caller reparents
    /// it, so that must happen before the next capture.
    /// </summary>
    GameObject CaptureRandBox()
    {
        GameObject go = null;

        if (0 < randBox.recycleBin.childCount)
        {
            go = randBox.recycleBin.GetChild(0).gameObject;
        }
        else
        {
            go = Instantiate(randBox.prefab) as GameObject;
        }

        go.SetActive(true);

        return go;
    }

    GameObject CaptureCoinBox()
    {
        GameObject go = null;

        if (0 < coinBox.recycleBin.childCount)
        {
            go = coinBox.recycleBin.GetChild(0).gameObject;
        }
        else
        {
            go = Instantiate(coinBox.prefab) as GameObject;
        }

        go.SetActive(true);

        return go;
    }

    /// <summary>
    /// Accepts null so OnEvent can pass either component lookup directly.
    /// </summary>
    public void Release(RandomBox box)
    {
        if (null == box) return;

        box.gameObject.SetActive(false);
        box.gameObject.SetParent(randBox.recycleBin);
    }

    public void Release(CoinBox box)
    {
        if (null == box) return;

        box.gameObject.SetActive(false);
        box.gameObject.SetParent(coinBox.recycleBin);
    }
}
}
