/*
 * Turns a swipe into a drift judgement while a drift prompt is active. YouCanDrift sets the
 * pending direction and shows the sign. Contacts with named trigger zones on the drift-notice
 * layer open and close the input window and move the timing area between none, normal and perfect.
 * UIDriveInput offers each touch to ProcessInput first; a swipe inside the window is judged bad,
 * normal or perfect and sent as a DriftInput event, and Hide then clears the prompt. If a prompt
 * is still showing when a new corner is passed or a drift zone is entered, the code reports a bad
 * drift instead.
 */
using UnityEngine;

namespace RALNEZO {
public class UIDriveDrift : MonoBehaviour, EventManager.IHandler
{
	// ----------------------------------------
	// Iterator
	// ----------------------------------------
	// ----------------------------------------
	// Type Definition
	// ----------------------------------------
	enum DEA
	{
		/// <summary>
		/// Timing area the car is in: None outside the zones, while NormalArea and PerfectArea
		/// choose between a normal and a perfect result.
		/// </summary>
		None,
		NormalArea,
		PerfectArea,
	}
	// ----------------------------------------
	// Public Variable
	// ----------------------------------------
	public UIDriftSign	sign;
	// ----------------------------------------
	// Protected & Private Variable
	// ----------------------------------------
	DEA					dea;
	/// <summary>
	/// Pending prompt direction; None means there is no prompt, and ProcessInput then passes input
	/// on.
	/// </summary>
	Define.DriftDirection	driftDir;
	/// <summary>
	/// True from entering zone 0 until leaving zone 2 or touching zone 3; swipes outside this
	/// window are not consumed.
	/// </summary>
	bool				onInputZone;

	// ----------------------------------------
	// Event Handler
	// ----------------------------------------
	#region Event Handler
	void Start()
	{
		Evaluation.ASSERT(null != sign);
	}	

	/// <summary>
	/// Registration follows the enabled state, so a disabled component receives no drift or
	/// collision events.
	/// </summary>
	void OnEnable()
	{
		YouCanDrift.Register(this);
		EnterDriftZone.Register(this);
		PlayerCollision.Register(this);
		PlayerPassDriftCP.Register(this);
		StartDrift.Register(this);
	}
	
	void OnDisable()
	{
		YouCanDrift.Unregister(this);
		EnterDriftZone.Unregister(this);
		PlayerCollision.Unregister(this);
		PlayerPassDriftCP.Unregister(this);
		StartDrift.Unregister(this);
	}

	#endregion
	
	// ----------------------------------------
	// MonoBehaviour Function
	// ----------------------------------------
	#region MonoBehaviour Function
	public bool ProcessInput(UIDriveInput.TouchInfo input)
	{
		// Returning false leaves the input to UIDriveWheel; any input that gets past these three
		// checks is consumed.
		if(Define.DriftDirection.None == driftDir)
			return false;
		if(! onInputZone)
			return false;
		if(UIDriveInput.TouchInfo.State.Swiped != input.state)
			return false;

		// Mouse input only needs a timing area. Touch input must also stay on one half of the
		// screen, and that half must match the drift side.
		bool directionMatched = true;
		if(input.isMouse)
		{
			if(DEA.None == dea)
				directionMatched = false;
		}
		else
		{
			if(input.startSide != input.curSide)
				directionMatched = false;
			else if(DEA.None == dea)
				directionMatched = false;
			else if(Define.DriftDirection.Left == driftDir || Define.DriftDirection.LeftRight == driftDir)
			{
				// Left and LeftRight drifts need a swipe on the left half; a right-half swipe
				// during a Left prompt, for example, is judged a bad drift.
				if(input.curSide != UIDriveInput.TouchInfo.Side.Left)
					directionMatched = false;
			}
			else if(Define.DriftDirection.Right == driftDir || Define.DriftDirection.RightLeft == driftDir)
			{
				if(input.curSide != UIDriveInput.TouchInfo.Side.Right)
					directionMatched = false;
			}
		}

		if(! directionMatched)
			Notify(Define.UserInput.BadDrift);
		else
		{
			if(DEA.PerfectArea == dea)
				Notify(Define.UserInput.PerfectDrift);
			else
				Notify(Define.UserInput.NormalDrift);
		}
	
		// A swipe that reaches this point is consumed even when judged bad, so it never steers as
		// well.
		return true;
	}
	#endregion
	
