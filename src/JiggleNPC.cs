/*
 * Rolls an NPC car body about its local z axis in proportion to its sideways speed, scaled by the
 * parent CarStock's SpeedFactor.
 */
using UnityEngine;
using RALNEZO;

public class JiggleNPC : MonoBehaviour 
{
	Transform			myTx;
	CarStock			stock;

	public float		maxRoll					= 10.0f;
	public float		velocityAmpFactor		= 20.0f;
	public float		velocityThreshold		= 2.0f;
	public float		rollSpeedFactor			= 0.1f;

	Vector3				prevPos					= Vector3.zero;
	Quaternion			prevRot					= Quaternion.identity;
	
	void Start()
	{
		myTx = transform;		
		stock = myTx.parent.GetComponent<CarStock>();
		if (null == stock)
		{
			Dev.Log.Error("[DC] Cannot find carstock from parent [" + myTx.parent.name + "] of [" + gameObject.name);
			Destroy(this);
		}

		prevPos = myTx.position;
		prevRot = myTx.rotation;
	}
	
	void OnDisable()
	{
		CancelInvoke();
	}
	
	void FixedUpdate()
	{
		Vector3 diff = myTx.position - prevPos;
		Vector3 relVeloc = diff / Time.deltaTime;
		// Velocity is expressed in the previous step's orientation, so x is the sideways
		// component.
		relVeloc = Quaternion.Inverse(prevRot) * relVeloc;

		float velocX = relVeloc.x;
		if (Mathf.Abs(velocX) < velocityThreshold)
		{
			velocX = 0.0f;
		}

		velocX *= velocityAmpFactor;
		// Below the threshold there is no roll; above it the speed is amplified, clamped and
		// negated, so a sideways speed of 3 gives 60, clamped to 10, for a roll of -10 before
		// SpeedFactor.
		velocX = -Mathf.Clamp(velocX, -maxRoll, maxRoll);
		velocX *= stock.SpeedFactor;
		
		Quaternion q = Quaternion.Euler(0.0f, 0.0f, velocX);
		myTx.localRotation = Quaternion.Slerp(myTx.localRotation, q, rollSpeedFactor);

		prevPos = myTx.position;
		prevRot = myTx.rotation;
	}
}
