/*
 * Replays a chain of lobby UI steps after returning from a stage, such as reopening the same
 * stage's equipment screen or moving to the next stage. StageMoveSave stores a target stage ID and
 * a move type. When the lobby load reaches Finished0, SetStageState picks the first step, and
 * OnState, run as a coroutine a frame later, raises one UI event per step and advances state. Each
 * later step starts only through an entry point whose expected state matches while StageID is set.
 * OnDeleteStateInfo ends the chain by clearing the ID and hiding the loading screen.
 */
namespace RALNEZO
{
    using RALNEZO.Content.Instance;
    using System.Collections;
    using System.Collections.Generic;

    // Tried Stage Done
    // next Stage
    public class StageMoveState : MonoSingletonUndyingPassive<StageMoveState>, EventManager.IHandler
    {
        /// <summary>
        /// The ID of the last stage in the pool order, filled in by Init; StageMoveSave compares
        /// against it.
        /// </summary>
        string lastStageID;
        List<string> stageList;
        /// <summary>
        /// The step the next OnState run will perform; every entry point checks it before starting
        /// the coroutine.
        /// </summary>
        State state;

        public int StageType
        {
            get;
            set;
        }

        public string StageID
        {
            get;
            set;
        }

        public NormalStage StageInst
        {
            get;
            set;
        }

        public string LastStageID
        {
            get { return lastStageID; }
        }

        /// <summary>
        /// True when there is no target stage; every entry point then does nothing.
        /// </summary>
        public bool Stop
        {
            get { return string.IsNullOrEmpty(StageID); }
        }

        void Awake()
        {
            SceneLoadCompleted.Register(this);
            StageButtonEvent.Register(this);
        }

        public void OnDestroy()
        {
            SceneLoadCompleted.Unregister(this);
            StageButtonEvent.Unregister(this);

            StageID = null;
            StageInst = null;
            if (null != stageList)
            {
                stageList.Clear();
                stageList = null;
            }
        }

        /// <summary>
        /// Ends the chain: hides the loading screen shown by SetStageState and clears the ID, so
        /// every later entry point stops.
        /// </summary>
        private void OnDeleteStateInfo()
        {
            LoadingCon.Inst.OnLoading(false);
            state = State.Lobby;
            StageID = null;
            StageType = (int)stageType.None;
        }

        /// <summary>
        /// Builds the stage ID list once, in the pool's enumeration order, which nextStage relies
        /// on; the pool must hold at least one stage for lastStageID.
        /// </summary>
        private void Init()
        {
            if (null != stageList)
                return;

            stageList = new List<string>();

            var iter = Content.Flyweight.NormalStage.POOL.GetEnumerator();
            while (iter.MoveNext())
            {
                var flyweight = iter.Current as Content.Flyweight.NormalStage;
                stageList.Add(flyweight.ID);
            }

            lastStageID = stageList[stageList.Count - 1];
        }

