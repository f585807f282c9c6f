/*
 * Runs the current tutorial step. It listens to gameplay events and ignores all of them once the
 * tutorial is finished or a scenario is enabled; otherwise it forwards each one to the single
 * active TutorialActionBase. StartTutorial receives the step chosen by TutorialManager: Talk steps
 * open an NPC dialog, Button steps only raise ActivateTutorial, and other types create the
 * matching action, whose Exception and Init then run in that order. Finishing a step is left to
 * the action's Execute and to TutorialManager.
 */
using UnityEngine;

using RALNEZO.Tutorial.Actions;

namespace RALNEZO {
    // 튜토리얼 시퀀스
    // Button -> BuyFirstCar -> BuyFirstCharacter -> StartFirstStage -> FindHUV -> FindDriftcorner
    // -> OnPerfectDriftZone -> StartDrift -> EndDrift -> EndDriftBooster -> UsebleBoosterStart
    // -> UsebleBoosterEnd -> GameOver
    public class TutorialReceiver : EventManager.IHandler {
        /// <summary>
        /// Values are matched exactly against each tutorial entry's type field, so each string must
        /// equal the data as written, including OnPerfectDirftZone.
        /// </summary>
        public static class TutorialConsts {
            public const string Button = "Button";
            public const string BuyFirstCar = "BuyFirstCar";
            public const string BuyFirstCharacter = "BuyFirstCharacter";
            public const string EndDrift = "EndDrift";
            public const string EndDriftBooster = "EndDriftBooster";
            public const string FindDriftCorner = "FindDriftCorner";
            public const string FindHUV = "FindHUV";
            public const string OnPerfectDirftZone = "OnPerfectDirftZone";
            public const string SelectHelper = "SelectHelper";
            public const string StartFirstStage = "StartFirstStage";
            public const string StartDrift = "StartDrift";
            public const string Talk = "Talk";
            public const string UsebleBoosterStart = "UsebleBoosterStart";
            public const string UsebleBoosterEnd = "UsebleBoosterEnd";
            public const string GameOver = "GameOver";
        }

        /// <summary>
        /// Holds at most one action; it is null for Talk and Button steps and before any step
        /// starts.
        /// </summary>
        private TutorialActionBase curTutorial;

        /// <summary>
        /// 변경시점/ 종료 - 이벤트 관리는 TutorialManager.cs 에서 관리
        /// </summary>
        public TutorialReceiver() {
            ContentChanged.Register(this);
            StageButtonEvent.Register(this);
            NPCVehicleSpawned.Register(this);
            YouCanDrift.Register(this);
            DriftInput.Register(this);
            PlayerCollision.Register(this);
            EndDrift.Register(this);
            BoostEnd.Register(this);
            GoToLobby.Register(this);
            RunOutFuel.Register(this);
        }


        public void Dispose() {
            // unregister;
            ContentChanged.Unregister(this);
            StageButtonEvent.Unregister(this);
            NPCVehicleSpawned.Unregister(this);
            YouCanDrift.Unregister(this);
            DriftInput.Unregister(this);
            PlayerCollision.Unregister(this);
            EndDrift.Unregister(this);
            BoostEnd.Unregister(this);
            GoToLobby.Unregister(this);
            RunOutFuel.Unregister(this);

            // Unregistering first stops events from reaching the action being disposed.
            if (curTutorial != null) {
                curTutorial.Dispose();
            }
            curTutorial = null;
        }

        public void OnEvent(IEvent iEvent) {
            // This gate and the one in StartTutorial keep the receiver inert during scenarios,
            // even with a step in place.
            if (Singleton<TutorialProcess>.Inst.IsFinish || Singleton<ScenarioProcess>.Inst.IsEnable) return;
            //튜토리얼 코너들에 설정된 protected 이벤트에 대한 작동자
            //  - 이벤트 실행
            if (curTutorial != null)
            {
                // The action receives every registered event, including RunOutFuel, and filters by
                // type itself.
                curTutorial.OnEvent( iEvent );
            }

            // While DontIngameOver is set (from StartFirtsStage.Init until UsebleBoosterEnd),
            // running out of fuel also raises PlayerPassCheckPoint, even when no action is set.
            if( iEvent is RunOutFuel && Singleton<TutorialProcess>.Inst.DontIngameOver ) {
                PlayerPassCheckPoint.EXECUTE();
            }
        }

