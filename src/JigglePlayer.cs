using UnityEngine;
using RALNEZO;
using System;

/// <summary>
/// Tilts and lifts the player's car body. update switches between NormalUpdate, DriftUpdate and
/// NothingUpdate according to drift events and whether the car has settled.
/// </summary>
public class JigglePlayer : MonoBehaviour, EventManager.IHandler
{
	Transform				myTx;
	CarStock				stock;
	float					prevSpeed;	
	
	Action					update;

	public float			speedAmpFactor		= 50.0f;
	public float			wheelAmpFactor		= 0.5f;
	public float			maxPitch			= 2.0f;
	public float			maxRoll				= 15.0f;
	public float			randomRoll			= 5.0f;
	public float			driftRatioHeight	= 0.5f;		// After Mt.Fuji Release
	public float			normalRatioHeight	= 0.2f;		// After Mt.Fuji Release
	public float			speedThreshold		= 0.02f;	// 틱값의 상호작용이 아닌 다른 이벤트로 인한 오차이며, 이 값은 주행 방향 조정때 나타나는 오차이다.
	public float			angleThreshold		= 0.005f;	// 이 값은 타이어가 꺽일때 특정 이벤트 (멈춤)시 잔상이 남는 것을 회피하기 위한 수정값
	

	void Start()
	{
		myTx = transform;
		stock = PlayerStock.Inst;

		update = NormalUpdate;	
		
		StartDrift.Register(this);	// RECORD 사용예시
		EndDrift.Register(this);	// RECORD 사용예시
	}

	void OnDestroy()
	{
		StartDrift.Unregister(this);
		EndDrift.Unregister(this);
	}

	void FixedUpdate()
	{
		update.Invoke();
	}

	public void OnEvent(IEvent iEvent) 
	{
		if (iEvent is StartDrift)
		{
			update = DriftUpdate;
		}
		else if (iEvent is EndDrift)
		{
			update = NormalUpdate;
		}		
	}

	/// <summary>
	/// Once both the roll and pitch components fall below angleThreshold, the body snaps to rest
	/// and stops updating until NothingUpdate sees motion again.
	/// </summary>
	void OnStateCheck(float speedDelta)
	{
		// End Condition
		if (Mathf.Abs(myTx.localRotation.z) < angleThreshold)
		{
			if (Mathf.Abs(myTx.localRotation.x) < angleThreshold)
			{
				myTx.localRotation = Quaternion.identity;
				myTx.localPosition = Vector3.zero;
				
				update = NothingUpdate;
			}
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////

	void NothingUpdate()
	{
		float speedDelta = stock.curSpeed - prevSpeed;

		// The car stays idle while steering change and speed change are both under their
		// thresholds; any larger change resumes NormalUpdate.
		if( Mathf.Abs(stock.angleDelta) < angleThreshold && Mathf.Abs(speedDelta) < speedThreshold )
		{
			prevSpeed = stock.curSpeed;
			return;
		}

		update = NormalUpdate;
	}

	void NormalUpdate()
	{
		float dt = Time.deltaTime;

		float speedDelta = (stock.curSpeed - prevSpeed) * speedAmpFactor;
		float wheelDelataInG = stock.angleDelta * wheelAmpFactor / dt;

		// Pitch only dips forward, from -maxPitch to 0, and only when speed rises; braking gives
		// no pitch.
		float pitchAngle = Mathf.Clamp(-speedDelta, -maxPitch, 0);
		float rollAngle = Mathf.Clamp(wheelDelataInG, -maxRoll, maxRoll);

		rollAngle *= stock.SpeedFactor;

		Vector3 eulers = new Vector3(pitchAngle, 0, rollAngle); 
		Quaternion q = Quaternion.Euler( eulers );
		// A blend of 10 * deltaTime gives about 0.2 per step at 0.02 s, clamped so long frames
		// never overshoot.
		myTx.localRotation = Quaternion.Slerp(myTx.localRotation, q, Mathf.Clamp01(10.0f * Time.deltaTime));
		prevSpeed = stock.curSpeed;
		
		// 이벤트 처리 상태에 맞추어 높이를 조절해줌, normalRatioHeight는 기물배정 이후 제거되며 lerp도 안함
		SetHeight(normalRatioHeight);
		
		// 해당 움직임이 끝났는지 확인 () -> Call Stop
		OnStateCheck(speedDelta);
	}
	
	void DriftUpdate()
	{
		float dt = Time.deltaTime;

		float wheelDelataInG = stock.angleDelta * wheelAmpFactor / dt;
		float rollAngle = Mathf.Clamp(wheelDelataInG, -maxRoll, maxRoll);
		
		float rand = UnityEngine.Random.Range(-randomRoll, randomRoll);
		rollAngle += rand;

		rollAngle *= stock.SpeedFactor;

		Quaternion q = Quaternion.Euler(0.0f, 0.0f, rollAngle);
		myTx.localRotation = Quaternion.Slerp(myTx.localRotation, q, Mathf.Clamp01(10.0f * Time.deltaTime));	// 원래 이동방향으로의 복귀 지연속도 조절을 위해 적용한다.
		prevSpeed = stock.curSpeed;

		// 드리프트는 기존 NormalUpdate에 적용되던 높이 변경을 약하게 된다. 그렇지 않으면 다른 문제 발생됨
		SetHeight(driftRatioHeight);
	}

	// 높이 : 차지면의 중력에 영향을 받는 좌우 회전각도에 사인을 적용한 90도 까지의 올라가는 高 (※해당 구조는 cos값으로 상하 반전이 필요할 때 확장 가능.)
	// 다시말해서.. 우리가 매 프레임 돌아가는 원의 높이를 구하고 출력하는 것임 :D
	void SetHeight(float ratioHeight)
	{
		float limitHeight = 0.8f;
		float angle = myTx.localEulerAngles.z;
		float height = limitHeight * Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * angle)); 
		height *= ratioHeight;

		Vector3 pos = myTx.localPosition;
		myTx.localPosition = new Vector3(pos.x, height, pos.z);
	}
}
