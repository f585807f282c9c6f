/*
 * An NGUI tweener that moves and turns an object toward a target transform in world space, leaving
 * scale untouched and optionally reparenting the object to the target when done.
 */
using UnityEngine;
using RALNEZO;

[AddComponentMenu("NGUI/Tween/Tween Transform IgnoreScale")]
public class TweenTransformIgnoreScale : UITweener
{
	public Transform from;
	public Transform to;
	public bool parentWhenFinished = false;
	
	Transform mTrans;
	Vector3 mPos;
	Quaternion mRot;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		if (to != null)
		{
			// The start pose is captured once and serves as the origin whenever from is null, even
			// on replays.
			if (mTrans == null)
			{
				mTrans = transform;
				mPos = mTrans.position;
				mRot = mTrans.rotation;
			}
			
			if (from != null)
			{
				// Position is blended in a straight line and rotation by slerp, so at factor 0.5
				// the object sits midway.
				mTrans.position = from.position * (1f - factor) + to.position * factor;
				mTrans.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
			}
			else
			{
				mTrans.position = mPos * (1f - factor) + to.position * factor;
				mTrans.rotation = Quaternion.Slerp(mRot, to.rotation, factor);
			}
			
			if (parentWhenFinished && isFinished) mTrans.parent = to;
		}
	}

	static public TweenTransformIgnoreScale Begin (GameObject go, float duration, Transform to)
	{
		return Begin(go, duration, null, to);
	}

	static public TweenTransformIgnoreScale Begin (GameObject go, float duration, Transform from, Transform to)
	{
		TweenTransformIgnoreScale comp = UITweener.Begin<TweenTransformIgnoreScale>(go, duration);
		comp.from = from;
		comp.to = to;
		
		// A zero or negative duration jumps straight to the end pose and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
