/*
 * Tutorial step that finishes when the player leaves the corner collider named "1". Init hides the
 * background, and the step shows it again before reporting completion through Execute.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO.Tutorial.Actions
{
    public class OnPerfectDriftZone : TutorialActionBase
    {
        public OnPerfectDriftZone(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow)
        {
            tutorial = fly;
            panel = tutorialPanel;
            holder = rootHolder;
            uiArrow = arrow;
        }


        public override void OnEvent(IEvent iEvent)
        {
            // 코너의 콜라이더에서 나가면 실행
            if (iEvent is PlayerCollision)
            {
                PlayerCollision evt = (PlayerCollision)iEvent;
                string corner = evt.col.name;
                // CompareTo makes this an exact string match, so any other collider name, or any
                // collision state but Exit, leaves the step waiting.
                if (corner.CompareTo("1") != 0)
                    return;
                if (evt.colState != Define.ColState.Exit)
                    return;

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
