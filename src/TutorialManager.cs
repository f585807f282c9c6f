/*
 * Drives the tutorial and scenario UI. On Awake it becomes the single Inst, creates the
 * TutorialReceiver and subscribes to the control events; it starts enabled only when the
 * DisableTutorial debug variable is absent and the game is online. A tutorial starts after the
 * daily attendance popup closes or a story-mode cinematic ends, then waits in a coroutine until
 * TutorialProcess is ready. Each ExecutedTutorial matching the current ID advances through
 * TutorialProcess.CheckPoint and waits again for the next step. Unknown IDs and failures go
 * through Terminate, which hides the panel.
 */
using System.Collections;
using UnityEngine;

using RALNEZO.Tutorial.Actions;

namespace RALNEZO {

    public class TutorialManager : MonoBehaviour, EventManager.IHandler {
        public Transform holder;
        public UIArrow uiArrow;
        public UISprite backGround;
        public TutorialTouch touch;

        private UIPanel panel;
        private bool isEnable;
        private bool notifyTutorialFinish;
        private TutorialReceiver receiver;

        public static TutorialManager Inst = null;

        /// <summary>
        /// isEnable is set true only in Initialize and is cleared by Deactivate; StartTutorial does
        /// nothing while it is false.
        /// </summary>
        public bool IsEnable {
            get { return isEnable; }
        }

        public UIPanel Panel {
            get { return panel; }
        }

        public UIArrow Arrow {
            get { return uiArrow; }
        }

        public Transform Holder {
            get { return holder; }
        }

        public bool IsPause {
            get; private set;
        }

        public bool IsReady {
            get; private set;
        }

        /// <summary>
        /// True once TutorialProcess reports the tutorial finished, or once this manager has been
        /// disabled.
        /// </summary>
        public bool ShutdownTutorial {
            get {
                if (Singleton<TutorialProcess>.Inst.IsFinish || isEnable == false) {
                    return true;
                }
                
                return false;
            }
        }

        private void Awake() {
            // Only one manager may exist; OnDestroy clears Inst so a new one can take over.
            Evaluation.ASSERT(null == Inst);
            Inst = this;

            panel = GetComponent<UIPanel>();
            Evaluation.ASSERT( panel );
            Evaluation.ASSERT( holder );
            Evaluation.ASSERT( uiArrow );
            Evaluation.ASSERT( backGround );
            Evaluation.ASSERT( touch );

            receiver = new TutorialReceiver();

            DailyAttendState.Register(this);
            ExecutedTutorial.Register(this);
            TerminateTutorial.Register(this);
            CinematicCamActions.Register(this);
            FinishTutorial.Register(this);

            // The first qualifying DailyAttendState sets IsReady, so later popup closes do not
            // start more waiting coroutines.
            IsReady = false;
            Initialize();
        }

        private void Start() {
            // With soft clipping, the clip region is resized to the whole screen in UI units; for
            // example, 1920x1080 with a pixel adjustment of 0.5 gives a 960x540 region centred at
            // the origin.
            if (panel.clipping == UIDrawCall.Clipping.SoftClip) {
                Evaluation.ASSERT(panel.root);

                Vector2 size = new Vector2(Screen.width, Screen.height);
                size *= panel.root.GetPixelSizeAdjustment(Screen.height);

                panel.baseClipRegion = new Vector4(0f, 0f, size.x, size.y);
            }
        }

        private void OnDestroy() {
            StopCoroutine(WaitingForStart());

            if( receiver != null ) {
                receiver.Dispose();
            }
            
            receiver = null;
            Inst = null;

            panel = null;

            DailyAttendState.Unregister(this);
            ExecutedTutorial.Unregister(this);
            TerminateTutorial.Unregister(this);
            CinematicCamActions.Unregister(this);
            FinishTutorial.Unregister(this);
        }

