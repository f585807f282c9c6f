/*
 * Sets up the first tutorial race. TutorialReceiver calls Exception before Init, so the rental
 * vehicle is in place first. Exception keeps the account's own vehicle in
 * TutorialProcess.AccountVehicle and installs one built from the tutorial's contentsID; InGameOver
 * later swaps the stored one back. Init then schedules a fixed track, sets DontIngameOver so
 * TutorialReceiver raises PlayerPassCheckPoint on RunOutFuel, and shows the dialog.
 */
using UnityEngine;

using RALNEZO;

namespace RALNEZO.Tutorial.Actions {

    public class StartFirtsStage : TutorialActionBase {
        public StartFirtsStage(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow) {
            tutorial = fly;
            panel = tutorialPanel;
            holder = rootHolder;
            uiArrow = arrow;
        }


        public override void OnEvent(IEvent iEvent) {
            /* empty */
        }


        public override void Exception() {
            // With no current vehicle, nothing is stored or replaced.
            if (Content.Instance.MyAccount.Inst.vehicle == null) {
                return;
            }

            Singleton<TutorialProcess>.Inst.AccountVehicle = Content.Instance.MyAccount.Inst.vehicle;

            Content.Instance.Vehicle.Stock vStock = new Content.Instance.Vehicle.Stock();
            vStock.ID = tutorial.contentsID;
            vStock.GID = 1;
            vStock.flyweight = Content.Flyweight.Vehicle.POOL.Get(vStock.ID);

            Content.Flyweight.VehicleUpgrade upgrade = null;
            Content.Flyweight.VehicleUpgrade.POOL.Get(vStock.ID, out upgrade);

            // The level comes from GameStartingInfo but is kept between 1 and the upgrade
            // MaxLevel; for example, 0 becomes 1, and 15 with a MaxLevel of 10 becomes 10.
            vStock.level = Mathf.Clamp(
                GameStartingInfo.vehicleLevel,
                1,
                upgrade.MaxLevel);

            Content.Instance.Vehicle vehicle = new Content.Instance.Vehicle(ref vStock);
            Content.Instance.MyAccount.Inst.vehicle = vehicle;
        }


        public override void Init() {
            BuildTrack();

            Singleton<TutorialProcess>.Inst.DontIngameOver = true;

            ActivateTutorial active = ActivateTutorial.Instance();
            active.ID = tutorial.ID;
            active.type = tutorial.type;
            active.Execute();
        }

        private void BuildTrack() {
            DevSetup.Inst.dev.debug.scheduledCell = true;
            DevSetup.Inst.dev.debug.trackList = new Define.Track[] {
                Define.Track.Line, Define.Track.Line, Define.Track.Line, Define.Track.Line, Define.Track.Line,
                Define.Track.ShortRight, Define.Track.Line, Define.Track.Line, Define.Track.Line, Define.Track.Line,
                Define.Track.Line, Define.Track.ShortLeft
            };
        }
    }
}
