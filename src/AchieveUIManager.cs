/*
 * Achievement panel that requests the daily mission list from the server on start. It then opens a
 * tab chosen by ExtraData by firing AchieveButtonEvent. It closes itself when any
 * AchieveButtonEvent carries ClosePanel.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO {
	public class AchieveUIManager : DCPanel {

		protected override void _Awake()
		{
			AchieveButtonEvent.Register(this);
		}

		protected override void _Start()
		{
			Network.Proxy.Send(ListDailyMissionReq.Instance());

			var evt = AchieveButtonEvent.Instance();

			// ExtraData 1 opens the main mission tab. A value of 0, or any other value, falls back
			// to daily missions.
			switch(ExtraData)
			{
			case 1:
				evt.action = Define.AchieveAction.MainMission;
				break;
			case 0:
			default:
				evt.action = Define.AchieveAction.DailyMission;
				break;
			};
			
			evt.Execute();
		}

		protected override void _OnDestroy()
		{
			AchieveButtonEvent.Unregister(this);
		}
		
		public override void OnEvent(IEvent iEvent)
		{
			base.OnEvent(iEvent);
			
			if (iEvent is AchieveButtonEvent)
			{
				var evt = iEvent as AchieveButtonEvent;
				if( evt.action == Define.AchieveAction.ClosePanel )
					this.Close();
			}
		}
	}
}
