/*
 * Shows the crew-battle summary widget, reading all of its data from the CrewBattleManager
 * singleton. At init it wires the two buttons and fills the weekly scoreboard. It then shows
 * either the break-time notice or both crews' level, name, nation and joined count. Those parts
 * are drawn once in _OnInit, so later changes to the manager's state do not reach them unless
 * _OnInit runs again. Only the countdown and set-count labels are refreshed, every frame, in
 * Update. Both buttons only raise a CrewActionEvent, leaving any page or popup handling to
 * whatever listens for that action.
 */
using UnityEngine;

namespace RALNEZO
{
public class CrewBattleInfo : ICrewUI
{
    protected override void _OnInit()
    {
        // Attaches the player-setting popup under this widget's transform; the settings button
        // handler never touches it directly and only raises OpenSetPlayerPopup.
        ICrewUI.Setup<CrewSetPlayerPopup>(this.transform, "POPUP.PlayerSetting");

        var content = RALNEZO.Content.Flyweight.Localize.POOL.Create("THERE_IS_NO_CREW_BATTLE");
        FindChild<UILabel>("LABEL.BreakTime").text = content.ToString();

        BuildButton();
        UpdateScoreBoard();
        UpdateBattleInfo();
    }

    /// <summary>
    /// Runs every frame and looks up both localized strings each time. The prefix is the
    /// battle-time text while IsBattle is true and the setting-time text otherwise. Timer already
    /// counts toward the matching target in either case.
    /// </summary>
    void Update()
    {
        string battleTime = RALNEZO.Content.Flyweight.Localize.POOL.Create("BATTLE_TIME").ToString();
        string breakTime = RALNEZO.Content.Flyweight.Localize.POOL.Create("BATTLE_SETTING_TIME").ToString();

        string strTime = (!RALNEZO.CrewBattleManager.INST.IsBattle) ? breakTime : battleTime;

        FindChild<UILabel>("LABEL.TimeInfo").text = strTime + "  " + RALNEZO.CrewBattleManager.INST.Timer;

        var intBattleCount = RALNEZO.CrewBattleManager.INST.PresetBattleType;
        // The same number appears on both sides, e.g. PresetBattleType 5 gives "5 vs 5".
        FindChild<UILabel>("LABEL.SetCount").text = string.Format("{0} vs {1}", intBattleCount, intBattleCount);
    }

    /// <summary>
    /// Exactly one state is visible. The break notice shows alone when no battle is live; otherwise
    /// the target holder, the start button and both crews' details show.
    /// </summary>
    private void UpdateBattleInfo()
    {
        if (!RALNEZO.CrewBattleManager.INST.IsBattle)
        {
            FindChild("LABEL.BreakTime").SetActive(true);
            FindChild("HOLDER.BattleTarget").SetActive(false);
            FindChild("BT.BattleStart").SetActive(false);
        }
        else
        {
            FindChild("LABEL.BreakTime").SetActive(false);
            FindChild("HOLDER.BattleTarget").SetActive(true);
            FindChild("BT.BattleStart").SetActive(true);

            UpdateMyCrew();
            UpdateRivalCrew();
        }
    }

    private void UpdateMyCrew()
    {
        var myCrew = RALNEZO.CrewBattleManager.INST.MyCrew;

        RALNEZO.Content.Instance.Crew.BattleScore score;
        int matchType = 5;
        // The count is today's joinCount over the battle type stored for DayID. When no score
        // exists for that day, the preset type is used instead and an assertion is raised.
        if (myCrew.GetScore(RALNEZO.CrewBattleManager.INST.DayID, out score) == false)
        {
            RALNEZO.Evaluation.ASSERT(false, "can not find Score : " + RALNEZO.CrewBattleManager.INST.DayID.ToString());
            matchType = (int)RALNEZO.CrewBattleManager.INST.PresetBattleType;
        }
        else
        {
            matchType = (int)score.battleType;
        }

        var battleCount = score.joinCount;

        var served = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(myCrew.stock.crewNation);
        FindChild<UILabel>("LABEL.Level").text = string.Format("Lv.{0}", myCrew.stock.level);
        FindChild<UILabel>("LABEL.Name").text = myCrew.stock.name;
        // For example, 3 members joined in a 5-slot battle reads "3 / 5".
        FindChild<UILabel>("LABEL.Count").text = string.Format("{0} / {1}", battleCount, matchType);
        FindChild<UISprite>("SPRITE.Nation").spriteName = served.Image;
    }