	// ----------------------------------------
	// IEventHandler implements
	// ----------------------------------------
	#region IEventHandler implements
	public void OnEvent(IEvent iEvent)
	{
		System.Type klass = iEvent.GetType();

		// The first four event types are compared exactly, so a subclass of them would not match;
		// StartDrift is tested with is.
		if(typeof(YouCanDrift) == klass)
		{
			YouCanDrift my = iEvent as YouCanDrift;
			// This event raises only a Left or a Right prompt.
			if(my.toRight)
				Show(Define.DriftDirection.Right);
			else
				Show(Define.DriftDirection.Left);
		}
		else if(typeof(EnterDriftZone) == klass)
		{
			OnAreaMissed();
		}
		else if(typeof(PlayerPassDriftCP) == klass)
		{
			PlayerPassDriftCP pass = iEvent as PlayerPassDriftCP;
			// Passing a checkpoint of a corner that is already current does nothing; only a new
			// corner counts as a missed prompt.
			if(pass.isNewConer)
				OnAreaMissed();
		}
		else if(typeof(PlayerCollision) == klass)
		{
			PlayerCollision col = iEvent as PlayerCollision;
			OnPlayerCollision(col.col, col.colState, col.collision, col.drift);
		}
		else if(iEvent is StartDrift)
		{
			// Once a drift starts, the prompt is hidden and no judgement is sent.
			Hide();
		}
	}
	#endregion

	// ----------------------------------------
	// aux
	// ----------------------------------------
	void Show(Define.DriftDirection dir)
	{
		driftDir = dir;
		sign.Show(dir);
	}

	void Hide()
	{
		dea = DEA.None;
		driftDir = Define.DriftDirection.None;
		sign.Hide();	
	}

	void Notify(Define.UserInput input)
	{
		DriftInput driftInput = DriftInput.Instance();
		driftInput.input = input;
		driftInput.Execute();
		// Hide resets dea and driftDir, so later swipes go to the wheel until the next
		// YouCanDrift.
		Hide();
	}

	void OnAreaMissed()
	{
		// With no indicator active there is no pending prompt, so nothing is reported.
		if( ! sign.toLeft.activeInHierarchy && ! sign.toRight.activeInHierarchy && ! sign.toLeftRight.activeInHierarchy && ! sign.toRightLeft.activeInHierarchy )
			return;
		
		onInputZone = false;
		
		DriftInput driftInput = DriftInput.Instance();
		driftInput.input = Define.UserInput.BadDrift;
		driftInput.Execute();
		Hide();
	}

	public void OnPlayerCollision(GameObject colObj, Define.ColState colState, bool collision, bool drift)
	{
		// Only contacts with collision set to false count as zone signals.
		if(collision)
			return;

		int colObjLayer = colObj.layer;
		int driftLayer = Layers.Inst.driftNoticeZoneLayer;

		if(driftLayer != colObjLayer)
			return;

		// The zones are told apart by object name. Driving through 0, 1, 2 and 3 in that order:
		// entering 0 opens the window with a normal area, entering 1 upgrades it to perfect,
		// leaving 2 closes the window and returns to normal, and 3 closes the window on any
		// contact and clears the area when left.
		if(colObj.name == "0")
		{
			if(colState == Define.ColState.Enter)
			{
				onInputZone = true;
				dea = DEA.NormalArea;
			}
		}
		else if(colObj.name == "1")
		{
			if(colState == Define.ColState.Enter)
				dea = DEA.PerfectArea;
		}
		else if(colObj.name == "2")
		{
			if(colState == Define.ColState.Exit)
			{
				onInputZone = false;
				dea = DEA.NormalArea;
			}
		}
		else if(colObj.name == "3")
		{
			onInputZone = false;
			if(colState == Define.ColState.Exit)
				dea = DEA.None;
		}
	}
	}
} // namespace RALNEZO
