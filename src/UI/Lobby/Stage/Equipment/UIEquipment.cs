/*
 * Runs the equipment panel that opens for a chosen normal or event stage. A stage-button event
 * fills in the mission, title and rewards, opens four usable-item slots and builds a helper list,
 * shown through a circular scroll view. The player toggles a helper and items, and each item pick
 * is checked against the mito balance. The start button checks stamina and, for some event stages,
 * daily entry counts. It then builds a story-mode game with the picked items and helper GID and
 * runs it. iStageInst, selectedHelper and sortedList carry state between the event, the list
 * callbacks and the start.
 */
using RALNEZO.Content.Helper;
using RALNEZO.Network;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALNEZO.UI.Lobby.Stage.Equipment
{
	public class UIEquipment : MonoBehaviour, EventManager.IHandler
	{
		public GameObject startButton;
		public UILabel stageTitle;

		public UIQuestView mission;

		public UIWidget helperListRoot;

		public UIUsableItem usableItem1;
		public UIUsableItem usableItem2;
		public UIUsableItem usableItem3;
		public UIUsableItem usableItem4;

		public StageReward reward1;
		public StageReward reward2;
		public StageReward reward3;

		public UILabel rewardEtcLabel;

		/// <summary>
		/// Set only by OnEvent; GameStart returns at once while this is null, so pressing start
		/// before any stage has opened does nothing.
		/// </summary>
		Content.Instance.IStage iStageInst;
		/// <summary>
		/// GID of the chosen helper, with 0 meaning none. UpdateList resets it on every open, and
		/// gameStart sends RaceBuddy 0 when no account matches it.
		/// </summary>
		long selectedHelper = 0;

		CircularScrollView _circular;
		/// <summary>
		/// Helper accounts behind the scroll view; the index a cell receives in OnChangeContents is
		/// an index into this list.
		/// </summary>
		List<Content.Instance.OtherAccount> sortedList;

		void Awake()
		{
			Evaluation.ASSERT(startButton);
			Evaluation.ASSERT(mission);
			Evaluation.ASSERT(helperListRoot);
			Evaluation.ASSERT(stageTitle);
			Evaluation.ASSERT(usableItem1);
			Evaluation.ASSERT(usableItem2);
			Evaluation.ASSERT(usableItem3);
			Evaluation.ASSERT(usableItem4);

			Evaluation.ASSERT(reward1);
			Evaluation.ASSERT(reward2);
			Evaluation.ASSERT(reward3);

			Evaluation.ASSERT(rewardEtcLabel);


			_circular = GetComponent<CircularScrollView>();
			Evaluation.ASSERT(_circular);
			// The circular view calls OnChangeContents with the cell object and its data index
			// each time it places a cell.
			_circular.onChangeItemPos = new CircularScrollView.OnChangeItemPos(OnChangeContents);

			UIEventListener.Get(startButton).onClick += GameStart;
			UIEventListener.Get(usableItem1.gameObject).onClick += OnClickUsableItem;
			UIEventListener.Get(usableItem2.gameObject).onClick += OnClickUsableItem;
			UIEventListener.Get(usableItem3.gameObject).onClick += OnClickUsableItem;
			UIEventListener.Get(usableItem4.gameObject).onClick += OnClickUsableItem;

			// The panel starts inactive and is switched on again by OnEvent, which is registered
			// on the next line.
			Hide();

			StageButtonEvent.Register(this);
		}

		void OnDestroy()
		{
			UIEventListener.Get(startButton).onClick -= GameStart;
			StageButtonEvent.Unregister(this);
		}

		/// <summary>
		/// The two equipment branches share setup and differ in looks: a normal stage gets full
		/// helper-list alpha, the stage name and three rewards. An event stage gets half alpha, the
		/// nation name and hidden rewards. Opening a world or nation view hides the panel.
		/// </summary>
		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is StageButtonEvent)
			{
				StageButtonEvent evt = iEvent as StageButtonEvent;
				if (evt.action == Define.StageAction.OpenNormalEquipment)
				{
					// ?? 버튼 흐려지는 문제
					helperListRoot.alpha = 1f;

					iStageInst = evt.iStageInst;

					Show();
					InitUsableItems();
					UpdateList();

					bool isCleard = Define.StageState.Cleared == StageHelper.State(iStageInst);
					mission.Set(StageHelper.QuestFlys(iStageInst), isCleard);
					stageTitle.text = StageHelper.Name(iStageInst);
					reward1.gameObject.SetActive(true);
					reward2.gameObject.SetActive(true);
					reward3.gameObject.SetActive(true);
					rewardEtcLabel.gameObject.SetActive(true);

					Content.Flyweight.IStage fly = StageHelper.IFlyweight(iStageInst);

					// All three reward slots use the single reward level from the stage flyweight.
					reward1.Open(fly.RewardItem.item1, fly.RewardItem.level);
					reward2.Open(fly.RewardItem.item2, fly.RewardItem.level);
					reward3.Open(fly.RewardItem.item3, fly.RewardItem.level);
				}
				else if (evt.action == Define.StageAction.OpenEventEquipment)
				{
					// ?? 버튼 흐려지는 문제
					helperListRoot.alpha = 0.5f;

					iStageInst = evt.iStageInst;

					Show();
					InitUsableItems();
					UpdateList();

					bool isCleard = Define.StageState.Cleared == StageHelper.State(iStageInst);
					mission.Set(StageHelper.QuestFlys(iStageInst), isCleard);

					stageTitle.text = StageHelper.NationName(iStageInst);
					reward1.gameObject.SetActive(false);
					reward2.gameObject.SetActive(false);
					reward3.gameObject.SetActive(false);
					rewardEtcLabel.gameObject.SetActive(false);
				}
				else if (
					 evt.action == Define.StageAction.OpenNormalWorld
				  || evt.action == Define.StageAction.OpenEventWorld
				  || evt.action == Define.StageAction.OpenNormalNation
				  || evt.action == Define.StageAction.OpenEventNation
				  )
				{
					Hide();
				}
			}
		}

		void Show()
		{
			gameObject.SetActive(true);
		}

		void Hide()
		{
			gameObject.SetActive(false);
		}

		#region 리스트 스크롤 뷰
		/// <summary>
		/// Cells beyond the list end, or any cell when the list is empty, lose their click handler
		/// and are reset as empty, so they cannot be selected. The handler is assigned with =
		/// rather than +=, so a reused cell never keeps a stacked handler.
		/// </summary>
		void OnChangeContents(GameObject go,
											int index)
		{
			HelperNode node = go.GetComponent<HelperNode>();
			Evaluation.ASSERT(node);

			if (sortedList == null
			 || sortedList.Count == 0
			 || index >= sortedList.Count)
			{
				UIEventListener.Get(go).onClick = null;
				node.Init(true);
				return;
			}

			node.Open(sortedList[index], System.DateTime.Now);
			if (this.selectedHelper == sortedList[index].stock.GID)
			{
				node.Selected();
			}
			UIEventListener.Get(go).onClick = OnHelperSelected;
		}
		#endregion

		/// <summary>
		/// Adds up to seven random strangers after the mutual friends. A null draw, or a GID
		/// already present, including a stranger drawn earlier in this loop, is skipped. For
		/// example, 3 friends and 7 draws with one null and one repeat give 8 entries.
		/// </summary>
		void UpdateList()
		{
			selectedHelper = 0;
			List<Content.Instance.OtherAccount> addedHelper = Content.Instance.Bag.Friend.Inst.BothFriendList;

			for (int i = 0; i < 7; ++i)
			{
				var stranger = Content.Instance.Bag.Stranger.Inst.GetRandom();
				if (null == stranger)
				{
					continue;
				}

				// Camp 친구가 우선하므로 중복되는 친구는 제외
				var pair = addedHelper.Find(helper => helper.stock.GID == stranger.stock.GID);
				if (null != pair)
				{
					continue;
				}
				addedHelper.Add(stranger);
			}

			if (sortedList == null)
			{
				// The first call makes a new list; later calls refill the same list object.
				sortedList = addedHelper.ToList();
			}
			else
			{
				sortedList.Clear();
				sortedList.AddRange(addedHelper);
			}
			sortedList.Sort(Sort);

			// The count is set before ResetPosition so the view lays out cells for the new length.
			_circular.ItemCount = sortedList.Count;
			_circular.ResetPosition();
		}

		void InitUsableItems()
		{
			// 터보 : I_cs_turbo
			// 출발시 보너스 연료 : I_cs_startfuel
			// 부스터 충전 : I_cs_boostercharge
			// 막판 보너스 연료 : I_cs_endfuel
			usableItem1.Open("I_cs_turbo");
			usableItem2.Open("I_cs_startfuel");
			usableItem3.Open("I_cs_boostercharge");
			usableItem4.Open("I_cs_endfuel");
		}

		/// <summary>
		/// The stamina and event-entry checks run only when a Proxy instance exists; without one,
		/// the code falls straight through to gameStart.
		/// </summary>
		public void GameStart(GameObject go)
		{
			if (iStageInst == null)
			{
				return;
			}

			if (MonoSingletonUndyingPassive<Proxy>.INST != null)
			{
				var globalText = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");

				if (Content.Instance.MyAccount.Inst.stock.stamina < StageHelper.Stamina(iStageInst))
				{
					var contentText = RALNEZO.Content.Flyweight.Localize.POOL.Create("not_enough_stamina");

					MessageBox.Open(
							 globalText.ToString()
						   , contentText.ToString()
						   , MessageBox.Type.Message);

					return; // 가지마..기력 없어!!
				}

				// 이벤트 스테이지..
				if (iStageInst.isEventStage == true)
				{
					// Only event stages whose state is not NonClear go through the daily entry
					// rules; other stages start directly.
					if (Define.StageState.NonClear != StageHelper.State(iStageInst))
					{
						RALNEZO.Content.Flyweight.VIP exponent = RALNEZO.Content.Flyweight.VIP.Pool.Get(RALNEZO.Content.Instance.MyAccount.Inst.stock.viplevel);
						// The daily event-stage limit comes from the effect value of the player's
						// VIP level.
						int maxEventStageCount = exponent.GetEffectValue("ve_daily_eventstage_count_bonus");

						long totalUseCount = Content.Instance.MyAccount.Inst.stock.dailyreset_eventstagecount;
						{ // 무료 횟수
							long freeCount = Content.Instance.MyAccount.Inst.stock.dailyreset_eventStageFreeCount;
							// 유료 횟수
							long cashCount = Content.Instance.MyAccount.Inst.stock.dailyreset_eventStageCashCount;

							// 1. 최대 설정치 보다 사용한 횟수가 작은 경우, 입장하도록 설정
							if (0 < maxEventStageCount - totalUseCount)
							{
								gameStart();
							}
							// 2. 최대치를 넘어도 일일 무료 입장 횟수가 남아 있는 경우,
							else if (0 < freeCount)
							{
								gameStart();
							}
							// 3. 이벤트 스테이지 유료 입장 횟수가 없는 경우,
							else if (1 > cashCount)
							{
								// 피를 1개 이상 가지고 있는지 확인하고(하드코딩),
								if (Content.Instance.MyAccount.Inst.stock.cash < 1)
								{
									var contentText = RALNEZO.Content.Flyweight.Localize.POOL.Create("not_enough_cash");
									MessageBox.Open(
									    globalText.ToString()
									  , contentText.ToString()
									  , MessageBox.Type.Message
									);
								}
								else
								{
									gameStart();
								}
							}
							// 4. 유료 대쉬보드 바우처를 모두 소진한 후,
							else
							{
								var contentText = RALNEZO.Content.Flyweight.Localize.POOL.Create("Special_Map_SELECT_CITY_Message");
								MessageBox.Open(
								     globalText.ToString()
								   , contentText.ToString()
								   , MessageBox.Type.Message
								);
							}

							// Every one of the four outcomes ends here, so the final gameStart
							// below is not reached a second time.
							return;
						}
					}
				}
			}

			gameStart();
		}

		/// <summary>
		/// Looks the helper up among friends first and then among strangers, adds the selected
		/// items in slot order 1 to 4 and hands the game mode to StageSelected.
		/// </summary>
		void gameStart()
		{
			Content.Instance.OtherAccount selected = Content.Instance.Bag.Friend.Inst.Get(selectedHelper);
			if (selected == null)
			{
				selected = Content.Instance.Bag.Stranger.Inst.Get(selectedHelper);
			}

			var gameStart = GameMode.StoryMode.Create();
			gameStart.StageInst = iStageInst;

			if (usableItem1.selected)
				gameStart.AddUsableItem(usableItem1.shopFly.ItemId);

			if (usableItem2.selected)
				gameStart.AddUsableItem(usableItem2.shopFly.ItemId);

			if (usableItem3.selected)
				gameStart.AddUsableItem(usableItem3.shopFly.ItemId);

			if (usableItem4.selected)
				gameStart.AddUsableItem(usableItem4.shopFly.ItemId);

			gameStart.RaceBuddy = selected != null ? selected.stock.GID : 0;

			StageSelected stageSelected = StageSelected.Instance();
			stageSelected.gameMode = gameStart;
			stageSelected.Execute();
		}

		/// <summary>
		/// Clicking the helper who is already selected clears the choice. Any other click first
		/// unselects every cell the circular view holds, then marks this one, so at most one cell
		/// shows as selected.
		/// </summary>
		public void OnHelperSelected(GameObject go)
		{
			HelperNode node = go.GetComponent<HelperNode>();
			Evaluation.ASSERT(node);

			if (this.selectedHelper == node.Account.stock.GID)
			{
				node.UnSelected();
				this.selectedHelper = 0;
			}
			else
			{
				foreach (GameObject it in _circular)
				{
					HelperNode n = it.GetComponent<HelperNode>();
					Evaluation.ASSERT(n);
					n.UnSelected();
				}

				this.selectedHelper = node.Account.stock.GID;
				node.Selected();
			}
		}

		/// <summary>
		/// Deselecting always succeeds. Selecting adds the item and then prices the whole
		/// selection; if mito is below that total, the new pick is undone and a dialog offers the
		/// mito shop. The check runs only with a Proxy and a loaded account.
		/// </summary>
		public void OnClickUsableItem(GameObject go)
		{
			UIUsableItem item = go.GetComponent<UIUsableItem>();
			if (null == item)
			{
				return;
			}

			if (item.selected)
			{
				item.UnSelected();
				return;
			}

			item.Selected();
			int price = CalcSelectedItemsPrice();

			if (null != MonoSingletonUndyingPassive<Proxy>.INST)
			{
				if (Content.Instance.MyAccount.Inst != null
				 && Content.Instance.MyAccount.Inst.stock.mito < price
					)
				{
					item.UnSelected();
					var globalText = RALNEZO.Content.Flyweight.Localize.POOL.Create("DC_Mobile");
					var contentText = RALNEZO.Content.Flyweight.Localize.POOL.Create("not_enough_mito");
					var okText = RALNEZO.Content.Flyweight.Localize.POOL.Create("Shop");
					var cancelText = RALNEZO.Content.Flyweight.Localize.POOL.Create("Cancel");
					MessageBox.Open(
							 globalText.ToString()
						   , contentText.ToString()
						   , okText.ToString()
						   , cancelText.ToString()
						   , PageHelper.OpenMitoShop
						   , () => { }
						   , MessageBox.Type.Message);

					return;
				}
			}
		}

		/// <summary>
		/// Only selected items that have no extra item in the bag add their mito price. For
		/// example, with slots 1 and 3 selected and slot 1 already owned, the result is slot 3's
		/// PriceMito.
		/// </summary>
		int CalcSelectedItemsPrice()
		{
			int ret = 0;

			if (usableItem1.selected)
			{
				if (Content.Instance.Bag.Item.Inst.GetExtraItem(usableItem1.shopFly.ItemId) == null)
				{
					ret += usableItem1.shopFly.PriceMito;
				}
			}

			if (usableItem2.selected)
			{
				if (Content.Instance.Bag.Item.Inst.GetExtraItem(usableItem2.shopFly.ItemId) == null)
				{
					ret += usableItem2.shopFly.PriceMito;
				}
			}

			if (usableItem3.selected)
			{
				if (Content.Instance.Bag.Item.Inst.GetExtraItem(usableItem3.shopFly.ItemId) == null)
				{
					ret += usableItem3.shopFly.PriceMito;
				}
			}

			if (usableItem4.selected)
			{
				if (Content.Instance.Bag.Item.Inst.GetExtraItem(usableItem4.shopFly.ItemId) == null)
				{
					ret += usableItem4.shopFly.PriceMito;
				}
			}

			return ret;
		}

		/// <summary>
		/// Orders helpers who can help right now first, then friends before strangers, then higher
		/// character level, then nickname in CompareTo order, and finally lower GID.
		/// </summary>
		public int Sort(Content.Instance.OtherAccount a,
						Content.Instance.OtherAccount b)
		{
			bool isHelpA = a.CanIHelp(DateTime.Now);
			bool isHelpB = b.CanIHelp(DateTime.Now);

			if (isHelpA == true && isHelpB == false)
			{
				return -1;
			}
			else if (isHelpA == false && isHelpB == true)
			{
				return 1;
			}

			if (a.stock.isFriend == true
			 && b.stock.isFriend == false)
			{
				return -1;
			}
			else if (a.stock.isFriend == false
				  && b.stock.isFriend == true)
			{
				return 1;
			}

			if (a.character.stock.level > b.character.stock.level)
			{
				return -1;
			}
			else if (a.character.stock.level < b.character.stock.level)
			{
				return 1;
			}

			int ret = a.stock.nickName.CompareTo(b.stock.nickName);
			if (ret != 0)
			{
				return ret;
			}

			if (a.stock.GID < b.stock.GID)
			{
				return -1;
			}

			return 1;
		}
	}
}
