/*
 * Tutorial step that freezes the game on Init, shows its dialog and lets a swipe stand in for the
 * perfect drift input. Once a PerfectDrift DriftInput arrives, it removes the swipe hook, unblocks
 * the drift UI, resumes the game and reports completion. ForcePrefectDrift raises that same
 * DriftInput, so a swipe and a real input finish the step through one path.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO.Tutorial.Actions
{
    public class StartDrift : TutorialActionBase
    {
        public StartDrift(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow)
        {
            tutorial = fly;
            panel = tutorialPanel;
            holder = rootHolder;
            uiArrow = arrow;
        }


        public override void OnEvent(IEvent iEvent)
        {
            // 퍼펙트 드리프트 입력시 실행
            if (iEvent is DriftInput)
            {
                DriftInput evt = (DriftInput)iEvent;
                if (evt.input == Define.UserInput.PerfectDrift)
                {
                    // This removes the same method that Init passed to SwipeON, so a swipe cannot
                    // raise another DriftInput after the step ends.
                    TutorialManager.Inst.touch.SwipeOFF(ForcePrefectDrift);

                    BlockingUIDrift block = BlockingUIDrift.Instance();
                    block.isBlock = false;
                    block.Execute();

                    PauseGame pause = PauseGame.Instance();
                    pause.pauseType = Define.PauseAction.None;
                    pause.pause = false;
                    pause.Execute();

                    Execute();
                }
            }
        }


        public override void Exception()
        { 
            /* empty */
        }


        public override void Init() {
            // manual is set to false here, the same way TutorialManager.Pause sets it.
            PauseGame pause = PauseGame.Instance();
            pause.pauseType = Define.PauseAction.None;
            pause.manual = false;
            pause.pause = true;
            pause.Execute();

            TutorialManager.Inst.touch.SwipeON(ForcePrefectDrift);
            
            ActivateTutorial dialogBox = ActivateTutorial.Instance();
            dialogBox.ID = tutorial.ID;
            dialogBox.type = tutorial.type;
            dialogBox.Execute();
        }

        private void ForcePrefectDrift() {
            DriftInput input = DriftInput.Instance();
            input.input = Define.UserInput.PerfectDrift;
            input.Execute();
        }
    } // end of class
} // end of namespace
