/*
 * Grades a swipe made during a drift prompt and reports it as a DriftInput event. YouCanDrift
 * shows the left or right prompt and starts a coroutine that polls touches every 0.1 s.
 * PlayerCollision events from the drift notice zone colliders track which area the player is in,
 * and the first fast swipe on the prompt's half of the screen is graded by that area. Entering a
 * drift zone, or passing a drift checkpoint on a new corner, while a prompt is still up reports a
 * bad drift.
 */
using UnityEngine;
using System.Collections;

namespace RALNEZO
{
    [System.Obsolete("Deprecated. -> UIDriveDrift")]
	public class DriftButton : MonoBehaviour, EventManager.IHandler
	{
		/// <summary>
		/// Area the player is in, set by OnPlayerCollision from the names of the zone colliders.
		/// </summary>
		private enum DEA
		{
			None, NormalArea, PerfectArea
		}
		
		DEA dea;
		
		TweenScale 	scaleTween;
		TweenAlpha 	alphaTween;

		public GameObject toLeft;
		public GameObject toLeftRight;
		public GameObject toRight;
		public GameObject toRightLeft;
	
		
		void Start()
		{
			scaleTween	= GetComponent< TweenScale >();
			alphaTween	= GetComponent< TweenAlpha >();
			
			Evaluation.ASSERT( toLeft );
			Evaluation.ASSERT( toLeftRight );
			Evaluation.ASSERT( toRight );
			Evaluation.ASSERT( toRightLeft );
			
			toLeft.SetActive( false );
			toLeftRight.SetActive( false );			
			toRight.SetActive( false );
			toRightLeft.SetActive( false );

			Hide();
		}

		void OnEnable()
		{
			YouCanDrift.Register( this );

			EnterDriftZone.Register( this );
			PlayerCollision.Register( this );
			PlayerPassDriftCP.Register( this );
		}
		
		void OnDisable()
		{
			YouCanDrift.Unregister( this );

			EnterDriftZone.Unregister( this );
			PlayerCollision.Unregister( this );		
			PlayerPassDriftCP.Unregister( this );
		}
		
		void Show( GameObject target )
		{
			// Hide runs first to clear the area and stop any earlier polling coroutine before the
			// new one starts.
			Hide();					

			target.SetActive( true );
			
			alphaTween.ResetToBeginning();
			alphaTween.PlayForward	();
			
			scaleTween.ResetToBeginning();
			scaleTween.PlayForward	();		
			

			// Started and stopped by name, so this string and the one in Hide must match the
			// method name.
			StartCoroutine( "CheckUserInput" );
		}
		
		void Finish( Define.UserInput input )
		{
			var instance 	= DriftInput.Instance();
			instance.input 	= input;
			instance.Execute();

			Hide();
		}

		void OnMissedArea()
		{
			// With no prompt showing there is nothing to report, so no event is sent.
			if( false == toLeft.activeInHierarchy
				&& false == toRight.activeInHierarchy
				&& false == toLeftRight.activeInHierarchy
				&& false == toRightLeft.activeInHierarchy )
			{
				return;
			}

			var instance 	= DriftInput.Instance();
			instance.input 	= Define.UserInput.BadDrift;
			instance.Execute();

			Hide();
		}
		
		void Hide()
		{
			dea	= DEA.None;
			
			toRight.SetActive( false );
			toLeft.SetActive( false );

			toRightLeft.SetActive( false );
			toLeftRight.SetActive( false );
		
			StopCoroutine( "CheckUserInput" );
		}

		public void OnEvent(IEvent iEvent)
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
				OnMissedArea();
			}
			else if( typeof( PlayerPassDriftCP ) == eType )
			{
				PlayerPassDriftCP		evt	= iEvent as PlayerPassDriftCP;
				if (true == evt.isNewConer)
				{
					OnMissedArea();
				}
			}
			else if( typeof( PlayerCollision ) == eType )
			{
				PlayerCollision evt 		= iEvent as PlayerCollision;				
				OnPlayerCollision( evt.col, evt.colState, evt.collision, evt.drift );
			}			
		}
		
		//========================================
		//  Check user input
		//========================================
		public IEnumerator CheckUserInput()
		{
			Define.UserInput input = Define.UserInput.None;
			while( true )
			{
				yield return new WaitForSeconds( 0.1f );
				
				input = ProsessInput();
				if( Define.UserInput.None != input )
				{
					break;
				}
			}
			
			Finish( input );
		}

		//========================================		
		//  Distinguish input status
		//========================================
		Define.UserInput ProsessInput()
        {
            bool isMove = false;

            float screenCenter = (float)Screen.width * 0.5f;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                // Only moving touches count, and only on the half of the screen that matches the
                // shown prompt: x below the centre is skipped for a right prompt, and x above it
                // for a left prompt.
                if (TouchPhase.Moved != touch.phase)
                    continue;

                float posX = touch.position.x;
                if (toRight.activeSelf)
                {
                    if (posX < screenCenter)
                        continue;
                }
                else if (toLeft.activeSelf)
                {
                    if (screenCenter < posX)
                        continue;
                }

                // Speed in pixels per second; for example 12 px over 0.016 s is 750, which counts
                // as a swipe.
                float speed = touch.deltaPosition.magnitude / touch.deltaTime;
                print("vel " + speed);
                if (speed > 500.0f)
                {
                    isMove = true;
                    break;
                }
            }

            if (false == isMove) return Define.UserInput.None;

            // A swipe outside any area is a bad drift; otherwise the area decides between perfect
            // and normal.
            if (DEA.None == dea)
            {
                return Define.UserInput.BadDrift;
            }
            else
            {
                if (DEA.PerfectArea == dea)
                {
                    return Define.UserInput.PerfectDrift;
                }
                else
                {
                    return Define.UserInput.NormalDrift;
                }
            }
        }

		//========================================		
		//  Input handling
		//========================================		
		public void OnPlayerCollision( GameObject colObj, Define.ColState colState, bool collision, bool drift )
		{
			// Events flagged as collisions are ignored; only contacts with colliders on the drift
			// notice layer change the area.
			if( collision )
				return;

			// we only care of the type of drift collider
			int colLayer	= colObj.layer;
			int driftLayer	= Layers.Inst.driftNoticeZoneLayer;
			if( driftLayer !=  colLayer )
				return;
			
			// Colliders are told apart by name: entering 0 sets the normal area, entering 1 the
			// perfect area, leaving 2 drops back to normal and leaving 3 clears it.
			if( "0" == colObj.name )
			{
				if( Define.ColState.Enter == colState )
				{
					dea = DEA.NormalArea;
				}
			}
			else if( "1" == colObj.name )
			{
				if( Define.ColState.Enter == colState )
				{
					dea = DEA.PerfectArea;
				}
			}
			else if( "2" == colObj.name )
			{
				if( Define.ColState.Exit == colState )
				{
					dea	= DEA.NormalArea;
				}
			}
			else if( "3" == colObj.name )
			{
				if( Define.ColState.Exit == colState )
				{
					dea	= DEA.None;
				}
			}
		}
	}
}