        private void Initialize() {
            bool isEnableInitiailize = true;

            if (BinaryProperty.debugVars.ContainsKey("DisableTutorial")
                || !BinaryProperty.isOnline) {
                Dev.Log.Warning("[DC] Warning!! Tutorial is disabled by BinaryProperty.");                
                isEnableInitiailize = false;
            }

            if (isEnableInitiailize) {
                isEnable = true;                
                Activate();
            } else {                
                Deactivate();
            }
        }


        public void OnEvent(IEvent iEvent) {
            if (iEvent is DailyAttendState) {
                DailyAttendState evt = iEvent as DailyAttendState;
                // Starts only when the daily attendance popup first closes (each return to the lobby's
                // main view closes it again), while active and before the tutorial has finished.
                if (!gameObject.activeSelf || evt.action != Define.DailyAttendAction.Close || notifyTutorialFinish || IsReady) {
                    return;
                }

                StartCoroutine( WaitingForStart() );
                if (IsReady == false) {
                    IsReady = true;
                }
            }
            else if (iEvent is TerminateTutorial) {
                Terminate(iEvent as TerminateTutorial);
            }
            else if (iEvent is ExecutedTutorial) {
                StartNextStep(iEvent as ExecutedTutorial);
            }
            else if (iEvent is CinematicCamActions) {
                CinematicCamActions evt = iEvent as CinematicCamActions;
                // At the end of a story-mode cinematic, an unfinished enabled tutorial takes
                // priority over a scenario; with neither, the game is unpaused and the UI hidden.
                if (evt.action == Define.CinematicAction.End &&
                    MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.StoryMode) {
                    
                    if (Singleton<TutorialProcess>.Inst.IsFinish == false && IsEnable == true) {
                        StartTutorial();
                    }
                    else if (Singleton<ScenarioProcess>.Inst.IsEnable) {
                        StartScenario();
                    }
                    else {
                        this.Pause(false);
                        Deactivate();
                    }
                }
            }
            else if( iEvent is FinishTutorial) {
                FinishedTutorial();
            }
        }

        private IEnumerator WaitingForStart() {
            // Polls once per frame until progress is loaded, no save request is awaiting its reply
            // (CanIStart), and NPCDialog exists, since steps open their dialogs through it.
            while (!Singleton<TutorialProcess>.Inst.CanIStart ||        // 가능한지
                !Singleton<TutorialProcess>.Inst.IsLoaded ||            // 저장데이터를 받았는지
                null == NPCDialog.Inst
                ) {
                yield return null;
            }

            StartTutorial();
        }


        private void StartTutorial() {
            // check process
            if (Singleton<TutorialProcess>.Inst.IsFinish) {
                FinishedTutorial();
                return;
            }

            if (!IsEnable) {
                return;
            }

            // Once isProcessing is set, TutorialProcess.CompareToServer ignores later TutorialID
            // replies, so server data cannot move the current step.
            if( !Singleton<TutorialProcess>.Inst.isProcessing ) {
                Singleton<TutorialProcess>.Inst.isProcessing = true;
            }

            Activate();

            // An empty current ID means no step could be set, so the tutorial is ended instead of
            // started.
            if( string.IsNullOrEmpty(Singleton<TutorialProcess>.Inst.ID) ) {
                FinishedTutorial();
                Dev.Log.Error("Tutorial ForceEnd [ TutorialID : " + Singleton<TutorialProcess>.Inst.ID + " ]");
            }
            else {
                Dev.Log.Warning("Tutorial Start : " + Singleton<TutorialProcess>.Inst.ID);
                // start
                receiver.StartTutorial(Singleton<TutorialProcess>.Inst.CurrentTutorial, panel, holder, uiArrow);
            }
        }


