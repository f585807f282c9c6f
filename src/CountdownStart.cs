/*
 * Plays a countdown after the cinematic camera ends by showing the objects in order one second
 * apart, and starts the engine when the last entry appears. BeginCountdown, invoked 0.7 s after
 * the End action, shows the first entry and activates this object so that FixedUpdate runs.
 * FixedUpdate advances once nextAt passes, and after the last entry it hides everything and
 * destroys the object.
 */
using UnityEngine;
using System.IO;

namespace RALNEZO
{
	public class CountdownStart : MonoBehaviour, EventManager.IHandler 
	{
		public GameObject[] order;
		
		int current = 0;

        float nextAt;

		void Start()
		{
			Evaluation.ASSERT( null != order );
			Evaluation.ASSERT( 0 != order.Length );

			CinematicCamActions.Register( this );
			HideAll();
		}
		
		void OnDestroy()
		{
			CinematicCamActions.Unregister( this );
		}
		
		void FixedUpdate()
		{
			if( Time.time < nextAt )
				return;

			int prev = current;
			current++;

			// With four entries, the engine starts as entry 3 appears, and the step after that
			// hides everything and destroys the object.
			if( order.Length - 1 == current )
			{
				CountdownFinished();
			}

			if( order.Length <= current )
			{
				HideAll();
				Destroy( gameObject, Mathf.Min( nextAt - Time.time ) );
			}
			else
			{
				Activate( order[prev], order[current] );
			}
		}
		
		public void OnEvent(IEvent iEvent)
		{
			if( iEvent is CinematicCamActions )
			{
				var evt = iEvent as CinematicCamActions;
				if( Define.CinematicAction.End == evt.action )
				{
					// Invoked by name, so renaming BeginCountdown breaks this call without a
					// compile error.
					Invoke( "BeginCountdown", 0.7f );
				}
			}
		}

		void HideAll()
		{
			foreach (var obj in order)
			{
				obj.SetActive (false);
			}

			gameObject.SetActive( false );
		}

		void BeginCountdown()
		{
			current = 0;
			Activate( null, order[current] );
			gameObject.SetActive( true );
		}

		void Activate( GameObject prev, GameObject target )
		{
			if( null != prev )
				prev.SetActive( false );
			target.SetActive( true );

			var tweens = target.GetComponents< UITweener >();
			foreach (var tween in tweens)
			{
				tween.ResetToBeginning();
				tween.PlayForward();
			}

			nextAt = Time.time + 1.0f;
		}

		void CountdownFinished()
		{
            EngineStart.EXECUTE();
		}

		void PlaySound()
		{
			var effect		= FXManager.Inst.Create(Define.EffectType.COUNTDOWN);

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
