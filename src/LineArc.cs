/*
 * Models one track section as a straight entry line, a circular arc and a straight exit line
 * joined end to end, and answers each track query by routing it to the right piece. Set builds the
 * three pieces, fills the tracks array in travel order, and caches the total length. The type
 * setter writes into those pieces, so Set must run before it. Point queries ask each piece whether
 * the point lies on its surface. Movement walks the pieces forward or backward, carrying the
 * leftover move from one piece's exit point into the next, while drift tracks and cutting go to
 * the arc alone.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO {
public class LineArc : ITrack {

	private ITrack	_startLine;
	private ITrack	_arc;
	private ITrack	_endLine;

	/// <summary>
	/// Travel order is start line, arc, end line; the forward and inverse loops, Remained and
	/// RemainedInverse all rely on this order and on exactly three entries.
	/// </summary>
	private	ITrack [] tracks = new ITrack[3];

	public LineArc(Vector3 start, Vector3 end, Vector3 center, Define.Track trackType) {
		Set(start, end, center, trackType);
		type = trackType;
	}
	public override string ToString() {
		return string.Format("[LineArc: type={0}, length={1}, center={2}, start={3}, end={4}, radius={5}, endDir={6}, startLine={7}, endLine={8}, arc={9}]", type, lengthAbs, center, start, end, radius, endDir, startLine, endLine, arc);
	}

	/// <summary>
	/// Setting the type forces both lines to Line and gives the arc Arc plus only the Right/Left
	/// and Short/Long bits of the value; other flags stay in _type and reach no piece. Setting it
	/// before Set has run fails on the null pieces.
	/// </summary>
	public override Define.Track type {
		get {
			return _type;
		}
		set {
			_startLine.type = Define.Track.Line;
			_endLine.type = Define.Track.Line;

			Define.Track LR = Define.Track.Right | Define.Track.Left;
			Define.Track LS = Define.Track.Short | Define.Track.Long;

			_arc.type = Define.Track.Arc | ((LR | LS) & value);

			_type = value;
		}
	}

	public override float lengthAbs {
		get {
			return _lengthAbs;
		}
	}

	public override Vector3 center {
		get {
			return _arc.center;
		}
	}

	public override Vector3 start {
		get {
			return _startLine.start;
		}
	}

	public override Vector3 end {
		get {
			return _endLine.end;
		}
	}


	public override float radius {
		get {
			return _arc.radius;
		}
	}

	public override Vector3 endDir {
		get {
			return _endLine.endDir;
		}
	}

	/// <summary>
	/// The composite has no single centre-to-end or centre-to-start vector, so both of these log a
	/// warning and return zero.
	/// </summary>
	public override Vector3 centerToEnd {
		get {
			Dev.Log.Warning("[DC] This is not ARC.");
			return Vector3.zero;
		}
	}

	public override Vector3 centerToStart {
		get {
			Dev.Log.Warning("[DC] This is not ARC.");
			return Vector3.zero;
		}
	}

	public ITrack startLine {
		get {
			return _startLine;
		}
	}

	public ITrack endLine {
		get {
			return _endLine;
		}
	}

	public ITrack arc {
		get {
			return _arc;
		}
	}

	/// <summary>
	/// A point counts as on the section if any one piece accepts it; the centre-line and depth
	/// tests below use the same any-of rule.
	/// </summary>
	public override bool IsOnSurface(Vector3 point) {
		if (_startLine.IsOnSurface(point) ||
			_endLine.IsOnSurface(point) ||
			_arc.IsOnSurface(point)) {
			return true;
		}

		return false;
	}

	public override bool IsOnCenterLine(Vector3 point) {
		if (_startLine.IsOnCenterLine(point) ||
			_endLine.IsOnCenterLine(point) ||
			_arc.IsOnCenterLine(point)) {
			return true;
		}

		return false;
	}

	public override bool IsOnDepth(Vector3 point) {
		if (_startLine.IsOnDepth(point) ||
			_endLine.IsOnDepth(point) ||
			_arc.IsOnDepth(point)) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// The arc wins whenever it holds the point; otherwise the line with the smaller absolute
	/// distance snaps it, and a tie goes to the end line. The out-parameter overload below makes
	/// the same choice.
	/// </summary>
	public override Vector3 SnapToCenter(Vector3 point) {
		if (_arc.IsOnSurface(point)) {
			return _arc.SnapToCenter(point);
		}

		float sDist = _startLine.DistanceABS(point);
		float eDist = _endLine.DistanceABS(point);

		if (sDist < eDist) {
			return _startLine.SnapToCenter(point);
		} else {
			return _endLine.SnapToCenter(point);
		}
	}

	public override void SnapToCenter (Vector3 point, out Vector3 snapPoint, out Vector3 trackDir) {
		snapPoint	= Vector3.zero;
		trackDir	= Vector3.zero;

		if (_arc.IsOnSurface(point)) {
			_arc.SnapToCenter(point, out snapPoint, out trackDir);
			return;
		}

		float sDist = _startLine.DistanceABS(point);
		float eDist = _endLine.DistanceABS(point);

		if (sDist < eDist) {
			_startLine.SnapToCenter(point, out snapPoint, out trackDir);
		} else {
			_endLine.SnapToCenter(point, out snapPoint, out trackDir);
		}
	}

	/// <summary>
	/// distance is measured from the section start and reduced by each piece's length in turn. With
	/// lengths 2, 5, 2 and distance 8, 8 is not below 2, leaving 6; 6 is not below 5, leaving 1, so
	/// the end line is asked for 1. Past the total, the end line gets a remainder over its length;
	/// negative input stays on the start line.
	/// </summary>
	public override Vector3 GetPosFromDistance(float distance, float offset, out Quaternion direction) {
		ITrack tx = null;
		float	remained = distance;
		
		if (remained < _startLine.lengthAbs) {
			tx = _startLine;
		} else {
			remained -= _startLine.lengthAbs;

			if (remained < _arc.lengthAbs) {
				tx = _arc;
			} else {
				remained -= _arc.lengthAbs;
				tx = _endLine;
			}
		} 

		Vector3 offsettedPos = tx.GetPosFromDistance(remained, offset, out direction);

		return offsettedPos;
	}

	/// <summary>
	/// Each piece the point is not on, or that the move runs past, adds its full length to
	/// accumulateModeScalar, and that sum is added to posInfo.centralDist after the chosen piece
	/// moves. When a piece's remaining length is shorter than the move, the point jumps to that
	/// piece's exit and only the rest of the move carries on.
	/// </summary>
	public override Vector3 ParallelMove(Vector3 localPoint, float moveScalar, out Quaternion rotation, ref CarStock.PositionInfo posInfo) {
		float accumulateModeScalar = 0f;

		ITrack localTrack = null;

		foreach (ITrack t in tracks) {
			if (!t.IsOnSurface(localPoint)) {
				accumulateModeScalar += t.lengthAbs;
				continue;
			}

			float remained = t.Remained(localPoint);
			if (remained < moveScalar) {
				localPoint = t.ParallelExitPoint(localPoint);
				moveScalar -= remained;
				accumulateModeScalar += t.lengthAbs;
			} else {
				localTrack = t;
				break;
			}
		}

		// Reached when the point is on no piece or the move overshoots all three; the leftover
		// move is then applied to the end line, unless the point lies before the start line (a
		// gate puts a car in the cell a few metres early, a drifting one too): it moves along that.
		if (localTrack == null && _startLine.lengthAbs < _startLine.Remained(localPoint)) {
			localTrack = _startLine;
			// Every piece was skipped and its length added, so the sum is cleared before moving
			// along the start line.
			accumulateModeScalar = 0f;
		}
		if (localTrack == null) {
			Dev.Log.Warning("[DC] something....  Local : " + localPoint + ", endLinePoint : " + _endLine.end);
			localTrack = _endLine;
		}

		Vector3 result = localTrack.ParallelMove(localPoint, moveScalar, out rotation, ref posInfo);
		posInfo.centralDist += accumulateModeScalar;

		return result;
	}

	/// <summary>
	/// Mirror of the forward walk: it scans end line, arc, start line and uses the inverse
	/// remaining lengths and exit points, adding passed lengths to centralDist the same way.
	/// </summary>
	public override Vector3 ParallelMoveInverse(Vector3 localPoint, float moveScalar, out Quaternion rotation, ref CarStock.PositionInfo posInfo) {
		float accumulateModeScalar = 0f;

		ITrack localTrack = null;

		for (int i = tracks.Length-1; i >= 0; i--) {
			ITrack t = tracks[i];

			if (!t.IsOnSurface(localPoint)) {
				accumulateModeScalar += t.lengthAbs;
				continue;
			}

			float remained = t.RemainedInverse(localPoint);
			if (remained < moveScalar) {
				localPoint = t.ParallelExitPointInverse(localPoint);
				moveScalar -= remained;
				accumulateModeScalar += t.lengthAbs;
			} else {
				localTrack = t;
				break;
			}
		}

		// This overload, like the central-free ParallelMoveInverse below, falls back to the
		// start line.
		if (localTrack == null) {
			localTrack = _startLine;
		}

		Vector3 result = localTrack.ParallelMoveInverse(localPoint, moveScalar, out rotation, ref posInfo);
		posInfo.centralDist += accumulateModeScalar;

		return result;
	}

	// Generic ParallelMove that ignores Central Stuffs
	public override Vector3 ParallelMove(Vector3 localPoint, float moveScalar) {
		ITrack localTrack	= null;
		
		foreach (ITrack t in tracks) {
			if (!t.IsOnSurface(localPoint)) {
				continue;
			}
			
			float remained = t.Remained(localPoint);
			if (remained < moveScalar) {
				localPoint = t.ParallelExitPoint(localPoint);
				moveScalar -= remained;
			} else {
				localTrack = t;
				break;
			}
		}
		
		// Unlike the overload above, there is no before-start check: any unplaced point or
		// overshooting move finishes on the end line.
		if (localTrack == null) {
			localTrack = _endLine;
		}
		
		return localTrack.ParallelMove(localPoint, moveScalar);
	}

	public override Vector3 ParallelMoveInverse(Vector3 localPoint, float moveScalar) {
		ITrack localTrack	= null;
		
		for (int i = tracks.Length-1; i >= 0; i--) {
			ITrack t = tracks[i];
			
			if (!t.IsOnSurface(localPoint)) {
				continue;
			}
			
			float remained = t.RemainedInverse(localPoint);
			if (remained < moveScalar) {
				localPoint = t.ParallelExitPointInverse(localPoint);
				moveScalar -= remained;
			} else {
				localTrack = t;
				break;
			}
		}
		
		if (localTrack == null) {
			Dev.Log.Warning("[DC] something....  ");
			localTrack = _startLine;
		}
		
		return localTrack.ParallelMoveInverse(localPoint, moveScalar);
	}

	/// <summary>
	/// Chains exit points from the piece holding the point through every later piece, so the result
	/// sits at the far end of the end line. A point on no piece is treated as if on the end line;
	/// the inverse below mirrors this toward the start line.
	/// </summary>
	public override Vector3 ParallelExitPoint(Vector3 localPoint) {
		Vector3 exitPoint = localPoint;

		if (_startLine.IsOnSurface(exitPoint)) {
			exitPoint = _startLine.ParallelExitPoint(exitPoint);
			exitPoint = _arc.ParallelExitPoint(exitPoint);
			exitPoint = _endLine.ParallelExitPoint(exitPoint);
		} else if (_arc.IsOnSurface(exitPoint)) {
			exitPoint = _arc.ParallelExitPoint(exitPoint);
			exitPoint = _endLine.ParallelExitPoint(exitPoint);
		} else {
			exitPoint = _endLine.ParallelExitPoint(exitPoint);
		}

		return exitPoint;
	}

	public override Vector3 ParallelExitPointInverse(Vector3 localPoint) {
		Vector3 exitPoint = localPoint;

		if (_endLine.IsOnSurface(exitPoint)) {
			exitPoint = _endLine.ParallelExitPointInverse(exitPoint);
			exitPoint = _arc.ParallelExitPointInverse(exitPoint);
			exitPoint = _startLine.ParallelExitPointInverse(exitPoint);
		} else if (_arc.IsOnSurface(localPoint)) {
			exitPoint = _arc.ParallelExitPointInverse(exitPoint);
			exitPoint = _startLine.ParallelExitPointInverse(exitPoint);
		} else {
			exitPoint = _startLine.ParallelExitPointInverse(exitPoint);
		}
		
		return exitPoint;
	}

	public override void CreateDriftTracks (float offset) {
		_arc.CreateDriftTracks(offset);
	}

	public override void GetDriftTracks(Transform tx, LinkedList<ITrack> tracks) {
		_arc.GetDriftTracks(tx, tracks);
	}

	public override LinkedList<ITrack> GetRawDriftTrack() {
		return _arc.GetRawDriftTrack();
	}

	public override void SetRawDriftTrack(LinkedList<ITrack> driftList) {
		_arc.SetRawDriftTrack(driftList);
	}

	public override ITrack CutHalf (bool headSection, Vector3 position, Quaternion rotation, float offset) {
		return _arc.CutHalf(headSection, position, rotation, offset);
	}

	/// <summary>
	/// The start line runs depth along +Z from start, and the end line covers the last depth before
	/// end, along the direction from end toward the origin. With depth 2, start (0,0,0) and end
	/// (10,0,0), startPoint is (0,0,2); -end normalises to (-1,0,0), so endPoint is (8,0,0). If end
	/// is the origin, Normalize gives zero and the end line has zero length.
	/// </summary>
	public void Set(Vector3 start, Vector3 end, Vector3 center, Define.Track type) {
		float depth = MonoSingletonUndying<Pref>.Inst.track.buildtime.lineArcDepth;
		
		Vector3 startPoint = start + Vector3.forward * depth;
		Vector3 endPoint = Vector3.zero - end;
		endPoint.Normalize();
		endPoint = end + endPoint * depth;

		Define.Track type1 = Define.Track.Right | Define.Track.Left;
		Define.Track type2 = Define.Track.Short | Define.Track.Long;
		Define.Track arcType = Define.Track.Arc | ((type1 | type2) & type);

		_startLine = new Line(start, startPoint);
		_endLine = new Line(endPoint, end);

		_arc = new Arc(center, startPoint, endPoint, arcType);
		
		tracks[0] = _startLine;
		tracks[1] = _arc;
		tracks[2] = _endLine;
		
		_lengthAbs = _startLine.lengthAbs + _arc.lengthAbs + _endLine.lengthAbs;
	}

	/// <summary>
	/// The copy is rebuilt from the source's outer start, end and arc centre using the current
	/// depth preference.
	/// </summary>
	public void Set(LineArc source) {
		Set(source.start, source.end, source.center, source.type);
		type = source.type;
	}

	/// <summary>
	/// Sums what is left of the piece holding the point and the Remained of each later piece, taken
	/// from successive exit points. For example, 4 left on the arc plus an end line reporting 2
	/// from its entry gives 6. A point on no piece returns the whole lengthAbs.
	/// </summary>
	public override float Remained(Vector3 position) {
		int index = 0;
		for (; index < 3; index++) {
			if (tracks[index].IsOnSurface(position)) {
				break;
			}
		}
		
		if (2 < index) {
			return lengthAbs;
		}

		float result = tracks[index].Remained(position);
		position = tracks[index].ParallelExitPoint(position);
		index++;

		for (; index < 3; index++) {
			result += tracks[index].Remained(position);
			position = tracks[index].ParallelExitPoint(position);
		}
		return result;
	}

	/// <summary>
	/// Mirror toward the start; here a point on no piece returns 0 rather than the full length.
	/// </summary>
	public override float RemainedInverse(Vector3 position) {
		int index = 2;
		for (; index >= 0; index--) {
			if (tracks[index].IsOnSurface(position)) {
				break;
			}
		}
		
		if (index < 0) {
			return 0f;
		}

		float result = tracks[index].RemainedInverse(position);
		position = tracks[index].ParallelExitPointInverse(position);
		index--;

		for (; index >= 0; index--) {
			result += tracks[index].RemainedInverse(position);
			position = tracks[index].ParallelExitPointInverse(position);
		}
		return result;
	}

	/// <summary>
	/// The start line is checked before the end line, and the arc answers for any point on neither
	/// line, including points on no piece. DistanceABS and IsOnReversSide use the same order.
	/// </summary>
	public override float Distance(Vector3 point) {
		if (_startLine.IsOnSurface(point)) {
			return _startLine.Distance(point);
		}

		if (_endLine.IsOnSurface(point)) {
			return _endLine.Distance(point);
		}

		return _arc.Distance(point);
	}
	
	public override float DistanceABS(Vector3 point) {
		if (_startLine.IsOnSurface(point)) {
			return _startLine.DistanceABS(point);
		}
		
		if (_endLine.IsOnSurface(point)) {
			return _endLine.DistanceABS(point);
		}
		
		return _arc.DistanceABS(point);
	}

	public override bool IsOnReversSide(Vector3 localPoint) {
		if (_startLine.IsOnSurface(localPoint)) {
			return _startLine.IsOnReversSide(localPoint);
		}
		
		if (_endLine.IsOnSurface(localPoint)) {
			return _endLine.IsOnReversSide(localPoint);
		}
		
		return _arc.IsOnReversSide(localPoint);
	}
}
}