        private void StartScenario() {
            if (!Singleton<ScenarioProcess>.Inst.IsEnable) {
                return;
            }

            Activate();
            Dev.Log.Warning("Scenario Start : " + Singleton<ScenarioProcess>.Inst.ID);
            NPCDialog.Inst.Open(
                Singleton<ScenarioProcess>.Inst.ID,
                Singleton<ScenarioProcess>.Inst.Scenario.npc,
                Singleton<ScenarioProcess>.Inst.Scenario.content,
                panel.depth,
                Holder
            );
        }

        private void FinishedTutorial() {
            DisableMask(Singleton<TutorialProcess>.Inst.ID);
            Deactivate();
            notifyTutorialFinish = true;
        }


        private void StartNextStep(ExecutedTutorial evt) {
            // The ID is checked against the tutorial first, then the scenario. An ID matching
            // neither is reported through TerminateTutorial with this class as the position.
            if (Singleton<TutorialProcess>.Inst.CompareToID(evt.ID)) {
                DisableMask(Singleton<TutorialProcess>.Inst.ID);
                Dev.Log.Warning("Tutorial End : " + Singleton<TutorialProcess>.Inst.ID);
                // CheckPoint moves to the next step and may clear CanIStart while a save is sent,
                // so the coroutine holds the next step until the server answers.
                Singleton<TutorialProcess>.Inst.CheckPoint();
                StartCoroutine(WaitingForStart());
            }
            else if (Singleton<ScenarioProcess>.Inst.CompareID(evt.ID)) {
                // With no next scenario entry, the scenario ends here; otherwise it advances and
                // opens the next dialog.
                if (Singleton<ScenarioProcess>.Inst.Next == null) {
                    Dev.Log.Warning("Scenario End : " + evt.ID);
                    Deactivate();
                    DisableMask(Singleton<ScenarioProcess>.Inst.ID);
                }
                else {
                    Singleton<ScenarioProcess>.Inst.CheckToNext();
                    StartScenario();
                }
            }
            else {
                TerminateTutorial terminate = TerminateTutorial.Instance();
                terminate.ID = evt.ID;
                terminate.exceptionPos = "TutorialManager";
                terminate.Execute();
            }
        }


        /// <summary>
        /// Logs the IDs and type, then unpauses, removes the mask and hides the panel; nothing here
        /// changes TutorialProcess.
        /// </summary>
        private void Terminate( TerminateTutorial evt ) {
            string ex = string.Format("Recv TutorialID : [ {0} ], Exception Position : [ {1} ]", evt.ID, evt.exceptionPos);
            string curID = string.Format("CurrentID : [ {0} ], ReciveID : [ {1} ]", Singleton<TutorialProcess>.Inst.ID, evt.ID);
            string type = string.Format("Type : [ {0} ]", evt.type);
            Dev.Log.Error(ex + "\n" + curID + "\n" + type);

            this.Pause(false);
            DisableMask(evt.ID);
            Deactivate();
        }

        public void SetActiveBG( bool active ) {
            if (null == backGround) {
                return;
            }

            backGround.enabled = active;
        }


        /// <summary>
        /// Sends a PauseGame with manual set to false and records the value, so IsPause reflects
        /// only pauses made through this method.
        /// </summary>
        public void Pause( bool onoff ) {
            PauseGame pause = PauseGame.Instance();
            pause.pauseType = Define.PauseAction.None;
            pause.manual = false;
            pause.pause = onoff;
            pause.Execute();
            IsPause = onoff;
        }


        private void Activate() {
            // Activate raises the panel to depth 60; Deactivate lowers it to -5 and also turns the
            // object off.
            panel.depth = 60;
            gameObject.SetActive(true);
        }

        private void Deactivate() {
            // Clearing isEnable here means StartTutorial returns early afterwards and
            // ShutdownTutorial reports true.
            isEnable = false;
            panel.depth = -5;
            gameObject.SetActive(false);
        }
        

        private void DisableMask(string ID)
        {
            DisableTutorialMask mask = DisableTutorialMask.Instance();
            mask.ID = ID;
            mask.Execute();
        }
    }
}
