/*
 * A single row in the add-friend list. Its request button opens a confirmation dialog, and
 * confirming sends an AddFriendReq for the account bound to the row. When the friend bag has no
 * empty space, it shows a different dialog whose OK button opens the item shop, and no request is
 * sent. After sending, the row calls its own Init and then the two delegates the owning panel
 * assigned, updateList before scrollRefresh.
 */
namespace RALNEZO
{
	using Device;
	using UnityEngine;
	using Content.Helper;

	public class AddPlayerNode : FriendWidget
	{
		public GameObject requestButton;
		/// <summary>
		/// Parameterless callback type for the hooks the owning panel fills in; either hook may be
		/// null, so both are checked before calling.
		/// </summary>
		public delegate void RefreshPanel();

		public RefreshPanel scrollRefresh;
		public RefreshPanel updateList;

		protected override void _OnAwake()
		{
			Evaluation.ASSERT(requestButton);
			UIEventListener.Get(requestButton).onClick += ClickRequestFriend;
		}

		protected override void _OnDestroy()
		{
			UIEventListener.Get(requestButton).onClick -= ClickRequestFriend;
			requestButton = null;
		}

		public void ClickRequestFriend(GameObject go)
		{
			RALNEZO.Content.Instance.Localize _head = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
			RALNEZO.Content.Instance.Localize _body = RALNEZO.Content.Flyweight.Localize.POOL.Create("are_you_sure_you_want_to_request");
			RALNEZO.Content.Instance.Localize _ok = RALNEZO.Content.Flyweight.Localize.POOL.Create("OK");
			RALNEZO.Content.Instance.Localize _cancel = RALNEZO.Content.Flyweight.Localize.POOL.Create("Cancel");
			MessageBox.Open(_head.ToString(), _body.ToString(), _ok.ToString(), _cancel.ToString(), () => { RequestAddFriend(); }, () => { return; }, MessageBox.Type.Message);
		}

		public void RequestAddFriend()
		{
			// An EmptySpace of 0 means no friend slot is free, so the method returns after the
			// shop dialog without sending anything.
			if (0 == Content.Instance.Bag.Friend.Inst.EmptySpace)
			{
				RALNEZO.Content.Instance.Localize _head = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
				RALNEZO.Content.Instance.Localize _body = RALNEZO.Content.Flyweight.Localize.POOL.Create("your_friend_count_is_Max");
				RALNEZO.Content.Instance.Localize _ok = RALNEZO.Content.Flyweight.Localize.POOL.Create("Shop");
				RALNEZO.Content.Instance.Localize _cancel = RALNEZO.Content.Flyweight.Localize.POOL.Create("Cancel");
				MessageBox.Open(_head.ToString(), _body.ToString(), _ok.ToString(), _cancel.ToString(), () => { PageHelper.OpenItemShop(); }, () => { return; }, MessageBox.Type.Message);
				return;
			}

			RALNEZO.Content.Instance.OtherAccount _user = iContent as RALNEZO.Content.Instance.OtherAccount;
			AddFriendReq _req = AddFriendReq.Instance();
			_req.userno = _user.stock.GID;
			Network.Proxy.Send(_req, false);

			// This is the same Init call that the panel's ResetNodeArray makes on each node.
			Init();
			if (null != updateList)
			{
				updateList();
			}

			if (null != scrollRefresh)
			{
				scrollRefresh();
			}
		}
	}
}
