/*
 * Shows the player's friends, both mutual friends and pending sent requests, in a recycling scroll
 * view, with a "count / capacity" label. UpdateList builds and sorts sortedList and tells the
 * circular view how many rows exist. The view then calls OnChangeContents for each row object it
 * places, which binds that row to the entry at its index. The list is rebuilt at start and again
 * on every Friend or FriendList content-change event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALNEZO
{
	public class FriendListPanel : SubPanel, EventManager.IHandler
	{
		public UIScrollView scroll;
		public UILabel	friendCountLabel;
		private List<RALNEZO.Content.Instance.OtherAccount> sortedList;
		private CircularScrollView	circular;
		protected override void _Awake()
		{
			Evaluation.ASSERT(scroll); 
			Evaluation.ASSERT(friendCountLabel); 

			circular = GetComponent<CircularScrollView>();
			Evaluation.ASSERT(circular);
			// Rows placed by the circular view are bound through this callback, so it is assigned
			// here, before _Start fills the list.
			circular.onChangeItemPos = OnChangeContents;

			FriendEvent.Register(this);
			ContentChanged.Register(this);
		}
		protected override void _Start()
		{
			UpdateList();
		}
		protected override void _OnDestroy()
		{
			FriendEvent.Unregister(this);
			ContentChanged.Unregister(this);
			scroll = null;
			friendCountLabel = null;
		}
		public void OnEvent(IEvent iEvent)
		{
			if(iEvent.GetType() == typeof(FriendEvent))
			{
				FriendEvent evt = iEvent as FriendEvent;
				switch(evt.action)
				{
				case Define.FriendAction.FriendList:
					break;
				case Define.FriendAction.ClosePanel:
					break;
				}
			}
			else if(iEvent.GetType() == typeof(ContentChanged))
			{
				ContentChanged evt = iEvent as ContentChanged;
				switch(evt.contents)
				{
				case Define.Contents.Friend:
				case Define.Contents.FriendList:
					UpdateList();
					break;
				}
			}
		}


		private void OnChangeContents(GameObject go, int index)
		{
			FriendNode item = go.GetComponent<FriendNode>();
			Evaluation.ASSERT (item);

			// A blank node is used for an index past the end, and for any row while the list is
			// empty or not yet built; e.g. with 3 entries, index 3 is cleared rather than read.
			if(sortedList == null || sortedList.Count == 0 || index >= sortedList.Count)
			{
				item.Init();
				return;
			}

			item.Open(sortedList[index], DateTime.Now);
		}
		private void UpdateList()
		{
			// Mutual friends come first, followed by sent requests; the sort below then reorders
			// them by state.
			List<RALNEZO.Content.Instance.OtherAccount> sorted = RALNEZO.Content.Instance.Bag.Friend.Inst.BothFriendList;
			sorted.AddRange(RALNEZO.Content.Instance.Bag.Friend.Inst.SendReqsFriendList);

			// sortedList is created once, then cleared and refilled on later updates, so the same
			// list object is reused.
			if(sortedList == null)
				sortedList = sorted.ToList();
			else 
			{
				sortedList.Clear();
				sortedList.AddRange(sorted);
			}

			sortedList.Sort(FriendWidget.SortByState);

			// The item count is set only after sorting, so each index the view asks for matches
			// the final order.
			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();

			// e.g. 12 entries with capacity 50 show "12 / 50"; pending requests count toward the
			// first number.
			string text = string.Format("{0} / {1}", sortedList.Count, RALNEZO.Content.Instance.Bag.Friend.Inst.Capacity);
			friendCountLabel.text = text;
		}
	}
}
