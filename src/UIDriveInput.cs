/*
 * Reads the touches on this object's collider every frame into a single TouchInfo record. It hands
 * that record to the drift handler first and to the steering handler only if drift declines it.
 * UpdateTouch picks one finger to follow, records which half of the screen it is on, and moves the
 * state through beginning, stationary, swiped and ending. Once swiped, the state stays that way
 * until the finger lifts or a new touch begins. Both handlers must be components on the same
 * object.
 */
using UnityEngine;

namespace RALNEZO {
public class UIDriveInput : MonoBehaviour
{
	// ----------------------------------------
	// Iterator
	// ----------------------------------------
	// ----------------------------------------
	// Type Definition
	// ----------------------------------------
	public struct TouchInfo
	{
		public enum State
		{
			None,
			Begining,
			Stationary,
			Swiped,
			Ending,
		}

		public enum Side
		{
			None,
			Right,
			Left,
		}

		/// <summary>
		/// TouchInfo is passed by value to UIDriveDrift and UIDriveWheel; startSide is where the
		/// current touch began and curSide is where it is now.
		/// </summary>
		public State 	state;
		public Side 	startSide;
		public Side 	curSide;
		public bool		isMouse;
		public Touch	touch;
	};

	// ----------------------------------------
	// Public Variable
	// ----------------------------------------
	// ----------------------------------------
	// Protected & Private Variable
	// ----------------------------------------
	int 			watchingFinger;
	/// <summary>
	/// Finger seen by the previous IsSwipe call; the first move of a new finger is never a swipe.
	/// </summary>
	int				lastFingerID = -1;

	UIDriveDrift	driftInput;
	UIDriveWheel	wheelInput;

	TouchInfo touchInfo = new TouchInfo();
	/// <summary>
	/// Minimum swipe speed, in screen fractions per second, compared in IsSwipe.
	/// </summary>
	static float swipeThreshold = 0.1f;

	// ----------------------------------------
	// Event Handler
	// ----------------------------------------
	#region Event Handler
	void Start()
	{
		driftInput	= gameObject.GetComponent<UIDriveDrift>();
		wheelInput 	= gameObject.GetComponent<UIDriveWheel>();

		Evaluation.ASSERT(null != driftInput);
		Evaluation.ASSERT(null != wheelInput);
	}

	void Update()
	{
		UpdateTouch();
		Notify();
	}
	#endregion
	
	// ----------------------------------------
	// Callback
	// ----------------------------------------
	#region MonoBehaviour Function
	void UpdateTouch()
	{
		// With no touches the state drops to None, and the followed finger goes back to 0.
		if(0 == Input.touchCount)
		{
			touchInfo.state 	= TouchInfo.State.None;
			watchingFinger 	= 0;
			return;
		}

		Touch touch = GetLastTouch();

		// A touch that does not hit this object's collider leaves touchInfo as it was in the
		// previous frame.
		if( ! IsPicked(touch.position) )
			return;

		touchInfo.touch			= touch;
		touchInfo.isMouse 			= false;
		touchInfo.curSide 			= GetSide(touch.position);
		
		switch(touch.phase)
		{
		case TouchPhase.Began:
			touchInfo.state = TouchInfo.State.Begining;
			touchInfo.startSide = touchInfo.curSide;
			break;
		case TouchPhase.Stationary:
			// Once swiped, a pause or further movement does not lower the state until the touch
			// ends or a new one begins.
			if(TouchInfo.State.Swiped != touchInfo.state)
				touchInfo.state = TouchInfo.State.Stationary;
			break;
		case TouchPhase.Moved:
			if(TouchInfo.State.Swiped != touchInfo.state)
			{
				if(IsSwipe(touch.fingerId, touch.deltaPosition))
					touchInfo.state = TouchInfo.State.Swiped;
				else
					touchInfo.state = TouchInfo.State.Stationary;
			}
			break;
		case TouchPhase.Canceled:
		case TouchPhase.Ended:
			touchInfo.state 	= TouchInfo.State.Ending;
			break;
		}
	}

	void Notify()
	{
		// Drift gets first refusal; the wheel sees the input only when drift returns false.
		if(! driftInput.ProcessInput(touchInfo))
			wheelInput.ProcessInput(touchInfo);
	}
	#endregion


	// ----------------------------------------
	// aux function
	// ----------------------------------------
	#region aux function
	void ProcessMouse()
	{
		bool isPicked = IsPicked(Input.mousePosition);
		if( isPicked && Input.GetMouseButtonDown(0) )
		{
			touchInfo.isMouse = true;
			touchInfo.state = TouchInfo.State.Swiped;
			touchInfo.curSide = GetSide( new Vector2(Input.mousePosition.x, Input.mousePosition.y) );
			touchInfo.startSide = touchInfo.curSide;
		}
		else if( isPicked && Input.GetMouseButtonUp(0) )
		{
			touchInfo.isMouse = true;
			touchInfo.state = TouchInfo.State.Ending;
			touchInfo.curSide = GetSide( new Vector2(Input.mousePosition.x, Input.mousePosition.y) );
		}
		else
		{
			touchInfo.isMouse = true;
			touchInfo.state = TouchInfo.State.None;
			watchingFinger = 0;
		}
	}

	TouchInfo.Side GetSide(Vector2 screenPos)
	{
		// The left half is x below 0.5 of the screen width; the exact middle counts as right.
		return NormalizeScreenPos(screenPos).x < 0.5f ? TouchInfo.Side.Left : TouchInfo.Side.Right;
	}

	bool IsSwipe(int fingerId, Vector2 deltaPos)
	{
		if(lastFingerID != fingerId)
		{
			lastFingerID = fingerId;
			return false;
		}

		// A zero frame time would mean dividing by zero, so no swipe is reported.
		if(Time.deltaTime == 0.0f)
			return false;

		// Speed is measured in screen fractions per second. A 5 px horizontal move on a 1000 px
		// wide screen is 0.005, and over 0.02 s that gives 0.25, which is above the 0.1 threshold.
		Vector2 normDeltaPos = NormalizeScreenPos(deltaPos);
		float dist = normDeltaPos.magnitude;
		float speed = dist / Time.deltaTime;
		return swipeThreshold < speed;
	}

	Touch GetLastTouch()
	{
		Evaluation.ASSERT( 0 != Input.touchCount);
		
		int idxNext = -1;
		int idxWatch = 0;

		for(int i = 0; i < Input.touchCount; ++i)
		{
			Touch t = Input.GetTouch(i);
			// A touch that began this frame becomes the followed finger, even if the old finger is
			// still down.
			if(TouchPhase.Began == t.phase)
			{
				idxNext = i;
				break;
			}
			else if(t.fingerId == watchingFinger)
				idxWatch = i;
		}

		if(-1 != idxNext)
		{
			Touch t = Input.GetTouch(idxNext);
			watchingFinger = t.fingerId;
			return t;
		}

		// If the followed finger is gone, idxWatch stays 0 and the first touch is used.
		Touch ret = Input.GetTouch(idxWatch);
		return ret;
	}

	Vector2	NormalizeScreenPos(Vector2 screenPos)
	{
		return new Vector2(screenPos.x / Screen.width, screenPos.y / Screen.height);
	}

	bool IsPicked(Vector3 touchPos)
	{
		RaycastHit hit;
		// Uses the NGUI UI camera raycast; only a hit on this object itself counts as picked.
		if( ! UICamera.Raycast(touchPos, out hit) )
			return false;
		
		if(hit.collider.gameObject != gameObject)
			return false;

		return true;
	}
	#endregion
}
} // namespace RALNEZO
