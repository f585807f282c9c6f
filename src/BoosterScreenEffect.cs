/*
 * Keeps this screen overlay active during boost and high-speed phases: both start events activate
 * it and both end events deactivate it. Subscriptions are made in Start and kept until OnDestroy,
 * so deactivating the object does not unsubscribe it.
 */
using UnityEngine;

namespace RALNEZO
{
	public class BoosterScreenEffect : MonoBehaviour, EventManager.IHandler 
	{
		void Start()
		{
			BoostEnd.Register( this );
			BoostStart.Register( this );

			HighSpeedEnter.Register( this );
			HighSpeedLeave.Register( this );

			gameObject.SetActive( false );
		}
		
		void OnDestroy()
		{
			BoostEnd.Unregister( this );
			BoostStart.Unregister( this );

			HighSpeedEnter.Unregister( this );
			HighSpeedLeave.Unregister( this );
		}
		
		public void OnEvent(IEvent iEvent)
		{
			if( iEvent.GetType() == typeof( BoostStart ) )
			{
				gameObject.SetActive( true );
			}
			else if( iEvent.GetType() == typeof( BoostEnd ) )
			{
				gameObject.SetActive( false );
			}
			else if( iEvent.GetType() == typeof( HighSpeedEnter ) )
			{
				gameObject.SetActive( true );
			}
			else if( iEvent.GetType() == typeof( HighSpeedLeave ) )
			{
				gameObject.SetActive( false );
			}
		}
	}
}
