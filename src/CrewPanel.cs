using UnityEngine;

namespace RALNEZO
{
/// <summary>
/// Subject : Script Continer for Crew & SearchCrew & PromoteNotice
/// </summary>
public class CrewPanel : RALNEZO.SubPanel
{
    // Use this for initialization
    protected override void _Start()
    {
        // Each Setup attaches its widget script to the named child; the returned references are
        // not kept.
        var crewUI = ICrewUI.Setup<CrewWidget>(this.transform, "WIDGET.Crew");
        var crewNoticeUI = ICrewUI.Setup<CrewNoticeWidget>(this.transform, "WIDGET.NoticePromote");
        var crewBattleUI = ICrewUI.Setup<CrewBattleInfo>(this.transform, "WIDGET.CrewBattleInfo");
    }
}

}
