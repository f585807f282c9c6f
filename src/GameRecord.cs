/*
 * Keeps the running statistics of one play session as a singleton. Gameplay events arrive through
 * OnEvent, and each updates counters, score or mito. Score and mito gains are re-broadcast as
 * IngameScoreAdded and IngameMitoAdded events. Init, which calls Clear, must run before a session
 * so the counters start at zero and alreadyCleared matches the stage. When play ends,
 * OnGameFinished folds in the final combo and checks the stage's quests against the counters,
 * while GetResultScore exposes the same counters per quest type. Every numeric and bool field is
 * stored XOR-masked and is read and written only through its property.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;
using IStage = RALNEZO.Content.Instance.IStage;
using RALNEZO.Content.Helper;

namespace RALNEZO
{
	/// <summary>
	/// Acts as an EventManager.IHandler; the registrations in the constructor decide which events
	/// reach OnEvent.
	/// </summary>
	public class GameRecord : Singleton<GameRecord>, EventManager.IHandler
	{
		/// <summary>
		/// Each field below holds its value XOR-masked by Encode, so read or write it only through
		/// the matching property; arithmetic on a raw field gives a wrong number.
		/// </summary>
		long	_score;							// 현재 플레이 점수		
		long	_bestScore;						// 기존 최고 기록 점수
		long	_distance;						// 총 이동 거리
		int		_huvkillcnt;					// HUV Destroy 총 수
		int		_huvSpawned;					// Spawn되어 상황했던 HUV 수 
		int		_crashcnt;
		int		_driftcntperfect;
		int		_driftcntgood;
		int		_driftcntbad;
		int		_mito;
		long	_driftScore;
		int		_coin;
		bool	_alreadyCleared;				// 이전에 클리어한 경험이 있는지
		bool	_questsuccess;					// 이번 플레이에서 퀘스트 완수여부
		int		_totalComboCount;				// 총 콤보 회수
		int		_bestComboCount;				// 콤보 최고기록
		long	_experience;					// 무브의 경험치
		int		_bonusPointBoost;				// 보너스 포인트 배율
		int		_dodgeCount;					// 위기회피: 대형차와 부딪힐 뻔한 아슬아슬한 상황의 수
		int		_changedLevel;					// (주의!!!) 사용자 입력으로 기록되는 값이 아니다. 로비에서 설정되는 값으로 레벨업 경우 1이 유지된다.
		bool	_bestScoreUpdated;				// 이번 플레이에서 최고 기록 점수를 갱신했는지
		bool	_bestDistUpdated;				// 이번 플레이에서 최고 기록 거리를 갱신했는지

		/// <summary>
		/// Counts perfect drifts in a row and is stored unmasked; any bad or normal drift resets
		/// it, and it raises the bonus of the next perfect drift.
		/// </summary>
		int		perfectDriftChain;

		List<Reward> _rewards = new List<Reward>();


		/// <summary>
		/// Each getter XORs the stored field with the same mask the setter applied, so ++score
		/// decodes, adds one and stores the re-masked result.
		/// </summary>
		public long score			{ get { return Decode(_score);					} set { _score = Encode(value);					} }
		public long bestScore		{ get { return Decode(_bestScore);				} set { _bestScore = Encode(value);				} }
		public long distance		{ get { return Decode(_distance);				} set { _distance = Encode(value);				} }
		public int huvkillcnt		{ get { return Decode(_huvkillcnt);				} set { _huvkillcnt = Encode(value);			} }		
		public int huvSpawned		{ get { return Decode(_huvSpawned);				} set { _huvSpawned = Encode(value);			} }		
		public int crashcnt			{ get { return Decode(_crashcnt);				} set { _crashcnt = Encode(value);				} }	
		public int driftcntperfect	{ get { return Decode(_driftcntperfect);		} set { _driftcntperfect = Encode(value);		} }
		public int driftcntgood		{ get { return Decode(_driftcntgood);			} set { _driftcntgood = Encode(value);			} }
		public int driftcntbad		{ get { return Decode(_driftcntbad);			} set { _driftcntbad = Encode(value);			} }
		public long driftScore		{ get { return Decode(_driftScore);				} set { _driftScore = Encode(value);			} }
		public int mito				{ get { return Decode(_mito);					} set { _mito = Encode(value);					} }
		public int coin				{ get { return Decode(_coin);					} set { _coin = Encode(value);					} }
		public bool alreadyCleared	{ get { return Decode(_alreadyCleared);			} set { _alreadyCleared = Encode(value);		} }
		public bool questsuccess	{ get { return Decode(_questsuccess);			} set { _questsuccess = Encode(value);			} }
		public int dodgeCount		{ get { return Decode(_dodgeCount);				} set { _dodgeCount = Encode(value);			} }
        public int totalComboCount	{ get { return Decode(_totalComboCount);		} set { _totalComboCount = Encode(value);		} }
		public int bestComboCount	{ get { return Decode(_bestComboCount);			} set { _bestComboCount = Encode(value);		} }
		public long experience		{ get { return Decode(_experience);				} set { _experience = Encode(value);			} }
		public int bonusPointBoost	{ get { return Decode(_bonusPointBoost);		} set { _bonusPointBoost = Encode(value);		} }
		
		public int	changedLevel	{ get { return Decode(_changedLevel);			} set { _changedLevel = Encode(value);			} }
		public bool bestScoreUpdated	{ get { return Decode(_bestScoreUpdated);	} set { _bestScoreUpdated = Encode(value);		} }
		public bool bestDistUpdated		{ get { return Decode(_bestDistUpdated);	} set { _bestDistUpdated = Encode(value);		} }
		

		/// <summary>
		/// Callers get a read-only view; rewards are appended only through Add and dropped only by
		/// Clear.
		/// </summary>
		public IList<Reward> rewards { get { return _rewards.AsReadOnly(); } }
		public void	Add(Reward reward) { _rewards.Add(reward); }

		/// <summary>
		/// Subscribes this record to the events it counts; this class has no matching Unregister
		/// calls.
		/// </summary>
		public GameRecord()
		{ 
			PlayerCollision.Register(this);
			DriftInput.Register(this);
			HUVDestroyed.Register(this);
			NPCVehicleSpawned.Register(this);
			PlayerMoved.Register(this);
			IngameMitoAdded.Register(this);	
			IngameScoreAdded.Register(this);
			ComboSuccess.Register(this);
			ComboFailed.Register(this);
			PlayerTouchCoinBox.Register(this);
			ComboOnDangerousDrive.Register(this);
		}

		/// <summary>
		/// Resets all session counters, then sets alreadyCleared if the stage is already in the
		/// Cleared state; a null stage leaves it false.
		/// </summary>
		public void Init(IStage iStage)
		{
			Clear();

			if (iStage != null)	
			{
				alreadyCleared = StageHelper.State(iStage) == Define.StageState.Cleared;				
			}
		}

		/// <summary>
		/// Writes zero through each property so the raw fields hold the masked form of zero;
		/// bestScore, bestScoreUpdated and bestDistUpdated are not reset here.
		/// </summary>
		public void Clear()
		{			
			score = 0;
			distance = 0;
			huvkillcnt = 0;
			crashcnt = 0;	
			driftcntperfect = 0;
			driftcntgood = 0;
			driftcntbad = 0;
			driftScore = 0;
			mito = 0;
			coin = 0;
			huvSpawned = 0;
			bestComboCount = 0;
			totalComboCount = 0;
			experience = 0;
			bonusPointBoost = 0;
			changedLevel = 0;
			dodgeCount = 0;			
			questsuccess = false;
			alreadyCleared = false;	

			// The drift chain is plain state, so it is reset directly rather than through a
			// property.
			perfectDriftChain = 0;

			_rewards.Clear();
		}
	
		/// <summary>
		/// Dispatches on the concrete event type; a type with no branch here, including the score
		/// and mito notifications this record raises itself, has no effect.
		/// </summary>
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is PlayerCollision)
			{
				PlayerCollision PlayerCol = iEvent as PlayerCollision;

				// Only the first contact counts, and shielded or drifting hits are dropped before
				// any layer test.
				if(PlayerCol.colState != Define.ColState.Enter) return;

				if (PlayerCol.isShield)
					return;

				if (PlayerCol.drift)
					return;

				int layer = PlayerCol.col.layer;
				int trafficLayer = MonoSingletonUndying<Layers>.Inst.trafficLayer;
				int railGuardLayer = MonoSingletonUndying<Layers>.Inst.guardRailLayer;
				int rivalLayer = MonoSingletonUndying<Layers>.Inst.rivalLayer;

				// Traffic hits count only when the collision flag is set, while guard rail and
				// rival contacts count on any Enter that passed the checks above.
				if (PlayerCol.collision && trafficLayer == layer) 
				{
					++crashcnt;
				}
				if (railGuardLayer == layer) {
					++crashcnt;
				}
				if (rivalLayer == layer) {
					++crashcnt;
				}
			}

			else if (iEvent is DriftInput) 
			{
				DriftInput Input = iEvent as DriftInput;
				switch (Input.input)
				{
					case Define.UserInput.BadDrift:
						++driftcntbad;
						// A bad drift earns no score or mito and breaks the perfect chain.
						perfectDriftChain = 0;
						break;
					case Define.UserInput.NormalDrift:
						score += Point.onGoodDrift;
						driftScore += Point.onGoodDrift;
						NotifyScoreChanged(iEvent, Point.onGoodDrift);
						mito += Mito.onGoodDrift;
						NotifyMitoChanged(iEvent, Mito.onGoodDrift);
						perfectDriftChain = 0;
						++driftcntgood;
						break;
					case Define.UserInput.PerfectDrift:
						// The bonus grows with each earlier perfect drift in the chain: the first
						// gives 800, and the third in a row gives 800 + 2 × 100 = 1000, because
						// the chain is incremented only after scoring.
						int pt = Point.onPerfectDrift + (perfectDriftChain * Point.onPerfectDriftChain);
						score += pt;
						driftScore += pt;
						NotifyScoreChanged(iEvent, pt);
						mito += Mito.onPerfectDrift;
						NotifyMitoChanged(iEvent, Mito.onPerfectDrift);
						++driftcntperfect;
						++perfectDriftChain;
						break;
					default:
						break;
				}
			}
			else if (iEvent is NPCVehicleSpawned) 
			{
				NPCVehicleSpawned spawned = iEvent as NPCVehicleSpawned;
				// Only spawns flagged isHUV are counted.
				if (spawned.isHUV)
				{
					++huvSpawned;
				}			
			}
			else if (iEvent is HUVDestroyed)
			{
				++huvkillcnt;

				// 점수 및 경험치				
				HUVDestroyed destroyed = iEvent as HUVDestroyed;
				// Score is the unit's HP times Point.onKillHuv, so HP 12 gives 120 points plus
				// Mito.onKillHuv mito; if the flyweight is not an HUV, only the kill count rises.
				Content.Flyweight.HUV fly = destroyed.iFlyweight as Content.Flyweight.HUV;
				if (fly != null)
				{
					experience = experience + fly.Exp;
					int pt = (fly.HP * Point.onKillHuv);
					score += pt;
					NotifyScoreChanged(iEvent, pt);
					mito += Mito.onKillHuv;
					NotifyMitoChanged(iEvent, Mito.onKillHuv);
				}

				// IngameMangaerGameWin을 대신하여 사용됨 - HUV파괴시에만 경험치를 처리하기 위함
				GameRecordUpdate gameRecord = GameRecordUpdate.Instance();
				// The record update is raised on every kill, whether or not the flyweight cast
				// succeeded.
				gameRecord.triggerEvent = iEvent;
				gameRecord.Execute();
			}
			else if (iEvent is PlayerMoved)
			{
				PlayerMoved playerMoved = (PlayerMoved)iEvent;
				// totalMoved is truncated to whole meters, so score changes only when a new whole
				// meter is crossed.
				long playerTotalMove = (long)playerMoved.totalMoved;
				if (distance != playerTotalMove)
				{
					// Score gains the distance covered since the last event times onOneMeter:
					// moving from 120 to 125 meters adds 5 points, and distance then becomes 125.
					long delta = (playerTotalMove - distance) * Point.onOneMeter;
					score += delta;
					NotifyScoreChanged(iEvent, (int)delta);					
					distance = playerTotalMove;
				}

				// IngameMangaerGameWin을 대신하여 사용됨
				GameRecordUpdate gameRecord = GameRecordUpdate.Instance();
				// The update is raised on every move event, even when the distance did not change.
				gameRecord.triggerEvent = iEvent;
				gameRecord.Execute();
			}
			else if (iEvent is ComboSuccess)
			{
				// Each combo adds Point.onCombo; the best chain length is read from PlayerStock
				// only when a combo fails or the game ends.
				++totalComboCount;
				score += Point.onCombo;
				NotifyScoreChanged(iEvent, Point.onCombo);
			}
			else if (iEvent is ComboFailed)
			{
				// Keeps the larger of the combo that just ended and the previous best; this is
				// skipped when no PlayerStock instance exists.
				if (null != PlayerStock.Inst)
					bestComboCount = Mathf.Max( PlayerStock.Inst.CurComboCount, bestComboCount ); 
			}
			else if (iEvent is PlayerTouchCoinBox)
			{			
				// Each coin box gives one mito and one coin. The notification passes the amount
				// added.
				++mito;
				++coin;
				NotifyMitoChanged(iEvent, Mito.onOneCoinBox);
			}
			else if(iEvent is ComboOnDangerousDrive)
			{
				// Counts near misses only; a dodge awards no score or mito here.
				++dodgeCount;
			}
		}
	
		/// <summary>
		/// Called when play ends; requires PlayerStock.Inst to be set, since its combo count is
		/// read without a null check.
		/// </summary>
		public void	OnGameFinished()
		{
			// 게임 오버 또는 게임 승리시 처리하는 이벤트로, HUV파괴를 제외한 모든 게임 기록에 대해 (Ex. 점수, 콤보, 회피(보스에게 부딪힐뻔한 경우)등)경험치 처리 방식을 선택 및 구현 가능함.
			// 경험치에 영향을 주는 데이터 처리시 여기에 추가 할것.
			// 예: 콤보는 HUV보다 낮은 경험치지만 게임 승리/패배와 상관 없이 획득 가능하므로 이곳에서 콤보에 대한 경험치 처리 할 수 있음.

			bestComboCount = Mathf.Max(PlayerStock.Inst.CurComboCount, bestComboCount); 
			
			// Runs after the combo update above, so a combo quest also counts a chain still
			// running at the end.
			questsuccess = IsSuccess();
		}

		// 엑셀에서 정의된 퀘스트 타입으로 값을 얻어옴
		public long GetResultScore(Define.Quest type)
		{
			// Maps each quest type to the counter it is judged on; drift counts only perfect and
			// good drifts, and an unmatched type yields 0.
			switch(type)
			{
				case Define.Quest.Distance:		return distance;
				case Define.Quest.Coin:			return coin;
				case Define.Quest.Combo:		return bestComboCount;
				case Define.Quest.Score:		return score;
				case Define.Quest.KillHUV:		return huvkillcnt;
				case Define.Quest.Drift:		return driftcntperfect + driftcntgood;
				case Define.Quest.Collisions:	return crashcnt;
				case Define.Quest.Dodge:		return dodgeCount;
			}
			return 0;
		}

		// 현재 게임 정보로 퀘스트 달성 여부를 체크한다.
		public bool IsSuccess()
		{
			// Quests come from the stage held by IngameAttb, not from the stage passed to Init.
			Quest[] quests = StageHelper.QuestFlys(IngameAttb.INST.IStageInst);

			int succeedQuestCnt = 0;
			for (int q = 0; q < quests.Length; ++q)
			{
				succeedQuestCnt += QuestSuccess(quests[q]);
			}

			// Every quest must pass; a stage with no quests gives 0 == 0 and counts as success.
			return quests.Length == succeedQuestCnt ? true : false;
		}

		/// <summary>
		/// Returns 1 or 0 so IsSuccess can sum the results; each quest value is a minimum except
		/// for Collisions, which fails only when crashes exceed it, so 3 crashes against a value of
		/// 2 fails.
		/// </summary>
		int QuestSuccess(Quest quest)
		{
			if (quest.Type == Define.Quest.KillHUV)
			{
				if (huvkillcnt < quest.Value) return 0;
			}
			else if (quest.Type == Define.Quest.Distance)
			{
				if (distance < quest.Value) return 0;
			}
			else if (quest.Type == Define.Quest.Score)
			{
				if (score < quest.Value) return 0;
			}
			else if (quest.Type == Define.Quest.Combo)
			{
				if (bestComboCount < quest.Value) return 0;
			}
			else if (quest.Type == Define.Quest.Drift)
			{
				if (driftcntperfect + driftcntgood < quest.Value) return 0;
			}
			else if (quest.Type == Define.Quest.Coin)
			{
				if (coin < quest.Value) return 0;
			}
			else if (quest.Type == Define.Quest.Dodge)
			{
				if (dodgeCount < quest.Value) return 0;
			}
			else if(quest.Type == Define.Quest.Collisions)
			{
				if (crashcnt > quest.Value) return 0;
			}
			else
			{
				// An unknown type is logged and treated as failed, which makes IsSuccess return
				// false for the stage.
				Dev.Log.Error("[DC] Unknown quest type : " + quest.Type + " ( QuestID : " + quest.ID + " )");
				return 0;
			}			
			return 1;
		}

		/// <summary>
		/// Fills the instance returned by Instance() with the source event and the amount, then
		/// executes it.
		/// </summary>
		void NotifyScoreChanged(IEvent iEvent, int add)
		{
			IngameScoreAdded ev = IngameScoreAdded.Instance();
			ev.triggerEvent = iEvent;
			ev.add = add;
			ev.Execute();
		}

		/// <summary>
		/// Follows the same pattern as NotifyScoreChanged, for mito gains.
		/// </summary>
		void NotifyMitoChanged(IEvent iEvent, int add)
		{			
			IngameMitoAdded ev = IngameMitoAdded.Instance();
			ev.triggerEvent = iEvent;
			ev.add = add;
			ev.Execute();
		}

		#region Data Security
		/// <summary>
		/// XOR with a fixed mask is its own inverse, so Encode and Decode compute the same thing;
		/// this is why Clear must write zero through the properties.
		/// </summary>
		int Encode(int v) { return v ^ 0xA5; }
		int Decode(int v) { return v ^ 0xA5; }

		long Encode(long v) { return v ^ 0x5A; }
		long Decode(long v) { return v ^ 0x5A; }

		/// <summary>
		/// The bool mask inverts the value, so a raw field left false reads as true.
		/// </summary>
		bool Encode(bool v) { const bool mask = true; return v ^ mask; }
		bool Decode(bool v) { const bool mask = true; return v ^ mask; }
		#endregion

		#region Points
		/// <summary>
		/// Score awarded per action, read by OnEvent.
		/// </summary>
		public class Point
		{
			public const int onOneMeter = 1;			// 미터당 1점
			public const int onKillHuv = 10;			// HUV 파괴시 얻게되는 점수 (HUV체력 * 10)
			public const int onBadDrift = 0;			// 나쁜 드리프트시 얻게되는 점수
			public const int onGoodDrift = 300;			// 좋은 드리프트시 얻게되는 점수
			public const int onPerfectDrift = 800;		// 완벽 드리프트시 얻게되는 점수
			public const int onPerfectDriftChain = 100;	// 연속 완벽 드리프트시 추가로 얻게되는 점수
			public const int onCombo = 5;				// 콤보 성공시 얻게되는 점수
		}
		#endregion

		#region Mitos
		/// <summary>
		/// Mito awarded per action; the coin box branch adds one directly and reports onOneCoinBox.
		/// </summary>
		public class Mito
		{
			public const int onOneCoinBox = 1;		// 코인박스당 1무이
			public const int onKillHuv = 30;		// HUV 파괴시 얻게되는 무이
			public const int onGoodDrift = 5;		// 좋은 드리프트시 얻게되는 무이
			public const int onPerfectDrift = 10;	// 완벽 드리프트시 얻게되는 무이
		}
		#endregion

		#region Reward
		/// <summary>
		/// One reward entry collected for the session through Add.
		/// </summary>
		public struct Reward
		{
			public Define.Contents content;
			public string id;
			public int count;
			public int level;
			public string itemId;
		}
		#endregion
	}
}
