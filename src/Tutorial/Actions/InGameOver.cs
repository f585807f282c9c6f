/*
 * Final step of the tutorial. It waits for GoToLobby, then removes the scripted tutorial track and
 * shows the background again. It then puts back the account vehicle that StartFirtsStage stored
 * and reports completion.
 */
using UnityEngine;
using System;

using RALNEZO;

namespace RALNEZO.Tutorial.Actions {

    public class InGameOver : TutorialActionBase {
        public InGameOver(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow) {
            tutorial = fly;
            panel = tutorialPanel;
            holder = rootHolder;
            uiArrow = arrow;
        }


        public override void OnEvent(IEvent iEvent) {
            if (iEvent is GoToLobby) {
                DestroyTutorialTrack();

                ReturnRentCar();

                Execute();
            }
        }


        public override void Exception() {
            /* empty */
        }


        public override void Init() {
            TutorialManager.Inst.SetActiveBG(false);
        }


        private void DestroyTutorialTrack() {
            // Clearing the scheduled flag and the list undoes what StartFirtsStage.BuildTrack set,
            // so later stages stop using the fixed track.
            DevSetup.Inst.dev.debug.scheduledCell = false;
            DevSetup.Inst.dev.debug.trackList = null;
            TutorialManager.Inst.SetActiveBG(true);
        }

        private void ReturnRentCar() {
            Content.Instance.MyAccount.Inst.vehicle = Singleton<TutorialProcess>.Inst.AccountVehicle;
        }
    }
}
