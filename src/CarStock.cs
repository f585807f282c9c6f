/*
 * Base component for a car in play. It holds the car's speed, pedal, steering delta and drift
 * state, and its place on the road in the nested PositionInfo: cell, cell index, sideways shift
 * and distance into the cell. TotalMoved turns that place into a distance along the whole road,
 * and DistanceAbsFrom compares two cars with it. UpdateBounds gathers the world bounds of the mesh
 * renderers under Geometry/Body. Awake must create mPosInfo before cellIndex, cell or TotalMoved
 * are used, and OnDestroy nulls it.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Content;
using System.Collections.Generic;

namespace RALNEZO
{
    public class CarStock
        : DCIngameMonoFast
    {
        #region Enum|Struct
        /// <summary>
        /// A car's position on the road, kept relative to its current cell.
        /// </summary>
        public class PositionInfo
        {
            /// <summary> road </summary>
            public long             cellIndex;
            /// <summary> reference to road cell mono </summary>
            private Cell            _cell;
            /// <summary> 다음 cell과의 연결을 위한 좌우 위치 이동 조절. 음수 왼쪽, 양수 오른쪽 </summary>
            public float            shiftDist;
            /// <summary> distance from central point of cell to a point I. </summary>
            public float            centralDist;

            public PositionInfo()
            {}

            public Cell cell
            {
                get
                {
                    return this._cell;
                }
                // centralDist resets to 0 only when the car moves from one non-null cell to a
                // different one. Assigning the first cell after Init, or the same cell again,
                // keeps the current distance.
                set
                {
                    if (null != this._cell &&
                        this._cell != value)
                    {
                        this.centralDist = 0.0f;
                    }

                    this._cell = value;
                }
            }

            /// <summary> total - centeral distance from a car that is positioned </summary>
            public float remainedCentralDist
            {
                // Requires a non-null cell. Example: track length 50 with centralDist 20 leaves
                // 30.
                get
                {
                    return this.cell.track.lengthAbs - this.centralDist;
                }
            }

            /// <summary>
            /// Clearing cell first means the next assignment does not zero centralDist, so the
            /// starting value from Open survives.
            /// </summary>
            public void Init()
            {
                this.cell = null;
                Open();
            }

            public void Open()
            {
                this.cellIndex = 0;
                this.shiftDist = 0;
                // A fresh position starts one build-time cell radius into the cell, not at 0.
                this.centralDist = MonoSingletonUndying<Pref>.Inst.cellCreation.buildtime.cellRadius;
            }

            public void Close()
            {}

            public void Dispose()
            {
                this.cell = null;
            }
        }

        # endregion Enum|Struct

        #region Private Variables| Protected

        protected Define.Car    mType;
        protected long          mVehicleGid = 0;

        protected RALNEZO.Content.IFlyweight     miFlyweigth;

        /// <summary> 흔들림을 적용하지 않는, 순수한 현재 속도 </summary>
        protected float         mCurSpeed;
        /// <summary> 차량 최대 속력의 percentage </summary>
        protected float         mSpeedFactor;

        protected float         mAccelPedal = 0.0f;

        // difference between prev-angle and current-angle.
        protected float         mAngleDelta = 0.0f;
        protected float         mSpeedDelta = 0.0f;

        // If true, an object is downhill driving.
        protected bool          mReverseDrive = false;

        #region Geometry
        // fisical 사이즈 보정및 회전등의 생성 작업 후 리소스ID 가 보관되어 있는 객체.
        protected GameObject    geometry;
        // geometry 를 타겟방향으로 회전하기 위한 쿼터니온.
        public Quaternion       geomRotTarget = Quaternion.identity;
        #endregion Geometry


        protected bool						mIsInDrift = false;
        protected double					mPrevTotalMoved = 0.0;

        /// <summary>
        /// Defaults: maximum speed 60 and no forced ceiling (float.MaxValue). The setters below
        /// clamp negative values to 0.
        /// </summary>
        protected float						mMaxSpeed = 60.0f;
        protected float						mForcedMaxSpeed = float.MaxValue;
        protected float						mSpeedModifyFactor = 1.0f;
        protected Vector3					mWorldDelta = Vector3.zero;
        protected Vector3					_prevPos = Vector3.zero;

        protected CarStock.PositionInfo		mPosInfo = null;
        #endregion Private Variables| Protected


        public Define.Car type
        {
            set
            {
                this.mType = value;
            }
            get
            {
                return this.mType;
            }
        }

        public long VehicleGid
        {
            get
            {
                return this.mVehicleGid;
            }
            set
            {
                this.mVehicleGid = value;
            }
        }

        public RALNEZO.Content.IFlyweight iFlyweight
        {
            get
            {
                return this.miFlyweigth;
            }
            set
            {
                this.miFlyweigth = value;
            }
        }

        /// <summary>
        /// Restrict OP + RandLevel
        /// </summary>
        public float curSpeed
        {
            set
            {
                // Negative speeds are stored as 0; for example, -3 becomes 0.
                this.mCurSpeed = 0 <= value ? value : 0;
            }
            get
            {
                return this.mCurSpeed;
            }
        }

        /// <summary> 이 값이 max speed 값을 넘을 수 있다. </summary>
        public float forcedMaxSpeed
        {
            set
            {
                this.mForcedMaxSpeed = 0 <= value ? value : 0;
            }
            get
            {
                return this.mForcedMaxSpeed;
            }
        }

        public float speedModifyFactor
        {
            set
            {
                this.mSpeedModifyFactor = 0 <= value ? value : 0;
            }
            get
            {
                return this.mSpeedModifyFactor;
            }
        }

        public bool IsInDrift
        {
            get
            {
                return this.mIsInDrift;
            }
        }

        public float maxSpeed
        {
            get
            {
                return this.mMaxSpeed;
            }
            set
            {
                this.mMaxSpeed = value;
            }
        }

        /// <summary>
        /// 차량 최대 속력의 percentage
        /// </summary>
        public float SpeedFactor
        {
            get
            {
                return this.mSpeedFactor;
            }
            set
            {
                this.mSpeedFactor = value;
            }
        }

        /// <summary>
        /// While the object is active, this recomputes cell.totalLength minus the distance left in
        /// the cell and caches it. Example: totalLength 1000, track length 50 and centralDist 20
        /// give 1000 - 30 = 970. While inactive, the last cached value is returned. Requires cell
        /// to be set while active.
        /// </summary>
        public double TotalMoved
        {
            get
            {
                if (base.gameObject.activeInHierarchy)
                {
                    this.mPrevTotalMoved = this.cell.totalLength - this.posInfo.remainedCentralDist;
                }
                return this.mPrevTotalMoved;
            }
        }

        public CarStock.PositionInfo posInfo
        {
            get
            {
                return this.mPosInfo;
            }
        }

        public Vector3 worldDelta
        {
            get
            {
                return this.mWorldDelta;
            }
            set
            {
                this.mWorldDelta = value;
            }
        }

        public float speedDelta
        {
            set
            {
                this.mSpeedDelta = value;
            }
            get
            {
                return this.mSpeedDelta;
            }
        }

        public float angleDelta
        {
            set
            {
                this.mAngleDelta = value;
            }
            get
            {
                return this.mAngleDelta;
            }
        }

        public bool reverseDrive
        {
            get
            {
                return this.mReverseDrive;
            }
            set
            {
                this.mReverseDrive = value;
            }
        }

        /// <summary>
        /// Virtual so derived cars can supply their own lane number.
        /// </summary>
        public virtual int laneNum { get; set; }


        public long cellIndex
        {
            get
            {
                return this.mPosInfo.cellIndex;
            }
            set
            {
                // Setting the index also looks up the matching cell through CellManager. Both go
                // through PositionInfo.cell, so its centralDist reset rule applies.
                this.mPosInfo.cellIndex = value;
                this.mPosInfo.cell = CellManager.Inst.GetCell(this.mPosInfo.cellIndex);
            }
        }

        public Vector3 prevPos
        {
            get
            {
                return this._prevPos;
            }
            set
            {
                this._prevPos = value;
            }
        }

        #region For Derived class
        public float accelPedal
        {
            get
            {
                return this.mAccelPedal;
            }
            set
            {
                this.mAccelPedal = value;
            }
        }
        #endregion For Derived class

        public Cell cell
        {
            set
            {
                // Value must be non-null because its index is read straight after. This keeps cell
                // and cellIndex in step.
                this.mPosInfo.cell = value;
                this.mPosInfo.cellIndex = this.mPosInfo.cell.index;
            }
            get
            {
                return this.mPosInfo.cell;
            }
        }

        # region Unity Event

        /// <summary>
        /// Derived overrides must call this so mPosInfo exists before any position access.
        /// </summary>
        protected virtual void Awake()
        {
            this.mPosInfo = new CarStock.PositionInfo();
            this.mPosInfo.Init();
        }

        protected virtual void OnEnable()
        {}

        protected virtual void OnDisable()
        {}

        protected virtual void OnDestroy()
        {
            this.mPosInfo.Dispose();
            this.mPosInfo = null;
        }

        # endregion Unity Event

        /// <summary>
        /// Walks the Geometry/Body hierarchy and collects its mesh renderers through
        /// CollectMeshRenderer. It grows the world-space bounds by each one, then drops the
        /// temporary list.
        /// </summary>
        public void UpdateBounds()
        {
            this.bounds = new Bounds();
            Transform meshTx = base.transform.Find("Geometry/Body");

            TransformEx.Recursive(meshTx, CollectMeshRenderer);
            foreach (Renderer renderer in this.renderList)
            {
                this.bounds.Encapsulate(renderer.bounds);
            }

            this.renderList.Clear();
            this.renderList = null;
        }

        /// <summary>
        /// Exists only during UpdateBounds. CollectMeshRenderer creates it on first use.
        /// </summary>
        private LinkedList<MeshRenderer> renderList = null;
        /// <summary>
        /// World-space bounds. CameraControl2 reads PlayerStock.Inst.bounds.max.y to set camera and
        /// look heights.
        /// </summary>
        public Bounds bounds = new Bounds();

        private void CollectMeshRenderer(GameObject go)
        {
            MeshRenderer renderer = go.GetComponent<MeshRenderer>();
            if (null == renderer)
            {
                return;
            }

            if (null == this.renderList)
            {
                this.renderList = new LinkedList<MeshRenderer>();
            }

            this.renderList.AddLast(renderer);
        }

        /// <summary>
        /// The base behaviour runs at full maximum speed. Derived cars can override it.
        /// </summary>
        public virtual void UpdateSpeed()
        {
            this.curSpeed = this.maxSpeed;
        }

        public virtual void InstancBoost()
        {}

        public virtual void BoostCancel()
        {}

        public int maxDurability = 1;
        public int curDurability = 1;


        /// <summary>
        /// Result is signed: positive when this car is further along the road than the other.
        /// Example: 970 against 900 gives 70. A null other car gives 0.
        /// </summary>
        public float DistanceAbsFrom(CarStock otherStock)
        {
            if (null == otherStock)
            {
                return 0.0f;
            }

            double otherTotalMoved = otherStock.TotalMoved;
            double myTotalMoved = this.TotalMoved;

            float DistanceAbs = (float)(myTotalMoved - otherTotalMoved);
            return DistanceAbs;
        }
    }
}
