/*
 * Invite-friends tab. It asks the server for the invite count on start and again each time an
 * invite finishes. It then shows the count and fills the five milestone widgets from the response,
 * each with its target, claimed flag and gift.
 */
using System;
using UnityEngine;

namespace RALNEZO
{
	public class InviteFriendPanel : SubPanel, EventManager.IHandler
	{
		public UILabel invitedCount;
		public InviteFriendReward reward1;
		public InviteFriendReward reward2;
		public InviteFriendReward reward3;
		public InviteFriendReward reward4;
		public InviteFriendReward reward5;

		protected override void _Awake()
		{
			FriendEvent.Register(this);
			FacebookInviteCountRes.Register(this);
			FacebookInviteFinished.Register(this);

			Evaluation.ASSERT(invitedCount);
			Evaluation.ASSERT(reward1);
			Evaluation.ASSERT(reward2);
			Evaluation.ASSERT(reward3);
			Evaluation.ASSERT(reward4);
			Evaluation.ASSERT(reward5);
			// Hidden until the first count response arrives.
			invitedCount.gameObject.SetActive(false);
		}
		protected override void _Start()
		{
			RALNEZO.Network.Proxy.Send(FacebookInviteCountReq.Instance(), false);
		}
		protected override void _OnDestroy()
		{
			FriendEvent.Unregister(this);
			FacebookInviteCountRes.Unregister(this);
			FacebookInviteFinished.Unregister(this);
		}
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent.GetType() == typeof(FriendEvent))
			{
				FriendEvent evt = iEvent as FriendEvent;
				switch (evt.action)
				{
				case Define.FriendAction.InviteFriend:
					break;
				case Define.FriendAction.ClosePanel:
					break;
				}
			}
			else if(iEvent is FacebookInviteCountRes)
			{
				FacebookInviteCountRes res = iEvent as FacebookInviteCountRes;

				invitedCount.text = res.cnt.ToString();
				invitedCount.gameObject.SetActive(true);

				// The response must carry at least five rewarded entries. If fewer arrive, the
				// index error is logged, and the widgets already updated keep their new state.
				try
				{	
					UpdateWidget(reward1, res.cnt, res.rewarded[0]);
					UpdateWidget(reward2, res.cnt, res.rewarded[1]);
					UpdateWidget(reward3, res.cnt, res.rewarded[2]);
					UpdateWidget(reward4, res.cnt, res.rewarded[3]);
					UpdateWidget(reward5, res.cnt, res.rewarded[4]);
				}
				catch(Exception e)
				{
					Dev.Log.Error(e.ToString());
				}
			}
			else if(iEvent is FacebookInviteFinished)
			{
				// A finished invite may change the count, so it is fetched again and the widgets
				// are refreshed through the branch above.
				Network.Proxy.Send(FacebookInviteCountReq.Instance(),false);
			}
		}

		private void UpdateWidget(InviteFriendReward widget, long curCount, FacebookInviteCountRes.Rewarded info)
		{
			// id_cnt is the milestone target, state 1 marks it as already claimed, and rewardstr
			// becomes the gift preview.
			widget.Open(info.id_cnt, curCount, info.state == 1, Gift.Create(info.rewardstr));
		}
	}
}
