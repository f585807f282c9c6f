/*
 * Shows one other account as a friend-list row and provides comparers for ordering those rows.
 * Awake looks up the IconFrame on the same GameObject, and each Open call fills the name, level
 * and last-date labels and that icon from an OtherAccount content, keeping it for clicks and
 * sorting. Init blanks the labels and hides the row. The Transform comparers read each row's
 * stored content and labels, so rows must be opened before sorting; the OtherAccount overloads
 * sort raw data the same way.
 */
using UnityEngine;
using System;

namespace RALNEZO
{
	public class FriendWidget : MonoBehaviour, EventManager.IHandler
	{
		// IContent
		protected IContent iContent;
		protected IconFrame charIcon;

		public UILabel accountName;
		public UILabel level;
		public UILabel lbLastDate;
		private long lastDate;

		// event
		protected virtual void _OnAwake() {}
		protected virtual void _OnDestroy() {}
		public virtual void OnEvent(IEvent iEvent) {}

		void Awake()
		{
			Evaluation.ASSERT(accountName);
			Evaluation.ASSERT(level);
			Evaluation.ASSERT(lbLastDate);

			// The icon must sit on this same GameObject; Open passes it the content.
			charIcon = GetComponent<IconFrame>();
			Evaluation.ASSERT(charIcon);

			// Subclass hook, run only after the fields above are checked and set.
			_OnAwake();
		}

		void OnDestroy()
		{
			_OnDestroy();
			// Clears the row after the subclass hook has run.
			Init();
		}

		public virtual void Init() {
			iContent = null;

			accountName.text = string.Empty;
			level.text = string.Empty;
			lbLastDate.text = string.Empty;
			lastDate = 0;

			SetActive(false);
		}
		
		public virtual void Open(IContent _iContent)
		{
			// Resetting first means content that is not an OtherAccount leaves the row hidden and
			// blank, though it is still stored.
			Init();
			iContent = _iContent;
			Content.Instance.OtherAccount content = iContent as Content.Instance.OtherAccount;
			if(content != null)
			{
				SetActive(true);
				accountName.text = content.stock.nickName;
				lastDate = content.stock.lastDate;
				lbLastDate.text = Singleton<DCTime>.Inst.LastDate2String(lastDate);

				if(content.character == null) {
					level.text = string.Empty;
				} else {
					level.text = string.Format("Lv. {0}", content.character.stock.level);
				}

				charIcon.Set(content);
			}
		}

		public virtual void Open(IContent _iContent, System.DateTime now)
		{
			// Unlike the other overload this does not call Init, so non-OtherAccount content
			// leaves the previous labels and visibility in place.
			iContent = _iContent;
			Content.Instance.OtherAccount content = iContent as Content.Instance.OtherAccount;
			if(content != null)
			{
				SetActive(true);
				accountName.text = content.stock.nickName;
				lastDate = content.stock.lastDate;
				lbLastDate.text = Singleton<DCTime>.Inst.LastDate2String(lastDate);

				if(content.character == null) {
					level.text = string.Empty;
				} else {
					level.text = string.Format("Lv. {0}", content.character.stock.level);
				}

				charIcon.Set(content);
			}
		}

		public virtual void OnClick()
		{
			Content.Instance.OtherAccount content = iContent as Content.Instance.OtherAccount;
			if(content == null) return;

			// 캐릭터 보여주자.
			UserInfoViewer.Create(content.stock.GID);
		}

		public virtual void SetActive(bool active) {
			gameObject.SetActive(active);
		}

		/// <summary>
		/// Lower state comes first; equal states fall through to level, then name.
		/// </summary>
		public static int SortByState(Transform a, Transform b)
		{
			FriendWidget friendWidget_a = a.GetComponent<FriendWidget>();
			FriendWidget friendWidget_b = b.GetComponent<FriendWidget>();

			Content.Instance.OtherAccount o_a = friendWidget_a.iContent as Content.Instance.OtherAccount;
			Content.Instance.OtherAccount o_b = friendWidget_b.iContent as Content.Instance.OtherAccount;

			if (o_a.stock.state < o_b.stock.state) return -1;
			else if (o_a.stock.state > o_b.stock.state) return 1;

			return FriendWidget.SortByLevel(a,b);
		}

		public static int SortByDate(Transform a, Transform b)
		{
			FriendWidget friendWidget_a = a.GetComponent<FriendWidget>();
			FriendWidget friendWidget_b = b.GetComponent<FriendWidget>();

			// Newer dates come first: with lastDate 100 for a and 200 for b this returns 1,
			// placing b ahead.
			if (friendWidget_a.lastDate < friendWidget_b.lastDate) return 1;
			else if (friendWidget_a.lastDate > friendWidget_b.lastDate) return -1;

			return SortByLevel(a,b);
		}

		public static int SortByLevel(Transform a, Transform b)
		{
			FriendWidget friendWidget_a = a.GetComponent<FriendWidget>();
			FriendWidget friendWidget_b = b.GetComponent<FriendWidget>();

			// The comparison is inverted so higher levels come first, e.g. level 5 before level 3.
			int ret = LevelOf(friendWidget_a).CompareTo(LevelOf(friendWidget_b));
			if (ret < 0) return 1;
			else if (0 < ret) return -1;

			return SortByName(a,b);
		}

		private static int LevelOf(FriendWidget friendWidget)
		{
			Content.Instance.OtherAccount content = friendWidget.iContent as Content.Instance.OtherAccount;
			// Rows without an account or character sort as level 0.
			if (content == null || content.character == null) return 0;
			return (int)content.character.stock.level;
		}

		public static int SortByName(Transform a, Transform b)
		{
			FriendWidget friendWidget_a = a.GetComponent<FriendWidget>();
			FriendWidget friendWidget_b = b.GetComponent<FriendWidget>();
			// Compares the displayed label text, so it depends on Open having filled it.
			return friendWidget_a.accountName.text.CompareTo(friendWidget_b.accountName.text);
		}

		public static int SortByState(Content.Instance.OtherAccount a, Content.Instance.OtherAccount b)
		{
			if (a.stock.state < b.stock.state) return -1;
			else if (a.stock.state > b.stock.state) return 1;

			return FriendWidget.SortByLevel(a,b);
		}

		/// <summary>
		/// Same order as the Transform version, except that the character must be present, since no
		/// level 0 default is applied.
		/// </summary>
		public static int SortByLevel(Content.Instance.OtherAccount a, Content.Instance.OtherAccount b)
		{
			if (a.character.stock.level > b.character.stock.level) return -1;
			else if (a.character.stock.level < b.character.stock.level) return 1;

			return a.stock.nickName.CompareTo(b.stock.nickName);
		}
		
	}
}
