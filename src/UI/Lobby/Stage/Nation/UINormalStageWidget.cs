using UnityEngine;
using RALNEZO.Content.Helper;
using NormalStage = RALNEZO.Content.Instance.NormalStage;

namespace RALNEZO.UI.Lobby.Stage.Nation
{
	/// <summary>
	/// One normal stage in a nation's list: name and description, the player's best score and rank
	/// once the ranking has come, a new mark until the first play, and a locker while the stage is
	/// locked (its required stage not cleared, or locked by the caller).
	/// </summary>
	public class UINormalStageWidget : MonoBehaviour
	{
		public UILabel    uiName;
		public UILabel    uiDesc;
		public UILabel    uiScore;
		public UILabel    uiRank;
		public GameObject uiNewMark;
		public GameObject uiLocker;

		NormalStage stageInst;
		bool isLocked;

		/// <summary>
		/// rank is null offline or before the StageRankingRes came; the score and rank then stay
		/// empty.
		/// </summary>
		public void Open(NormalStage iNewStage, StageRankingRes.Stages rank, bool locked)
		{
			Evaluation.ASSERT(iNewStage);
			this.stageInst = iNewStage;
			this.isLocked = locked || iNewStage.IsLocked();

			this.gameObject.SetActive(true);

			this.uiName.text = StageHelper.Name(this.stageInst);
			this.uiDesc.text = RALNEZO.Content.Flyweight.Localize.POOL.Create(StageHelper.Desc(this.stageInst)).ToString();

			this.uiScore.text = null == rank ? string.Empty : rank.myscore.Thousand();
			this.uiRank.text = null == rank ? string.Empty : rank.myrank.ToString();

			this.uiNewMark.SetActive(this.stageInst.IsPlayedNever());
			this.uiLocker.SetActive(this.isLocked);
		}

		/// <summary>
		/// Like StageMoveState: a stage never played gets its scenario, then the equipment screen
		/// opens. A locked stage does not open.
		/// </summary>
		public void OnClick()
		{
			if (null == this.stageInst || this.isLocked)
			{
				return;
			}

			Singleton<ScenarioProcess>.Inst.Scenario = this.stageInst.IsPlayedNever() ? RALNEZO.Content.Flyweight.Scenario.POOL.Get(this.stageInst.stock.flyweight.ID) : null;

			var stageButtonEvent = StageButtonEvent.Instance();
			stageButtonEvent.action     = Define.StageAction.OpenNormalEquipment;
			stageButtonEvent.iStageInst = this.stageInst;
			stageButtonEvent.Execute();
		}
	}
}