    private void UpdateRivalCrew()
    {
        // Until a battle-state wrapper has set RivalCrew, this returns early and the rival labels
        // keep whatever text they had.
        if (RALNEZO.CrewBattleManager.INST.RivalCrew == null)
            return;

        var rivalCrew = RALNEZO.CrewBattleManager.INST.RivalCrew;

        RALNEZO.Content.Instance.Crew.BattleScore score;
        int matchType = 5;
        if (rivalCrew.GetScore(RALNEZO.CrewBattleManager.INST.DayID, out score) == false)
        {
            RALNEZO.Evaluation.ASSERT(false, "can not find Score : " + RALNEZO.CrewBattleManager.INST.DayID.ToString());
            matchType = (int)RALNEZO.CrewBattleManager.INST.PresetBattleType;
        }
        else
        {
            matchType = (int)score.battleType;
        }

        var battleCount = score.joinCount;

        var served = RALNEZO.Content.Flyweight.ServiceCountry.Pool.Get(rivalCrew.stock.crewNation);
        FindChild<UILabel>("LABEL.RivalLevel").text = string.Format("Lv.{0}", rivalCrew.stock.level);
        FindChild<UILabel>("LABEL.RivalName").text = rivalCrew.stock.name;
        FindChild<UILabel>("LABEL.RivalCount").text = string.Format("{0} / {1}", battleCount, matchType);
        FindChild<UISprite>("SPRITE.RivalNation").spriteName = served.Image;
    }

    private void BuildButton()
    {
        UIEventListener.Get(FindChild("BT.BattleStart")).onClick += OnClickBattleStart;
        UIEventListener.Get(FindChild("BT.PlayerSetting")).onClick += OnSettingPlayers;

        // The setting button keeps its click listener but is hidden for any permission value other
        // than 5.
        var crewAuthority = Content.Instance.MyAccount.Inst.crewMyInfo.stock.permission;
        if (crewAuthority != 5)
        {
            FindChild("BT.PlayerSetting").SetActive(false);
        }
    }

    private void UpdateScoreBoard()
    {
        var crewBoard = RALNEZO.CrewBattleManager.INST.WeeklyScore;

        // Builds three lines, each a colored localized caption followed by a weekly count. The
        // [RRGGBB]...[-] pairs are NGUI label color markup.
        var strGame = string.Format("[01C9FD]{0}[-]   {1}", RALNEZO.Content.Flyweight.Localize.POOL.Create("Game").ToString(), crewBoard.battleCount);
        var strWLT = string.Format("[5DFD01]{0}[-]   {1}      [FD3A01]{2}[-]   {3}      [C27EDF]{4}[-]   {5}",
            RALNEZO.Content.Flyweight.Localize.POOL.Create("WIN").ToString(), crewBoard.win,
            RALNEZO.Content.Flyweight.Localize.POOL.Create("LOSE").ToString(), crewBoard.loss,
            RALNEZO.Content.Flyweight.Localize.POOL.Create("TIE").ToString(), crewBoard.tie);
        var strPoint = string.Format("[FD7901]{0}[-]   {1}",
            RALNEZO.Content.Flyweight.Localize.POOL.Create("BATTLE_POINT").ToString(), crewBoard.point);

        FindChild<UILabel>("LABEL.ScoreBoard").text = strGame + "\n" + strWLT + "\n" + strPoint;
    }

    /// <summary>
    /// Both click handlers only publish a crew action with extraData 0 and let its listeners react.
    /// </summary>
    void OnSettingPlayers(GameObject go)
    {
        var crewAction = RALNEZO.CrewActionEvent.Instance();
        crewAction.action = RALNEZO.Define.CrewAction.OpenSetPlayerPopup;
        crewAction.extraData = 0;
        crewAction.Execute();
    }

    void OnClickBattleStart(GameObject go)
    {
        var crewAction = RALNEZO.CrewActionEvent.Instance();
        crewAction.action = RALNEZO.Define.CrewAction.OpenCrewBattlePage;
        crewAction.extraData = 0;
        crewAction.Execute();
    }
}

}
