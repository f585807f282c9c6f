using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	[RequireComponent(typeof(UIRoot))]
	public class IngameUIRoot : DCUIRoot, EventManager.IHandler
	{
		public static IngameUIRoot Inst;
		private UIRoot uiRoot;

		public int manualWidth = 1280;
		public float maxAcceptAspectRatio = 0.625f;
		
		protected override void _Awake()
		{
			Inst = this;
			
			sceneType = RALNEZO.Define.Scene.Ingame;
			CinematicCamActions.Register(this);
		}
		
		void OnDestroy()
		{
			CinematicCamActions.Unregister(this);
			Inst = null;
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is CinematicCamActions)
			{
				var evt = iEvent as CinematicCamActions;
				if( evt.action == Define.CinematicAction.Play )
				{
					this.gameObject.SetActive(false);
				}
				else if( evt.action == Define.CinematicAction.End )
				{
					this.gameObject.SetActive(true);
				}
			}
		}

		void OnApplicationPause(bool paused)
		{
			#if !UNITY_ANDROID && !UNITY_IPHONE
			if( paused == true )
			{
				var pauseEvent = PauseGame.Instance();
				pauseEvent.pauseType = Define.PauseAction.Open;
				pauseEvent.manual = false;
				pauseEvent.pause = true;
				pauseEvent.Execute();
			}
			#endif
		}

		void Start()
		{
			uiRoot = GetComponent<UIRoot>();

			AppendSimplePanel("UIInGame", "UI/UIInGame/00InGamePlay/IngamePanel", "IngameUI");
			AppendSimplePanel("UIInGame", "UI/UIInGame/00InGamePlay/PauseMenuPanel", "Menu");

			if(	MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.StoryMode || 
			   	MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.CrewBattleMode )
			{
				AppendSimplePanel("UIInGame", "UI/UIInGame/00InGamePlay/GameResultPanel", "GameResult");
			}
			else if ( MonoSingletonUndyingPassive<IngameAttb>.INST.Type == RALNEZO.Define.IngameType.PvpMode )
			{
				AppendSimplePanel("UIInGame", "UI/UIInGame/00InGamePlay/PVPResultPanel", "PVPResult");
			}

			if(null == BGMTest.Inst) {
				AppendSimplePanel("BGM", "BGM/Common/BGM", "BGM", true);
			}

			AppendSimplePanel ("Vehicle","Vehicle/Common/DecalRenderTex/DecalRenTexRoot","DecalRenTex", true);

			DoLoad (RALNEZO.Loading.Cat.Ingame);

			QualitySettings.SetQualityLevel (3);
		}

		void OnEnable()
		{
		}
		

		void UpdateHeight()
		{
			float aspectRatio = ((float)Screen.height / (float)Screen.width);
			int acceptWidth = (int)(Screen.width * aspectRatio);

			if( uiRoot.manualHeight != acceptWidth )
				uiRoot.manualHeight = acceptWidth;
		}
	}
}
