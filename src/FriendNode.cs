/*
 * Draws one friend row and handles its two actions, sending mitron and removing the friend. Open
 * colours the row from the bound account's friend state and whether mitron can be sent now. Each
 * button first asks for confirmation in a message box and sends a network request only if the
 * player confirms. Every node listens for mitron send responses but reacts only to one whose
 * request named its own account: it stamps the send time locally and greys its button.
 */
using System;
using UnityEngine;

namespace RALNEZO
{
	public class FriendNode : FriendWidget
	{
		public delegate void ScrollviewRefresh();

		public GameObject	delButton;
		public GameObject	background;
		public GameObject 	mitronButton;
		public GameObject	requesting;
		public ScrollviewRefresh refresh;

		/// <summary>
		/// Tints for rows that are not mutual friends (background) and for a mitron button that
		/// can't be used right now.
		/// </summary>
		public Color bg2ndColor = Color.white;
		public Color button2ndCollor = Color.white;

		protected override void _OnAwake ()
		{
			// button
			Evaluation.ASSERT(delButton);
			Evaluation.ASSERT(mitronButton);
			Evaluation.ASSERT(requesting);
			Evaluation.ASSERT(background);

			UIEventListener.Get(delButton).onClick += ClickDeleteButton;
			UIEventListener.Get(mitronButton).onClick += ClickMitronButton;

			// event
			SendMessageboxRes.Register(this);
		}
		protected override void _OnDestroy ()
		{
			UIEventListener.Get(delButton).onClick -= ClickDeleteButton;
			UIEventListener.Get(mitronButton).onClick -= ClickMitronButton;
			delButton = null;
			mitronButton = null;

			// event
			SendMessageboxRes.Unregister(this);
		}
		public override void Open(IContent _iContent, DateTime now)
		{
			base.Open (_iContent, now);

			RALNEZO.Content.Instance.OtherAccount other = (_iContent as RALNEZO.Content.Instance.OtherAccount);
			// Only mutual friends can receive mitron; a row in any other state shows the
			// requesting marker and the alternate background, and hides the mitron button.
			bool canModify = (other.stock.state == Consts.FriendState.Both);

			requesting.SetActive(!canModify);
			SetSpriteColor(background, (canModify)? Color.white : bg2ndColor);

			mitronButton.SetActive(canModify);
			// Tinted white when CanISendMitron(now) is true, otherwise button2ndCollor.
			SetSpriteColor(mitronButton, (other.CanISendMitron(now))? Color.white : button2ndCollor);
		}

		/// <summary>
		/// Leaves the object untouched when it has no UISprite, so the callers need no null checks.
		/// </summary>
		private void SetSpriteColor(GameObject go, Color c)
		{
			UISprite sprite = go.GetComponent<UISprite>();
			if(null == sprite)
			{
				return;
			}
			sprite.color = c;
		}
		public override void OnEvent(IEvent iEvent)
		{
			base.OnEvent (iEvent);

			if(iEvent is SendMessageboxRes)
			{
				SendMessageboxRes res = (iEvent as SendMessageboxRes);
				// Failed responses, and responses whose trigger is not a SendMessageboxReq, are
				// ignored.
				if(0 != res.errorcode)
					return;

				SendMessageboxReq req = res.trigger as SendMessageboxReq;
				if(null == req)
					return;
			
				RALNEZO.Content.Instance.OtherAccount other = (iContent as RALNEZO.Content.Instance.OtherAccount);
				// Every node receives this response, so comparing GIDs picks the single row whose
				// account the request named.
				if(null != other && req.FriendUserNo == other.stock.GID)
				{
					// The stock is read, its staminaDate is set to the current time in server
					// milliseconds, and it is assigned back to the account, so the bound data
					// records the send.
					RALNEZO.Content.Instance.OtherAccount.Stock stock = other.stock;
					stock.staminaDate = Singleton<DCTime>.Inst.Time2ServerMilisec(DateTime.Now);
					other.stock = stock;

					SetSpriteColor(mitronButton, button2ndCollor);
				}
			}
		}
		public void ClickMitronButton(GameObject go)
		{
			RALNEZO.Content.Instance.OtherAccount other = (iContent as RALNEZO.Content.Instance.OtherAccount);
			// Returns without a dialog when CanISendMitron reports false for the current time.
			if(false == other.CanISendMitron(DateTime.Now))
				return ;

			RALNEZO.Content.Instance.Localize title = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
			RALNEZO.Content.Instance.Localize ask = RALNEZO.Content.Flyweight.Localize.POOL.Create("are_you_sure_want_to_send");
			// Confirming runs SendMitron; cancelling does nothing.
			MessageBox.Open(title.ToString(), ask.ToString(), 
			                delegate() { SendMitron(); }, 
			                delegate() { }, MessageBox.Type.Message);

		}
		public void SendMitron()
		{
			RALNEZO.Content.Instance.OtherAccount other = (iContent as RALNEZO.Content.Instance.OtherAccount);

			SendMessageboxReq req = SendMessageboxReq.Instance();
			// The request targets the bound account's GID, the same value the response handler
			// compares against.
			req.FriendUserNo = other.stock.GID;
			req.msgtype = 0;
			Network.Proxy.Send(req, false);
		}
		public void ClickDeleteButton(GameObject go)
		{
			RALNEZO.Content.Instance.Localize title = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
			RALNEZO.Content.Instance.Localize ask = RALNEZO.Content.Flyweight.Localize.POOL.Create("are_you_sure_want_to_remove");
			MessageBox.Open(title.ToString(), ask.ToString(), 
			                delegate() { RemoveFriendReq(); }, 
			                delegate() { }, MessageBox.Type.Message);
		}

		public void RemoveFriendReq()
		{
			RALNEZO.Content.Instance.OtherAccount other = (iContent as RALNEZO.Content.Instance.OtherAccount);
			// Returns without sending anything when the node holds no OtherAccount.
			if(null == other)
				return ;

			ModifyFriendReq req = ModifyFriendReq.Instance();
			req.userno = other.stock.GID;
			req.operation = 5;
			Network.Proxy.Send(req, false);

			return ;
		}
	}
}
