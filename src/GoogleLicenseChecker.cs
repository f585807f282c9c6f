/*
 * Runs the Google Play license check on Android and reacts to its result string. Check blocks
 * input with the loading shield and asks AndroidManager for the result. OnLicenseResult then lifts
 * the shield and either sets licensed or opens a message box offering the store, a retry or quit.
 */
using UnityEngine;
using System;
using DC.Android;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;
using Localize = RALNEZO.Content.Instance.Localize;

namespace RALNEZO
{
	public class GoogleLicenseChecker : MonoBehaviour 
	{
		/// <summary>
		/// Set in Awake and cleared in OnDestroy, so it is null while no checker exists.
		/// </summary>
		public static GoogleLicenseChecker Inst;
		
		[NonSerialized]
		public bool licensed;

		void Awake() 
		{
			Inst = this;
		}

		void OnDestroy() 
		{
			Inst = null;
		}

		public void Check() 
		{
			// The DisableLicenseCheck debug variable skips the request and marks the app licensed
			// at once.
			if (BinaryProperty.debugVars.ContainsKey("DisableLicenseCheck"))
			{
				licensed = true;
				return;
			}

			LoadingCon.Inst.InstantShield(true);
			AndroidManager.INST.CheckGoogleLicense(OnLicenseResult);
		}

		void OnLicenseResult(string result) 
		{
			Dev.Log.Warning("Google License result : " + result);

			LoadingCon.Inst.InstantShield(false);

			Localize title = Localize.POOL.Create("DC_Mobile");
			Localize quit = Localize.POOL.Create("Quit");

			if ("LICENSED" == result)
			{
				licensed = true;
			}
			else if ("NOT_LICENSED" == result)
			{
				Localize message = Localize.POOL.Create("You_have_no_License_Please_download_from_Google_Play_Store");
				Localize store = Localize.POOL.Create("Store");
				MessageBox.Open(title.ToString(), message.ToString(), store.ToString(), quit.ToString(), Utility.OpenStore, Utility.Quit, MessageBox.Type.Message);
			}
			else if ("RETRY" == result)
			{
				Localize message = Localize.POOL.Create("Cannot_verify_license");
				Localize retry = Localize.POOL.Create("Retry");
				// Retry calls Check again, which shows the shield again and repeats the request.
				MessageBox.Open(title.ToString(), message.ToString(), retry.ToString(), quit.ToString(), Check, Utility.Quit, MessageBox.Type.Message);
			}
			else
			{
				// Any other result leaves licensed false and offers only quit.
				Dev.Log.Error("License Verification Error : " + result);
				Localize message = Localize.POOL.Create("Google_license_verification_failed");
				MessageBox.Open(title.ToString(), string.Format("{0} ({1})", message.ToString(), result), quit.ToString(), Utility.Quit, MessageBox.Type.Warning);
			}
		}
	}
}
