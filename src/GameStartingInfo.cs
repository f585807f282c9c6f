/*
 * Static startup settings: debug switches, the starting vehicle and character levels, the
 * nickname, the beginner setup step and graphics quality.
 */
using UnityEngine;

namespace RALNEZO
{
	public static class GameStartingInfo
	{
		public enum BeginnerStep
		{
			SetNickName=0, SetCharacter, SetVehicle, SettingEnd
		}


		// For debugging
		public static bool				useAssetBundle			= false;
		public static bool				clearAccount			= false;
		public static bool				ignoreAD				= false;


		// First Entering
		public static int				vehicleLevel			= 1;

		public static int				characterLevel			= 1;
		public static string			registeredNickname		= string.Empty;
		/// <summary>
		/// Defaults to SettingEnd, the last step of the beginner setup.
		/// </summary>
		public static BeginnerStep		beginnerSettingStep		= BeginnerStep.SettingEnd;
		public static Define.Quality	quality					= Define.Quality.High;
	}
}