        #region Interface EventManager.IHandler
        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is SceneLoadCompleted)
            {
                SceneLoadCompleted evt = iEvent as SceneLoadCompleted;
                // Only the Finished0 step of a scene load starts the chain.
                if(evt.step == Loading.Step.Finished0)
                {
                    Init();
                    SetStageState();
                }
            }
            else if (iEvent is StageButtonEvent)
            {
                StageButtonEvent evt = iEvent as StageButtonEvent;
                // An OpenNormalNation event continues from SelectCity; an OpenNormalEquipment
                // event continues from Eqipment, and only for try-again moves.
                if (evt.action == Define.StageAction.OpenNormalNation)
                {
                    if (state != State.SelectCity)
                        return;

                    OnNormalEquipment();
                }
                else if (evt.action == Define.StageAction.OpenNormalEquipment)
                {
                    if (StageType != (int)stageType.tryAgain)
                        return;

                    OnEquipment();
                }
            }
        }
        #endregion

        IEnumerator OnState()
        {
            yield return null;
            switch (state)
            {
                case State.Lobby:
                    // State is advanced before the event is raised, so an entry point reached from
                    // that event already sees the next step.
                    state = State.StorySelect;
                    {
                        LobbyButtonEvent evt = LobbyButtonEvent.Instance();
                        evt.action = Define.LobbyAction.StageOpen;
                        evt.Execute();
                    }
                    break;

                case State.StorySelect:
                    StageButtonEvent openWork = StageButtonEvent.Instance();
                    // Event stages stop after opening the event world; other moves go on to the
                    // normal world.
                    if (StageType == (int)stageType.EventStage)
                    {
                        openWork.action = Define.StageAction.OpenEventWorld;
                        OnDeleteStateInfo();
                    }
                    else
                    {
                        openWork.action = Define.StageAction.OpenNormalWorld;
                        state = State.NormalStage;
                    }
                    openWork.Execute();
                    break;

                case State.NormalStage:
                    Content.Flyweight.NormalStage stageFly;
                    // An ID missing from the stage pool ends the chain.
                    if (Content.Flyweight.NormalStage.POOL.Get(StageID, out stageFly))
                    {
                        state = State.SelectCity;
                        StageButtonEvent nation = StageButtonEvent.Instance();
                        nation.action = Define.StageAction.OpenNormalNation;
                        nation.natinID = stageFly.NationFly.ID;
                        nation.Execute();
                    }
                    else
                    {
                        OnDeleteStateInfo();
                    }
                    break;

                case State.SelectCity:
                    // stageList stops at the nation screen, tryAgain continues to the equipment
                    // step, and nextStage resets the chain but still opens the equipment screen
                    // below.
                    if (StageType == (int)stageType.stageList)
                    {
                        OnDeleteStateInfo();
                        break;
                    }
                    else if (StageType == (int)stageType.tryAgain)
                    {
                        state = State.Eqipment;
                    }
                    else
                    {
                        OnDeleteStateInfo();
                    }
  
                    // A scenario is queued only for a stage that was never played, looked up by
                    // the stage's flyweight ID.
                    Singleton<ScenarioProcess>.Inst.Scenario = StageInst.IsPlayedNever() ? Content.Flyweight.Scenario.POOL.Get(StageInst.stock.flyweight.ID) : null;

                    StageButtonEvent openEquip = StageButtonEvent.Instance();
                    openEquip.action = Define.StageAction.OpenNormalEquipment;
                    openEquip.iStageInst = StageInst;
                    openEquip.Execute();

                    break;

                case State.Eqipment:
                    // The tip shows only for a try-again of a stage already played.
                    if (StageType != (int)stageType.tryAgain)
                    {
                        OnDeleteStateInfo();
                    }
                    else
                    {
                        var stage = StageInst;

                        if (stage.stock.state != Define.StageState.Played)
                        {
                            OnDeleteStateInfo();
                        }
                        else
                        {
                            // Range(0, 2) with ints returns 0 or 1, so each tip has an even
                            // chance; an empty tip ID ends the chain without a dialog.
                            var tipID = UnityEngine.Random.Range(0, 2) == 0 ? stage.stock.flyweight.StageTip1 : stage.stock.flyweight.StageTip2;

                            if (string.IsNullOrEmpty(tipID))
                            {
                                OnDeleteStateInfo();
                                break;
                            }

                            var tip = Content.Flyweight.Localize.POOL.Create(tipID);
                            tip.Set("<CharacterNickname>", MyAccount.Inst.nickName);

                            NPCDialog.Inst.Open("00Tutorial_NPC2", tip.ToString());

                            OnDeleteStateInfo();
                        }
                    }
                    break;

                // Opens the crew screen with extra data 0 and ends the chain in one step.
                case State.Crew:
                    {
                        LobbyButtonEvent evt = LobbyButtonEvent.Instance();
                        evt.action = Define.LobbyAction.OpenCrew;
                        evt.extraData = 0;
                        evt.Execute();
                    }
                    OnDeleteStateInfo();
                    break;
            }
        }
        
        /// <summary>
        /// All six entry points follow the same pattern: they do nothing when Stop is set or when
        /// state is not the step they continue.
        /// </summary>
        void OnMoveCrew()
        {
            if (Stop)
                return;

            if (state != State.Crew)
            {
                return;
            }

            StartCoroutine(OnState());
        }

        void OnEquipment()
        {
            if (Stop)
                return;

            if (state != State.Eqipment)
            {
                return;
            }

            StartCoroutine(OnState());
        }

        public void OnNormalEquipment()
        {
            if (Stop)
                return;

            if (state != State.SelectCity)
            {
                return;
            }

            StartCoroutine(OnState());
        }

        public void OnMoveNation()
        {
            if (Stop)
                return;

            if (state != State.NormalStage)
            {
                return;
            }
            
            StartCoroutine(OnState());
        }

        public void OnMoveNormalMap()
        {
            if (Stop)
                return;

            if (state != State.StorySelect)
            {
                return;
            }

            StartCoroutine(OnState());
        }

        void OnMoveStageOpen()
        {
            if (Stop)
                return;

            if (state != State.Lobby)
            {
                return;
            }

            StartCoroutine(OnState());
        }

        /// <summary>
        /// Shows the loading screen that OnDeleteStateInfo later hides, then chooses the first step
        /// from StageType.
        /// </summary>
        void SetStageState()
        {
            if (Stop)
                return;

            LoadingCon.Inst.OnLoading(true);

            switch (StageType)
            {
                case (int)stageType.None:
                    break;

                case (int)stageType.tryAgain:
                case (int)stageType.stageList:
                case (int)stageType.EventStage:
                    // These moves all start by reopening the stage screen from the lobby step.
                    state = State.Lobby;
                    OnMoveStageOpen();
                    break;

                case (int)stageType.nextStage:
                    // Replaces StageID with the following entry. StageMoveSave picks nextStage
                    // only when the ID is not lastStageID, so idx + 1 stays in range; an ID not in
                    // the list is kept.
                    for (int idx = 0; idx < stageList.Count; ++idx)
                    {
                        if (StageID == stageList[idx])
                        {
                            StageID = stageList[idx + 1];
                            break;
                        }
                    }

                    // Reuses the stock of a stage the bag already holds, otherwise builds a fresh
                    // stage from the ID.
                    StageInst = Content.Instance.Bag.NormalStage.Inst.Get(StageID) != null ?
                        new NormalStage(Content.Instance.Bag.NormalStage.Inst.Get(StageID).stock) :
                        new NormalStage(StageID);

                    state = State.Lobby;
                    OnMoveStageOpen();
                    break;

                case (int)stageType.Crew:
                    state = State.Crew;
                    OnMoveCrew();
                    break;
            }
        }

        /// <summary>
        /// Numbers must match StageMoveSave's stageState, which writes them as ints.
        /// </summary>
        enum stageType
        {
            None = 0,
            tryAgain = 1,
            nextStage = 2,
            stageList = 3,
            Crew = 4,
            EventStage = 5
        }

        /// <summary>
        /// The normal order is Lobby, StorySelect, NormalStage, SelectCity, Eqipment; Crew is a
        /// single separate step.
        /// </summary>
        enum State
        {
            Lobby,
            StorySelect,
            NormalStage,
            SelectCity,
            Eqipment,
            Crew
        }
    }
}
