/*
 * Shows the crew battle screen: a weekly score board, both crews' names, nations and joined
 * counts, a timer, and a circular scrolling list of battle slots drawn by CrewBattleNode rows.
 * _OnInit builds every part once from the CrewBattleManager singleton, and only then subscribes to
 * CrewActionEvent and ContentChanged. Those events later call UpdateList, which recounts joined
 * members and lays the list out again. Update rewrites the timer label every frame. The slot total
 * used for the joined labels and the list length comes from my crew's BattleScore for the current
 * DayID, or from PresetBattleType when that score is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RALNEZO;
using RALNEZO.Content.Flyweight;
using static RALNEZO.Define;

namespace RALNEZO
{
	public class CrewBattleList : ICrewUI, EventManager.IHandler
	{
	    /// <summary>
	    /// Assigned in BuildBattleList; UpdateList and the row callback both depend on it.
	    /// </summary>
	    private CircularScrollView circular;

		public CrewBattleList() { }
		
		public void OnEvent(IEvent iEvent)
		{
			// The two event kinds are checked separately, so one handler serves page switching and
			// server refreshes.
			if(iEvent is CrewActionEvent) 
			{
				CrewActionEvent action = iEvent as CrewActionEvent;
			
				switch(action.action)
				{
				    // The current battle page shows this list and refreshes it.
				    case Define.CrewAction.CurrentBattlePage:
                    {
                        this.gameObject.SetActive(true);
                        UpdateList();
                    }
				    break;
				    case Define.CrewAction.OpenCrewBattlePage:
				    {
				        // When the list is already visible it is refreshed; otherwise it stays
				        // hidden.
				        if(this.gameObject.activeSelf)
                            UpdateList();
				        else
				            this.gameObject.SetActive(false);
				    }
				    break;
				    // Every other crew action hides the list.
				    default:
				        this.gameObject.SetActive(false);
				    break;
				}
			}
		    if (iEvent is ContentChanged)
		    {
		        ContentChanged TypedEvent = iEvent as ContentChanged;
		        // Only content changes for the crew battle matter; a change for any other content
		        // ends the handler here.
		        if (TypedEvent.contents != Contents.CrewBattle)
                    return;

                // A slot-state reply and a slot-end reply trigger the same refresh; other packets
                // are ignored.
                if (TypedEvent.triggerPacket is GetGuildBattleSlotStateRes)
		        {
		            UpdateList();
		        }
		        else if (TypedEvent.triggerPacket is EndGuildBattleSlotRes)
		        {
		            UpdateList();
		        }
		    }
		}

		/// <summary>
		/// Registration comes last, so no event can reach UpdateList before BuildBattleList has
		/// assigned circular.
		/// </summary>
		protected override void _OnInit()
		{
            UpdateScoreBoard();
            BuildCrewInfo();
            BuildBattleList();

            RALNEZO.CrewActionEvent.Register(this);
            ContentChanged.Register(this);
        }

	    /// <summary>
	    /// Runs every frame, so the timer label follows the manager's Timer and its battle or
	    /// setting phase without needing an event.
	    /// </summary>
	    private void Update()
	    {
            UpdateTime();
        }

		private void OnDestroy()
		{
		    RALNEZO.CrewActionEvent.Unregister(this);
		    ContentChanged.Unregister(this);
        }

	    /// <summary>
	    /// 스코어 보드에 들어갈 값들을 넣어준다. 
	    /// 내 정보로 업데이트 된다.
	    /// </summary>
        private void UpdateScoreBoard()
	    {
            // The board reads the weekly totals, not the per-day score used by the rest of this
            // class.
            RALNEZO.CrewBattleManager.Score score = MonoSingletonUndyingPassive<CrewBattleManager>.INST.WeeklyScore;
            
            // Each bracketed hex code is NGUI colour markup that lasts until [-]; with a
            // battleCount of 7 this part reads the Game caption, three spaces, then 7.
            string gameString = string.Format("[01C9FD]{0}[-]   {1}", Localize.POOL.Create("Game").ToString(), score.battleCount);
            string win_loss_tie = string.Format("[5DFD01]{0}[-]   {1}      [FD3A01]{2}[-]   {3}      [C27EDF]{4}[-]   {5}",
                                    Localize.POOL.Create("WIN").ToString(),
                                    score.win,
                                    Localize.POOL.Create("LOSE").ToString(),
                                    score.loss,
                                    Localize.POOL.Create("TIE").ToString(),
                                    score.tie);
	        string point = string.Format("[FD7901]{0}[-]   {1}", Localize.POOL.Create("BATTLE_POINT").ToString(), score.point);

	        // Game count and win/loss/tie share the first line, and battle points sit on the
	        // second line.
	        FindChild<UILabel>("LABEL.ScoreBoard").text = gameString + "      " + win_loss_tie + "\n" + point;
	    }

	    private void UpdateTime()
	    {
            string battleTime = Localize.POOL.Create("BATTLE_TIME").ToString();
	        string settingTime = Localize.POOL.Create("BATTLE_SETTING_TIME").ToString();
	        // IsBattle picks the battle-time or setting-time caption, and the manager's Timer is
	        // shown on the line below it.
	        string displayTime = MonoSingletonUndyingPassive<CrewBattleManager>.INST.IsBattle ? battleTime : settingTime;

	        FindChild<UILabel>("LABEL.BattleTimer").text = displayTime + "\n" + MonoSingletonUndyingPassive<CrewBattleManager>.INST.Timer;
	    }

        /// <summary>
        /// 양측의 크루정보(이름, 이미지, 대전서버, 출전슬롯 수 등)을 보여준다
        /// </summary>
	    private void BuildCrewInfo()
	    {
	        int slotCount = 5;

            RALNEZO.Content.Instance.Crew.BattleScore myScore;
            // If my crew has a score for DayID, its battleType sets the slot total. If not, the
            // assert fires and PresetBattleType is used instead.
            if (!MonoSingletonUndyingPassive<CrewBattleManager>.INST.MyCrew.GetScore(MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID,
                out myScore))
            {
                Evaluation.ASSERT(false, "can not find Score : " + MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID);
                slotCount = (int)MonoSingletonUndyingPassive<CrewBattleManager>.INST.PresetBattleType;
            }
            else
            {
                slotCount = (int)myScore.battleType;            
            }

            RALNEZO.Content.Instance.Crew.BattleScore rivalScore;
            if (!MonoSingletonUndyingPassive<CrewBattleManager>.INST.RivalCrew.GetScore(MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID,
                out rivalScore))
            {
                Evaluation.ASSERT(false, "can not find Score : " + MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID);
            }

            // These joined counts come straight from each crew's joinCount, whereas UpdateList
            // later recounts them from the slots.
            string memberCount = string.Format("{0} / {1}", myScore.joinCount, slotCount);
            string rivalCount = string.Format("{0} / {1}", rivalScore.joinCount, slotCount);

	        FindChild<UILabel>("LABEL.CrewName").text = MonoSingletonUndyingPassive<CrewBattleManager>.INST.MyCrew.stock.name;
	        FindChild<UILabel>("LABEL.RivalCrewName").text = MonoSingletonUndyingPassive<CrewBattleManager>.INST.RivalCrew.stock.name;

	        FindChild<UILabel>("LABEL.MemberCount").text = memberCount;
	        FindChild<UILabel>("LABEL.RivalCount").text = rivalCount;

	        // Each crew's crewNation is looked up in the ServiceCountry pool to pick its flag
	        // sprite.
	        RALNEZO.Content.Flyweight.ServiceCountry myNation     = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(MonoSingletonUndyingPassive<CrewBattleManager>.INST.MyCrew.stock.crewNation);
	        RALNEZO.Content.Flyweight.ServiceCountry rivalNtation = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(MonoSingletonUndyingPassive<CrewBattleManager>.INST.RivalCrew.stock.crewNation);

	        FindChild<UISprite>("SPRITE.Nation").spriteName = myNation.Image;
	        FindChild<UISprite>("SPRITE.RivalNation").spriteName = rivalNtation.Image;
        }

        /// <summary>
        /// 크루 배틀 슬롯의 정보 구축한다.
        /// </summary>
	    private void BuildBattleList()
	    {
            // The circular view and the NGUI scroll view are fetched from the same child and wired
            // together below.
            circular = FindChild<CircularScrollView>("SCROLL.BattleList");
	        Evaluation.ASSERT(circular);

            UIScrollView scrollView = FindChild<UIScrollView>("SCROLL.BattleList");
	        Evaluation.ASSERT(scrollView);

            UIScrollBar scrollBar = FindChild<UIScrollBar>("SCROLLBAR.List");
            Evaluation.ASSERT(scrollBar);

            UIGrid grid = FindChild<UIGrid>("GRID.BattleList");
            Evaluation.ASSERT(grid);

            // NODE.Battle under the grid is set up as a CrewBattleNode, and its GameObject becomes
            // the row prefab given to the circular view.
            GameObject nodePrefab = Setup<CrewBattleNode>(grid.transform, "NODE.Battle").gameObject;

	        RALNEZO.Content.Instance.Crew.BattleScore myScore;
            int slotCount = 5;
            if (!MonoSingletonUndyingPassive<CrewBattleManager>.INST.MyCrew.GetScore(MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID,
                out myScore))
            {
                Evaluation.ASSERT(false, "can not find Score : " + MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID);
                slotCount = (int) MonoSingletonUndyingPassive<CrewBattleManager>.INST.PresetBattleType;
            }
            else
            {
                slotCount = (int)myScore.battleType;
            }


            circular.verticalBar = scrollBar;
            circular.SetScrollGridPrefab(scrollView, grid, nodePrefab);

            // With empty items shown and ItemCount set to slotCount, there is a row for every slot
            // even before the manager holds that many BattleSlots. OnChangeContent leaves such
            // rows cleared.
            circular.showEmptyItmes = true;
            circular.ItemCount = slotCount;

            // The circular view calls OnChangeContent with a row object and a slot index whenever
            // that row must be filled.
            circular.onChangeItemPos = OnChangeContent;

            // Slots are shown during a battle and after it ends; between battles the break-time
            // label replaces them.
            if (MonoSingletonUndyingPassive<CrewBattleManager>.INST.IsBattle || MonoSingletonUndyingPassive<CrewBattleManager>.INST.BattleOver)
            {
                FindChild("WIDGET.Battle").SetActive(true);
                FindChild("LABEL.BreakTime").SetActive(false);
            }
            else
            {
                FindChild("WIDGET.Battle").SetActive(false);
                FindChild("LABEL.BreakTime").SetActive(true);
            }

            // The break-time text is set every time, even while the label is hidden.
            RALNEZO.Content.Instance.Localize text = Localize.POOL.Create("THERE_IS_NO_CREW_BATTLE");
            FindChild<UILabel>("LABEL.BreakTime").text = text.ToString();
        }

        /// <summary>
        /// Circular ScrollView의 컨텐츠를 바꾸는 인터페이스를 구현한다.
        /// </summary>
        /// <param name="go">변경하고자 하는 오브젝트</param>
        /// <param name="index">배틀슬롯의 인덱스</param>
	    private void OnChangeContent(GameObject go, int index)
	    {
            // Rows are reused, so each one is cleared first. An index past the manager's
            // BattleSlots leaves the row in its empty waiting state; for example, index 3 when
            // only 2 slots exist.
            var node = go.GetComponent<CrewBattleNode>();
            Evaluation.ASSERT(node);

            node.Empty();

            if (MonoSingletonUndyingPassive<CrewBattleManager>.INST.BattleSlots.Count == 0 || index >= MonoSingletonUndyingPassive<CrewBattleManager>.INST.BattleSlots.Count)
                return;

	        CrewBattleManager.BattleSlot slot = MonoSingletonUndyingPassive<CrewBattleManager>.INST.GetSlot(index);
            node.Set(slot);
	    }

	    /// <summary>
	    /// 리스트를 업데이트 한다.
	    /// </summary>
        private void UpdateList()
	    {
	        // Before a battle starts, nothing is refreshed and the break-time view stays as built.
	        if (!MonoSingletonUndyingPassive<CrewBattleManager>.INST.IsBattle && !MonoSingletonUndyingPassive<CrewBattleManager>.INST.BattleOver)
	        {
                return; 
            }
            // Otherwise the slot widget replaces the break-time label, because the battle may have
            // started after _OnInit chose the break-time view.
            FindChild("WIDGET.Battle").SetActive(true);
            FindChild("LABEL.BreakTime").SetActive(false);
            RALNEZO.Content.Instance.Crew.BattleScore myScore;
            int slotCount = 5;
            if (!MonoSingletonUndyingPassive<CrewBattleManager>.INST.MyCrew.GetScore(MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID,
                out myScore))
            {
                Evaluation.ASSERT(false, "can not find Score : " + MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID);
                slotCount = (int)MonoSingletonUndyingPassive<CrewBattleManager>.INST.PresetBattleType;
            }
            else
            {
                slotCount = (int)myScore.battleType;
            }

            RALNEZO.Content.Instance.Crew.BattleScore rivalScore;
            if (!MonoSingletonUndyingPassive<CrewBattleManager>.INST.RivalCrew.GetScore(MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID,
                out rivalScore))
            {
                Evaluation.ASSERT(false, "can not find Score : " + MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID);
            }


	        int memberCount = 0;
	        int rivalCount = 0;
	        // A side counts as joined only when its member exists and has a non-empty
	        // usedCharacterID. For example, 5 slots with characters on 3 of mine and 1 of the
	        // rival's give "3 / 5" and "1 / 5".
	        foreach (CrewBattleManager.BattleSlot slot in MonoSingletonUndyingPassive<CrewBattleManager>.INST.BattleSlots)
	        {
	            if (slot.member != null)
	            {
	                if(slot.member.battleSlot.usedCharacterID != string.Empty)
                        memberCount++;
	            }

	            if (slot.rivalMemeber != null)
	            {
	                if(slot.rivalMemeber.battleSlot.usedCharacterID != string.Empty)
                        ++rivalCount;
	            }
	        }
            string memberLabel = string.Format("{0} / {1}", memberCount, slotCount);
            string rivalLabel = string.Format("{0} / {1}", rivalCount, slotCount);

            FindChild<UILabel>("LABEL.MemberCount").text = memberLabel;
	        FindChild<UILabel>("LABEL.RivalCount").text = rivalLabel;

            // Setting ItemCount again and calling ResetPosition makes the circular view lay its
            // rows out again with the current slot data.
            circular.ItemCount = slotCount;
            circular.ResetPosition();
	    }
	}
}
