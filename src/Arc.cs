using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO {
/// <summary>
/// A circular piece of road centre line around center, from start to end, turning right (clockwise
/// seen from above) when the type has the Right flag and left otherwise.
/// </summary>
public class Arc : ITrack {
	private Vector3 _center;
	private Vector3 _start;
	private Vector3 _end;
	private float _radius;
	/// <summary>The angle the arc sweeps, in radians.</summary>
	private float _sweep;

	public Arc(Vector3 center, Vector3 start, Vector3 end, Define.Track type) {
		_type = type;
		Set(center, start, end);
	}

	public void Set(Vector3 center, Vector3 start, Vector3 end) {
		_center = center;
		_start = start;
		_end = end;
		_radius = Flat(start - center).magnitude;
		_sweep = Mathf.Repeat(Turn(Heading(end - center) - Heading(start - center)), 2f * Mathf.PI);
		_lengthAbs = _radius * _sweep;
	}

	public override string ToString() {
		return string.Format("[Arc: type={0}, length={1}, center={2}, start={3}, end={4}, radius={5}]", type, lengthAbs, center, start, end, radius);
	}

	public override float lengthAbs { get { return _lengthAbs; } }
	public override Vector3 center { get { return _center; } }
	public override Vector3 start { get { return _start; } }
	public override Vector3 end { get { return _end; } }
	public override float radius { get { return _radius; } }
	public override Vector3 endDir { get { return Tangent(Flat(_end - _center).normalized); } }
	public override Vector3 centerToEnd { get { return _end - _center; } }
	public override Vector3 centerToStart { get { return _start - _center; } }

	/// <summary>The angle of a direction on the XZ plane, from +Z toward +X.</summary>
	private static float Heading(Vector3 v) {
		return Mathf.Atan2(v.x, v.z);
	}

	/// <summary>Turns an angle difference into the arc's direction of travel.</summary>
	private float Turn(float angle) {
		return clockWise ? angle : -angle;
	}

	/// <summary>The angle travelled from start to the point, between a half turn before the arc and a half turn after it.</summary>
	private float Angle(Vector3 point) {
		float angle = Turn(Heading(point - _center) - Heading(_start - _center));
		return Mathf.Repeat(angle - _sweep * 0.5f + Mathf.PI, 2f * Mathf.PI) + _sweep * 0.5f - Mathf.PI;
	}

	private Vector3 Radial(float angle) {
		float heading = Heading(_start - _center) + Turn(angle);
		return new Vector3(Mathf.Sin(heading), 0f, Mathf.Cos(heading));
	}

	private Vector3 Tangent(Vector3 radial) {
		return clockWise ? Vector3.Cross(Vector3.up, radial) : Vector3.Cross(radial, Vector3.up);
	}

	/// <summary>The radius of the path that runs offset to the right of the centre line.</summary>
	private float RadiusAt(float offset) {
		return clockWise ? _radius - offset : _radius + offset;
	}

	private Vector3 At(float angle, float offset) {
		Vector3 p = _center + Radial(angle) * RadiusAt(offset);
		p.y = _start.y;
		return p;
	}

	public override bool IsOnDepth(Vector3 point) {
		float angle = Angle(point);
		float eps = 0f < _radius ? EPSILON / _radius : 0f;
		return -eps <= angle && angle <= _sweep + eps;
	}

	public override bool IsOnSurface(Vector3 point) {
		var b = MonoSingletonUndying<Pref>.Inst.track.buildtime;
		return IsOnDepth(point) && Mathf.Abs(Distance(point)) <= b.trackHalfWidth + b.sideWidth;
	}

	public override bool IsOnCenterLine(Vector3 point) {
		return IsOnDepth(point) && Mathf.Abs(Distance(point)) <= EPSILON;
	}

	public override Vector3 SnapToCenter(Vector3 point) {
		return At(Mathf.Clamp(Angle(point), 0f, _sweep), 0f);
	}

	public override void SnapToCenter(Vector3 point, out Vector3 snapPoint, out Vector3 trackDir) {
		float angle = Mathf.Clamp(Angle(point), 0f, _sweep);
		snapPoint = At(angle, 0f);
		trackDir = Tangent(Radial(angle));
	}

	public override Vector3 GetPosFromDistance(float distance, float offset, out Quaternion direction) {
		float angle = 0f < _radius ? distance / _radius : 0f;
		direction = Facing(Tangent(Radial(angle)));
		return At(angle, offset);
	}

	/// <summary>Moves the point moveScalar along its own path, forward or (sign -1) backward.</summary>
	private Vector3 Move(Vector3 localPoint, float moveScalar, out float angle) {
		float offset = Distance(localPoint);
		float r = RadiusAt(offset);
		angle = Angle(localPoint) + (0f < r ? moveScalar / r : 0f);
		return At(angle, offset);
	}

	public override Vector3 ParallelMove(Vector3 localPoint, float moveScalar, out Quaternion rotation, ref CarStock.PositionInfo posInfo) {
		float angle;
		Vector3 result = Move(localPoint, moveScalar, out angle);
		rotation = Facing(Tangent(Radial(angle)));
		posInfo.centralDist = angle * _radius;
		return result;
	}

	public override Vector3 ParallelMoveInverse(Vector3 localPoint, float moveScalar, out Quaternion rotation, ref CarStock.PositionInfo posInfo) {
		float angle;
		Vector3 result = Move(localPoint, -moveScalar, out angle);
		rotation = Facing(-Tangent(Radial(angle)));
		posInfo.centralDist = angle * _radius;
		return result;
	}

	public override Vector3 ParallelMove(Vector3 localPoint, float moveScalar) {
		float angle;
		return Move(localPoint, moveScalar, out angle);
	}

	public override Vector3 ParallelMoveInverse(Vector3 localPoint, float moveScalar) {
		float angle;
		return Move(localPoint, -moveScalar, out angle);
	}

	public override Vector3 ParallelExitPoint(Vector3 localPoint) {
		return At(_sweep, Distance(localPoint));
	}

	public override Vector3 ParallelExitPointInverse(Vector3 localPoint) {
		return At(0f, Distance(localPoint));
	}

	public override float Remained(Vector3 position) {
		return (_sweep - Angle(position)) * Flat(position - _center).magnitude;
	}

	public override float RemainedInverse(Vector3 position) {
		return Angle(position) * Flat(position - _center).magnitude;
	}

	public override float Distance(Vector3 point) {
		float fromCenter = Flat(point - _center).magnitude;
		return clockWise ? _radius - fromCenter : fromCenter - _radius;
	}

	public override float DistanceABS(Vector3 point) {
		return Flat(point - SnapToCenter(point)).magnitude;
	}

	public override bool IsOnReversSide(Vector3 localPoint) {
		return Distance(localPoint) < 0f;
	}

	/// <summary>The arc's drift line runs offset inside the curve, from its start radial to its end radial.</summary>
	public override void CreateDriftTracks(float offset) {
		rawDriftTracks = new LinkedList<ITrack>();
		rawDriftTracks.AddLast(new Arc(_center, At(0f, clockWise ? offset : -offset), At(_sweep, clockWise ? offset : -offset), _type));
	}

	public override ITrack CutHalf(bool headSection, Vector3 position, Quaternion rotation, float offset) {
		float from = headSection ? 0f : _sweep * 0.5f;
		float to = headSection ? _sweep * 0.5f : _sweep;
		return new Arc(position + rotation * _center, position + rotation * At(from, offset), position + rotation * At(to, offset), _type);
	}
}
}
