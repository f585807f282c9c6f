using System;
using UnityEngine;
using com.unalis.unicloud.unitysdk;

namespace RALNEZO
{
	/// <summary>
	/// Signs the player in to the game portal (UniCloud) and hands the portal's session to the
	/// login state, which sends it to the game server.
	/// </summary>
	public class FENVEVIAManager : MonoSingletonUndyingPassive<FENVEVIAManager>
	{
		Action<string> onCompleted;

		/// <summary>
		/// Opens the portal's sign-in; onCompleted gets the session once the portal answers.
		/// </summary>
		public void StartUCB( Action<string> onCompleted )
		{
			this.onCompleted = onCompleted;
			UniCloud.login( OnLogin );
		}

		void OnLogin( string session )
		{
			Dev.Log.Normal( "UCB session : " + session );

			Action<string> callback = onCompleted;
			onCompleted = null;

			if( null != callback )
			{
				callback( session );
			}
		}
	}
}
