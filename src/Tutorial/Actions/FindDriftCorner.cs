/*
 * Tutorial step that waits for a YouCanDrift event. Init hides the tutorial background, and the
 * event shows it again, sends a BlockingUIDrift event with isBlock set, and then completes the
 * step with Execute.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Tutorial;

namespace RALNEZO.Tutorial.Actions{
	public class FindDriftCorner : TutorialActionBase{

		public FindDriftCorner(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow){
			tutorial = fly;
			panel = tutorialPanel;
			holder = rootHolder;
			uiArrow = arrow;
		}
		
		public override void OnEvent(IEvent iEvent){
			if(iEvent is YouCanDrift){
				TutorialManager.Inst.SetActiveBG(true);
				var buDrift = BlockingUIDrift.Instance();
				buDrift.isBlock = true;
				buDrift.Execute();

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
