/*
 * Attaches the crew search widget and the create-crew popup under this panel when it starts.
 */
using UnityEngine;

namespace RALNEZO
{
public class CrewJoinPanel : RALNEZO.SubPanel
{
    protected override void _Start()
    {
        ICrewUI.Setup<CrewSearchWidget>(this.transform, "WIDGET.SearchCrew");
        ICrewUI.Setup<CrewCreatePopup>(this.transform, "POPUP.CreateCrew");
    }
}

}
