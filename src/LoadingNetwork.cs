/*
 * Shows the loading icon while a WaitNetwork event reports waiting and hides it otherwise. It
 * registers for those events in Awake and unregisters in OnDestroy.
 */
using System;
using UnityEngine;

namespace RALNEZO
{
	public class LoadingNetwork : MonoBehaviour, EventManager.IHandler
	{
		/// <summary>
		/// Points at the most recently woken instance and is cleared on destroy.
		/// </summary>
		public static LoadingNetwork	Inst;
		public Transform		loadingIcon;
		
		void Awake()
		{
			Inst = this;

			Evaluation.ASSERT( loadingIcon, "LoadingNetwork : null == loadingIcon" );

			WaitNetwork.Register( this );

			loadingIcon.gameObject.SetActive( false );
		}
		
		void OnDestroy()
		{
			WaitNetwork.Unregister( this );
			Inst = null;
		}

		public void	OnEvent( IEvent iEvent )
		{
			Type	type = iEvent.GetType();

			if( type == typeof(WaitNetwork) )
			{
				WaitNetwork evt = iEvent as WaitNetwork;
				loadingIcon.gameObject.SetActive( evt.waiting );
			}			
		}
	}
}
