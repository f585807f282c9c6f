/*
 * Queues building placements per cell and turns a limited number of them into pooled objects each
 * frame. Allocate(cell) starts a coroutine that walks the position layers one per frame and hands
 * each to the line, arc or line-arc allocator for the cell's track. Those allocators call Reserve,
 * which files each placement under its cell, keyed by squared distance from the track start.
 * Update creates objects from the oldest cell's list, nearest first. Withdraw returns a cell's
 * buildings to the pool and drops its pending placements when that cell is deallocated or when the
 * player leaves through an entrance gate.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO
{
    public class BuildingAllocator : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Holds the pending placements for one cell; the SortedList keys are squared distances, so
        /// they must be unique and are taken in ascending order.
        /// </summary>
        public class ReservedPerCell
        {
            public long cellIndex;
            public SortedList buildings;

            public ReservedPerCell()
            {
                buildings = new SortedList();
            }

            public void Dispose()
            {
                buildings.Clear();
                buildings = null;
            }
        }
        
        public static BuildingAllocator Inst = null;

        private System.Collections.Generic.LinkedList<ReservedPerCell> reservedPerCells = new System.Collections.Generic.LinkedList<ReservedPerCell>();
        private System.Collections.Generic.List<GameObject> cellObjList = new System.Collections.Generic.List<GameObject>();

        void Awake()
        {
            // Only one instance may exist, since allocators reach it through Inst.
            Evaluation.ASSERT(null == Inst, "null != BuildingAllocator.Inst");
            Inst = this;
        }

        void OnDestroy()
        {
            Inst = null;

            if( null != reservedPerCells )
            {
                foreach( var v in reservedPerCells )
                {
                    v.Dispose();
                }

                reservedPerCells.Clear();
                reservedPerCells = null;
            }

            cellObjList.Clear();
            cellObjList = null;
        }

        void OnEnable()
        {
            PassingCell.Register( this );
            PreCellDeallocation.Register( this );
        }

        void OnDisable()
        {
            PassingCell.Unregister( this );
            PreCellDeallocation.Unregister( this );
        }

        void Update()
        {
            var node = reservedPerCells.First;

            // Truncated to an int: deployPerSec 120 at deltaTime 0.016 gives 1.92, so one building
            // is placed this frame, and a product below 1 places nothing.
            var capAmount = (int)( MonoSingletonUndying<Pref>.Inst.building.deployPerSec * Time.deltaTime );

            for( int i=0; i<capAmount && null != node; i++ )
            {
                var reservedPerCell = node.Value;

                var memo = (BuildingMemento)reservedPerCell.buildings.GetByIndex(0);

                reservedPerCell.buildings.RemoveAt(0);

                Capture(memo);

                if( 0 == reservedPerCell.buildings.Count )
                {
                    reservedPerCell.Dispose();
                    // node is always the list head here, so advancing it and removing the first
                    // entry keep the two in step.
                    node = node.Next;

                    reservedPerCells.RemoveFirst();
                }
            }
        }

        /// <summary>
        /// Creates the object through the factory, places it and registers it with its cell so
        /// Withdraw can release it later.
        /// </summary>
        private GameObject Capture(BuildingMemento m)
        {
            var go = BuildingFactory.Inst.Capture(m.prefabInfo);
            if (null != go)
            {
                go.transform.position = m.pos;
                go.transform.rotation = m.rot;

                m.cell.RegisterBuilding(go);
            }

            return go;
        }

        public void OnEvent(IEvent iEvent)
        {
            if(iEvent.GetType() == typeof(PreCellDeallocation))
            {
                var ev = iEvent as PreCellDeallocation;
                Withdraw(ev.cell);
            }
            else if( iEvent is PassingCell )
            {
                var ev = iEvent as PassingCell;

                if (ev.stock.type != Define.Car.Player)
                    return;

                if (ev.isEnter)
                    return;

                if (ev.gateGo.tag != "EntranceGate")
                    return;

                if (null == ev.cell.prev)
                    return;

                // The player leaving through the entrance gate of a cell withdraws the cell before
                // it, not the one being passed.
                Withdraw(ev.cell.prev);
            }
        }

        /// <summary>
        /// cell의 world에 얻어진 buildings들을 모두 반환한다.
        /// </summary>
        public void Withdraw(Cell cell)
        {            
            var holder = cell.transform.FindChild("BuildingHolder/Merge");

            // 이미 병합되어있거나 캡처되어지지 않았으면 종료..
            if (null == cell.buildings || null != holder )
                return;


            // With the BuildingsMerge debug flag set, all children of BuildingHolder are merged
            // into it before release.
            if (BinaryProperty.debugVars.ContainsKey("BuildingsMerge"))
            {
                var holders = cell.transform.FindChild("BuildingHolder");
                foreach (Transform t in holders)
                {
                    cellObjList.Add(t.gameObject);
                }
                Utility.Merge(cellObjList, holders);
                cellObjList.Clear();
            }


            var factory = BuildingFactory.Inst;

            // 이번 셀에서 넘겨준 월드들의 buildingHolder들을 다시 풀에 반환한다.
            for (var node = cell.buildings.First; null != node; node = node.Next)
            {
                var go = node.Value;

                factory.Release(ref go);
            }

            cell.buildings.Clear();
            // A null list marks the cell as withdrawn, so a second Withdraw returns early.
            cell.buildings = null;

            // 포착이 제대로 되지 않아서 예약된거있으면 제거해줌
            for ( var node = reservedPerCells.First; null != node; node = node.Next)
            {
                var reservedPerCell = node.Value;

                // Only the first matching reservation is removed; Reserve keeps at most one entry
                // per cell index.
                if( reservedPerCell.cellIndex == cell.index )
                {
                    reservedPerCell.Dispose();
                    reservedPerCells.Remove(node);
                    break;
                }
            }
        }

        public void Allocate(Cell cell)
        {
            if (BinaryProperty.debugVars.ContainsKey("DisableAllBuildings"))
                return;

            Transform holder = cell.transform.FindChild("BuildingHolder");
            
            // A holder that already has children counts as allocated, so repeated calls do
            // nothing.
            if (0 != holder.childCount)
                return;

            StartCoroutine(AllocateStart(cell));
        }

        public void Reserve(BuildingMemento m)
        {
            // Placements on the large layer skip the queue and are created at once.
            if(m.prefabInfo.layer == MonoSingletonUndying<Layers>.Inst.defaultLargeLayer)
            {
                Capture(m);
                return;
            }

            ReservedPerCell reservedPerCell = null;

            // Searched from the newest entry backwards; a new entry is created only when no entry
            // has this cell's index.
            for (var node = reservedPerCells.Last; null != node; node = node.Previous)
            {
                if (m.cell.index == node.Value.cellIndex)
                {
                    reservedPerCell = node.Value;
                    break;
                }
            }

            if (null == reservedPerCell)
            {
                reservedPerCell = new ReservedPerCell();
                reservedPerCell.cellIndex = m.cell.index;

                reservedPerCells.AddLast(reservedPerCell);
            }
            
            var diff = m.cell.track.start - m.pos;
            var distKey = diff.sqrMagnitude;
            while (reservedPerCell.buildings.Contains(distKey))
            {
                // Raises a clashing key by 1% until it is unique: 100 becomes 101, then 102.01.
                distKey += distKey * 0.01f;
            }
            reservedPerCell.buildings.Add( distKey, m );
        }

        private IEnumerator AllocateStart(Cell cell)
        {
            string[] poses = System.Enum.GetNames(typeof(Define.ObjectPositionLayer));

            bool skipNearLayer = BinaryProperty.debugVars.ContainsKey("DisableNearBuildings");
            bool skipEdgeLayer = BinaryProperty.debugVars.ContainsKey("DisableEdgeBuildings");

            foreach (string s in poses)
            {
                // Names are parsed back into values, so every layer is visited in the enum's value
                // order.
                var layer = (Define.ObjectPositionLayer)System.Enum.Parse(typeof(Define.ObjectPositionLayer), s);

                bool skip = false;

                if (GameStartingInfo.quality == Define.Quality.Low)
                {
                    if( Define.ObjectPositionLayer.OnNear == layer )
                        skip = true;

                    if( Define.ObjectPositionLayer.OnEdge == layer )
                        skip = true;
                }

                if( Define.ObjectPositionLayer.OnNear == layer && skipNearLayer )
                {
                    skip = true;
                }

                if( Define.ObjectPositionLayer.OnEdge == layer && skipEdgeLayer )
                {
                    skip = true;
                }

                if (!skip)
                    Allocate(layer, cell);

                // Yields after every layer, skipped or not, so a cell's layers are spread over
                // frames.
                yield return null;
            }
        }

        private void Allocate(Define.ObjectPositionLayer layer, Cell cell)
        {
            var cellCreationPref = MonoSingletonUndying<Pref>.Inst.cellCreation.buildtime;
            var trackPref = MonoSingletonUndying<Pref>.Inst.track.buildtime;
            var cellRadius = cellCreationPref.cellRadius;
            var trackHalfWidth = trackPref.trackHalfWidth;
            
            // For example, half width 4 and primaryDist 10 give an OnFar offset of 14; layers
            // other than OnFar and OnNear use the half width alone.
            var offset = trackHalfWidth;

            switch (layer)
            {
                case Define.ObjectPositionLayer.OnFar:
                    offset += MonoSingletonUndying<Pref>.Inst.building.buildtime.primaryDist;
                    break;

                case Define.ObjectPositionLayer.OnNear:
                    offset += MonoSingletonUndying<Pref>.Inst.building.buildtime.secondaryDist;
                    break;
            }

            if (false == MonoSingletonUndying<Pref>.Inst.debug.enableBuilding)
                return;

            // Straight tracks are filled over the cell diameter.
            float len = cellRadius * 2;
            Transform holder = cell.buildingHolder;
            
            // A track whose type has the Line bit goes to LineAllocator even if the Arc bit is
            // also set; LineArcAllocator is reached only when neither bit is set.
            if ((cell.track.type & Define.Track.Line) != 0)
            {
                LineAllocator.Alloc(layer, cell, offset, len, holder, true);
            }
            else if ((cell.track.type & Define.Track.Arc) != 0)
            {
                ArcAllocator.Alloc(layer, cell, offset, holder);
            }
            else
            {
                LineArcAllocator.Alloc(layer, cell, offset, holder);
            }
        }
    }

}
