/*
 * Friend-recommendation sub-panel. On start it asks the server for the recommendation count. When
 * RecommendedCountRes arrives, it shows the count and fills five reward widgets from the
 * response's rewarded entries. It also raises a lobby bubble marker for rewards whose state is 1
 * when the count is a multiple of 5 no higher than 30.
 */
using UnityEngine;
using System.IO;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
	public class RecommenderPanel : SubPanel, EventManager.IHandler
	{
		public UILabel		recommendCount;
		public RecommandReward reward1;
		public RecommandReward reward2;
		public RecommandReward reward3;		
		public RecommandReward reward4;
		public RecommandReward reward5;

		protected override void _Awake()
		{
			FriendEvent.Register(this);
			RecommendedCountRes.Register(this);
			
			Evaluation.ASSERT(recommendCount);
			Evaluation.ASSERT(reward1);
			Evaluation.ASSERT(reward2);
			Evaluation.ASSERT(reward3);
			Evaluation.ASSERT(reward4);
			Evaluation.ASSERT(reward5);
			
			// The count label stays hidden until a response arrives.
			recommendCount.gameObject.SetActive(false);
		}

		protected override void _Start()
		{
			Network.Proxy.Send(RecommendedCountReq.Instance());
		}

		protected override void _OnDestroy()
		{
			FriendEvent.Unregister(this);
			RecommendedCountRes.Unregister(this);
		}
		
		public void OnEvent(IEvent iEvent)
        {
           	// FriendEvent actions are received but change nothing here.
           	if (typeof(FriendEvent) == iEvent.GetType()) {
				FriendEvent castEvent = iEvent as FriendEvent;
				switch (castEvent.action) {
            		case Define.FriendAction.Recommander:
                    	break;
					case Define.FriendAction.ClosePanel:
						break;
            	}
				return;
			} 
					
			if (iEvent is RecommendedCountRes) {
				RecommendedCountRes castEvent = iEvent as RecommendedCountRes;

				recommendCount.gameObject.SetActive(true);
				recommendCount.text	= castEvent.cnt.ToString();
				
				// The five widgets map to rewarded[0] through rewarded[4]. If any update throws,
				// the exception is logged and the widgets after it are left unchanged.
				try {
	            	UpdateWidget(reward1, castEvent.cnt, castEvent.rewarded[0]);
	            	UpdateWidget(reward2, castEvent.cnt, castEvent.rewarded[1]);
	            	UpdateWidget(reward3, castEvent.cnt, castEvent.rewarded[2]);
	            	UpdateWidget(reward4, castEvent.cnt, castEvent.rewarded[3]);
	            	UpdateWidget(reward5, castEvent.cnt, castEvent.rewarded[4]);
				}
				catch (System.Exception exception) {
					Dev.Log.Error(exception.ToString());
				}
            }
    	}

		private void UpdateWidget(RecommandReward widget, long curCount, RecommendedCountRes.Rewarded info)
		{		
			// A state of 1 is passed to the widget as its boolean flag.
			widget.Open(info.id_cnt, curCount, (1 == info.state), Gift.Create(info.rewardstr));

			// For example, count 15 with state 1 raises the New bubble for FriendUpdate, while
			// count 17 or 35 does not. Each matching widget raises it again, so one response can
			// send up to five of these.
			if (30 >= curCount
			 && 0 == (curCount % 5) // 5의 배수
			 && 1 == info.state) {
				BubblePopupAction action	= BubblePopupAction.Instance();
				action.action				= Define.LobbyAction.FriendUpdate;
				action.imageType			= Define.BubbleImageType.New;
				action.imageVisible			= true;
				action.Execute();
			}
		}
	}
}
