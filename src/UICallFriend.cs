/*
 * Shows a button for calling the race buddy once the EngineStart event arrives, or destroys it
 * when there is no buddy. The TweenTransform on the same object controls whether it is seen:
 * playing it forward shows the button and playing it in reverse hides it. A click fires
 * CallRaceBuddy, hides the button and spawns a ring effect at the button's position.
 */
using UnityEngine;

namespace RALNEZO {
public class UICallFriend : MonoBehaviour, EventManager.IHandler
{
	// ----------------------------------------
	// Iterator
	// ----------------------------------------
	// ----------------------------------------
	// Type Definition
	// ----------------------------------------
	// ----------------------------------------
	// Public Variable
	// ----------------------------------------
	// ----------------------------------------
	// Protected & Private Variable
	// ----------------------------------------
	UISprite							sprite;
	long								buddyID;
	Content.Instance.OtherAccount	buddyAccount;
	TweenTransform						tweenTransform;

	// ----------------------------------------
	// Event Handler
	// ----------------------------------------
	#region Event Handler
	void Awake()
	{
		// Registered in Awake so that the later EngineStart event can open the button; OnDestroy
		// removes the registration.
		EngineStart.Register(this);
		
		sprite = gameObject.GetComponent<UISprite>();
		Evaluation.ASSERT(null != sprite);
		
		tweenTransform = gameObject.GetComponent<TweenTransform>();
		Evaluation.ASSERT(tweenTransform);
		
		// Starts hidden by reversing the tween; Open decides later whether it appears at all.
		Hide();
	}
	
	void OnDestroy()
	{
		EngineStart.Unregister(this);
	}	
	#endregion
	
	// ----------------------------------------
	// IEventHandler implements
	// ----------------------------------------
	#region IEventHandler implements
	public void OnEvent(IEvent iEvent)
	{
		if(iEvent is EngineStart)
		{
			Open();
		}
	}
	#endregion	
	
	// ----------------------------------------
	// MonoBehaviour Function
	// ----------------------------------------
	#region MonoBehaviour Function
	public void OnClick()
	{
		CallRaceBuddy.EXECUTE();
		Hide();
		
		// The effect is attached by coordinate to the player FX holder and follows it, placed at
		// this button's world position; managed is false and no reference to it is kept here.
		Effect eff = FXManager.Inst.Create(Define.EffectType.CALLSIGN_RING);
		EffectInput effInput = new EffectInput();
		effInput.Init();
		effInput.owner.Target = PlayerGeometryFXHolder.Inst.transform;
		effInput.location = Define.Attachement.Coordinate;
		effInput.@managed = false;
		effInput.followOwner = true;
		effInput.pos = transform.position;
		effInput.rot = Quaternion.LookRotation(Vector3.up);
		eff.Open(effInput);
		eff.Play();
	}
	#endregion

	// ----------------------------------------
	// aux function
	// ----------------------------------------
	#region aux
	void Open()
	{
		// A RaceBuddy of zero means there is no buddy, so the button is removed instead of shown.
		if(IngameAttb.INST.RaceBuddy != 0)
			Show();
		else
			OnHasNoBuddy();
	}
	
	void Hide()
	{
		tweenTransform.PlayReverse();
	}
	
	void Show()
	{
		tweenTransform.PlayForward();
	}

	void OnHasNoBuddy()
	{
		Destroy(gameObject);
	}
	#endregion
}
} // namespace RALNEZO
