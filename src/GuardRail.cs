/*
 * Keeps a pair of guard rails beside a car on the track. Each physics step, it projects the
 * target's position onto the centre path of the car's current cell and places itself there with
 * the path's heading. Cells with the Line bit use a straight projection, cells with the Arc bit
 * use a circle projection, and others use their two lines and arc. The target and the car stock
 * must be set through the setters before Start, which moves the Left and Right children out by the
 * track half-width.
 */
using System;
using UnityEngine;
using Evaluation = RALNEZO.Evaluation;

namespace RALNEZO
{
/// <summary>
/// guard rail that follows Player car.
/// </summary>
public class GuardRail : MonoBehaviour
{
	Transform tx;
	Transform target;
	CarStock mCarStock;

	Transform mLeft;
	Transform mRight;

	public Transform Target { set { target = value; } }
	public CarStock CarStock { set { mCarStock = value; } }

	void Start()
	{
		// Both setters must have been called by now; target.name is also read below.
		Evaluation.ASSERT(mCarStock);

		tx = transform;
		mLeft = tx.FindChild("Left");
		mRight = tx.FindChild("Right");
		 
		Evaluation.ASSERT(mLeft);
		Evaluation.ASSERT(mRight);

		var trackHalfWidth = Pref.Inst.track.buildtime.trackHalfWidth;
		// Translate works in local space, so the rails sit half a track width to either side of
		// the centre line.
		mLeft.transform.Translate(-trackHalfWidth, 0, 0);
		mRight.transform.Translate(trackHalfWidth, 0, 0);

		name = name + " - " + target.name;
	}

	void FixedUpdate()
	{
		FollowTarget();
	}

	void FollowTarget()
	{
		Cell curCell = mCarStock.cell;
		// While the car has no cell, the rail stays where it is.
		if (null == curCell) return;

		if ((curCell.track.type & Define.Track.Line) != 0)
		{
			FollowTargetStraight(curCell);
		}
		else if ((curCell.track.type & Define.Track.Arc) != 0)
		{
			FollowTargetArc(curCell);
		}
		else
			FollowTargetLineArc(curCell);
	}

	void FollowTargetStraight(Cell curCell)
	{
		Vector3 origin = curCell.track.start;
		Vector3 head = curCell.track.end;
		Transform curCellTx = curCell.transform;

		// The target is projected in the cell's local space; the result is rotated back and offset
		// by the cell's position.
		Vector3 tx_target = curCellTx.InverseTransformPoint(target.position);
		Vector3 heading = head - origin;
		heading.Normalize();
		Vector3 nearest = Utility.Nearest(tx_target, origin, heading);
		nearest = curCellTx.rotation * nearest;
		tx.position = curCellTx.position + nearest;
		tx.rotation = curCellTx.rotation;
	}

	void FollowTargetArc(Cell curCell)
	{
		Vector3 C = curCell.track.center;
		Vector3 S = curCell.track.start;
		Transform curCellTx = curCell.transform;

		Vector3 tx_target = curCellTx.InverseTransformPoint(target.position);
		Quaternion r = Quaternion.identity;
		// Projects onto the circle around the centre whose radius reaches the start point; r is
		// the rotation returned for that point on the arc.
		Vector3 nearest = Utility.Nearest(tx_target, C, Vector3.Distance(C, S), curCell.track.clockWise, out r);
		nearest = curCellTx.rotation * nearest;
		tx.position = curCellTx.position + nearest;
		tx.rotation = curCellTx.rotation * r;
	}

	void FollowTargetLineArc(Cell curCell)
	{
		LineArc lineArc = curCell.track as LineArc;

		Transform curCellTx = curCell.transform;
		Vector3 tx_target = curCellTx.InverseTransformPoint(target.position);
		Vector3 nearest = Vector3.zero;
		Quaternion rot = Quaternion.identity;

		Vector3 origin, head;
		float t1, t2, t3, t;

		// Each LinePointIntersect call gives two parameters for its line; together they choose the
		// arc branch, the start line or the end line.
		Utility.LinePointIntersect(lineArc.startLine.start, lineArc.startLine.end, tx_target, out t1, out t3);
		Utility.LinePointIntersect(lineArc.endLine.start, lineArc.endLine.end, tx_target, out t2, out t);
    
		// tx_target이 arc의 시작 라인의 start를 지나갔음      
		if (t3 > 1 && t < 0)
		{
			Vector3 center = lineArc.arc.center;
			origin = lineArc.arc.start;
			nearest = Utility.Nearest(tx_target, center, Vector3.Distance(center, origin), lineArc.clockWise, out rot);
			nearest = curCellTx.rotation * nearest;
		}
		else if (t1 < t2)
		{
			// On the start line rot stays identity, so the rail keeps the cell's rotation.
			origin = lineArc.startLine.start;
			head = lineArc.startLine.end;
			Vector3 heading = head - origin;
			heading.Normalize();
			nearest = Utility.Nearest(tx_target, origin, heading);
			nearest = curCellTx.rotation * nearest;
		}
		else
		{
			origin = lineArc.endLine.start;
			head = lineArc.endLine.end;

			Vector3 heading = head - origin;
			heading.Normalize();
			// On the end line the rail turns to face along that line.
			rot = Quaternion.LookRotation(heading, Vector3.up);
			nearest = Utility.Nearest(tx_target, origin, heading);
			nearest = curCellTx.rotation * nearest;
		}

		tx.position = curCellTx.position + nearest;
		tx.rotation = curCellTx.rotation * rot;
	}
}
}
