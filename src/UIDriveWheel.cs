/*
 * Turns touch state into steering. An ended touch straightens the car, and any other active touch
 * steers toward the half of the screen it is on; both are sent as a SteeringWheel event.
 */
using UnityEngine;

namespace RALNEZO {
public class UIDriveWheel : MonoBehaviour
{
	// ----------------------------------------
	// MonoBehaviour Function
	// ----------------------------------------
	#region MonoBehaviour Function
	public bool ProcessInput(UIDriveInput.TouchInfo input)
	{
		// Returns false for the beginning and None states; UIDriveInput asks the wheel last and
		// does not use this result.
		if(UIDriveInput.TouchInfo.State.Begining == input.state)
			return false;

		Define.UserInput userInput = Define.UserInput.None;

		if(UIDriveInput.TouchInfo.State.None == input.state)
			return false;

		// Ending covers both lifted and cancelled touches, so either one straightens the car.
		if(UIDriveInput.TouchInfo.State.Ending == input.state)
			userInput = Define.UserInput.Straight;
		else
		{
			switch(input.curSide)
			{
			case UIDriveInput.TouchInfo.Side.Left :		userInput = Define.UserInput.LeftTurn;		break;
			case UIDriveInput.TouchInfo.Side.Right :	userInput = Define.UserInput.RightTurn;		break;
			}
		}

		// A touch on no side still counts as handled, but nothing is sent.
		if(Define.UserInput.None == userInput)
			return true;

		SteeringWheel steeringWheel = SteeringWheel.Instance();
		steeringWheel.input = userInput;
		steeringWheel.Execute();
		
		return true;
	}
	#endregion
}
} // namespace RALNEZO
