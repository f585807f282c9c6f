using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Keeps the app's outside state in step with the game. Local push notices are for a player
	/// who is away; once the player is logged in again they are taken back.
	/// </summary>
	public class AppConditionManager : MonoSingletonUndyingPassive<AppConditionManager>
	{
		public void UnRegisterLocalPush()
		{
			PushNotifyManager push = MonoSingletonUndyingPassive<PushNotifyManager>.INST;
			if( null == push ) return;

			push.UnregisterAllLocalNotify();
		}
	}
}
