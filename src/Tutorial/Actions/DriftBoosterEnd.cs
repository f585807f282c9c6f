/*
 * Tutorial step that waits for the drift boost to end. Init hides the tutorial background through
 * TutorialManager, and a BoostEnd event shows it again and completes the step with Execute.
 * Exception does nothing.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Tutorial;

namespace RALNEZO.Tutorial.Actions{
	public class DriftBoosterEnd : TutorialActionBase{
	
		public DriftBoosterEnd(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow){
			tutorial = fly;
			panel = tutorialPanel;
			holder = rootHolder;
			uiArrow = arrow;
		}
		
		public override void OnEvent(IEvent iEvent){
			if(iEvent is BoostEnd){
				TutorialManager.Inst.SetActiveBG(true);
				Execute();
			}
		}
		
		public override void Exception (){}

		public override void Init ()
		{
			TutorialManager.Inst.SetActiveBG(false);
		}
	}
}
