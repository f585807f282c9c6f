/*
 * Sub-panel listing received friend requests in a CircularScrollView, sorted by level. UpdateList
 * rebuilds sortedList from the friend bag on start and on FriendList or Friend content changes. It
 * then resets the scroll's item count and position. The scroll calls OnChangeContents to fill each
 * recycled node by its index.
 */
using UnityEngine;
using System.Collections.Generic;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
	public class RequestFriendPanel : SubPanel, EventManager.IHandler
	{
		public  UIScrollView scroll;
		private CircularScrollView	circular;

		private List<Content.Instance.OtherAccount> sortedList;
		protected override void _Awake()
		{
			Evaluation.ASSERT(scroll);
			circular = GetComponent<CircularScrollView>();
			Evaluation.ASSERT(circular);
			// The scroll calls this whenever a node is assigned a new index.
			circular.onChangeItemPos = OnChangeContents;
			
			FriendEvent.Register(this);
			ContentChanged.Register(this);
		}

		
		//---------------------------------------------------------------------
		protected override void _Start()
		{
			UpdateList();
		}
		
		//---------------------------------------------------------------------
		protected override void _OnDestroy()
		{
			FriendEvent.Unregister(this);
			ContentChanged.Unregister(this);
			scroll		= null;
			circular	= null;
			
			if(null != sortedList)
			{
				sortedList.Clear();	
			}
			
			sortedList	= null;
		}
		
		public void OnEvent(IEvent iEvent)
        {
            // FriendEvent actions are received but change nothing here.
            if (typeof(FriendEvent) == iEvent.GetType()) {
				FriendEvent castEvent = iEvent as FriendEvent;
				switch (castEvent.action) {
            		case Define.FriendAction.AcceptFriend:
						break;
					case Define.FriendAction.Accept:
                    	break;
					case Define.FriendAction.ClosePanel:
						break;
            	}
				return;
			}
			
			if (iEvent is ContentChanged) {
				ContentChanged castEvent = iEvent as ContentChanged;
				if (Define.Contents.FriendList == castEvent.contents
				 || Define.Contents.Friend     == castEvent.contents)
				 {
				 	UpdateList();
				 }
            }
        }

		private void OnChangeContents(GameObject go, int index)
		{
			RequestFriendNode uiInstWidget = go.GetComponent<RequestFriendNode>();
			Evaluation.ASSERT(uiInstWidget);
			
			// An empty list or an index past its end resets the node with Init instead of opening
			// it.
			if (null == sortedList || 0 == sortedList.Count || index >= sortedList.Count) {
				uiInstWidget.Init();
				return;
			}
			uiInstWidget.Open(sortedList[index]);
		}

		//---------------------------------------------------------------------
		private void UpdateList()
		{
			if(null == sortedList)
			{
				sortedList = Content.Instance.Bag.Friend.Inst.RecvReqsFriendList;
			}
			else
			{
				sortedList.Clear(); 
				sortedList.AddRange(RALNEZO.Content.Instance.Bag.Friend.Inst.RecvReqsFriendList);
			}

			// Sorting uses FriendWidget.SortByLevel. The item count and position are then reset so
			// the scroll refills its nodes for the new list.
			sortedList.Sort(FriendWidget.SortByLevel);
			
			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();
		}
		
	}
}
