/*
 * A plain class that owns one chain of ControlPoints, from firstCP to lastCP, describing a
 * continuous drift path over consecutive curve cells. Register turns a cell's drift tracks into
 * points and reshapes the tail where the old and new tracks meet. After any cell that yields
 * tracks, it ends the chain with a long straight dummy point, which the next Register removes
 * first. The first point, and with direction splitting on any point where the turn direction
 * flips, gets entry gates and input areas. Point triggers call OnPlayerPass, which reports
 * entering, passing and leaving to DriftPath, and OnRemove destroys every point.
 */
using UnityEngine;
using System.Collections.Generic;


namespace RALNEZO
{
public class Zone {
	public class Factory {
		private static int count = 0;
		/// <summary>
		/// Stores the incremented counter, so the first zone gets index 1. DriftPath matches zones
		/// by this index.
		/// </summary>
		public static Zone Create() { return new Zone() { index = Factory.count = Factory.count + 1 }; }
		/// <summary>
		/// Only clears the caller's reference, and DriftPath calls OnRemove beforehand to destroy
		/// the points.
		/// </summary>
		public static void Destroy(ref Zone zone) { zone = null; }
	}


	public	int index;
	public	static int counts = 0;

	// 첫 커브
	private Vector3 _startPos;
	public Vector3 startPos { get { return _startPos; } set { _startPos = value; }}
	private Cell _triggeredCell;
	public Cell triggeredCell { get { return _triggeredCell; } set { _triggeredCell = value; }}
	private long _startCellIndex;
	public long startCellIndex { get { return _startCellIndex; } set { _startCellIndex = value; }}
	private long _lastCellIndex;
	public long lastCellIndex { get { return _lastCellIndex; } set { _lastCellIndex = value; }}
	// 등록된 Cell들
	public ControlPoint firstCP;			// starting cp가 생성된 이후는 null이 아닐것
	public ControlPoint lastCP;			// starting cp가 생성된 이후는 null이 아닐것
	/// <summary>
	/// The last point the player passed inside this zone. It stays null until the player enters and
	/// is cleared again on leaving.
	/// </summary>
	public System.WeakReference currentCP = new System.WeakReference(null);


	/// <summary>
	/// Appends newPoint at the tail. The very first point of a zone always gets a drift entrance.
	/// Later non-dummy points get one only when splitting is on and the turn direction changes.
	/// </summary>
	private void RegisterControlPoint(ControlPoint newPoint, bool dummy)
	{
		Evaluation.ASSERT(newPoint);

		if (null == firstCP)
			firstCP = newPoint;

		var prevCP = lastCP;
		newPoint.Link(this, prevCP, null);
		lastCP = newPoint;

		if (null == prevCP)
			CreateDriftEnterance(newPoint);
		else
		{
			if (dummy == false)
			{
				if (MonoSingletonUndying<Pref>.Inst.drift.buildTime.splitDriftZoneWithDirection)
				{
					bool create = false;

					bool prevIsLine = prevCP.track.Is(Define.Track.Line);
					bool thisIsLine = newPoint.track.Is(Define.Track.Line);

					// 연속적인 비대칭 쌍에 대해서만 분리한다.
					if ((prevIsLine == true) && (thisIsLine == false))
					{
						// For a Line followed by an Arc, this looks back past the line, and past
						// at most one more line, for the arc to compare. Arc(cw), Line, Arc(ccw)
						// creates an entrance, while Arc(cw), Line, Arc(cw) does not.
						var prevprevCP = prevCP.prev.Target as ControlPoint;
						if (null != prevprevCP && prevprevCP.track.Is(Define.Track.Line))
							prevprevCP = prevprevCP.prev.Target as ControlPoint;

						// When no earlier point exists, the new arc is treated as a new corner.
						if (null == prevprevCP)
							create = true;
						else
						{
							if (prevprevCP.track.clockWise != newPoint.track.clockWise)
								create = true;
						}
					}
					else if ((prevIsLine == false) && (thisIsLine == true)) {}
					else
					{
						// Arc to Arc, and Line to Line, compare windings directly, while Arc to
						// Line never splits.
						if (prevCP.track.clockWise != newPoint.track.clockWise)
							create = true;
					}

					if (create)
					{
						CreateDriftEnterance(newPoint);
					}
				}
			}
		}
	}

