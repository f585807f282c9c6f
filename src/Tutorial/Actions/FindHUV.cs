/*
 * Tutorial step that waits for an NPC vehicle spawned as HUV. Init hides the tutorial background,
 * and only an NPCVehicleSpawned with isHUV true shows it again and completes the step; other
 * spawns are ignored.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Tutorial;

namespace RALNEZO.Tutorial.Actions{
	public class FindHUV : TutorialActionBase{
	
		public FindHUV(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow){
			tutorial = fly;
			panel = tutorialPanel;
			holder = rootHolder;
			uiArrow = arrow;
		}
		
		public override void OnEvent(IEvent iEvent){
			if(iEvent is NPCVehicleSpawned){
				NPCVehicleSpawned spawned = iEvent as NPCVehicleSpawned;
				
				if(spawned.isHUV){
					TutorialManager.Inst.SetActiveBG(true);
					Execute();
				}
			}
		}

		public override void Exception (){}
		public override void Init ()
		{
			TutorialManager.Inst.SetActiveBG(false);
		}
	}
}
