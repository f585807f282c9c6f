/*
 * Turns a click into a CrewActionEvent carrying this component's action and extraData, which crew
 * panels such as CrewBattleList and CrewCreatePopup receive.
 */
using UnityEngine;
using RALNEZO;
using static RALNEZO.Define;

namespace RALNEZO
{
    public class CrewButton : ICrewUI
    {
        public Define.CrewAction action;
        public int extraData;

        public CrewButton() { }

        private void OnClick()
        {
            CrewActionEvent ActionEvent = CrewActionEvent.Instance();
            ActionEvent.action = action;
            ActionEvent.extraData = extraData;

            ActionEvent.Execute();
        }
    }
}
