/*
 * Shows a result graphic when the player runs an ability. Each PlayerAbilityExecuted picks one of
 * six child objects by ability type, hides the rest and restarts tweens on this object. Skid rush
 * also plays a voice effect, and a booster charge above 90 plays a GOGOGO effect; both spawn at
 * this object's position and follow the player FX holder. Ability types without a case show
 * nothing.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	public class UIRandomBoxResult : MonoBehaviour, EventManager.IHandler
	{
		public GameObject booster30;
		public GameObject booster50;
		public GameObject booster100;
		public GameObject magnetic;
		public GameObject shield;
		public GameObject skidrush;

		void Awake()
		{
			PlayerAbilityExecuted.Register(this);
		}

		void Start ()
		{
			Evaluation.ASSERT(booster30);
			Evaluation.ASSERT(booster50);
			Evaluation.ASSERT(booster100);
			Evaluation.ASSERT(magnetic);
			Evaluation.ASSERT(shield);
			Evaluation.ASSERT(skidrush);
			
			DisableAllChild();
		}

		void OnDestroy()
		{

			PlayerAbilityExecuted.Unregister(this);
		}

		public void OnEvent(IEvent iEvent)
		{
			if( false == (iEvent is PlayerAbilityExecuted) )
				return;
		
			var usedAbility = iEvent as PlayerAbilityExecuted;
			// Play hides every child first, so only the latest result is visible.
			switch( usedAbility.ability.type )
			{
			case Ability.Type.SkidRush:
				Play(skidrush);
				PlaySkidrushVoice();
				break;
			case Ability.Type.Magnetic:
				Play(magnetic);
				break;
			case Ability.Type.Shield:
				Play(shield);
				break;
			case Ability.Type.BoosterCharge:
			{
				var BoosterCharge = usedAbility.ability as RALNEZO.Ability.BoosterCharge;
				// Passive booster charges return without showing anything.
				if( BoosterCharge.passive == true )
					return;
				
				// Above 90 shows booster100, above 40 shows booster50, and anything else shows
				// booster30. For example, exactly 90 gives booster50 and exactly 40 gives
				// booster30.
				if( BoosterCharge.chargePercent > 90 )
				{
					Play(booster100);
					PlayGoGoGo();
				}
				else if( BoosterCharge.chargePercent > 40 )
				{
					Play(booster50);
				}
				else
				{
					Play(booster30);
				}
			}

				
				break;
			}
		}

		void Play(GameObject target)
		{
			DisableAllChild();
			target.SetActive(true);
			
			// A TweenPlayAll with resetToBegin is added on each play, so each result restarts its
			// tweens.
			var tween = gameObject.AddComponent<TweenPlayAll>();
			tween.resetToBegin = true;
		}

		void DisableAllChild()
		{
			booster30.SetActive(false);
			booster50.SetActive(false);
			booster100.SetActive(false);
			magnetic.SetActive(false);
			shield.SetActive(false);
			skidrush.SetActive(false);
		}

		void PlayGoGoGo()
		{
			var effect = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.GOGOGO);
			EffectInput args;
			{
				args = new EffectInput();
				args.Init();
				
				args.owner.Target = PlayerGeometryFXHolder.Inst.transform;
				args.location = Define.Attachement.Coordinate;
				args.managed = false;
				// followOwner keeps the effect with the player FX holder after it spawns at this
				// UI object's position.
				args.followOwner = true;
				args.pos = transform.position;
				args.rot = Quaternion.LookRotation(Vector3.up);
			}
			effect.Open(args);
			effect.Play();
		}

		void PlaySkidrushVoice()
		{
			var effect = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.VOICE_SKIDRUSH);
			EffectInput args;
			{
				args = new EffectInput();
				args.Init();
				
				args.owner.Target = PlayerGeometryFXHolder.Inst.transform;
				args.location = Define.Attachement.Coordinate;
				args.managed = false;
				args.followOwner = true;
				args.pos = transform.position;
				args.rot = Quaternion.LookRotation(Vector3.up);
			}
			effect.Open(args);
			effect.Play();
		}
	}

}