	// 자신의 가장 마지막 CP에서 이을 수 있는 길이가 있는지 체크
	private void RegisterDummyControlPoint(Cell cell) {
		// Appends a straight track running 1000 times endDir beyond the tail's end, so an end
		// (0,0,10) with endDir (0,0,1) reaches (0,0,1010). lastCellIndex then takes the index of
		// the cell under the dummy's start, which is the old tail's end.
		Evaluation.ASSERT(lastCP);
		Evaluation.ASSERT(lastCP.track);

		Vector3 pos = lastCP.track.end + (lastCP.track.endDir * 1000);
		ITrack track = ITrack.Create(Define.Track.Line, lastCP.track.end, pos, Vector3.zero);
		CreateDummyPoint(cell, track);
		if (null != lastCP.cell)
			_lastCellIndex = lastCP.cell.index;
	}


	/// <summary>
	/// RemovePoint moves firstCP to the next point, so the loop empties the chain from the front.
	/// Each destroyed point also destroys its own input areas.
	/// </summary>
	public void OnRemove() {
		ControlPoint cp = firstCP;
		while(null != cp) {
			RemovePoint(ref cp);
			cp = firstCP;
		}
	}

	// 새로운 Cell에 대한 DriftPath 업데이트(Control point 생성/처분)
	public void Register(Cell newCell) {
		// When the cell yields no tracks, nothing changes and the existing dummy stays in place.
		LinkedList<ITrack> tracksToMake = new LinkedList<ITrack>();
		newCell.GetDriftTracks(tracksToMake);

		if (null == tracksToMake.First)
			return;
		
		// The dummy is the tail, so it is removed before new tracks attach to the real last point.
		// On a new zone, lastCP is null and this does nothing.
		RemoveDummyControlPoint();
		for (var node = tracksToMake.First; null != node; node = node.Next)
		{
			ITrack track = node.Value;
			// Zone 기원 커브 형성 
			if (null == lastCP)
			{
				// point 생성
				CreatePoint(newCell, track);
				
				// 착오
				if (null == lastCP || null == lastCP.cell)
				{
					// When no cell-backed point resulted, the code asserts and creates the point
					// once more.
					Evaluation.ASSERT(false);
					CreatePoint(newCell, track);
				}
				
				// The zone's start data is taken from its very first point.
				_triggeredCell		= newCell;
				_startCellIndex = lastCP.cell.index;
				_startPos			= lastCP.track.start;
			}
			else
			{
			// 이어지는 드리프트 커브
				Define.Track lastTrack	= lastCP.track.type & (Define.Track.Left | Define.Track.Right);
				// Masking keeps only the Left and Right bits, so the comparison ignores whether a
				// track is a line or an arc.
				Define.Track cellTrack	= track.type & (Define.Track.Left | Define.Track.Right);

				// 방향이 같으면 이어준다.
				if (lastTrack == cellTrack)
				{
					// This is the half-width minus driftLineOffset. With a half-width of 5 and an
					// offset of 1, CutHalf receives -4.
					var offset = MonoSingletonUndying<Pref>.Inst.track.buildtime.trackHalfWidth - MonoSingletonUndying<Pref>.Inst.drift.driftLineOffset;

					Vector3 pos			= newCell.prev.transform.position;
					Quaternion rotation = newCell.prev.transform.rotation;
					
					var track1		= null as ITrack;
					var track2		= null as ITrack;
					var track23		= null as ITrack;
					var track3		= null as ITrack;
					var track32		= null as ITrack;
					var track4		= null as ITrack;

					track2 = newCell.prev.track.CutHalf(false, pos, rotation, -offset);
					// track1 is built from lastCP before that point is removed. It keeps lastCP's
					// start and ends where track2 starts.
					track1 = ITrack.Create(lastCP.track.type, lastCP.track.start, track2.start, lastCP.track.center);
					
					{
						pos			= newCell.transform.position;
						rotation	= newCell.transform.rotation;
					}
					track3		= newCell.track.CutHalf(true, pos, rotation, -offset);
					track4		= track.CutHalf(false, Vector3.zero, Quaternion.identity, 0);

					// A straight bridge from track2.end to track3.start is added when either
					// cell's track is LineArc. It goes between cut2 and cut3 in both cases, and
					// only its name differs.
					if (newCell.prev.track.Is(Define.Track.LineArc)) {
						track23		= ITrack.Create(Define.Track.Line, track2.end, track3.start, Vector3.zero);
					}
					else if (newCell.track.Is(Define.Track.LineArc)) {
						track32		= ITrack.Create(Define.Track.Line, track2.end, track3.start, Vector3.zero);
					}
					
					// Replaces the old tail, whose shape track1 now carries.
					RemoveLastControlPoint();

					// A track1 of length 1 or less is dropped.
					if (null != track1 && track1.lengthAbs > 1)
					{
						var go1 = CreatePoint(newCell, track1);
						go1.name += "_cut1";
					}
					var go2 = CreatePoint(newCell, track2);
					go2.name += "_cut2";

					if (null != track23)
					{
						var go23 = CreatePoint(newCell, track23);
						go23.name += "_cut23";
					}
					if (null != track32)
					{
						var go32 = CreatePoint(newCell, track32);
						go32.name += "_cut32";
					}
					
					var go3 = CreatePoint(newCell, track3);
					go3.name += "_cut3";
					var go4 = CreatePoint(newCell, track4);
					go4.name += "_cut4";
				}
				else
				{
					// 방향이 다르면 tangent 루핑
					Vector3 intersect;
					// When the turn directions differ and the arcs intersect, the old arc is cut
					// at the crossing and the new one starts there.
					if (lastCP.track.ArcIntersect(track, out intersect))
					{
						ITrack track1 = lastCP.track;
						ITrack track1Cut = ITrack.Create(track1.type, track1.start, intersect, track1.center);
						ITrack track2 = ITrack.Create(track.type, intersect, track.end, track.center);

						RemoveLastControlPoint();

						var go1 = CreatePoint(newCell, track1Cut);
						go1.name += "_inter1";

						go1 = CreatePoint(newCell, track2);
						go1.name += "_inter2";
					}
					else
					{
						Vector3 tan1, tan2;
						// Without an intersection, the path runs along the old arc to tan1,
						// straight to tan2, then along the new arc.
						if (lastCP.track.CommonExternalTangent(track, out tan1, out tan2))
						{
							ITrack track1 = lastCP.track;
							ITrack tan		= ITrack.Create(track1.type, track1.start, tan1, track1.center);
							ITrack track2	= ITrack.Create(Define.Track.Line, tan1, tan2, Vector3.zero);

							ITrack track3	= ITrack.Create(track.type, tan2, track.end, track.center);

							RemoveLastControlPoint();

							var go1 = CreatePoint(newCell, tan);
							go1.name += "_tan1";
							go1 = CreatePoint(newCell, track2);
							go1.name += "_tan2";
							go1 = CreatePoint(newCell, track3);
							go1.name += "_tan3";
						}
						else
						{
							// When neither method applies, the old tail is kept and a straight
							// fill line joins its end to the new track's start.
							ITrack track1	= lastCP.track;
							ITrack track2	= ITrack.Create(Define.Track.Line, track1.end, track.start, Vector3.zero);
							ITrack track3	= track;
							
							var go2 = CreatePoint(newCell, track2);
							go2.name += "_fill";
							CreatePoint(newCell, track3);
						}
					}
				}
			}
		}

		// Appended after every cell that produced tracks, and removed again by the next Register.
		RegisterDummyControlPoint(newCell);
	}

