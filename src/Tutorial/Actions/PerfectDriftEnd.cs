/*
 * Tutorial step that hides the background on Init and waits for an EndDrift event. On the first
 * one routed to it, the step shows the background again and reports completion; no other event
 * affects it.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO.Tutorial.Actions
{
    public class PerfectDriftEnd : TutorialActionBase
    {
        public PerfectDriftEnd(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow)
        {
            tutorial = fly;
            panel = tutorialPanel;
            holder = rootHolder;
            uiArrow = arrow;
        }


        public override void OnEvent(IEvent iEvent)
        {
            // 퍼펙트 드리프트 종료시 실행
            if (iEvent is EndDrift)
            {
                TutorialManager.Inst.SetActiveBG(true);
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