        /// <summary>
        /// The step passed in is TutorialProcess.CurrentTutorial, and the panel, holder and arrow
        /// are the manager's, handed on to each action.
        /// </summary>
        public void StartTutorial( Content.Flyweight.Tutorial tutorial, UIPanel panel, Transform holder, UIArrow arrow ) {
            if (Singleton<TutorialProcess>.Inst.IsFinish || Singleton<ScenarioProcess>.Inst.IsEnable) return;

            // A null step, which TutorialProcess holds after the last CheckPoint, starts nothing.
            if (tutorial == null) {
                //Nothing. tutorial finish
                return;
            }

            // The previous action is disposed before a new one is chosen, so a Talk or Button step
            // leaves none in place.
            if (curTutorial != null) {
                curTutorial.Dispose();
                curTutorial = null;
            }
            //튜토리얼 코너들에 설정된 protected 이벤트가 없는 경우 작동자
            //  - 캐릭터 대사 출력
            if (tutorial.type.CompareTo(TutorialConsts.Talk) == 0) {
                // The dialog opens at the manager panel's depth, under the given holder.
                NPCDialog.Inst.Open(
                    tutorial.ID,
                    tutorial.npc,
                    tutorial.content,
                    panel.depth,
                    holder
                );

                Dev.Log.Warning("Tutorial Play( NPC ) : " + tutorial.ID);

                // Action steps such as StartDrift also raise ActivateTutorial with the step ID and
                // type, in their Init.
                ActivateTutorial dialogBox = ActivateTutorial.Instance();
                dialogBox.ID = tutorial.ID;
                dialogBox.type = tutorial.type;
                dialogBox.Execute();
            }
            //튜토리얼 코너들에 설정된 protected 이벤트가 없는 경우 작동자
            //  - 버튼 출력
            else if (tutorial.type.CompareTo(TutorialConsts.Button) == 0) {
                ActivateTutorial dialogBox = ActivateTutorial.Instance();
                dialogBox.ID = tutorial.ID;
                dialogBox.type = tutorial.type;
                dialogBox.Execute();

                // 바로 다음으로
                curTutorial = null;
                Dev.Log.Warning("Tutorial Play( button ) : " + tutorial.ID);
            }
            //튜토리얼 코너들에 설정된 protected 이벤트에 대한 작동자
            //  - 이벤트 대기 후 실행
            else {
                // Each type maps to one action class; the OnPerfectDirftZone, EndDrift and
                // GameOver types create OnPerfectDriftZone, PerfectDriftEnd and InGameOver.
                if (tutorial.type.CompareTo(TutorialConsts.BuyFirstCar) == 0) {
                    curTutorial = new BuyFirstCar(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.BuyFirstCharacter) == 0) {
                    curTutorial = new BuyFirstCharacter(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.StartFirstStage) == 0) {
                    curTutorial = new StartFirtsStage(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.FindHUV) == 0) {
                    curTutorial = new FindHUV(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.FindDriftCorner) == 0) {
                    curTutorial = new FindDriftCorner(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.OnPerfectDirftZone) == 0) {
                    curTutorial = new OnPerfectDriftZone(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.StartDrift) == 0) {
                    curTutorial = new Tutorial.Actions.StartDrift(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.EndDrift) == 0) {
                    curTutorial = new PerfectDriftEnd(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.EndDriftBooster) == 0) {
                    curTutorial = new DriftBoosterEnd(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.UsebleBoosterStart) == 0) {
                    curTutorial = new UsebleBoosterStart(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.UsebleBoosterEnd) == 0) {
                    curTutorial = new UsebleBoosterEnd(tutorial, panel, holder, arrow);
                }
                else if (tutorial.type.CompareTo(TutorialConsts.GameOver) == 0) {
                    curTutorial = new InGameOver(tutorial, panel, holder, arrow);
                }
                else {
                    // exception
                    TerminateTutorial terminate = TerminateTutorial.Instance();
                    terminate.ID = tutorial.ID;
                    terminate.exceptionPos = "TutorialReciver";
                    terminate.type = tutorial.type;
                    terminate.Execute();
                    return;
                }

                // Exception always runs before Init here; StartFirtsStage uses it to swap in the
                // rental vehicle before Init builds the track and shows the dialog.
                curTutorial.Exception();

                if (curTutorial != null) {
                    curTutorial.Init();
                }
                Dev.Log.Warning("Tutorial Play( Action waiting ) : " + tutorial.ID);
            }
        }
    }
}
