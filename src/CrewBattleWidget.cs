/*
 * Fills the crew battle panel when it is initialized. The base Init calls _OnInit, which runs
 * Build. Build blanks the opponent labels, shows the player's own crew level and name from the
 * current account, zeroes the counters and match timer, and attaches the play-battle button's
 * click to OnClickPlayBattle.
 */
using RALNEZO;
using UnityEngine;

public class CrewBattleWidget : ICrewActivity
{
    protected override void _OnInit()
    {
        this.Build();
    }

    void Build()
    {
        // 기존정보
        this.FindChild<UILabel>("LABEL.MatchTime").text = "00:00:00";
        this.FindChild<UILabel>("LABEL.OtherLevel").text = string.Empty;
        this.FindChild<UILabel>("LABEL.OtherName").text = string.Empty;
        this.FindChild<UILabel>("LABEL.OtherCount").text = string.Empty;

        // This reads the account's crew stock directly, so that data has to exist before Init is
        // called.
        this.FindChild<UILabel>("LABEL.Level").text = "Lv. " + RALNEZO.Content.Instance.MyAccount.Inst.crew.stock.level;
        this.FindChild<UILabel>("LABEL.Name").text = RALNEZO.Content.Instance.MyAccount.Inst.crew.stock.name;
        this.FindChild<UILabel>("LABEL.Count").text = "0 / 0";

        this.FindChild<UILabel>("LABEL.BattleCount").text = "0";
        this.FindChild<UILabel>("LABEL.Win").text = "0";
        this.FindChild<UILabel>("LABEL.Loss").text = "0";

        this.FindChild<UILabel>("LABEL.BattlePoint").text = "0";

        this.FindChild<UILabel>("LABEL.MatchTime").text = "00:00:00";

        var bt_play_battle = this.FindChild("BT.PlayBattle");
        UIEventListener.Get(bt_play_battle).onClick = this.OnClickPlayBattle;
    }

    void OnClickPlayBattle(GameObject go)
    {
    }
}
