/*
 * Invite milestone widget: it claims its reward with GetFacebookInviteRewardReq and hides its
 * button when a successful response answers a request for its own target count.
 */
using UnityEngine;

namespace RALNEZO
{
	public class InviteFriendReward : IFriendReward, EventManager.IHandler
	{
		protected override void TryGetReward(long count)
		{
			GetFacebookInviteRewardReq req = GetFacebookInviteRewardReq.Instance();
			req.id_cnt = count;
			Network.Proxy.Send(req, false);
		}
		public override void Open(long _targetCount, long _curCount, bool _rewarded, Gift _gift)
		{
			base.Open (_targetCount, _curCount, _rewarded, _gift);

			// Claim responses reach this widget only after it has been opened.
			GetFacebookInviteRewardRes.Register(this);
		}
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			GetFacebookInviteRewardRes.Unregister(this);
		}
		public void OnEvent(IEvent iEvent)
		{
			if(iEvent is GetFacebookInviteRewardRes)
			{
				GetFacebookInviteRewardRes res = iEvent as GetFacebookInviteRewardRes;
				if(0 != res.errorcode)
					return;

				GetFacebookInviteRewardReq req = res.trigger as GetFacebookInviteRewardReq;
				if(null == req)
					return;

				// Every opened widget receives each response; the matching id_cnt picks the one
				// that was claimed.
				if(targetCount == req.id_cnt)
				{
					btnGetButton.SetActive(false);
				}
			}
		}
	}
}
