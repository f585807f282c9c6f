/*
 * Represents one deployed piece of road: a track shape in the cell's local space, holder
 * transforms for buildings, traffic, HUVs and random boxes, and links to neighbouring cells
 * through next and prev. Queries take a world point, convert it into local space, hand it to the
 * ITrack to measure, snap or move, and convert the result back, so the transform and the track
 * must describe the same cell. A move that runs past the end of a cell continues recursively in
 * next, or in prev when going backwards, with the distance still left. Start hooks the cell into
 * console and weather events, and OnDestroy removes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
	public class Cell : MonoBehaviour, EventManager.IHandler {

		/// <summary>
		/// The factory's road and outside textures go onto these renderers' shared materials, so
		/// every object using those materials sees the change.
		/// </summary>
		public UnityEngine.Renderer roadRender;
		public UnityEngine.Renderer outsideRender;

		/// <summary>
		/// ParallelMove follows next and ParallelMoveInverse follows prev; a null link stops the
		/// walk at this cell.
		/// </summary>
		private Reference<Cell> _next = new Reference<Cell>();
		private Reference<Cell> _prev = new Reference<Cell>();
		public Cell next { get{ return _next.Get(); } set{ _next.Set(value); } }
		public Cell prev { get{ return _prev.Get(); } set{ _prev.Set(value); } }

		/// <summary>
		/// idx starts at 0 and is advanced before it is used, so the first track command applies
		/// the second shader name.
		/// </summary>
		private string[] shaders;
		private int idx;

		// deploy 됐을 때 대입된다.
		private long _index = 0;
		public long index
		{
			get{ return _index; }
			set{ _index = value; }
		}

		// deploy 됐을 때 대입된다.
		private double _totalLength = 0;
		public double totalLength { get{ return _totalLength; } }

		private ITrack _track = null;
		public ITrack track {
			get{ return _track; }
			set{ _track = value; }
		}
	
		// World distance has value of "this.localPosOfCell - p.localPosOfCell"
		private Vector3 _localPosOfNextCell = Vector3.zero;
		public Vector3 localPosOfNextCell {
			get{ return _localPosOfNextCell; }
			set{ _localPosOfNextCell = value; }
		}
	
		// 트랙마다 존재하며 상위 건물을 관리한다.
		private Transform _buildingHolder;
		public Transform buildingHolder { get{ return _buildingHolder; } }

		// 트랙마다 존재하며 traffic을 관리한다.
		private Transform _trafficHolder;
		public Transform trafficHolder { get{ return _trafficHolder; } }

		// 트랙마다 존재하며 HUV를 관리한다.
		private Transform _huvHolder;
		public Transform huvHolder { get{ return _huvHolder; } }

		// 트랙마다 존재하며 random box를 관리한다.
		private Transform _randomboxHolder;
		public Transform randomboxHolder { get{ return _randomboxHolder; } }

		
		// 생성될 건물은 미리 들고 있는다.
		private System.Collections.Generic.LinkedList<GameObject> _buildings = null;
		/// <summary>
		/// Stays null until BuildingAllocate runs; RegisterBuilding appends to it.
		/// </summary>
		public System.Collections.Generic.LinkedList<GameObject> buildings { get{ return _buildings; } set{ _buildings = value; } }

		public void Start()
		{
			_buildingHolder = transform.Find("BuildingHolder");
			_trafficHolder = transform.Find("TrafficHolder");
			_huvHolder = transform.Find("HUVHolder");
			_randomboxHolder = transform.Find("RandomBoxHolder");
			
			Evaluation.ASSERT(_randomboxHolder);
			Evaluation.ASSERT(_buildingHolder);
			Evaluation.ASSERT(_trafficHolder);
			Evaluation.ASSERT(_huvHolder);
			ConsoleEvent.Register(this);
			WeatherChanged.Register (this);
			ConsoleEvent.Register(this);

			// CellFactory.Inst must exist before any cell starts. Writing through sharedMaterial
			// changes the material that all users share, not a per-cell copy.
			roadRender.sharedMaterial.mainTexture = CellFactory.Inst.roadTex;
			outsideRender.sharedMaterial.mainTexture = CellFactory.Inst.outsideTex;
		}

		public void OnDestroy()
		{
			ConsoleEvent.Unregister(this);
			WeatherChanged.Unregister(this);
			ConsoleEvent.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is ConsoleEvent) {
				var e = iEvent as ConsoleEvent;
				if(e.consoleType == Define.ConsoleAction.CommandInput) {
					if("building" != e.command) {
						return;
					}
					
					// The first child's current state decides the toggle: if it is active, every
					// child is switched off. The new state is reported to the console as True or
					// False.
					if ( null != _buildingHolder 
						&& 0 != _buildingHolder.childCount ) {
						var active = _buildingHolder.GetChild(0).gameObject.activeInHierarchy;
						active = !active;
						foreach (Transform child in _buildingHolder) {
							child.gameObject.SetActive(active);
						}
						
						Console.ConsoleManager.OnSucceed(e.command, active.ToString());
					}
				}
			}
			else if (iEvent is WeatherChanged) {
				var e = iEvent as WeatherChanged;
				// The Road material is swapped for the one the event's track supplies. The main
				// texture, read beforehand, is put back, so the road keeps its texture.
				var go = transform.FindChild("Road").gameObject;
				var mr = go.GetComponent<MeshRenderer>();

				var t = mr.sharedMaterial.mainTexture;
				MaterialHelper.Set(mr, e.track.material);
				MaterialHelper.Get(mr).mainTexture = t;
			}
			// consoleMessage
			else if (iEvent is ConsoleEvent) {
				var e = iEvent as ConsoleEvent;
				if(e.consoleType != Define.ConsoleAction.CommandInput) {
					return;
				}
				
				ProcessConsoleCommand(e.command, e.args);
			}
		}

		/// <summary>
		/// Acts only on the track command with at least one argument; the argument values are not
		/// read.
		/// </summary>
		private void ProcessConsoleCommand(string cmd, string[] args)
		{
			if("track" != cmd) {
				return;
			}
			
			if(args == null || args.Length == 0) {
				return;
			}
			
			if(shaders == null) {
				shaders = new string[] {
					"Reflective/Diffuse",
					"Reflective/Bumped Diffuse",
					"Reflective/Bumped Unlit",
					"Reflective/Bumped VertexLit"
				};
			}
			
			
			// idx cycles 1, 2, 3, 0, ..., so each command moves the Road's shared material to the
			// next of the four shaders.
			idx += 1;
			if(idx == 4) {
				idx = 0;
			}
			
			var go = transform.FindChild("Road").gameObject;
			var mr = go.GetComponent<MeshRenderer>();
			mr.sharedMaterial.shader = Shader.Find(shaders[idx]);
			Dev.Log.Normal("Track shader : " + shaders[idx]);
		}

		public void OnDeployed(long index)
		{
			// Index 0 counts half of its own length, a positive index adds its own full length to
			// prev's total, and a negative index gets 0. With every track 10 long, cells 0, 1 and
			// 2 get 5, 15 and 25. For a positive index, prev must already be deployed.
			this.index = index;
			this.name = string.Format("Cell_{0}", index);
			Utility.SetActiveRecursive(this.gameObject, true);

			if (index == 0) {
				_totalLength = this.track.lengthAbs * 0.5f;
			}
			else if ( 0 < index ) {
				_totalLength = prev._totalLength + track.lengthAbs;
			}
			else {
				_totalLength = 0;
			}
		}

		public void DeepCopyTo(Cell target)
		{
			// Gives target its own track built from this one, including the raw drift track,
			// resets its index and re-finds three holders under target's own transform. Links,
			// building list, random box holder and total length are not written.
			target._index = 0;
			target._track = ITrack.Create(_track);
			target._track.SetRawDriftTrack(_track.GetRawDriftTrack());
			target._localPosOfNextCell = _localPosOfNextCell;
			target._buildingHolder = target.transform.Find("BuildingHolder");
			target._trafficHolder = target.transform.Find("TrafficHolder");
			target._huvHolder = target.transform.Find("HUVHolder");
		}
	
		// Use it, Building allocator.
		public void RegisterBuilding(GameObject building)
		{
			// The building's current position and rotation are read as an offset from this cell,
			// then rotated and applied under BuildingHolder. For a cell at (100,0,0) turned 90°
			// about Y, a building at (0,0,10) ends at (110,0,0).
			var localPos = building.transform.position;
			var localRot = building.transform.rotation;
			localPos = transform.rotation * localPos;

			GameObjectEx.SetParent(building, _buildingHolder);
			building.transform.rotation = transform.rotation * localRot;
			building.transform.position = transform.position + localPos;
			
			_buildings.AddLast(building);
		}

		public Vector3 GetCatmulControlPoint()
		{
			return Vector3.zero;
		}

		public bool IsOnSurface(Vector3 worldPoint, bool transformToLocal)
		{
			// Points outside the renderer bounds, grown by 1 in height (half above, half below),
			// are rejected before the track is asked. With transformToLocal false, the caller must
			// already pass local coordinates.
			var bounds = new Bounds();
			bounds = renderer.bounds;
			bounds.Expand(new Vector3(0, 1.0f, 0));
			if (!bounds.Contains(worldPoint)) {
				return false;
			}

			var localPoint = worldPoint;
			if (transformToLocal) {
				localPoint = transform.InverseTransformPoint(worldPoint);
			}

			return track.IsOnSurface(localPoint);
		}

		public bool SnapToCenter(Vector3 worldPoint, out Vector3 snapPoint, out Vector3 trackDir)
		{
			// Outside the same bounds test, the method returns false with both outputs zero.
			// Otherwise the snapped point and the direction are turned back into world space.
			snapPoint = Vector3.zero;
			trackDir = Vector3.zero;
			var bounds = new Bounds();
			bounds = renderer.bounds;
			bounds.Expand(new Vector3(0, 1.0f, 0));
			if (!bounds.Contains(worldPoint)) {
				return false;
			}

			var localPoint = transform.InverseTransformPoint(worldPoint);
			track.SnapToCenter(localPoint, out snapPoint, out trackDir);
			trackDir = transform.rotation * trackDir;
			snapPoint = transform.TransformPoint(snapPoint);

			return true;
		}

		public float DistanceFromCenterLine(Vector3 worldPoint)
		{
			// There is no bounds test here, so any point is measured against this cell's track.
			var localPoint = transform.InverseTransformPoint(worldPoint);
			return track.Distance(localPoint);
		}

		public Vector3 ParallelMove(Vector3 worldPoint, float moveScalar, ref CarStock.PositionInfo posInfo, out Quaternion rotation)
		{
			// posInfo.cell is overwritten by each cell visited, so it ends as the cell where the
			// move stops. When less distance is left here than moveScalar and next exists, the
			// move resumes at the parallel exit point with the rest: 3 left and a move of 10 hands
			// 7 to next. Without next, the whole move stays on this track.
			posInfo.cell = this;
			var localPoint = transform.InverseTransformPoint(worldPoint);
			float remained = _track.Remained(localPoint);
			if( remained < moveScalar && null != next ) {
				var exitPoint = _track.ParallelExitPoint(localPoint);
				var worldExitPoint = transform.TransformPoint(exitPoint);
				var leftLen2 = moveScalar - remained;
				return next.ParallelMove(worldExitPoint, leftLen2, ref posInfo, out rotation);
			}

			var result = _track.ParallelMove(localPoint, moveScalar, out rotation, ref posInfo);
			result = transform.TransformPoint(result);
			rotation = transform.rotation * rotation;
			return result;
		}

		public Vector3 ParallelMove(Vector3 worldPoint, float moveScalar)
		{
			// The same walk without position info or rotation; PrototypeBuilder steps along a new
			// cell with it.
			var localPoint = transform.InverseTransformPoint(worldPoint);
			float remained = _track.Remained(localPoint);
			if( remained < moveScalar && null != next ) {
				var exitPoint = _track.ParallelExitPoint(localPoint);
				var worldExitPoint = transform.TransformPoint(exitPoint);
				var leftLen2 = moveScalar - remained;
				return next.ParallelMove(worldExitPoint, leftLen2);
			}

			var result = _track.ParallelMove(localPoint, moveScalar);
			result = transform.TransformPoint(result);
			return result;
		}
		
		public Vector3 ParallelMove(Vector3 worldPoint, float moveScalar, out Cell cell)
		{
			// The same walk; cell reports where the move ends.
			cell = this;
			var localPoint = transform.InverseTransformPoint(worldPoint);
			float remained = _track.Remained(localPoint);
			if( remained < moveScalar && null != next ) {
				var exitPoint = _track.ParallelExitPoint(localPoint);
				var worldExitPoint = transform.TransformPoint(exitPoint);
				var leftLen2 = moveScalar - remained;
				return next.ParallelMove(worldExitPoint, leftLen2, out cell);
			}

			var result = _track.ParallelMove(localPoint, moveScalar);
			result = transform.TransformPoint(result);
			return result;
		}

		public Vector3 ParallelMoveInverse(Vector3 worldPoint, float moveScalar, ref CarStock.PositionInfo posInfo, out Quaternion rotation)
		{
			// Mirror of the forward walk: distance is measured toward the cell's start with
			// RemainedInverse, and any excess continues in prev.
			posInfo.cell = this;
			var localPoint = transform.InverseTransformPoint(worldPoint);
			float remained = _track.RemainedInverse(localPoint);
			if( remained < moveScalar && null != prev ) {
				var exitPoint = _track.ParallelExitPointInverse(localPoint);
				var worldExitPoint = transform.TransformPoint(exitPoint);
				var leftLen2 = moveScalar - remained;
				return prev.ParallelMoveInverse(worldExitPoint, leftLen2, ref posInfo, out rotation);
			}

			var result = _track.ParallelMoveInverse(localPoint, moveScalar, out rotation, ref posInfo);
			result = transform.TransformPoint(result);
			rotation = transform.rotation * rotation;
			return result;
		}

		public Vector3 ParallelMoveInverse(Vector3 worldPoint, float moveScalar)
		{
			var localPoint = transform.InverseTransformPoint(worldPoint);
			float remained = _track.RemainedInverse(localPoint);
			if( remained < moveScalar && null != prev ) {
				var exitPoint = _track.ParallelExitPointInverse(localPoint);
				var worldExitPoint = transform.TransformPoint(exitPoint);
				var leftLen2 = moveScalar - remained;
				return prev.ParallelMoveInverse(worldExitPoint, leftLen2);
			}
			
			var result = _track.ParallelMoveInverse(localPoint, moveScalar);
			result = transform.TransformPoint(result);
			return result;
		}
		
		public Vector3 ParallelMoveInverse(Vector3 worldPoint, float moveScalar, out Cell cell)
		{
			cell = this;
			var localPoint = transform.InverseTransformPoint(worldPoint);
			float remained = _track.RemainedInverse(localPoint);
			if( remained < moveScalar && null != prev ) {
				var exitPoint = _track.ParallelExitPointInverse(localPoint);
				var worldExitPoint = transform.TransformPoint(exitPoint);
				var leftLen2 = moveScalar - remained;
				return prev.ParallelMoveInverse(worldExitPoint, leftLen2, out cell);
			}

			var result = _track.ParallelMoveInverse(localPoint, moveScalar);
			result = transform.TransformPoint(result);
			return result;
		}

		public float Remained(Vector3 worldPoint)
		{
			// Local measure only; it never moves on into next.
			var localPoint = transform.InverseTransformPoint(worldPoint);
			var remained = _track.Remained(localPoint);
			return remained;
		}
		
		public float RemainedAbs(Vector3 worldPoint)
		{
			// The point is first snapped to the centre line; if it lies outside the bounds (a
			// gate puts the car in the cell while its point lies a few metres before the start
			// line), Remained is taken at the point itself, not at the origin.
			Vector3 snapped, _;
			if (!SnapToCenter(worldPoint, out snapped, out _))
				snapped = worldPoint;
			return Remained(snapped);
		}
		
		public void CreateDriftTracks(float offset)
		{
			// PrototypeBuilder passes trackHalfWidth minus driftLineOffset.
			track.CreateDriftTracks(offset);
		}

		public void GetDriftTracks(LinkedList<ITrack> tracks)
		{
			track.GetDriftTracks(transform, tracks);
		}
		
		// lazy allocation
		public void BuildingAllocate()
		{
			// The list is created only once. If BuildingAllocator.Inst was missing on that first
			// call, the cell keeps an empty list.
			if (null != _buildings) return;
			_buildings = new System.Collections.Generic.LinkedList<GameObject>();
			if (null != BuildingAllocator.Inst) {
				BuildingAllocator.Inst.Allocate(this);
			}
		}
	}
}
