/*
 * Selects the daily or main mission toggle once a panel finishes loading. The choice depends on
 * the current sub-panel's UI key action.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO {
	public class AchieveToggleButton : MonoBehaviour, EventManager.IHandler {

		public UIToggle dailyMission;
		public UIToggle mainMission;

		void Awake ()
		{
			Evaluation.ASSERT(dailyMission);
			Evaluation.ASSERT(mainMission);

			OnCompleteLoadPanel.Register(this);
		}

		void OnDestroy() {
			OnCompleteLoadPanel.Unregister(this);
		}
		
		public void OnEvent(IEvent iEvent)
		{
			if( iEvent is OnCompleteLoadPanel )
			{
				if(null == SubPanel.Current) {
					return;
				}
				// An Action value of 2 turns on the daily toggle. Any other value turns on the
				// main toggle.
				if(SubPanel.Current.UIKey.Action == 2) {
					dailyMission.value = true;
				}
				else {
					mainMission.value = true;
				}
			}
		}
	}
}
