/*
 * Shows the end-of-game result screen as a chain of IResultBoard steps linked in Start: mission,
 * score, levelup, reward. On a non-aborted EndGame it records the game; online it sends the result
 * and plays once a MyAccount ContentChanged carries the matching response, offline it plays at
 * once. Play pauses the game and starts the head board; OnFinished reveals close and, for story
 * stages not in the EventStage pool, retry and next.
 */
using System;
using UnityEngine;

namespace RALNEZO
{
	public partial class GameResultPanel : MonoBehaviour, EventManager.IHandler
	{
		public static GameResultPanel Inst;

		public IResultBoard headBoard;
		public IResultBoard mission;
		public IResultBoard levelup;
		public IResultBoard score;
		public IResultBoard reward;

		public GameObject closeButton;
		public GameObject tryButton;
		public GameObject nextButton;

		void Awake()
		{
			// Inst points at the latest awakened panel and is cleared on destroy.
			Inst = this;
			MonoSingletonUndyingPassive<Timer>.CREATE();
		}

		void Start()
		{
			EndGame		.Register(this);
			ContentChanged.Register(this);
			GoToLobby	.Register(this);

			// Registration comes before hiding and Unregister runs only in OnDestroy, so hiding
			// the panel keeps its subscriptions.
			gameObject.SetActive(false);
			closeButton.SetActive(false);
			tryButton.SetActive(false);
			nextButton.SetActive(false);

			headBoard = mission;
			mission.next = score;
			score.next		= levelup;
			levelup.next	= reward;
			reward.next		= null;
		}

		void OnDestroy()
		{
			EndGame		.Unregister(this);
			ContentChanged.Unregister(this);
			GoToLobby	.Unregister(this);

			Inst = null;
		}

		public void OnEvent(IEvent iEvent)
		{

			if (iEvent.GetType() == typeof(EndGame))
			{
				EndGame evt = iEvent as EndGame;
				if (evt.abort) return;

				Singleton<GameRecord>.Inst.OnGameFinished();

				if( BinaryProperty.isOnline )	SendGameResult();
				else							Play();
			}
			else if( iEvent is ContentChanged )
			{
				ContentChanged evt = iEvent as ContentChanged;
				if( evt.contents == Define.Contents.MyAccount )
				{
					// Only these three end-of-game responses start the screen; other account
					// updates are ignored.
					if( evt.triggerPacket is EndStageRes ||
						evt.triggerPacket is PvpEndRes ||
						evt.triggerPacket is EndGuildBattleSlotRes )
					{
						Play();
					}
				}
			}
			else if (iEvent is GoToLobby)
			{
				gameObject.SetActive(false);
			}
		}

		public void Play()
		{
			GameResultStarted.EXECUTE();

			// 게임 일시정지
			PauseGame evt = PauseGame.Instance();
			evt.pauseType = Define.PauseAction.Close;
			evt.pause = true;
			evt.Execute();

			gameObject.SetActive(true);
			headBoard.Play();
		}
		
		public void OnClickScreen()
		{
					headBoard.OnClickScreen();
		}

		public void OnFinished()
		{
			if (null != closeButton)
			{
				closeButton.SetActive(true);
			}

			var content	= MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst;
			string id	= RALNEZO.Content.Helper.StageHelper.ID(content);

			RALNEZO.Content.Flyweight.EventStage flyweight = null;
			// When the stage ID is found in the pool, retry and next stay hidden.
			bool skip	= RALNEZO.Content.Flyweight.EventStage.POOL.Get(id, out flyweight);

			if (MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.StoryMode && !skip)
			{
				if (null != tryButton)
				{
					tryButton.SetActive(true);
				}
				if (null != nextButton)
				{
					nextButton.SetActive(true);
				}
			}

		}


		public void DevPreview()
		{
			// Fills the game record with fixed sample values and plays the screen without sending
			// anything.
			Singleton<GameRecord>.Inst.score = 99999999;
			Singleton<GameRecord>.Inst.distance = 99999999;
			Singleton<GameRecord>.Inst.bestComboCount = 50;
			Singleton<GameRecord>.Inst.totalComboCount = 555;
			Singleton<GameRecord>.Inst.experience = 12345;
			Singleton<GameRecord>.Inst.huvkillcnt = 1234;
			Singleton<GameRecord>.Inst.questsuccess = true;

			// Test Start
			Play();
		}
	}
}
