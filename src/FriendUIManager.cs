/*
 * Top-level friend panel: on start it broadcasts a FriendEvent whose action, chosen from
 * ExtraData, picks the first view, and it closes itself when a FriendEvent with ClosePanel
 * arrives.
 */
using UnityEngine;	

namespace RALNEZO
{
	public class FriendUIManager : DCPanel
	{
		protected override void _Awake ()
		{
			FriendEvent.Register(this);
		}
		protected override void _Start ()
		{
			FriendEvent evt = FriendEvent.Instance();
			// ExtraData 1 to 4 pick the suggest, accept, recommend and invite views; any other
			// value, such as 0, opens the friend list.
			switch(ExtraData)
			{
			case 1:
				evt.action = Define.FriendAction.SuggestUser;
				break;
			case 2:
				evt.action = Define.FriendAction.AcceptFriend;
				break;
			case 3:
				evt.action = Define.FriendAction.Recommander;
				break;
			case 4:															
				evt.action = Define.FriendAction.InviteFriend;
				break;
			default:
				evt.action = Define.FriendAction.FriendList;
				break;
			}
			// Broadcasting the event tells the sub panels which view to open.
			evt.Execute();
		}
		protected override void _OnDestroy ()
		{
			FriendEvent.Unregister(this);
		}

		public override void OnEvent(IEvent iEvent)
		{
			// Base handling runs first; registering in _Awake is what lets ClosePanel events reach
			// this check.
			base.OnEvent(iEvent);
			if(iEvent is FriendEvent)
			{
				FriendEvent evt = iEvent as FriendEvent;
				if(evt.action == Define.FriendAction.ClosePanel)
					Close();
			}
		}
	}
}
