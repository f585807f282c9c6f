/*
 * Slides the booster button in when a BoostChanged event reports a full charge and out otherwise,
 * through the TweenTransform on the same object. The ready sound plays only when the button goes
 * from hidden to shown. Clicking hides the button, plays a boost voice effect and fires a
 * BoostWarmUp of the manual type.
 */
using UnityEngine;
using System.IO;

namespace RALNEZO
{
	public class BoosterButton : MonoBehaviour, EventManager.IHandler 
	{
		TweenTransform tweenTransform;

		/// <summary>
		/// Last requested visibility, compared in Show so that repeated full-charge events do not
		/// replay the ready sound.
		/// </summary>
		bool	showing	= false;

		void Start()
		{
			BoostChanged.Register(this);

            tweenTransform = gameObject.GetComponent< TweenTransform >();
            Evaluation.ASSERT(tweenTransform);

			Show(false);
		}

		void OnDestroy()
		{
			BoostChanged.Unregister( this );
		}

		public void OnEvent(IEvent iEvent)
		{
			System.Type eType = iEvent.GetType();
        
			if( typeof( BoostChanged ) == eType )
			{
				var evt = iEvent as BoostChanged;
				Show( evt.fullCharged );
			}
		}

		void Show(bool show)
		{
			if( show )
			{
				tweenTransform.PlayForward();
				if( showing != show )
				{
					PlaySound();
				}
			}
			else
			{
				tweenTransform.PlayReverse();
			}

			showing	= show;
		}

		public void OnClick()
		{
			// Hiding resets showing to false, so the next full charge plays the ready sound again.
			Show( false );
			PlayBoostVoice();

			var instance	= BoostWarmUp.Instance();
			instance.type	= Define.BoosterType.Manual;
			instance.Execute();
		}
		
		/// <summary>
		/// Creates an effect anchored to the player's effect holder, placed at this button's
		/// position and facing world up; PlayBoostVoice builds the same input for the voice effect.
		/// </summary>
		void PlaySound()
		{
			var effect		= FXManager.Inst.Create(Define.EffectType.BOOST_READY);

			EffectInput effectInput	= new EffectInput();
			effectInput.Init();
			effectInput.owner.Target	= PlayerGeometryFXHolder.Inst.transform;
			effectInput.location		= Define.Attachement.Coordinate;
			effectInput.managed			= false;
			effectInput.followOwner		= true;
			effectInput.pos			= transform.position;
			effectInput.rot			= Quaternion.LookRotation (Vector3.up);

			effect.Open( effectInput );
			effect.Play();
		}
		
		void PlayBoostVoice()
		{
			var effect		= FXManager.Inst.Create(Define.EffectType.VOICE_BOOST);

			EffectInput effectInput	= new EffectInput();
			effectInput.Init();
			effectInput.owner.Target	= PlayerGeometryFXHolder.Inst.transform;
			effectInput.location		= Define.Attachement.Coordinate;
			effectInput.managed			= false;
			effectInput.followOwner		= true;
			effectInput.pos			= transform.position;
			effectInput.rot			= Quaternion.LookRotation (Vector3.up);

			effect.Open( effectInput );
			effect.Play();
		}
	}
}
