using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO {
/// <summary>
/// One piece of road centre line in a cell's local space (the XZ plane, +Y up): a Line, an Arc, or a
/// LineArc joining a straight, an arc and a straight. Lateral offsets are positive to the right of
/// the direction of travel; longitudinal distances run from start to end.
/// </summary>
public abstract class ITrack {
	protected const float EPSILON = 0.01f;

	protected Define.Track _type;
	protected float _lengthAbs;

	/// <summary>Drift lines of this piece, in its local space (only arcs have them).</summary>
	protected LinkedList<ITrack> rawDriftTracks = new LinkedList<ITrack>();

	public static ITrack Create(Define.Track type, Vector3 enter, Vector3 exit, Vector3 center) {
		if (0 != (type & Define.Track.LineArc)) {
			return new LineArc(enter, exit, center, type);
		}
		if (0 != (type & Define.Track.Arc)) {
			return new Arc(center, enter, exit, type);
		}
		return new Line(enter, exit);
	}

	public static ITrack Create(ITrack source) {
		return Create(source.type, source.start, source.end, source.center);
	}

	public virtual Define.Track type {
		get { return _type; }
		set { _type = value; }
	}

	/// <summary>True when the piece turns right (seen from above, clockwise).</summary>
	public bool clockWise {
		get { return 0 != (type & Define.Track.Right); }
	}

	public bool Is(Define.Track flag) {
		return 0 != (type & flag);
	}

	public abstract float lengthAbs { get; }
	public abstract Vector3 center { get; }
	public abstract Vector3 start { get; }
	public abstract Vector3 end { get; }
	public abstract float radius { get; }
	public abstract Vector3 endDir { get; }
	public abstract Vector3 centerToEnd { get; }
	public abstract Vector3 centerToStart { get; }

	public abstract bool IsOnSurface(Vector3 point);
	public abstract bool IsOnCenterLine(Vector3 point);
	public abstract bool IsOnDepth(Vector3 point);
	public abstract Vector3 SnapToCenter(Vector3 point);
	public abstract void SnapToCenter(Vector3 point, out Vector3 snapPoint, out Vector3 trackDir);
	public abstract Vector3 GetPosFromDistance(float distance, float offset, out Quaternion direction);
	public abstract Vector3 ParallelMove(Vector3 localPoint, float moveScalar, out Quaternion rotation, ref CarStock.PositionInfo posInfo);
	public abstract Vector3 ParallelMoveInverse(Vector3 localPoint, float moveScalar, out Quaternion rotation, ref CarStock.PositionInfo posInfo);
	public abstract Vector3 ParallelMove(Vector3 localPoint, float moveScalar);
	public abstract Vector3 ParallelMoveInverse(Vector3 localPoint, float moveScalar);
	public abstract Vector3 ParallelExitPoint(Vector3 localPoint);
	public abstract Vector3 ParallelExitPointInverse(Vector3 localPoint);
	public abstract float Remained(Vector3 position);
	public abstract float RemainedInverse(Vector3 position);
	/// <summary>Signed lateral distance from the centre line, positive to the right.</summary>
	public abstract float Distance(Vector3 point);
	/// <summary>Distance from the nearest point of the centre line.</summary>
	public abstract float DistanceABS(Vector3 point);
	/// <summary>True on the left half of the road, the lanes of the other direction.</summary>
	public abstract bool IsOnReversSide(Vector3 localPoint);

	public virtual void CreateDriftTracks(float offset) {
		rawDriftTracks = new LinkedList<ITrack>();
	}

	/// <summary>Adds this piece's drift lines to tracks, moved from the local space of tx to world space.</summary>
	public virtual void GetDriftTracks(Transform tx, LinkedList<ITrack> tracks) {
		foreach (ITrack t in rawDriftTracks) {
			tracks.AddLast(Create(t.type, tx.TransformPoint(t.start), tx.TransformPoint(t.end), tx.TransformPoint(t.center)));
		}
	}

	public virtual LinkedList<ITrack> GetRawDriftTrack() {
		return rawDriftTracks;
	}

	public virtual void SetRawDriftTrack(LinkedList<ITrack> driftList) {
		rawDriftTracks = driftList;
	}

	/// <summary>
	/// The first (headSection) or second half of this piece, shifted offset to the right, placed by
	/// position and rotation.
	/// </summary>
	public abstract ITrack CutHalf(bool headSection, Vector3 position, Quaternion rotation, float offset);

	/// <summary>A crossing of the two pieces' circles that lies on both pieces.</summary>
	public bool ArcIntersect(ITrack other, out Vector3 intersect) {
		intersect = Vector3.zero;
		float r1 = radius, r2 = other.radius;
		Vector3 d = Flat(other.center - center);
		float l = d.magnitude;
		if (r1 <= 0f || r2 <= 0f || l <= 0f || l > r1 + r2 || l < Mathf.Abs(r1 - r2)) {
			return false;
		}
		float a = (r1 * r1 - r2 * r2 + l * l) / (2f * l);
		float h = Mathf.Sqrt(Mathf.Max(0f, r1 * r1 - a * a));
		Vector3 dir = d / l;
		Vector3 mid = center + dir * a;
		Vector3 side = Vector3.Cross(Vector3.up, dir) * h;
		foreach (Vector3 p in new[] { mid + side, mid - side }) {
			Vector3 q = new Vector3(p.x, start.y, p.z);
			if (IsOnDepth(q) && other.IsOnDepth(new Vector3(p.x, other.start.y, p.z))) {
				intersect = q;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The line that leaves this piece's circle and enters the other's, each in its direction of
	/// travel: tan1 on this circle, tan2 on the other.
	/// </summary>
	public bool CommonExternalTangent(ITrack other, out Vector3 tan1, out Vector3 tan2) {
		tan1 = tan2 = Vector3.zero;
		if (radius <= 0f || other.radius <= 0f) {
			return false;
		}
		// The centre lies at s = +r to the right of a clockwise piece's tangent, -r to the left otherwise.
		float s1 = clockWise ? radius : -radius;
		float s2 = other.clockWise ? other.radius : -other.radius;
		Vector3 d = Flat(other.center - center);
		float l = d.magnitude;
		if (l <= 0f || Mathf.Abs(s2 - s1) > l) {
			return false;
		}
		Vector3 dir = d / l;
		float a = (s2 - s1) / l;
		Vector3 normal = dir * a + Vector3.Cross(Vector3.up, dir) * Mathf.Sqrt(1f - a * a);
		tan1 = center - normal * s1;
		tan2 = other.center - normal * s2;
		tan1.y = start.y;
		tan2.y = other.start.y;
		return true;
	}

	protected static Vector3 Flat(Vector3 v) {
		v.y = 0f;
		return v;
	}

	/// <summary>The right of a direction of travel on the XZ plane.</summary>
	protected static Vector3 RightOf(Vector3 dir) {
		return Vector3.Cross(Vector3.up, Flat(dir)).normalized;
	}

	protected static Quaternion Facing(Vector3 dir) {
		return dir == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(dir, Vector3.up);
	}
}
}
