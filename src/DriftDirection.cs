/*
 * Shows a left or right drift prompt on YouCanDrift and polls touches every 0.02 s until it finds
 * a fast swipe on the prompt's half of the screen. It then reports the swipe as a DriftInput and
 * hides the prompt. Entering a drift zone while a prompt is still shown reports a bad drift
 * instead. Unlike DriftButton it does not track zone areas, so any accepted swipe is reported as
 * perfect.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO
{
    [System.Obsolete("Deprecated -> UIDriveDrift")]
	public class DriftDirection : MonoBehaviour, EventManager.IHandler
	{
		TweenScale		scaleTween;
		TweenAlpha		alphaTween;

		public UISprite 	toLeft;
		public UISprite 	toRight;

		void Start()
		{
			scaleTween	= GetComponent< TweenScale >();
			alphaTween	= GetComponent< TweenAlpha >();
			
			Evaluation.ASSERT( toLeft );
			Evaluation.ASSERT( toRight );
			
			Hide();
		}

		void OnEnable()
		{
			YouCanDrift.Register( this );
			EnterDriftZone.Register( this );	
		}

		void OnDisable()
		{
			YouCanDrift.Unregister( this );
			EnterDriftZone.Unregister( this );	
		}

		void Show( UISprite target )
		{
			target.gameObject.SetActive( true );
			
			alphaTween.ResetToBeginning();
			alphaTween.PlayForward	();
			
			scaleTween.ResetToBeginning();
			scaleTween.PlayForward	();		

			// Started by name; Hide stops it with the same string, so both must match the method
			// name.
			StartCoroutine( "UpdateNiddle" );
		}

		void Finish( Define.UserInput input )
		{
			var instance	= DriftInput.Instance();
			instance.input	= input;
			instance.Execute();

			Hide();
		}

		void Hide()
		{
			toRight.gameObject.SetActive( false );
			toLeft.gameObject.SetActive( false );

			StopCoroutine( "UpdateNiddle" );
		}

		public void OnEvent (IEvent iEvent)
		{
			System.Type eType = iEvent.GetType();
						
			if( typeof( YouCanDrift )	== eType )
			{
				YouCanDrift			fmod	= iEvent as YouCanDrift;
				if( fmod.toRight )
				{
					Show( toRight );
				}
				else
				{
					Show( toLeft );
				}
			}
			else if( typeof( EnterDriftZone ) == eType )
			{				
				OnEnterDriftZone();
			}
		}
						
		//========================================
		//  Check user input
		//========================================
		public IEnumerator UpdateNiddle()
		{
			float 		elapsed		= 0.0f;
			Define.UserInput input  = Define.UserInput.None;
			
			// Polls until a swipe is found; with no qualifying touch the coroutine keeps running
			// until Hide stops it.
			while( Define.UserInput.None == input )
			{
				yield return new WaitForSeconds( 0.02f );
				
				input = ProsessInput();

				elapsed += Time.deltaTime;
				elapsed = Mathf.Min( elapsed, 1.0f );
			}
			
			Finish( input );
		}
		
		void OnEnterDriftZone()
		{
			// With neither prompt showing, nothing is reported.
			if( false == toRight.gameObject.activeSelf &&
				false == toLeft.gameObject.activeSelf )
			{
				return;
			}

			var instance 	= DriftInput.Instance();
			instance.input 	= Define.UserInput.BadDrift;
			instance.Execute();

			Hide();
		}
	
		//========================================		
		//  Distinguish input status
		//========================================
		Define.UserInput ProsessInput()
		{
			bool	isMove	= false;
			
			float	half	= (float)Screen.width * 0.5f;
			for( int i = 0 ; i < Input.touchCount ; i++ )
			{
				Touch	touch	= Input.GetTouch( i );
				
				if( TouchPhase.Moved != touch.phase )
					continue;
					
				float	posX = touch.position.x;
				// Touches are filtered by screen half as in DriftButton: a right prompt skips
				// touches left of centre, a left prompt skips those right of it, and only speeds
				// above 500 pixels per second count.
				if( toRight.gameObject.activeSelf )
				{
					if( posX < half )
						continue;
				}
				else if( toLeft.gameObject.activeSelf )
				{
					if( half < posX )
						continue;
				}
				
				float speed = touch.deltaPosition.magnitude / touch.deltaTime;
				print( "vel " + speed );
				if( 500.0f < speed )
				{
					isMove = true;
					break;
				}
			}
						
			Evaluation.ASSERT( false, "not yet" );
			if( false == isMove )
				return Define.UserInput.None;
				
			// No area grading happens here, so every accepted swipe maps to PerfectDrift.
			return Define.UserInput.PerfectDrift;
		}
	}
}
