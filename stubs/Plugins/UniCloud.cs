// Stand-in for the UniCloud SDK (com.unalis.unicloud.unitysdk): analytics, not rebuilt; tracking calls are
// accepted and kept nowhere. Its sign-in (login) hands back a newly generated session id on the next frame,
// so that the code can go on.
using System;
using UnityEngine;

namespace com.unalis.unicloud.unitysdk
{
	public class UCUtil
	{
		public enum Environment
		{
			RELEASE,
		}

		public enum LogLevel
		{
			DEBUG,
		}
	}

	public class UCTrackContent
	{
		public class PurchaseCoin { }
	}

	public static class UCStats
	{
		static readonly UCTrackContent trackContent = new UCTrackContent();
		static readonly UCTrackContent.PurchaseCoin purchaseCoin = new UCTrackContent.PurchaseCoin();

		public static UCTrackContent TrackContent { get { return trackContent; } }
		public static UCTrackContent.PurchaseCoin PurchaseCoin { get { return purchaseCoin; } }
	}

	public class UniCloud : MonoBehaviour
	{
		/// <summary>Signs in to the portal: the callback gets a new session id on the next frame.</summary>
		public static void login(Action<string> onSession)
		{
			string session = Guid.NewGuid().ToString("N");
			Plugins.NextFrame.Run(() => onSession(session));
		}

		public static void launchApp(string gameId, UCUtil.LogLevel logLevel, string channel) { }
		public static void setUserID(string userId) { }
		public static void setUserUUID(string uuid) { }
		public static void trackRegisteration() { }
		public static void trackSignin() { }
		public static void trackLogout() { }
		public static void trackObtainCoin(string coinType, long coinAmount, string itemType, string item) { }
		public static void trackConsumeCoin(string coinType, long coinAmount, string itemType, string item) { }
		public static void trackRoleCreate(string userId, string roleId, string server, int level, string nickname) { }
		public static void trackGetEquipment(string id, string type) { }
		public static void trackPayment(string orderId, string item, double money, int coin, string provider, string currency) { }
		public static void trackLevelUp(int level, string stageId) { }
	}
}
