/*
 * Tutorial step that hides the background on Init and waits for BoostEnd. Then it shows the
 * background, clears DontIngameOver and reports completion.
 */
using UnityEngine;

using RALNEZO;

namespace RALNEZO.Tutorial.Actions
{
    public class UsebleBoosterEnd : TutorialActionBase
    {
        public UsebleBoosterEnd(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow)
        {
            tutorial = fly;
            panel = tutorialPanel;
            holder = rootHolder;
            uiArrow = arrow;
        }


        public override void OnEvent(IEvent iEvent)
        {
            // 부스터 종료 알림후 실행
            if (iEvent is BoostEnd)
            {
                TutorialManager.Inst.SetActiveBG(true);
                // Clearing this ends the span, begun by StartFirtsStage.Init, during which
                // TutorialReceiver answers RunOutFuel with PlayerPassCheckPoint.
                Singleton<TutorialProcess>.Inst.DontIngameOver = false;

                Execute();
            }
        }


        public override void Exception()
        {
            /* empty */
        }


        public override void Init()
        {
            TutorialManager.Inst.SetActiveBG(false);
        }
    }
}
