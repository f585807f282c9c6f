/*
 * Points an object, created as a child of a moving target, along its own direction of travel.
 * CREATE places it at a local offset and seeds prevPos, and each physics step it faces the
 * movement made since prevPos once that movement reaches 0.1 units.
 */
using UnityEngine;

namespace RALNEZO
{
	public class LookAtPast : MonoBehaviour
	{
		public static LookAtPast CREATE(Vector3 localPos, Transform target)
		{
			GameObject go = new GameObject();
			go.name = "LookAtPast";

			LookAtPast lap = go.AddComponent<LookAtPast>();
			lap.Open(localPos, target);

			return lap;
		}

		Transform myTx;
		Vector3 prevPos = Vector3.zero;

		void Awake()
		{
			myTx = this.transform;
		}

		void FixedUpdate()
		{
			Vector3 perviousVector = (myTx.position - prevPos);

			// An sqrMagnitude of 0.01 is a distance of 0.1; prevPos is not advanced below it, so
			// small steps add up until they pass.
			if (perviousVector.sqrMagnitude < 0.01f)
			{
				return;
			}

			Quaternion rotation = Quaternion.LookRotation(perviousVector);
			myTx.rotation = rotation;
			prevPos = myTx.position;
		}

		public void Open(Vector3 localPos, Transform target)
		{
			transform.SetParent(target);
			transform.rotation = target.rotation;
			transform.localPosition = localPos;
			prevPos = transform.position;
		}
	}
}
