/*
 * Sends the finished game's result as a request chosen by the current mode: story mode reports the
 * stage ID and the full game record, crew battle mode its slot and a single score. Any other mode
 * fails an assertion and sends nothing.
 */
using UnityEngine;

namespace RALNEZO
{
	public partial class GameResultPanel : MonoBehaviour, EventManager.IHandler
	{
		void SendGameResult()
		{
			if (MonoSingletonUndyingPassive<IngameAttb>.INST.CurrentMode is GameMode.StoryMode)
			{
				EndStageReq req = EndStageReq.Instance();
				req.id = RALNEZO.Content.Helper.StageHelper.ID(MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst);
				req.result.point				= Singleton<GameRecord>.Inst.score;
				req.result.distance				= Singleton<GameRecord>.Inst.distance;
				req.result.huvtrycnt			= Singleton<GameRecord>.Inst.huvSpawned;
				req.result.huvkillcnt			= Singleton<GameRecord>.Inst.huvkillcnt;
				req.result.crashcnt				= Singleton<GameRecord>.Inst.crashcnt;
				req.result.driftcntperfect		= Singleton<GameRecord>.Inst.driftcntperfect;
				req.result.driftcntgood			= Singleton<GameRecord>.Inst.driftcntgood;
				req.result.driftcntbad			= Singleton<GameRecord>.Inst.driftcntbad;
				req.result.mito					= Singleton<GameRecord>.Inst.coin;
				// questsuccess is sent as 1 or 0 rather than a bool.
				req.result.questsuccess			= Singleton<GameRecord>.Inst.questsuccess ? 1 : 0;
				req.result.maxcombo				= Singleton<GameRecord>.Inst.bestComboCount;
				req.result.totalcombo			= Singleton<GameRecord>.Inst.totalComboCount;
				req.result.evasion				= Singleton<GameRecord>.Inst.dodgeCount;

				// The reply comes back later; GameResultPanel plays the screen when ContentChanged
				// carries EndStageRes or EndGuildBattleSlotRes.
				RALNEZO.Network.Proxy.Send(req, false);
			}
			else if (MonoSingletonUndyingPassive<IngameAttb>.INST.CurrentMode is GameMode.CrewBattleMode)
			{
				GameMode.CrewBattleMode mode = MonoSingletonUndyingPassive<IngameAttb>.INST.CurrentMode as GameMode.CrewBattleMode;
				EndGuildBattleSlotReq req = EndGuildBattleSlotReq.Instance();
				req.slot		= mode.SlotNumber;
				// The score is computed for the mode's MissionMode, so this request carries one
				// point value instead of the full record.
				req.resultpoint	= Singleton<GameRecord>.Inst.GetResultScore(mode.MissionMode);

				RALNEZO.Network.Proxy.Send(req, false);
			}
			else
			{
				Evaluation.ASSERT(false, "Unknown GameMode....");
			}
		}
	}
}
