/*
 * Draws one row of the crew battle list, with my member on one side and the rival member on the
 * other, each with level, character icon, score and a result mark. CrewBattleList calls Empty and
 * then Set on each recycled row. Set fills both sides and stores the slot number. The Play button,
 * bound in Empty, asks for confirmation and sends an EnterGuildBattleSlotReq for that stored slot.
 * Results come from battleState: 0 means no mark yet, 1 a win, 3 a draw, and any other value a
 * loss.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Content.Flyweight;
using static RALNEZO.Define;

namespace RALNEZO
{
    public class CrewBattleNode : ICrewUI
    {
        /// <summary>
        /// Slot index sent with the enter request; written by Set after both sides are drawn, and
        /// reset to 0 by Empty.
        /// </summary>
        private long slotNumber;

        public CrewBattleNode() { }

        public void Set(CrewBattleManager.BattleSlot slot)
        {
            // A null slot leaves the row in its cleared state.
            if (slot == null)
            {
                Empty();
                return;
            }

            // Both sides show the same mission, the localized text of the slot's questType.
            FindChild<UILabel>("LABEL.Mission").text = Localize.POOL.Create(slot.questType.ToString()).ToString();
            FindChild<UILabel>("LABEL.RivalMission").text = Localize.POOL.Create(slot.questType.ToString()).ToString();

            // slotNumber is zero-based, so slot 0 is displayed as round 1.
            FindChild<UILabel>("LABEL.Round").text = (slot.slotNumber + 1).ToString();

            SetMemberInfo(slot.member);
            SetRivalInfo(slot.rivalMemeber);

            slotNumber = slot.slotNumber;
        }

        public void Empty()
        {
            FindChild<UILabel>("LABEL.Mission").text = string.Empty;
            FindChild<UILabel>("LABEL.RivalMission").text = string.Empty;
            FindChild<UILabel>("LABEL.RivalScore").text = string.Empty;

            FindChild("WIDGET.Member").SetActive(false);
            FindChild("WIDGET.Rival").SetActive(false);

            FindChild("LABEL.Waiting").SetActive(true);
            FindChild("LABEL.RivalWaiting").SetActive(true);

            FindChild("BT.Play").SetActive(false);
            // Assigning onClick replaces any earlier handler, so calling Empty on every reuse
            // never stacks StartBattle calls.
            UIEventListener.Get(FindChild("BT.Play")).onClick = StartBattle;

            // After clearing, the play button stays hidden until Set stores a real slot.
            slotNumber = 0;
        }

        /// <summary>
        /// A new row starts cleared, with its Play button already bound.
        /// </summary>
        protected override void _OnInit()
        {
            Empty();
        }

        private void SetMemberInfo(RALNEZO.Content.Instance.CrewMember member)
        {
            // An open seat on my side shows the waiting label. Play appears only when the battle
            // is not over and the manager reports no battle played yet.
            if (member == null)
            {
                FindChild("WIDGET.Member").SetActive(false);
                FindChild("LABEL.Waiting").SetActive(true);

                if (MonoSingletonUndyingPassive<CrewBattleManager>.INST.BattleOver)
                {
                    FindChild("BT.Play").SetActive(false);
                }
                else
                {
                    bool isEnableStartButton = MonoSingletonUndyingPassive<CrewBattleManager>.INST.PlayedBattle ? false : true;
                    FindChild("BT.Play").SetActive(isEnableStartButton);
                }
            }
            else
            {
                FindChild("WIDGET.Member").SetActive(true);
                FindChild("LABEL.Waiting").SetActive(false);

                // A filled seat never offers Play.
                FindChild("BT.Play").SetActive(false);

                RALNEZO.Content.Instance.CrewMember.BattleSlotInfo battleInfo = member.battleSlot;

                FindChild<UILabel>("LABEL.MemberName").text = member.stock.userName;

                FindChild<UILabel>("LABEL.MemberLevel").text = string.Format("LV.{0}", battleInfo.usedCharacterLevel);

                FindChild<UISprite>("SPRITE.MemberIcon").spriteName = RALNEZO.Content.Flyweight.Character.POOL.Get(battleInfo.usedCharacterID).Image;

                // Without a used character the score label is hidden. Otherwise a negative
                // resultScore is shown as 0 followed by the quest unit, and any other score is
                // formatted with Thousand.
                if (battleInfo.usedCharacterID.Length <= 0)
                {
                    FindChild("LABEL.MemberScore").SetActive(false);
                }
                else
                {
                    string unit = Utility.GetQuestUnit(battleInfo.questType);
                    FindChild("LABEL.MemberScore").SetActive(true);
                    if (battleInfo.resultScore < 0)
                    {
                        FindChild<UILabel>("LABEL.MemberScore").text = "0" + unit;
                    }
                    else
                    {
                        FindChild<UILabel>("LABEL.MemberScore").text = battleInfo.resultScore.Thousand() + unit;
                    }
                }


                // battleState 0 hides the result mark. Otherwise the mark's colour and text follow
                // the state, and the earned battlePoint is shown with a plus sign, for example
                // +30.
                if (battleInfo.battleState == 0)
                {
                    FindChild("SPRITE.MemberMark").SetActive(false);
                }
                else
                {
                    FindChild("SPRITE.MemberMark").SetActive(true);

                    RALNEZO.Content.Instance.Crew.BattleScore score;
                    if (!MonoSingletonUndyingPassive<CrewBattleManager>.INST.MyCrew.GetScore(MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID, out score))
                    {
                        Evaluation.ASSERT(false, "can not find Score : " + MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID);
                    }

                    if (battleInfo.battleState == 1)
                    {
                        FindChild<UISprite>("SPRITE.MemberMark").color = Color.green;
                        FindChild<UILabel>("LABEL.MemberResult").text = "WIN";
                    }
                    else if (battleInfo.battleState == 3)
                    {
                        FindChild<UISprite>("SPRITE.MemberMark").color = Color.yellow;
                        FindChild<UILabel>("LABEL.MemberResult").text = "DRAW";
                    }
                    else
                    {
                        FindChild<UISprite>("SPRITE.MemberMark").color = Color.red;
                        FindChild<UILabel>("LABEL.MemberResult").text = "LOSS";
                    }

                    FindChild<UILabel>("LABEL.MemberPoint").text = string.Format("+{0}", battleInfo.battlePoint);
                }
            }
        }

        private void SetRivalInfo(RALNEZO.Content.Instance.CrewMember rival)
        {
            // An empty rival seat only shows the waiting label; the rival side never controls
            // Play.
            if (rival == null)
            {
                FindChild("WIDGET.Rival").SetActive(false);
                FindChild("LABEL.RivalWaiting").SetActive(true);
            }
            else
            {
                FindChild("WIDGET.Rival").SetActive(true);
                FindChild("LABEL.RivalWaiting").SetActive(false);

                RALNEZO.Content.Instance.CrewMember.BattleSlotInfo battleInfo = rival.battleSlot;

                FindChild<UILabel>("LABEL.RivalName").text = rival.stock.userName;

                FindChild<UILabel>("LABEL.RivalLevel").text = string.Format("LV.{0}", battleInfo.usedCharacterLevel);

                FindChild<UISprite>("SPRITE.RivalIcon").spriteName = RALNEZO.Content.Flyweight.Character.POOL.Get(battleInfo.usedCharacterID).Image;

                // The rival's result text is shown only for a non-negative resultScore.
                FindChild("LABEL.RivalResult").SetActive(battleInfo.resultScore >= 0);

                // Until a result exists, the rival's score is replaced by the localized
                // unknown-score text, so it is revealed only once battleState is set.
                if (battleInfo.battleState == 0)
                {
                    FindChild("SPRITE.RivalMark").SetActive(false);
                    FindChild("LABEL.RivalScore").SetActive(true);
                    FindChild<UILabel>("LABEL.RivalScore").text = Localize.POOL.Create("GUILD_SCORE_UNKNOWN").ToString();
                }
                else
                {
                    FindChild("SPRITE.RivalMark").SetActive(true);

                    RALNEZO.Content.Instance.Crew.BattleScore score;
                    if (!MonoSingletonUndyingPassive<CrewBattleManager>.INST.RivalCrew.GetScore(MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID, out score))
                    {
                        Evaluation.ASSERT(false, "can not find Score : " + MonoSingletonUndyingPassive<CrewBattleManager>.INST.DayID);
                    }

                    if (battleInfo.battleState == 1)
                    {
                        FindChild<UISprite>("SPRITE.RivalMark").color = Color.green;
                        FindChild<UILabel>("LABEL.RivalResult").text = "WIN";
                    }
                    else if (battleInfo.battleState == 3)
                    {
                        FindChild<UISprite>("SPRITE.RivalMark").color = Color.yellow;
                        FindChild<UILabel>("LABEL.RivalResult").text = "DRAW";
                    }
                    else
                    {
                        FindChild<UISprite>("SPRITE.RivalMark").color = Color.red;
                        FindChild<UILabel>("LABEL.RivalResult").text = "LOSS";
                    }

                    FindChild<UILabel>("LABEL.RivalPoint").text = string.Format("+{0}", battleInfo.battlePoint);

                    // After a result, the rival's score is printed with Thousand and the quest
                    // unit, without the negative check used on my side.
                    string unit = Utility.GetQuestUnit(battleInfo.questType);
                    FindChild("LABEL.RivalScore").SetActive(true);
                    FindChild<UILabel>("LABEL.RivalScore").text = battleInfo.resultScore.Thousand() + unit;
                }
            }
        }

        /// <summary>
        /// Opens a confirm box; confirming sends EnterGuildBattleSlotReq, and cancelling does
        /// nothing. slotNumber is read at confirm time, so a row reused while the box is open sends
        /// its newer slot.
        /// </summary>
        private void StartBattle(GameObject go)
        {
            RALNEZO.Content.Instance.Localize dcMobile = Localize.POOL.Create("DC_Mobile");

            MessageBox.Open(dcMobile.ToString(), Localize.POOL.Create("Start_battle_mission").ToString(),
                () =>
                {
                    EnterGuildBattleSlotReq missionReq = EnterGuildBattleSlotReq.Instance();
                    missionReq.slot = slotNumber;
                    Network.Proxy.Send(missionReq);
                },
                () =>
                {
                    return;
                },
                MessageBox.Type.Message);
        }
    }
}
