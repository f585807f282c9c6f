/*
 * List node for an incoming friend request, with accept and refuse buttons. Each button opens a
 * confirm box. A confirmed choice sends a ModifyFriendReq for the shown account's GID, with
 * operation 3 to accept or 4 to refuse.
 */
using UnityEngine;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
	public class RequestFriendNode : FriendWidget
	{
		public GameObject acceptButton;
		public GameObject refuseButton;
		
		//---------------------------------------------------------------------
       	protected override void _OnAwake()
		{
			Evaluation.ASSERT(acceptButton);
			Evaluation.ASSERT(refuseButton);
			// Handlers are attached here and detached in _OnDestroy.
			UIEventListener.Get(acceptButton).onClick += ClickAcceptButton;
			UIEventListener.Get(refuseButton).onClick += ClickRefuseButton;
			
		}

        //---------------------------------------------------------------------
        protected override void _OnDestroy()
		{
			UIEventListener.Get(acceptButton).onClick -= ClickAcceptButton;
			UIEventListener.Get(refuseButton).onClick -= ClickRefuseButton;
			acceptButton = null;
		}
		
		public void ClickAcceptButton(GameObject go)
		{
			Content.Instance.Localize localize1 = Content.Flyweight.Localize.POOL.Create("are_you_sure_you_want_to_accept");
			Content.Instance.Localize localize2 = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
			// Cancel does nothing; only the confirm path reaches Accept.
			MessageBox.Open(localize2.ToString(), localize1.ToString(), Accept, delegate() {return;});
		}
		
		public void ClickRefuseButton(GameObject go)
		{
			Content.Instance.Localize localize1 = Content.Flyweight.Localize.POOL.Create("are_you_sure_you_want_to_refuse");
			Content.Instance.Localize localize2 = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
			// Cancel does nothing; only the confirm path reaches Refuse.
			MessageBox.Open(localize2.ToString(), localize1.ToString(), Refuse, delegate() {return;});
		}

		public void Accept()
		{
			// The node's content is read as an OtherAccount, and the request targets its stock
			// GID.
			Content.Instance.OtherAccount otherAccount = (iContent as Content.Instance.OtherAccount);
			
			ModifyFriendReq req	= ModifyFriendReq.Instance();
			req.userno			= otherAccount.stock.GID;
			req.operation		= 3;		// accept
			Network.Proxy.Send(req);
		}

		public void Refuse()
		{
			Content.Instance.OtherAccount otherAccount = (iContent as Content.Instance.OtherAccount);
			
			ModifyFriendReq req	= ModifyFriendReq.Instance();
			req.userno			= otherAccount.stock.GID;
			req.operation		= 4;		// refuse
			Network.Proxy.Send(req);
		}
	}
}
