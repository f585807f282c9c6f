/*
 * Plays the result of an upgrade. On each UpgradeItemRes it spawns a success or failure effect. On
 * success it also shows this object and runs its tweens, hiding it again when they finish.
 */
using UnityEngine;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using RALNEZO.Builder;

namespace RALNEZO
{
	/// <summary>
	/// 합성 시 파츠 효과
	/// </summary>
	public class PartsSynthesisEffect : PartsBase, EventManager.IHandler
	{
		private void Awake()
		{
			UpgradeItemRes.Register( this );
			
			// Registration comes before hiding and lasts until OnDestroy, so the object stays
			// hidden until a success shows it.
			gameObject.SetActive( false );
		}

		private void OnDestroy()
		{
			UpgradeItemRes.Unregister( this );
		}

		public void OnEvent( IEvent iEvent )
		{
			if( iEvent is UpgradeItemRes )
			{
				UpgradeItemRes evt = iEvent as UpgradeItemRes;
				
				// Only a success value of 1 counts; any other value plays the failure effect.
				if( 1 == evt.success )
				{
					OnSuccess();
				}
				else
				{
					PlaySynthSound( false );
				}
			}
		}

		private void OnSuccess()
		{
			PlaySynthSound( true );

			gameObject.SetActive( true );
			// The TweenPlayAll restarts the tweens from their beginning and calls
			// OnAllTweenFinished, which hides the object again.
			TweenPlayAll tween = gameObject.AddComponent<TweenPlayAll>();
			tween.onFinished = OnAllTweenFinished;
			tween.resetToBegin = true;
		}

		private void PlaySynthSound( bool isSuccess )
		{
			var effectType = isSuccess ? Define.EffectType.SYNTH_UPGRADE_SUCCESS 
										: Define.EffectType.SYNTH_UPGRADE_FAIL;

			var effect = MonoSingleton<FXManager>.Inst.Create( effectType );

			EffectInput input;
			input = new EffectInput();
			input.Init();
			input.owner.Target = null;
			input.location = Define.Attachement.Root;
			input.managed = false; 
			input.followOwner = false;

			effect.Open( input );
			effect.Play();
		}
		
		private void OnAllTweenFinished()
		{
			gameObject.SetActive( false );
		}
	}
}
