/*
 * Shows the local player's character portrait and replays a position-and-alpha animation each time
 * that character executes an ability. Awake disables both tweens, sets the texture alpha to zero,
 * starts an asynchronous load of the portrait and registers for PlayerAbilityExecuted.
 * OnLoadCompleted assigns the loaded texture, and OnEvent restarts both tweens.
 */
using UnityEngine;

namespace RALNEZO {
public class UICharacterImage : MonoBehaviour, EventManager.IHandler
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
	TweenPosition		tweenPos;
	TweenAlpha		tweenAlpha;
	UITexture		uiTexture;

	// ----------------------------------------
	// Event Handler
	// ----------------------------------------
	#region Event Handler
	void Awake()
	{
		tweenPos = gameObject.GetComponent<TweenPosition>();
		tweenAlpha = gameObject.GetComponent<TweenAlpha>();
		uiTexture = gameObject.GetComponent<UITexture>();
		Evaluation.ASSERT(tweenPos);
		Evaluation.ASSERT(tweenAlpha);
		Evaluation.ASSERT(uiTexture);

		// The tweens stay off and the alpha stays at zero, so the portrait is invisible until the
		// first matching ability event plays the alpha tween.
		tweenPos.enabled = false;
		tweenAlpha.enabled = false;
		uiTexture.alpha = 0.0f;

		// The path is built from the character's image name: an image name X becomes
		// Texture/CharacterS/X.png in the CharacterS bundle.
		string profileName = Content.Instance.MyAccount.Inst.character.stock.flyweight.Image;
		string path = string.Format("Texture/CharacterS/{0}.png", profileName);
		AssetRequest.Create().AsyncLoadAsset("CharacterS", path, OnLoadCompleted);

		PlayerAbilityExecuted.Register(this);
	}	
	
	void OnDestroy()
	{
		PlayerAbilityExecuted.Unregister(this);
	}
	#endregion

	// ----------------------------------------
	// IEventHandler implements
	// ----------------------------------------
	#region IEventHandler implements
	public void OnEvent(IEvent iEvent)
	{
		if(iEvent is PlayerAbilityExecuted)
		{
			PlayerAbilityExecuted playerAbilityExecuted = iEvent as PlayerAbilityExecuted;
			// Only abilities whose root content is this player's own character start the
			// animation; the code ignores every other ability.
			if(playerAbilityExecuted.ability.iRootContent == Content.Instance.MyAccount.Inst.character)
			{
				// ResetToBeginning before PlayForward restarts each tween from its start, even
				// while a previous run is still playing.
				tweenPos.ResetToBeginning();
				tweenPos.PlayForward();

				tweenAlpha.ResetToBeginning();
				tweenAlpha.PlayForward();
			}
		}

	}
	#endregion

	// ----------------------------------------
	// Callback
	// ----------------------------------------
	#region Callback
	void OnLoadCompleted(ref AssetRequest request)
	{
		// A failed load leaves the texture unassigned and reports no error.
		if(null == request.Asset)
			return;
		uiTexture.mainTexture = (request.Asset as Texture2D);
	}
	#endregion
}
} // namespace RALNEZO