	/// <summary>
	/// Walks backward from the tail and gives every point without a cell the cell under its track
	/// start. The search starts at newCell and goes back through prev, which covers points created
	/// before their cell existed.
	/// </summary>
	public void OnCellAllocated(Cell newCell)
	{
		if (null == newCell)
			return;

		var cp = lastCP;
		while(null != cp)
		{
			if (null == cp.cell)
			{
				Cell cell = FindCell(newCell, cp.track.start);
				cp.cell = cell;
			}

			cp = cp.prev.Target as ControlPoint;
		}
	}

	/// <summary>
	/// Appends as a non-dummy point, so this can create a drift entrance, and it draws the debug
	/// line when that option is on.
	/// </summary>
	private GameObject CreatePoint(Cell startingCell, ITrack track)
	{
		Cell cell = FindCell(startingCell, track.start);

		GameObject  cpObject	= ControlPoint.Factory.Create(track, cell);
		var			controlPoint= cpObject.GetComponent<ControlPoint>();
		RegisterControlPoint(controlPoint, false);
		
		if (MonoSingletonUndying<Pref>.Inst.debug.drawDriftLine)
			controlPoint.CreateLine();

		return cpObject;
	}
	/// <summary>
	/// The same as CreatePoint, but the point is registered as a dummy and gets no debug line.
	/// </summary>
	private GameObject CreateDummyPoint(Cell startingCell, ITrack track)
	{
		Cell cell = FindCell(startingCell, track.start);
		
		GameObject  cpObject	= ControlPoint.Factory.Create(track, cell);
		var			controlPoint= cpObject.GetComponent<ControlPoint>();
		RegisterControlPoint(controlPoint, true);
		
		return cpObject;
	}

