/*
 * Boots the application as a coroutine. It creates the core singletons, caches device info, fixes
 * the start flags and graphics quality, and then creates BinaryProperty and waits until it reports
 * ready. After that it creates the remaining singletons and table loaders, waits for the first
 * notice to finish and for the license check to pass, and hands control to the state machine:
 * either the asset-bundle state or the table-load state. Each wait checks once per frame with no
 * timeout, so startup stalls for as long as a condition stays false.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Dev;

using RALNEZO.FSM;

namespace RALNEZO
{
	/// <summary>
	/// 모든 런칭 방식(클라 단독, NGUI 에디터, AssetBundle)으로 부터 불려지는 함수
	/// </summary>
	public class Launcher : MonoBehaviour 
	{
		#region Members
		/// <summary>
		/// StartingDevConfig overwrites this with true before copying it to GameStartingInfo, and
		/// the end of Start reads it to pick the first state.
		/// </summary>
		public bool useAssetBundle = false;
		/// <summary>
		/// Also overwritten, with false, before it is copied into GameStartingInfo.
		/// </summary>
		public bool clearAccount = false;

		public bool ignoreAD = false;

		/// <summary>
		/// Copied unchanged into GameStartingInfo, together with characterLevel and ignoreAD.
		/// </summary>
		public int vehicleLevel = 1;
		public int characterLevel = 1;
		#endregion
		
		#region Mono MessageQue
		/// <summary>
		/// 타이밍 보장이 중요할 때는 Awake에, 나머지는 여기에
		/// </summary>
		private IEnumerator Start()
		{
			// 어플리케이션 전역에서 전역 상태로 유지되어야 하는것들을 미리 Create
            MonoSingletonUndyingPassive<RTPool>.CREATE();
            MonoSingletonUndyingPassive<Allocator>.CREATE();            

            // Device info is cached before InitGameQualityConfig runs, because that method reads
            // the VRAM size.
            DeviceInfo.Cache();
            DeviceInfo.Log();			
			
			// Runs before the first yield, so GameStartingInfo is filled before any frame wait.
			StartingDevConfig();
			InitGameQualityConfig();

			MonoSingletonUndyingPassive<BinaryProperty>.CREATE();
			MonoSingletonUndyingPassive<BinaryProperty>.INST.Initialize();
						
			AppInstallReporter.Create();
			AppInstallReporter.ReportAppStep("AppStarted");

			// The loop below polls isReady once per frame with no timeout, so CreateSingletones
			// runs only after the property data is ready.
			MonoSingletonUndyingPassive<BinaryProperty>.INST.DownloadBinaryProperty();
			while (!BinaryProperty.isReady)
			{
				yield return null;
			}
			AppInstallReporter.ReportAppStep("PatchDownloadedBinaryProperty");

			// Must come after BinaryProperty is ready, because CreateSingletones checks the
			// DisableInGameLog property.
			CreateSingletones();

			// A temporary object hosts FirstNotice, and it is destroyed once isDone turns true.
			GameObject fnGo = new GameObject("firstNotice");
			FirstNotice fn = fnGo.AddComponent<FirstNotice>();
			while (!fn.isDone)
			{
				yield return null;
			}
			Destroy(fnGo);
			AppInstallReporter.ReportAppStep("PatchDownloadedNotice");

			// 라이센스 체크
			GoogleLicenseChecker.Inst.Check();
			// The loop exits only when licensed turns true.
			while( !GoogleLicenseChecker.Inst.licensed )
			{
				yield return null;
			}

			// The PacketAlarm object is added only when the dev setup lists at least one packet
			// alarm.
			if (DevSetup.Inst.packetAlarms.Count != 0)
			{
				GameObject go = new GameObject("PacketAlarm");
				go.AddComponent<PacketAlarm>();
			}

			// StartingDevConfig set useAssetBundle to true, so this picks LoadABScene unless the
			// field was changed during the waits above.
			if (useAssetBundle)
			{
				IFSM.ChangeTo(LoadABScene.Inst);
			}
			else
			{
				IFSM.ChangeTo(TableLoad.Inst);
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Fixes the startup flags, then copies all five fields into GameStartingInfo for the rest
		/// of the game to read.
		/// </summary>
		void StartingDevConfig()
		{
			// These assignments replace whatever the inspector held for useAssetBundle and
			// clearAccount.
			useAssetBundle = true;
			clearAccount = false;

			// devConfig에서 NicPrefix를 클리어해도 PlayerPrefs에 남아있어서 한번 날림
			PlayerPrefs.DeleteKey("DevNicPrefix");

			GameStartingInfo.useAssetBundle = useAssetBundle;
			GameStartingInfo.clearAccount = clearAccount;
			GameStartingInfo.vehicleLevel = vehicleLevel;
			GameStartingInfo.characterLevel = characterLevel;
			GameStartingInfo.ignoreAD = ignoreAD;
		}

		// 퀄리티 선택화면의 default
		void InitGameQualityConfig()
		{
			// High is the default, and only the branches below lower it.
			GameStartingInfo.quality = Define.Quality.High;
			// GetString returns an empty string when the key is missing, which counts as no saved
			// choice.
			string quality = PlayerPrefs.GetString("GameQuality");
			if (string.IsNullOrEmpty(quality))
			{
				// This check runs only when no quality is saved. For example, a reported VRAM of
				// 128 gives Low, while 256 keeps High.
				if (DeviceInfo.graphic.VRAM < 256)
				{
					Log.Warning("Game quality being Forced to LOW cause VRAM size.");
					GameStartingInfo.quality = Define.Quality.Low;
				}
			}
			else if ("LOW" == quality)
			{
				// Only the exact text LOW lowers the quality; any other saved value keeps High and
				// skips the VRAM check.
				GameStartingInfo.quality = Define.Quality.Low;
			}
		}

		/// <summary>
		/// Creates the application-wide singletons in a fixed order, then the table loader pools,
		/// and last a MyAccount if Inst is null.
		/// </summary>
		void CreateSingletones()
		{
			// 에러 수집 툴은 가장 먼저 생성하여 블룸 하지 않도록 한다.
			if (!BinaryProperty.Has("DisableInGameLog"))
			{
				// InGameLog is created first, and only when the DisableInGameLog property is
				// absent.
				MonoSingletonUndyingPassive<InGameLog>.CREATE();
			}

			MonoSingletonUndyingPassive<Timer>.CREATE();
			MonoSingletonUndying<RALNEZO.Loader>.INST();
			// GPManager's Start waits on BinaryProperty.isReady, which already holds by this
			// point.
			MonoSingletonUndyingPassive<GPManager>.CREATE();
			MonoSingletonUndying<Pref>.INST();
			Singleton<Chatting>.INST();
			LoadingCon.CREATE();            
			MonoSingletonUndyingPassive<FacebookHelper>.CREATE();
			MonoSingletonUndyingPassive<SoundManager>.CREATE();

			MonoSingletonUndyingPassive<PopupPrefabLoader>.CREATE();
			MonoSingletonUndyingPassive<UIPrefabLoader>.CREATE();

			MonoSingletonUndyingPassive<LeaderBoard>.CREATE();

			MonoSingletonUndyingPassive<IngameAttb>.CREATE();

			MonoSingletonUndyingPassive<ETCUIRoot>.CREATE();
			MonoSingletonUndyingPassive<ADManager>.CREATE();
			// GetUCBSession later calls StartUCB on this manager.
			MonoSingletonUndyingPassive<FENVEVIAManager>.CREATE();
			MonoSingletonUndyingPassive<PushNotifyManager>.CREATE();
			Singleton<ScenarioProcess>.INST();

			MonoSingletonUndyingPassive<InAppHelper>.CREATE();
			MonoSingletonUndyingPassive<IOSAppSystemEvent>.CREATE();
			MonoSingletonUndyingPassive<AppConditionManager>.CREATE();
			MonoSingletonUndyingPassive<PVPManager>.CREATE();
            MonoSingletonUndyingPassive<CrewBattleManager>.CREATE();
			MonoSingletonUndyingPassive<GameModeManager>.CREATE();
			MonoSingletonUndyingPassive<StageMoveState>.CREATE();

			MonoSingletonUndyingPassive<GMSettingListener>.CREATE();
			Singleton<RALNEZO.Console.DevCheat>.INST();

			/////////////////////////
			// 테이블 로더 플라이 웨이트
			// Need to live MyAccount
			DC.Android.AndroidManager.CREATE();

			Content.Flyweight.TableLoaderSingle<Content.Flyweight.VehicleStatPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.MainMissionPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.DailyMissionPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.DecalInfoPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.DecalIDHelperPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.DecalCarIDHelperPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.PacketErrorPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.CharacterUpgradePool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.CharacterPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.LevelCapPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.HUVPool>.CREATE();

			Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemSetPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.Making>.CREATE();

			Content.Flyweight.TableLoaderSingle<Content.Flyweight.OptionPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.QuestPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.RandomBoxPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.NormalStagePool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.EventStagePool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.ShopPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.TrackPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.TrafficPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.VehicleUpgradePool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.VehiclePool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.LoadingTipPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.NormalNationPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.EventNationPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.BuildingGroupPool>.CREATE();
            Content.Flyweight.TableLoaderSingle<Content.Flyweight.HUVGroupPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.AchievePool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.OpeningPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.TutorialPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.ScenarioPool>.CREATE();

			Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.BoosterPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.LightPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.DecalPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.ItemAttrib.PaintPool>.CREATE();
			
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.SlangFilterPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.NickFilterPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.LocalizePool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.PacketResultPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.ADObjectList>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.VIPPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.CrewExpPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.VIPEffectPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.ServiceCountryPool>.CREATE();
			Content.Flyweight.TableLoaderSingle<Content.Flyweight.PartsUpgradeStatPool>.CREATE();

			// MyAccount.Inst 에조차 의존성을 주지 않는 데이터들은 처음에 미리 넣어주자.
			if(Content.Instance.MyAccount.Inst == null)
			{
				// The new object is not stored here, so only what its constructor does takes
				// effect, and it runs only while Inst is null.
				new Content.Instance.MyAccount();
			}
			/////////////////////////
		}
		#endregion
	}
} // namespace DC
