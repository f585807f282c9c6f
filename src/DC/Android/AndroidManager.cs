using System;
using UnityEngine;
using RALNEZO;

namespace DC.Android
{
	/// <summary>
	/// The game's bridge to its Android host. A request goes to the host with this object's name
	/// and the method that takes the answer; the host answers by a message to that method.
	/// </summary>
	public class AndroidManager : MonoSingletonUndyingPassive<AndroidManager>
	{
		Action<string> onLicenseResult;

		/// <summary>
		/// Asks the host for the store licence. The callback gets "LICENSED", "NOT_LICENSED",
		/// "RETRY" or an error text, once.
		/// </summary>
		public void CheckGoogleLicense( Action<string> callback )
		{
			onLicenseResult = callback;
			AndroidHost.CheckLicense( gameObject.name, "OnLicenseResult" );
		}

		void OnLicenseResult( string result )
		{
			Action<string> callback = onLicenseResult;
			onLicenseResult = null;

			if( null != callback )
			{
				callback( result );
			}
		}
	}
}
