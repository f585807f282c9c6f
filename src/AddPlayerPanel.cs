/*
 * Fills a fixed pool of limitCount rows with either one nickname search result or the cached
 * stranger list, and lays them out in an NGUI grid and scroll view. The rows are built once on
 * awake. Later changes reuse them by calling Init on every row and then Open on the rows that get
 * data. The search button sends FindNicknameReq, and the ContentChanged event that carries the
 * matching FindNicknameRes decides whether to show the searched user or the whole list. isSearched
 * records whether the current view came from a search, which decides whether sending a friend
 * request makes the panel reload.
 */
namespace RALNEZO
{
	using Device;
	using System;
	using UnityEngine;

	public class AddPlayerPanel : SubPanel, EventManager.IHandler
	{
		public UIScrollView scroll;
		public UIGrid grid;
		public GameObject prefab;

		/// <summary>
		/// Number of rows made in _Awake, so it must be set before awake. nodeArray is sized from
		/// it, and ShowAllUser opens at most this many strangers; with 10, an eleventh stranger
		/// gets no row.
		/// </summary>
		public int limitCount = 10;

		public UILabel inputLabel;
		public GameObject searchButton;

		AddPlayerNode[] nodeArray;
		bool isSearched = false;
		UIInput input;

		//scene initialize
		protected override void _Awake()
		{
			Evaluation.ASSERT(scroll);
			Evaluation.ASSERT(grid);
			Evaluation.ASSERT(prefab);

			Evaluation.ASSERT(inputLabel);
			Evaluation.ASSERT(searchButton);

			// The template is hidden so that only the clones made by Create appear in the grid.
			prefab.SetActive(false);
			nodeArray = new AddPlayerNode[limitCount];
			for (int i = 0; i < limitCount; i++)
			{
				nodeArray[i] = Create();
			}

			UIEventListener.Get(searchButton).onClick += SearchFriend;

			// The UIInput comes from the label's parent, and the code clears its value together
			// with the label text whenever the search field is reset.
			Transform transformParent = inputLabel.transform.parent;
			input = transformParent.GetComponent<UIInput>();
			Evaluation.ASSERT(input);

			FriendEvent.Register(this);
			ContentChanged.Register(this);
		}

		protected override void _Start()
		{
			RequestSearchOrShowUsers();
		}

		protected override void _Show()
		{
			Refresh();
		}

		protected override void _OnDestroy()
		{
			UIEventListener.Get(searchButton).onClick -= SearchFriend;
			FriendEvent.Unregister(this);
			ContentChanged.Unregister(this);

			foreach(var node in nodeArray)
			{
				node.Init();
			}

			nodeArray = null;
			scroll = null;
			grid = null;
			prefab = null;

			inputLabel = null;
			searchButton = null;
		}

		public void OnEvent(IEvent iEvent)
		{
			// Exact type match. Any friend action other than ClosePanel, SuggestUser or Request
			// clears the search label.
			if (typeof(FriendEvent) == iEvent.GetType())
			{
				FriendEvent friendEvent = iEvent as FriendEvent;
				switch (friendEvent.action)
				{
					case Define.FriendAction.ClosePanel:
					case Define.FriendAction.SuggestUser:
					case Define.FriendAction.Request:
						break;

					default:
						inputLabel.text = string.Empty;
						break;
				}

			}
			else if (iEvent is ContentChanged)
			{
				ContentChanged _contentChangeEvent = iEvent as ContentChanged;
				if (_contentChangeEvent.triggerPacket is FindNicknameRes)
				{
					// Every row is cleared before refilling, so rows from the previous result
					// don't stay visible.
					ResetNodeArray();
					if (_contentChangeEvent.contents == Define.Contents.Stranger)
					{
						ShowSearchedUser(true);
					}
					else if (_contentChangeEvent.contents == Define.Contents.StrangerList)
					{
						input.value = string.Empty;
						inputLabel.text = string.Empty;
						ShowAllUser();
					}

					// Refresh runs even when contents is neither Stranger nor StrangerList,
					// leaving the rows cleared.
					Refresh();

				}
				else if (_contentChangeEvent.triggerPacket is AddFriendRes)
				{
					if (_contentChangeEvent.contents == Define.Contents.Friend)
					{
						RALNEZO.Content.Instance.Localize _head = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
						RALNEZO.Content.Instance.Localize _body = RALNEZO.Content.Flyweight.Localize.POOL.Create("succeeded_it_takes_several_minutes");
						MessageBox.Open(_head.ToString(), _body.ToString(), MessageBox.Type.Message);
					}

					// After an add-friend response, the search field is cleared only when no
					// searched user is held.
					if (null == Content.Instance.Bag.Stranger.Inst.searched)
					{
						input.value = string.Empty;
						inputLabel.text = string.Empty;
					}
				}
			}
		}

