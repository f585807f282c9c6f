/*
 * Shows the player's own crew: name, level, experience bar, nation mark, and a recycled scroll
 * list of either members or pending applicants. _OnInit builds the labels, list, buttons and
 * sliders from named children, then requests the member list. The list is refilled when a Crew
 * ContentChanged event carries ListGuildMemberRes or GrantGuildMemberPositionRes. nodeStatus
 * selects which group sortedList holds, and the circular scroll view calls OnChangeContent to fill
 * each row by index from sortedList. The applicant view and disband buttons are wired only when
 * the player's permission is E_MASTER.
 */
using Device;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALNEZO
{
	public class CrewWidget : ICrewUI, EventManager.IHandler
	{
		CircularScrollView circular;
		/// <summary>
		/// Selects which group the list shows. The two view buttons switch it, and it is passed to
		/// every node on Reset and Open.
		/// </summary>
		CrewMemberNode.Status nodeStatus;
		List<RALNEZO.Content.Instance.CrewMember> sortedList;

		MiniAlarm.JoinCrewAlarm joinAlarm;

		/// <summary>
		/// Registration is done in Unity's Awake rather than in _OnInit, and OnDestroy removes it.
		/// </summary>
		private void Awake()
		{
			ContentChanged.Register(this);
		}

		private void OnDestroy()
		{
			ContentChanged.Unregister(this);
		}

		protected override void _OnInit()
		{
			BuildLabel();
			BuildList();
			BuildButton();
			BuildEtc();

			Network.Proxy.Send(ListGuildMemberReq.Instance(), false);
		}

		void BuildLabel()
		{
			FindChild<UILabel>("LABEL.CrewName").text = RALNEZO.Content.Instance.MyAccount.Inst.crew.stock.name;
			FindChild<UILabel>("LABEL.CrewLevel").text = RALNEZO.Content.Instance.MyAccount.Inst.crew.stock.level.ToString();
		}

		void BuildList()
		{
			circular = FindChild<CircularScrollView>("SCROLL.MemberList");
			Evaluation.ASSERT(circular);

			UIScrollView _scrollView = FindChild<UIScrollView>("SCROLL.MemberList");
			Evaluation.ASSERT(_scrollView);

			UIGrid _grid = FindChild<UIGrid>("GRID.MemberList");
			Evaluation.ASSERT(_grid);

			// Setup runs the member node's Init, and its GameObject becomes the item prefab handed
			// to the circular view.
			GameObject _gridItem = Setup<CrewMemberNode>(transform, "NODE.Member").gameObject;

			UIScrollBar _scrollBar = FindChild<UIScrollBar>("SCROLLBAR.MemberList");
			Evaluation.ASSERT(_scrollBar);
			circular.verticalBar = _scrollBar;

			circular.SetScrollGridPrefab(_scrollView, _grid, _gridItem);
			circular.showEmptyItmes = false;
			circular.onChangeItemPos = OnChangeContent;
		}

		void BuildButton()
		{
			// Counts read 0/0 until UpdateList fills them from the member response.
			FindChild<UILabel>("LABEL.MemberCountOff").text = "0/0";
			FindChild<UILabel>("LABEL.MemberCountOn").text = "0/0";

			// Every player gets Leave. Assigning with = replaces any earlier handler instead of
			// adding another one.
			UIEventListener.Get(FindChild("BT.LeaveCrew")).onClick = OnClickLeaveCrew;
			if (RALNEZO.Content.Instance.MyAccount.Inst.crewMyInfo.stock.permission == (byte)Content.Enum.EPERMISSION.E_MASTER)
			{
				UIEventListener.Get(FindChild("BT.ViewMember")).onClick = OnClickMemeberView;
				UIEventListener.Get(FindChild("BT.ViewWaitJoin")).onClick = OnClickWaitJoinView;
				UIEventListener.Get(FindChild("BT.DisperseCrew")).onClick = OnClickDisperseCrew;

				FindChild<UILabel>("LABEL.WaitJoinCountOff").text = "0";
				FindChild<UILabel>("LABEL.WaitJoinCountOn").text = "0";
				FindChild("BT.ViewWaitJoin").SetActive(true);
				FindChild("BT.ViewWaitJoinActive").SetActive(true);
			}
			else
			{
				FindChild("BT.ViewWaitJoin").SetActive(false);
				FindChild("BT.ViewWaitJoinActive").SetActive(false);
				FindChild("BT.DisperseCrew").SetActive(false);
			}
		}

		public void BuildEtc()
		{
			DCSlider _exp = FindChild<DCSlider>("SLIDER.Level");
			Evaluation.ASSERT(_exp);

			RALNEZO.Content.Instance.Crew _crew = RALNEZO.Content.Instance.MyAccount.Inst.crew;

			RALNEZO.Content.Flyweight.CrewExp _crewExp = null;
			// If the crew's level has no CrewExp entry, the entry for 50 is used instead.
			if (false == RALNEZO.Content.Flyweight.CrewExp.POOL.Get((int)_crew.stock.level, out _crewExp))
			{
				RALNEZO.Content.Flyweight.CrewExp.POOL.Get(50, out _crewExp);
			}

			int _nowExp = (int)_crew.stock.exp;
			int _maxExp = _crewExp.TotalExp;
			// The ratio is clamped to 0..1 and then scaled to a percent. For example, exp 1500 of
			// TotalExp 2000 gives 75.00%, and exp above the total shows 100.00%.
			float _expRatio = Mathf.Clamp01((float)_nowExp / (float)_maxExp) * 100.0f;

			_exp.Set(_nowExp, _maxExp);
			_exp.lblBase.text = string.Format("{0:F2}%", _expRatio);

			DCSlider _attendance = FindChild<DCSlider>("SLIDER.Attendance");
			// Attendance starts at 0 out of the crew's memberCount. UpdateList later replaces both
			// numbers with today's logins and the member-list count.
			_maxExp = (int)_crew.stock.memberCount;
			_attendance.Set(0, _maxExp);
			_attendance.lblBase.text = string.Format("{0}/{1}", 0, _maxExp);

			UISprite _nationMark = FindChild<UISprite>("SPRITE.NationMark");
			RALNEZO.Content.Flyweight.ServiceCountry _country = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(Content.Instance.MyAccount.Inst.crew.stock.crewNation);
			_nationMark.spriteName = _country.Image;

			joinAlarm = FindChild("SPRITE.JoinNew").GetComponent<MiniAlarm.JoinCrewAlarm>();
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is ContentChanged)
			{
				ContentChanged _contentChangeEvent = iEvent as ContentChanged;
				if (_contentChangeEvent.contents != Define.Contents.Crew)
				{
					return;
				}

				if (_contentChangeEvent.triggerPacket is ListGuildMemberRes)
				{
					UpdateList();
				}
				else if (_contentChangeEvent.triggerPacket is GrantGuildMemberPositionRes)
				{
					UpdateList();
				}
				else if (_contentChangeEvent.triggerPacket is ApplyGuildRes)
				{
					// After an ApplyGuildRes, such as the reply to ReqLeaveCrew, a permission
					// below 2 raises Close for the crew panel.
					if (2 > Content.Instance.MyAccount.Inst.crewMyInfo.stock.permission)
					{
						CrewActionEvent _event = CrewActionEvent.Instance();
						_event.action = Define.CrewAction.Close;
						_event.Execute();
					}
				}
			}
		}

		void OnChangeContent(GameObject go, int index)
		{
			CrewMemberNode _node = go.GetComponent<CrewMemberNode>();
			Evaluation.ASSERT(_node);

			_node.Reset(nodeStatus);

			// The node is reset first, so a row whose index is past the end of sortedList stays
			// blank.
			if (null == sortedList || 0 == sortedList.Count || sortedList.Count <= index)
			{
				return;
			}

			_node.Open(nodeStatus, sortedList[index]);
		}

		void UpdateList()
		{
			bool _isMemberList = (nodeStatus == CrewMemberNode.Status.Member);

			RALNEZO.Content.Instance.Crew _crew = RALNEZO.Content.Instance.MyAccount.Inst.crew;
			// Permission 3 or above goes to the member group, and below 3 to the waiting group.
			// The queries are deferred, so each Count() below runs the filter over MemberList
			// again.
			var _memberInfo = from user in _crew.MemberList
							  where (3 <= user.stock.permission)
							  select user;
			var _joinMemberInfo = from user in _crew.MemberList
								  where (3 > user.stock.permission)
								  select user;
			// A member counts as logged in today when lastLogin, converted from server
			// milliseconds to local time, is later than midnight today.
			var _loginMember = from member in _memberInfo
							   where Singleton<DCTime>.Inst.ServerMilisec2Local(member.stock.lastLogin) > DateTime.Today
							   select member;
			// Alarm
			joinAlarm.Enable = _joinMemberInfo.Count() == 0 ? false : true;

			// The list is created on first use and refilled in place afterwards.
			if (null == sortedList)
			{
				if (_isMemberList)
					sortedList = _memberInfo.ToList();
				else
					sortedList = _joinMemberInfo.ToList();
			}
			else
			{
				sortedList.Clear();
				if (_isMemberList)
					sortedList.AddRange(_memberInfo);
				else
					sortedList.AddRange(_joinMemberInfo);
			}
			sortedList.Sort(Sort);
			circular.ItemCount = sortedList.Count;
			circular.ResetPosition();

			// 인원수
			FindChild<UILabel>("LABEL.MemberCountOff").text = string.Format("{0}/{1}", _memberInfo.Count(), 50);
			FindChild<UILabel>("LABEL.MemberCountOn").text = string.Format("{0}/{1}", _memberInfo.Count(), 50);

			FindChild<UILabel>("LABEL.WaitJoinCountOff").text = string.Format("{0}", _joinMemberInfo.Count());
			FindChild<UILabel>("LABEL.WaitJoinCountOn").text = string.Format("{0}", _joinMemberInfo.Count());

			// 출석
			DCSlider _attendance = FindChild<DCSlider>("SLIDER.Attendance");
			int _maxExp = _memberInfo.Count();
			_attendance.Set(_loginMember.Count(), _maxExp);
			_attendance.lblBase.text = string.Format("{0}/{1}", _loginMember.Count(), _maxExp);
		}

		/// <summary>
		/// Orders masters first, then captains, then higher charLevel, then characterID by
		/// string.Compare. For example, two ordinary members at levels 30 and 25 put the level 30
		/// member first.
		/// </summary>
		int Sort(RALNEZO.Content.Instance.CrewMember a, RALNEZO.Content.Instance.CrewMember b)
		{
			if (a.stock.permission == (byte)Content.Enum.EPERMISSION.E_MASTER &&
				b.stock.permission != (byte)Content.Enum.EPERMISSION.E_MASTER)
			{
				return -1;
			}
			if (a.stock.permission != (byte)Content.Enum.EPERMISSION.E_MASTER &&
				b.stock.permission == (byte)Content.Enum.EPERMISSION.E_MASTER)
			{
				return 1;
			}

			if (a.stock.permission == (byte)Content.Enum.EPERMISSION.E_CAPTAIN &&
				b.stock.permission != (byte)Content.Enum.EPERMISSION.E_CAPTAIN)
			{
				return -1;
			}

			if (a.stock.permission != (byte)Content.Enum.EPERMISSION.E_CAPTAIN &&
				b.stock.permission == (byte)Content.Enum.EPERMISSION.E_CAPTAIN)
			{
				return 1;
			}

			if (a.stock.charLevel > b.stock.charLevel)
			{
				return -1;
			}
			if (a.stock.charLevel < b.stock.charLevel)
			{
				return 1;
			}

			return string.Compare(a.stock.characterID, b.stock.characterID);
		}

		void OnClickMemeberView(GameObject go)
		{
			// Clicking the view that is already shown does nothing.
			if (CrewMemberNode.Status.Member == nodeStatus)
			{
				return;
			}

			nodeStatus = CrewMemberNode.Status.Member;
			UpdateList();
		}

		void OnClickWaitJoinView(GameObject go)
		{
			if (CrewMemberNode.Status.Other == nodeStatus)
			{
				return;
			}

			nodeStatus = CrewMemberNode.Status.Other;
			UpdateList();
		}

		void OnClickDisperseCrew(GameObject go)
		{
			// Master permission is checked again at click time.
			if (RALNEZO.Content.Instance.MyAccount.Inst.crewMyInfo.stock.permission != (byte)Content.Enum.EPERMISSION.E_MASTER)
			{
				return;
			}

			RALNEZO.Content.Instance.Localize _head = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
			RALNEZO.Content.Instance.Localize _body = RALNEZO.Content.Flyweight.Localize.POOL.Create("Crew_Disperse");
			MessageBox.Open(_head.ToString(), _body.ToString(), () => { ReqDisperseCrew(); }, () => { return; }, MessageBox.Type.Message);
		}

		void ReqDisperseCrew()
		{
			GeneralCmdReq req = GeneralCmdReq.Instance();
			// Disbanding is sent as a general text command. The close event follows straight after
			// sending, without waiting for any reply.
			req.cmd = "/guild destroy";
			Network.Proxy.Send(req, false);

			CrewActionEvent _event = CrewActionEvent.Instance();
			_event.action = Define.CrewAction.Close;
			_event.Execute();
		}

		void OnClickLeaveCrew(GameObject go)
		{
			RALNEZO.Content.Instance.Localize _head = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
			if (RALNEZO.Content.Instance.MyAccount.Inst.crewMyInfo.stock.permission == (byte)Content.Enum.EPERMISSION.E_MASTER)
			{
				RALNEZO.Content.Instance.Localize _body = RALNEZO.Content.Flyweight.Localize.POOL.Create("Crew_Master_Leave");
				// For a master, the dialog carries only a no-op callback, so no leave request is
				// sent.
				MessageBox.Open(_head.ToString(), _body.ToString(), () => { return; }, MessageBox.Type.Message);
			}
			else
			{
				RALNEZO.Content.Instance.Localize _body = RALNEZO.Content.Flyweight.Localize.POOL.Create("Crew_Leave");
				MessageBox.Open(_head.ToString(), _body.ToString(), () => { ReqLeaveCrew(); }, () => { return; }, MessageBox.Type.Message);
			}
		}

		void ReqLeaveCrew()
		{
			ApplyGuildReq req = ApplyGuildReq.Instance();
			req.guildid = RALNEZO.Content.Instance.MyAccount.Inst.crew.stock.ID;
			// The leave goes out as an ApplyGuildReq with the own crew's ID and leave set to 1.
			req.leave = 1;
			Network.Proxy.Send(req, false);
		}
	}
}
