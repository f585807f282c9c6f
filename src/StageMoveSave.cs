/*
 * Result-screen buttons that decide where the lobby goes after leaving a stage. Each click writes
 * a target stage ID and a move type into StageMoveState, then unpauses and returns to the lobby;
 * StageMoveState reads those values once the lobby has loaded. OnEnable first blanks the ID, so
 * leaving without a choice makes no move. It also sets the button labels from the quest result and
 * the current stage.
 */
using RALNEZO.Content.Flyweight;
using UnityEngine;

namespace RALNEZO
{
    public class StageMoveSave : MonoBehaviour
    {
        public GameObject tryAgain;
        public GameObject nextStage;
        public GameObject main;

        public UILabel mainButton;
        public UILabel nextButton;
        public UILabel tryButton;

        /// <summary>
        /// Read fresh on every access from IngameAttb's current stage.
        /// </summary>
        private string StageID
        {
            get { return Content.Helper.StageHelper.ID(MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst); }
        }

        void Awake()
        {
            Evaluation.ASSERT(tryAgain);
            Evaluation.ASSERT(nextStage);
            Evaluation.ASSERT(mainButton);
            Evaluation.ASSERT(nextButton);
            Evaluation.ASSERT(tryButton);

            UIEventListener.Get(tryAgain).onClick += OnTryAgainClick;
            UIEventListener.Get(nextStage).onClick += OnNextStageClick;
            UIEventListener.Get(main).onClick += OnMainClick;

            // Only the try-again label is fixed here; the other two depend on the result and are
            // set in OnEnable.
            tryButton.text = Localize.POOL.Create("TRY_AGAIN").ToString();
        }

        void OnDestroy()
        {
            UIEventListener.Get(tryAgain).onClick -= OnTryAgainClick;
            UIEventListener.Get(nextStage).onClick -= OnNextStageClick;
            UIEventListener.Get(main).onClick -= OnMainClick;
        }

        void OnEnable()
        {
            // An empty ID makes StageMoveState.Stop true, so no move happens unless a click sets a
            // new one.
            MonoSingletonUndyingPassive<StageMoveState>.INST.StageID = string.Empty;
            MonoSingletonUndyingPassive<StageMoveState>.INST.StageType = (int)stageState.None;
            MonoSingletonUndyingPassive<StageMoveState>.INST.StageInst = MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst as Content.Instance.NormalStage;

            string nextStageN = Localize.POOL.Create("NEXT_STAGE").ToString();
            string stageListN = Localize.POOL.Create("STAGE_LIST").ToString();

            string closeN = Localize.POOL.Create("CLOSE").ToString();
            string mainN = Localize.POOL.Create("GO_TO_MAIN").ToString();
            // Offers the next stage only after a successful quest on a stage that is not the last
            // in the list, the same test OnNextStageClick uses.
            nextButton.text = (Singleton<GameRecord>.Inst.questsuccess && MonoSingletonUndyingPassive<StageMoveState>.INST.LastStageID != StageID) ? nextStageN : stageListN;
            // Event stages show Close instead of Go to main.
            mainButton.text = (EventStage.POOL.Get(StageID) != null ? closeN : mainN);
        }

        void OnTryAgainClick(GameObject go)
        {
            MonoSingletonUndyingPassive<StageMoveState>.INST.StageInst = MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst as Content.Instance.NormalStage;
            MonoSingletonUndyingPassive<StageMoveState>.INST.StageID = StageID;
            MonoSingletonUndyingPassive<StageMoveState>.INST.StageType = (int)stageState.tryAgain;
            OnMain();
        }

        /// <summary>
        /// A crew battle takes precedence over the event-stage check. For other stages the ID stays
        /// empty from OnEnable, so the lobby opens with no further move. The "Crew" and
        /// "EventStage" strings only need to be non-empty.
        /// </summary>
        void OnMainClick(GameObject go)
        {
            if (MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.CrewBattleMode)
            {
                MonoSingletonUndyingPassive<StageMoveState>.INST.StageID = "Crew";
                MonoSingletonUndyingPassive<StageMoveState>.INST.StageType = (int)stageState.Crew;
            }
            else if (EventStage.POOL.Get(StageID) != null)
            {
                MonoSingletonUndyingPassive<StageMoveState>.INST.StageID = "EventStage";
                MonoSingletonUndyingPassive<StageMoveState>.INST.StageType = (int)stageState.EventStage;
            }
            OnMain();
        }

        void OnNextStageClick(GameObject go)
        {
            // Both branches store the current ID; for nextStage, StageMoveState advances it to the
            // following stage after loading.
            if (Singleton<GameRecord>.Inst.questsuccess && MonoSingletonUndyingPassive<StageMoveState>.INST.LastStageID != StageID)
            {
                MonoSingletonUndyingPassive<StageMoveState>.INST.StageID = StageID;
                MonoSingletonUndyingPassive<StageMoveState>.INST.StageType = (int)stageState.nextStage;
            }
            else
            {
                MonoSingletonUndyingPassive<StageMoveState>.INST.StageID = StageID;
                MonoSingletonUndyingPassive<StageMoveState>.INST.StageType = (int)stageState.stageList;
            }

            OnMain();
        }

        void OnMain()
        {
            // Closes the pause state before leaving the scene, then hides this panel.
            var pause = PauseGame.Instance();
            pause.pauseType = Define.PauseAction.Close;
            pause.pause = false;
            pause.Execute();

            GoToLobby.EXECUTE();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Values are written as ints into StageMoveState.StageType and must match its stageType
        /// enum number for number.
        /// </summary>
        enum stageState
        {
            None = 0,
            tryAgain = 1,
            nextStage = 2,
            stageList = 3,
            Crew = 4,
            EventStage = 5
        }
    }
}