		void ShowSearchedUser(bool allIfNone)
		{
			var _stranger = Content.Instance.Bag.Stranger.Inst;
			// A search hit uses only the first row. With allIfNone set and no hit, the full
			// stranger list is shown instead.
			if (null != _stranger.searched)
			{
				nodeArray[0].Open(_stranger.searched);

				input.value = string.Empty;
				inputLabel.text = string.Empty;

				isSearched = true;
			}
			else if(allIfNone)
			{
				ShowAllUser();
			}
		}

		void ShowAllUser()
		{
			int _accountIndex = 0;

			var _stranger = Content.Instance.Bag.Stranger.Inst;
			// Strangers beyond limitCount are passed over; the loop keeps iterating but opens no
			// more rows.
			foreach (var _account in _stranger)
			{
				if (_accountIndex < limitCount)
				{
					nodeArray[_accountIndex].Open(_account);
					++_accountIndex;
				}
			}
		}

		void RequestSearchOrShowUsers()
		{
			// Without both a character and a vehicle equipped, only the message is shown, and
			// isSearched is left unchanged.
			if (Content.Instance.MyAccount.Inst.character == null ||
				Content.Instance.MyAccount.Inst.vehicle == null)
			{
				RALNEZO.Content.Instance.Localize _head = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
				RALNEZO.Content.Instance.Localize _body = RALNEZO.Content.Flyweight.Localize.POOL.Create("equip_your_character_and_vehicle");
				MessageBox.Open(_head.ToString(), _body.ToString(), MessageBox.Type.Message);
				return;
			}

			var _stranger = Content.Instance.Bag.Stranger.Inst;
			// The list is requested again only once UpdateIntervalSec has passed since dirtyAt.
			// For example, with dirtyAt 100 and interval 30, the request is sent when Time.time is
			// above 130; at 120 the cached list is shown directly.
			if ((_stranger.dirtyAt + _stranger.UpdateIntervalSec) < Time.time)
			{
				Network.Proxy.Send(FindNicknameReq.Instance(), false);
			}
			else
			{
				ResetNodeArray();
				ShowAllUser();
			}

			isSearched = false;
		}

		AddPlayerNode Create()
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
			Evaluation.ASSERT(go);
			go.SetActive(true);

			UIDragScrollView dragScrollView = go.GetComponent<UIDragScrollView>();
			Evaluation.ASSERT(dragScrollView);
			dragScrollView.scrollView = scroll;

			BoxCollider _boxCollider = go.GetComponent<BoxCollider>();
			Evaluation.ASSERT(_boxCollider);
			// The collider matches one grid cell, so the whole cell takes touches and drags.
			_boxCollider.size = new Vector3(grid.cellWidth, grid.cellHeight, 0);

			AddPlayerNode node = go.GetComponent<AddPlayerNode>();
			// The row reports back through these hooks after sending a friend request.
			node.scrollRefresh = Refresh;
			node.updateList = UpdateList;
			Evaluation.ASSERT(node);
			node.Init();

			return node;
		}

		void ResetNodeArray()
		{
			foreach (var node in nodeArray)
			{
				node.Init();
			}

			Refresh();
		}

		public void Refresh()
		{
			grid.sorted = true;
			grid.sortFun = AddPlayerNode.SortByDate;
			grid.Reposition();
			scroll.ResetPosition();
		}

		void UpdateList()
		{
			// A request sent from the plain stranger list does not reload anything; only a search
			// view is refreshed.
			if (false == isSearched)
			{
				return;
			}

			RequestSearchOrShowUsers();
		}

		void SearchFriend(GameObject go)
		{
			// An empty label sends nothing, and isSearched keeps its value.
			if (string.Empty == inputLabel.text)
			{
				return;
			}

			FindNicknameReq _req = FindNicknameReq.Instance();
			_req.nickname = inputLabel.text;
			Network.Proxy.Send(_req, false);

			isSearched = true;
		}
	}
}