	// 존 진입 지역에 대한 게임 오브젝트 설치
	// cell기반의 상대 위치에 InputArea를 배치해둔다.
	private void CreateDriftEnterance(ControlPoint cp)
	{
		// Marks cp as a corner start, then moves distanceToStart back from cp along the cells with
		// ParallelMoveInverse. This needs cp.cell.
		var evt			= MonoSingletonUndying<Pref>.Inst.drift.inputArea;
		var distanceToStart = evt.distanceToStart;
		var goodRange	= evt.goodArea;
		var perfectRange= evt.perfectArea;

		cp.isNewConer = true;

		Cell		cell;
		Transform	groundTransform	= cp.gameObject.transform;
		Vector3		start			= cp.cell.ParallelMoveInverse(groundTransform.position, distanceToStart, out cell);

		// cell이 변경될 수 있으므로 pos & normal을 최신 정보로 넘겨서 받아오고, 현재 극점을 넘겨 받는다.
		CreateDriftGate(cp, cell, start, 3);		// Drift end
		Vector3 perfect = start;
		CreateDriftEnterArea(cp, cell, perfect, goodRange, out perfect, out cell);

		CreateDriftGate(cp, cell, perfect, 2);		// Perfect down
		CreateDriftEnterArea(cp, cell, perfect, perfectRange, out perfect, out cell);
		
		CreateDriftGate(cp, cell, perfect, 1);		// Perfect rise
		CreateDriftEnterArea(cp, cell, perfect, goodRange, out perfect, out cell);
		
		CreateDriftGate(cp, cell, perfect, 0);		// Drfit start
	}

	/// <summary>
	/// Builds an invisible trigger cube 2 times the half-width wide, 10 high and 1 deep, on the
	/// drift notice layer, as a child of cp. Its kinematic rigidbody lets it report triggers.
	/// </summary>
	private void CreateDriftGate(ControlPoint cp, Cell cell, Vector3 pos, int index)
	{
		Vector3 placedPos;
		Vector3 placedNormal;
		// A point off the cell has no snapped centre and keeps its own position.
		if (!cell.SnapToCenter(pos, out placedPos, out placedNormal))
			placedPos = pos;

		float halfWidth = MonoSingletonUndying<Pref>.Inst.track.buildtime.trackHalfWidth;;
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
		go.transform.position = placedPos;
		go.transform.rotation = Quaternion.LookRotation(placedNormal);
		go.transform.localScale = new Vector3(2 * halfWidth, 10, 1);
		go.collider.isTrigger = true;
		var rigid = go.AddComponent<Rigidbody>();
		rigid.isKinematic = true;
		rigid.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		go.name = index.ToString();
		go.layer = MonoSingletonUndying<Layers>.Inst.driftNoticeZoneLayer;

		GameObjectEx.SetParent(go, cp.gameObject);
		Object.Destroy(go.renderer);
	}
	
	// Player를 감지하여 Drift가 가능함을 알려주는 지역
	private void CreateDriftEnterArea(ControlPoint cp, Cell cpCell, Vector3 start, DriftPref.InputArea.Area areaInfo, out Vector3 pos, out Cell cell)
	{
		GameObject areaObj	= new GameObject(cp.name+"_driftEnterArea");
		MeshFilter filter	= areaObj.AddComponent<MeshFilter>();
		Renderer renderer	= areaObj.AddComponent<MeshRenderer>();

		// Builds the mesh along the cells for the given length and height, and returns where it
		// ends.
		Mesh mesh = Utility.CreateMeshFromCell(cpCell, start, areaInfo.length, areaInfo.rectHeight, true, out pos, out cell);
		MeshHelper.Set(filter, mesh);
		renderer.sharedMaterial	= areaInfo.material;
		
		// The object takes the starting cell's position and rotation.
		areaObj.transform.position = cpCell.transform.position;
		areaObj.transform.rotation = cpCell.transform.rotation;

		// Registered on cp, so it is destroyed together with that point.
		cp.RegisterInputArea(areaObj);
	}

