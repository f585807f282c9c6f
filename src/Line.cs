/*
 * A straight road segment measured on the XZ plane. Set caches the flat length, the unit direction
 * and the right-hand normal that every query relies on. Each query splits a point into its
 * distance along the line (Along) and its signed lateral offset (Distance). At rebuilds a point
 * from those two values and takes its height by interpolating between the two end heights. Moves
 * and exit points keep the lateral offset and change only the along distance, and the inverse
 * variants travel from end back toward start.
 */
using UnityEngine;

namespace RALNEZO {
/// <summary>
/// A straight piece of road centre line from start to end.
/// </summary>
public class Line : ITrack {
	private Vector3 _start;
	private Vector3 _end;
	private Vector3 _dir;
	private Vector3 _right;

	public Line(Vector3 start, Vector3 end) {
		Set(start, end);
		_type = Define.Track.Line;
	}

	public void Set(Vector3 start, Vector3 end) {
		_start = start;
		_end = end;
		// Length and direction ignore height, so a sloped line with a horizontal run of 10 has
		// length 10. A zero-length line gets a zero direction, so every along distance is 0.
		_lengthAbs = Flat(end - start).magnitude;
		_dir = Flat(end - start).normalized;
		_right = RightOf(_dir);
	}

	public override string ToString() {
		return string.Format("[Line: length={0}, start={1}, end={2}]", lengthAbs, start, end);
	}

	public override float lengthAbs { get { return _lengthAbs; } }
	public override Vector3 center { get { return Vector3.zero; } }
	public override Vector3 start { get { return _start; } }
	public override Vector3 end { get { return _end; } }
	public override float radius { get { return 0f; } }
	public override Vector3 endDir { get { return _dir; } }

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

	/// <summary>Distance along the line from start to the point's foot.</summary>
	private float Along(Vector3 point) {
		return Vector3.Dot(Flat(point - _start), _dir);
	}

	private Vector3 At(float along, float offset) {
		Vector3 p = _start + _dir * along + _right * offset;
		// Mathf.Lerp clamps its fraction, so points past either end keep that end's height. At
		// zero length the height is always start's.
		p.y = Mathf.Lerp(_start.y, _end.y, 0f < _lengthAbs ? along / _lengthAbs : 0f);
		return p;
	}

	public override bool IsOnDepth(Vector3 point) {
		float along = Along(point);
		// Example: a line of length 10 accepts along distances from -0.01 to 10.01.
		return -EPSILON <= along && along <= _lengthAbs + EPSILON;
	}

	public override bool IsOnSurface(Vector3 point) {
		var b = MonoSingletonUndying<Pref>.Inst.track.buildtime;
		return IsOnDepth(point) && Mathf.Abs(Distance(point)) <= b.trackHalfWidth + b.sideWidth;
	}

	public override bool IsOnCenterLine(Vector3 point) {
		return IsOnDepth(point) && Mathf.Abs(Distance(point)) <= EPSILON;
	}

	public override Vector3 SnapToCenter(Vector3 point) {
		// Clamping keeps the snap on the segment: a point 3 past the end snaps to end itself.
		return At(Mathf.Clamp(Along(point), 0f, _lengthAbs), 0f);
	}

	public override void SnapToCenter(Vector3 point, out Vector3 snapPoint, out Vector3 trackDir) {
		snapPoint = SnapToCenter(point);
		trackDir = _dir;
	}

	public override Vector3 GetPosFromDistance(float distance, float offset, out Quaternion direction) {
		direction = Facing(_dir);
		return At(distance, offset);
	}

	public override Vector3 ParallelMove(Vector3 localPoint, float moveScalar, out Quaternion rotation, ref CarStock.PositionInfo posInfo) {
		// The move is not clamped, so the result and centralDist can exceed the length. The
		// lateral offset is kept unchanged.
		float along = Along(localPoint) + moveScalar;
		rotation = Facing(_dir);
		posInfo.centralDist = along;
		return At(along, Distance(localPoint));
	}

	public override Vector3 ParallelMoveInverse(Vector3 localPoint, float moveScalar, out Quaternion rotation, ref CarStock.PositionInfo posInfo) {
		float along = Along(localPoint) - moveScalar;
		// The inverse travels toward start, so the rotation faces back along the line.
		rotation = Facing(-_dir);
		posInfo.centralDist = along;
		return At(along, Distance(localPoint));
	}

	public override Vector3 ParallelMove(Vector3 localPoint, float moveScalar) {
		return At(Along(localPoint) + moveScalar, Distance(localPoint));
	}

	public override Vector3 ParallelMoveInverse(Vector3 localPoint, float moveScalar) {
		return At(Along(localPoint) - moveScalar, Distance(localPoint));
	}

	public override Vector3 ParallelExitPoint(Vector3 localPoint) {
		return At(_lengthAbs, Distance(localPoint));
	}

	public override Vector3 ParallelExitPointInverse(Vector3 localPoint) {
		return At(0f, Distance(localPoint));
	}

	public override float Remained(Vector3 position) {
		// Example: for length 10 and a point 4 along, Remained gives 6 and RemainedInverse gives
		// 4.
		return _lengthAbs - Along(position);
	}

	public override float RemainedInverse(Vector3 position) {
		return Along(position);
	}

	public override float Distance(Vector3 point) {
		return Vector3.Dot(Flat(point - _start), _right);
	}

	public override float DistanceABS(Vector3 point) {
		return Flat(point - SnapToCenter(point)).magnitude;
	}

	public override bool IsOnReversSide(Vector3 localPoint) {
		// Negative offsets lie to the left of the direction of travel.
		return Distance(localPoint) < 0f;
	}

	public override ITrack CutHalf(bool headSection, Vector3 position, Quaternion rotation, float offset) {
		float from = headSection ? 0f : _lengthAbs * 0.5f;
		float to = headSection ? _lengthAbs * 0.5f : _lengthAbs;
		// Each half is built in local space with the offset applied first, then rotated and moved.
		// Example: for length 10, the tail half runs from 5 to 10.
		return new Line(position + rotation * At(from, offset), position + rotation * At(to, offset));
	}
}
}
