/*
 * Tutorial step that fills the booster and shows its dialog when initialised. OnEvent ignores
 * every event, so nothing in this class calls Execute to finish the step.
 */
using UnityEngine;

using RALNEZO;

namespace RALNEZO.Tutorial.Actions
{
    public class UsebleBoosterStart : TutorialActionBase
    {
        public UsebleBoosterStart(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow)
        {
            tutorial = fly;
            panel = tutorialPanel;
            holder = rootHolder;
            uiArrow = arrow;
        }


        public override void OnEvent(IEvent iEvent)
        {
            /* empty */
        }


        public override void Exception()
        {
            /* empty */
        }


        public override void Init() {
            // Charge is skipped when no BoosterController exists, but the dialog is still shown.
            if (null != BoosterController.Inst) {
                BoosterController.Inst.Charge(100);
            }

            ActivateTutorial dialogBox = ActivateTutorial.Instance();
            dialogBox.ID = tutorial.ID;
            dialogBox.type = tutorial.type;
            dialogBox.Execute();
        }
    }
}