	/// <summary>
	/// Steps back through prev until a cell's surface holds the point, and returns null if none
	/// does. A point lying two cells back returns standardCell.prev.prev.
	/// </summary>
	public Cell FindCell(Cell standardCell, Vector3 point)
	{
		Cell cell = standardCell;
		while (null != cell)
		{
			bool test = cell.IsOnSurface(point, true);
			if (test)
				break;
			cell = cell.prev;
		}
		
		return cell;
	}

		// ControlPoint에서 호출한다.
	public void OnPlayerPass(ControlPoint controlPoint)
	{
		// The first point enters only once, while currentCP is null. Reaching the last point,
		// normally the dummy, makes DriftPath remove and destroy this zone. With a single point,
		// the first-point branch wins.
		if (firstCP.index == controlPoint.index)
		{
			if (null == currentCP.Target)
			{
				currentCP.Target = controlPoint;
				MonoSingleton<DriftPath>.Inst.OnPlayerEnterZone(this, controlPoint);
			}
		}
		else if (lastCP.index == controlPoint.index)
		{
			currentCP.Target = null;
			MonoSingleton<DriftPath>.Inst.OnPlayerLeaveZone(this);
		}
		else
		{
			currentCP.Target = controlPoint;
			MonoSingleton<DriftPath>.Inst.OnPlayerPassZone(this, controlPoint);
		}
	}

	/// <summary>
	/// Without splitting, a zone the player has not yet entered, where the player cell index is at
	/// most startCellIndex, answers with its own start. Otherwise the search runs from the point
	/// after currentCP, or from firstCP, to the next corner start, and returns false with zeroed
	/// outputs when there is none.
	/// </summary>
	public bool GetNextDistance(out bool toRight, out Vector3 startingPos, out Cell startingCell)
	{
		Cell playerCell = PlayerStock.Inst.cell;
		
		if (MonoSingletonUndying<Pref>.Inst.drift.buildTime.splitDriftZoneWithDirection)
		{}
		else
		{
			// 진입 하지 않은 Zone만 탐색
			if (playerCell.index <= startCellIndex)
			{
				startingCell = CellManager.Inst.GetCell(startCellIndex);
				startingPos	= startPos;
				toRight		= firstCP.track.clockWise;
				
				return true;
			}
		}
		
		var node = currentCP.Target as ControlPoint;
		ControlPoint curve;

		// Player가 Zone에 진입 하지 않았다면 첫 번째 커브 부터 탐색 한다.
		if (null == node)
			curve = firstCP;
		else
			curve = node.next.Target as ControlPoint;

		while (null != curve)
		{
			if (curve.isNewConer)
			{
				toRight			= curve.track.clockWise;
				startingPos		= curve.track.start;
				startingCell	= curve.cell;
				return true;
			}

			curve			= curve.next.Target as ControlPoint;
		}

		toRight			= false;
		startingPos		= Vector3.zero;
		startingCell	= null;
		return false;
	}

	private void RemovePoint(ref ControlPoint cp)
	{
		// The ends are advanced before Unlink, because Unlink clears cp's own links.
		if (cp == firstCP)
			firstCP = cp.next.Target as ControlPoint;
		if (cp == lastCP)
			lastCP = cp.prev.Target as ControlPoint;

		cp.Unlink();
		ControlPoint.Factory.Destroy(ref cp);
	}
	private void RemoveLastControlPoint()
	{
		if (null == lastCP)
			return;;

		ControlPoint newLast = lastCP;
		// lastCP moves back before RemovePoint runs, so RemovePoint's tail check does not apply. A
		// lone point still clears firstCP there.
		lastCP = newLast.prev.Target as ControlPoint;
		RemovePoint(ref newLast);
	}
	private void RemoveDummyControlPoint()
	{
		if (null == lastCP)
			return;
		
		ControlPoint newLast = lastCP;
		// Removes whatever is last, which after Register is the dummy.
		lastCP = newLast.prev.Target as ControlPoint;
		RemovePoint(ref newLast);
	}

	 
	private float CalculateLength()
	{
		float sum = 0;
		var cp = firstCP;
		while (null != cp)
		{
			sum += cp.track.lengthAbs;
			cp = cp.next.Target as ControlPoint;
		}

		return sum;
	}
}

}
