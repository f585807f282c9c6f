/*
 * Each physics step, blends this object's local pose between its starting pose and target's local
 * pose by the player's speed factor: at 0.25 the position is 75% start plus 25% target, and the
 * rotation is slerped a quarter of the way.
 */
using UnityEngine;


namespace RALNEZO
{
	public class LocalTransformWithSpeed : MonoBehaviour 
	{
		public Transform target;
		Transform myTx;

		Vector3 fromPos;
		Quaternion fromRot;

		void Start()
		{
			Evaluation.ASSERT(target);
			// Local coordinates can only be blended when both objects share a parent.
			Evaluation.ASSERT(target.parent.gameObject.GetInstanceID() == this.transform.parent.gameObject.GetInstanceID(), "[DC] must be a same parent");
			Evaluation.ASSERT(null == this.gameObject.GetComponent<LocalTransformSwitcher>(), "[DC] cannot be with the LocalTransformSwitcher");

			myTx = this.transform;
			fromPos = myTx.localPosition;
			fromRot = myTx.localRotation;
		}

		void FixedUpdate()
		{
			float factor = PlayerStock.Inst.SpeedFactor;
			myTx.localPosition = (fromPos * (1.0f - factor)) + (target.localPosition* factor);
			myTx.localRotation = Quaternion.Slerp(fromRot, target.localRotation, factor);
		}
	}
}
