/*
 * Shows an account's character sprite until that account's Facebook picture arrives, then swaps in
 * the picture as a texture. Set can run before or after Awake. Before Awake, Start requests the
 * picture. After Awake, Set requests it directly. Loaded pictures come back as
 * FacebookPictureLoaded events, which are matched against the stored id.
 */
using UnityEngine;

namespace RALNEZO {
	public class IconFrame : MonoBehaviour, EventManager.IHandler {
		public UITexture textureImage;
		public UISprite spriteImage;
		bool isInit = false;
		bool isSet = false;
		string facebookId = string.Empty;
        


		// Script ------------------
		public void Set(RALNEZO.Content.Instance.Account account)
		{
			this.facebookId = account.FacebookID;
			this.isSet = true;
			// An account with no character gets an empty sprite name.
			this.spriteImage.spriteName = (null!=account.character) ? account.character.stock.flyweight.Image : string.Empty;	

			// Until Awake has run, the request is left to Start. An empty id never requests a
			// picture and keeps the sprite showing.
			if( true == isInit && false == string.IsNullOrEmpty(facebookId) ) { 
				MonoSingletonUndyingPassive<FacebookHelper>.INST.LoadPicture(this.facebookId);
				return;
			}
			
			ActiveFacebookImage(false);
		}

		// Event
		public void OnEvent(IEvent iEvent)
		{
			if( iEvent is FacebookPictureLoaded ) {
				FacebookPictureLoaded evtLoaded = iEvent as FacebookPictureLoaded;
				// Ignores pictures loaded for any other id. CompareTo returns 0 only when the
				// strings are equal.
				if( 0 != facebookId.CompareTo(evtLoaded.id) ) {
					return;
				}
				
				ActiveFacebookImage(true);
				
				textureImage.mainTexture = evtLoaded.texture;
				textureImage.MakePixelPerfect();
				return;
			}
		}
		
		// Unity
		void Awake()
		{
			FacebookPictureLoaded.Register(this);
			
			Evaluation.ASSERT(textureImage);
			Evaluation.ASSERT(spriteImage);
			
			ActiveFacebookImage(false);
			// Clears the sprite only when Set has not already chosen one before Awake.
			if( false == isSet ) {
				spriteImage.spriteName = string.Empty;
			}
			// Gives the texture the sprite's depth, so switching between them keeps the same
			// layering.
			textureImage.depth = spriteImage.depth;
			
			isInit = true;
		}

		void Start()
		{
			if( string.IsNullOrEmpty(facebookId) == false ) { 
				MonoSingletonUndyingPassive<FacebookHelper>.INST.LoadPicture(this.facebookId);
			}
		}

		void OnDestroy()
		{
			FacebookPictureLoaded.Unregister(this);
		}

		void ActiveFacebookImage(bool active) 
		{
			// Exactly one of the sprite and the texture is enabled at any time.
			spriteImage.enabled = !active;
			textureImage.enabled = active;
		}
	}
}
