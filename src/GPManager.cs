using UnityEngine;
using System.Collections;

using com.unalis.unicloud.unitysdk;
using Dev;

namespace RALNEZO
{
	/// <summary>
	/// Google Play 서비스 관련 관리자
	/// </summary>
	public class GPManager : MonoSingletonUndyingPassive<GPManager> 
	{
		#region Mono MessageQue
		/// <summary>
		/// 씬을 넘어서도 유지, 게임 플로 내내 계속 있어야 하기 때문에 한 번만 로딩함
		/// </summary>
		private IEnumerator Start()
		{
			// Analytics setup reads the game id from downloaded settings, so it waits until they
			// are ready; this runs once because the object survives scene loads.
			while (!BinaryProperty.isReady) 
			{
				yield return null;
			}

            // Keeps this object and the portal component added below alive across scene changes
            // for the whole session.
            DontDestroyOnLoad(gameObject);

			gameObject.AddComponent<GamePortal>();

			UCUtil.Environment env = UCUtil.Environment.RELEASE;
			UCUtil.LogLevel logLevel = UCUtil.LogLevel.DEBUG;
			string channel = "googleplay";
			Log.Warning(string.Format("UniCloud.launchApp( {0}, {1}, {2} )", BinaryProperty.Get("UCBGameID"), env, logLevel));
			// The id is fetched twice from settings, once for the log and once for the call; the
			// logged environment value is never passed to the SDK.
			UniCloud.launchApp(BinaryProperty.Get("UCBGameID"), logLevel, channel);

			AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
			AppsFlyer.setAppID("YOUR_APP_ID");
			AppsFlyer.trackAppLaunch();
		}
		#endregion

		#region Public Methods

		// 새로이 가입됐을 때

		public void OnRegister()
		{
			// Reads the current account, so this must be called only after the account instance
			// exists and its stock is filled from the server.
			Content.Instance.MyAccount.Stock myStates = Content.Instance.MyAccount.Inst.stock;

			// The user id and UUID are set before the registration event so the event is tied to
			// this account.
			UniCloud.setUserID(myStates.ucbGameAccount);
			Log.Warning("UniCloud.setUserUUID : " + myStates.userid);
			UniCloud.setUserUUID(myStates.userid);
			Log.Warning("UniCloud.trackRegisteration");
			UniCloud.trackRegisteration();

			Log.Warning(string.Format("AppsFlyer.trackEvent( registration, FENVEVIA{0} )", myStates.ucbGameAccount));
			// The event value is the game account prefixed with "FENVEVIA", e.g. account 42 is sent
			// as "FENVEVIA42".
			AppsFlyer.trackEvent("registration", string.Format("FENVEVIA{0}", myStates.ucbGameAccount));
		} // OnRegister ()

		/// <summary>
		/// 로그인 했을 때
		/// </summary>	
		public void OnLogedIn()
		{
			Content.Instance.MyAccount.Stock myStates = Content.Instance.MyAccount.Inst.stock;

			Log.Warning("UniCloud.setUserUUID : " + myStates.userid);
			// Login only sets the UUID before tracking sign-in; the user id is set on
			// registration.
			UniCloud.setUserUUID(myStates.userid);
			Log.Warning("UniCloud.trackSignin");
			UniCloud.trackSignin();
		}

		/// <summary>
		/// 게임 머니를 획득했을 경우 (획득 창구는 이벤트, 복구, 구매 다 가능)
		/// </summary>
		/// <param name="coinType"></param>
		/// <param name="coinAmount"></param>
		/// <param name="itemType">보상 형식</param>
		/// <param name="item">보상명</param>		
		public void OnObtainCoin(string coinType, long coinAmount, string itemType, string item)
		{			
			Log.Warning(string.Format("UniCloud.trackObtainCoin( {0}, {1}, {2}, {3} )", coinType, coinAmount, itemType, item));
			UniCloud.trackObtainCoin(coinType, coinAmount, itemType, item);
		}

		/// <summary>
		/// 게임 머니를 소비했을 경우 (패킷으로 처리되기 때문에 Account 에서 소비 이벤트 받아서 처리)
		/// </summary>
		public void OnConsumeCoin(string coinType, long coinAmount, string itemType, string item)
		{
			Log.Warning(string.Format("UniCloud.trackConsumeCoin( {0}, {1}, {2}, {3} )", coinType, coinAmount, itemType, item));
			UniCloud.trackConsumeCoin(coinType, coinAmount, itemType, item);
		}

		/// <summary>
		/// 깨어난 크루원을 처음 사용할 때
		/// </summary>
		public void OnCharacterCreate(string id, bool isFree, string nickname)
		{
			Content.Instance.MyAccount.Stock myStates = Content.Instance.MyAccount.Inst.stock;

			Log.Warning(string.Format("UniCloud.trackRoleCreate ( {0}, {1}, {2} )", myStates.userid, id, nickname));
			string cash_type = isFree ? "free" : "cash";
			// Sends the account's user id with the role id and nickname; the level is always 1 and
			// the third argument is always empty.
			UniCloud.trackRoleCreate(myStates.userid, id, string.Empty, 1, nickname);
		}

		/// <summary>
		/// 크루원을 획득했을 경우
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		public void OnGetEquipment(string id, string type)
		{
			Log.Warning(string.Format("UniCloud.trackGetEquipment( {0}, {1} )", id, type));
			UniCloud.trackGetEquipment(id, type);
		}

		/// <summary>
		/// 유료 상품을 구매하였을 경우
		/// </summary>
		public void OnPayment(string orderNum, string item, double money, int coin, string provide, string currency)
		{
			Log.Warning(string.Format("UniCloud.trackPayment( {0}, {1}, {2}, {3}, {4}, {5} )", orderNum, item, money, coin, provide, currency));
			UniCloud.trackPayment(orderNum, item, money, coin, provide, currency);
		}

		/// <summary>
		/// 레벨업 할 때
		/// </summary>
		public void OnLevelUp(int newLevel, string stageid)
		{
			Log.Warning(string.Format("UniCloud.trackLevelUp( {0}, {1} )", newLevel, stageid));
			UniCloud.trackLevelUp(newLevel, stageid);
		}

		/// <summary>
		/// 로그아웃 할 때
		/// </summary>
		public void OnLogedOut()
		{
			Log.Warning("UniCloud.onLogedOut");
			// The log text names a different method than the one called, so search by the SDK call
			// rather than the log.
			UniCloud.trackLogout ();
		}
		#endregion
	}
}
