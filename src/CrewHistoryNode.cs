/*
 * One row of crew battle history. Open takes a past BattleScore and prints its team score plus win
 * bonus, battle points, date and result. It then shows my crew and the rival crew looked up by
 * rivalCrewGID. Empty clears the score fields and hides the result mark, while _OnInit writes the
 * column captions.
 */
using System;

using UnityEngine;
using RALNEZO;
using RALNEZO.Content.Flyweight;
using static RALNEZO.Define;


namespace RALNEZO
{
    public class CrewHistoryNode : ICrewUI
    {
        public CrewHistoryNode() { }

        public void Open(RALNEZO.Content.Instance.Crew.BattleScore score)
        {
            RALNEZO.Content.Instance.Crew otherCrew = null;
            // A rival crew missing from the bag is only logged with the day ID. UpdateCrewInfo
            // then leaves the rival name blank and hides its flag.
            if (!RALNEZO.Content.Instance.Bag.Crew.Inst.Get(score.rivalCrewGID, out otherCrew))
            {
                Dev.Log.Normal("Battle DayID : " + score.dayID);
            }

            SetScore(score);
	        UpdateCrewInfo(otherCrew);
        }

	    public void Empty()
	    {
            FindChild<UILabel>("LABEL.Score").text = string.Empty;
	        FindChild<UILabel>("LABEL.BattleDay").text = string.Empty;
	        FindChild<UILabel>("LABEL.BattlePoint").text = string.Empty;

            FindChild("SPRITE.ResultMark").SetActive(false);
	    }

		protected override void _OnInit()
		{
            FindChild("LABEL.Score");
            // Captions for the score columns; SetScore fills the matching values in the same
            // colours.
            FindChild<UILabel>("LABEL.ScoreBoard").text = string.Format("[01C9FD]{0}[-]       [5DFD01]{1}[-]       [FF7A00]{2}[-]",
                Localize.POOL.Create("Game").ToString(),
                Localize.POOL.Create("WIN").ToString(),
                Localize.POOL.Create("RESULT").ToString());

            FindChild<UILabel>("LABEL.BattleDay").text = string.Empty;            
        }

        private void SetScore(RALNEZO.Content.Instance.Crew.BattleScore score)
	    {
            // The total is the team score from GetBattleScore plus the win count; for example, 3
            // and 2 print as 3 + 2 = 5.
            int teamScore = Utility.GetBattleScore(score);
            int longWinScore = (int)score.win;
            int totalScore = teamScore + longWinScore;

            string battleScore = string.Format("[01C9FD]{0}[-]      +      [5DFD01]{1}[-]      =      [FF7A00]{2}[-]", teamScore, longWinScore, totalScore);
            FindChild<UILabel>("LABEL.Score").text = battleScore;

            FindChild<UILabel>("LABEL.BattlePoint").text = score.point.ToString();

            // startDate is server time in milliseconds, converted to local time and shown as a
            // year-month-day date.
            System.DateTime battleDay = Singleton<DCTime>.Inst.ServerMilisec2Local(score.startDate);
            FindChild<UILabel>("LABEL.BattleDay").text = battleDay.ToString("yyyy-MM-dd");

	        // battleState 1 is a win, 3 a draw and 2 a loss; any other value hides the mark.
	        if (score.battleState == 1)
	        {
                FindChild("SPRITE.ResultMark").SetActive(true);
                FindChild<UISprite>("SPRITE.ResultMark").color = Color.green;
	            FindChild<UILabel>("LABEL.ResultText").text = Localize.POOL.Create("WIN").ToString();
	        }
	        else if (score.battleState == 3)
	        {
	            FindChild("SPRITE.ResultMark").SetActive(true);
                FindChild<UISprite>("SPRITE.ResultMark").color = Color.yellow;
	            FindChild<UILabel>("LABEL.ResultText").text = Localize.POOL.Create("Draw").ToString();
	        }
	        else if(score.battleState == 2)
	        {
                FindChild("SPRITE.ResultMark").SetActive(true);
                FindChild<UISprite>("SPRITE.ResultMark").color = Color.red;
                FindChild<UILabel>("LABEL.ResultText").text = Localize.POOL.Create("LOSE").ToString();
            }
	        else
	        {
 	            FindChild("SPRITE.ResultMark").SetActive(false);
            }
	    }

        private void UpdateCrewInfo(RALNEZO.Content.Instance.Crew rivalCrew)
	    {
            // My side always comes from CrewBattleManager's current MyCrew, not from the score
            // being shown.
            RALNEZO.Content.Instance.Crew myCrew = MonoSingletonUndyingPassive<CrewBattleManager>.INST.MyCrew;

            RALNEZO.Content.Flyweight.ServiceCountry myNation = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(myCrew.stock.crewNation);
            FindChild<UILabel>("LABEL.Name").text = myCrew.stock.name;
            FindChild<UISprite>("SPRITE.Nation").spriteName = myNation.Image;

            if (rivalCrew == null)
            {
                FindChild("SPRITE.RivalNation").SetActive(false);
                FindChild<UILabel>("LABEL.RivalName").text = string.Empty;
            }
            else
            {
                FindChild("SPRITE.RivalNation").SetActive(true);
                RALNEZO.Content.Flyweight.ServiceCountry rivalNation = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(rivalCrew.stock.crewNation);
                FindChild<UILabel>("LABEL.RivalName").text = rivalCrew.stock.name;
                FindChild<UISprite>("SPRITE.RivalNation").spriteName = rivalNation.Image;
            }
        }
	}
}
