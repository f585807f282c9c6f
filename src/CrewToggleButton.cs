/*
 * Maps the crew and crew-battle actions to their UIToggle controls, and after each panel load
 * turns on the toggle matching the current SubPanel's action. The bar is deactivated when the
 * account has no crew or has Guest grade or lower, but the toggles are still filled and the load
 * handler still registered; OnDestroy unregisters it.
 */
using System;
using System.Collections.Generic;
using RALNEZO.Content.Flyweight;
using RALNEZO.Network;
using UnityEngine;
using MyAccount = RALNEZO.Content.Instance.MyAccount;

namespace RALNEZO
{
    public class CrewToggleButton : ICrewUI, EventManager.IHandler
    {
        private Dictionary<int, UIToggle> toggles = new Dictionary<int, UIToggle>();

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is OnCompleteLoadPanel)
            {
                if (null == SubPanel.Current)
                {
                    return;
                }
                if (SubPanel.Current.UIKey == null)
                {
                    return;
                }
                int curAction = SubPanel.Current.UIKey.Action;
                // Actions without a toggle, and toggles that are already on, are left untouched so
                // the toggle is not set again.
                if (toggles.ContainsKey(curAction) == false)
                {
                    return;
                }
                if (toggles[curAction].value == true)
                {
                    return;
                }

                toggles[curAction].value = true;
            }
        }

        private void Awake()
        {
            if (MyAccount.Inst.crew == null || MyAccount.Inst.crewMyInfo.stock.permission <= (long)Define.CrewGrade.Guest)
            {
                gameObject.SetActive(false);
            }
            // The dictionary is cleared so a repeated Awake does not throw on duplicate keys in
            // Add.
            if (toggles.Count != 0)
            {
                toggles.Clear();
            }
            toggles.Add((int)Define.CrewAction.ToggleCrew, FindChild<UIToggle>("TOGGLE.Crew"));
            toggles.Add((int)Define.CrewAction.ToggleCrewBattle, FindChild<UIToggle>("TOGGLE.CrewBattle"));
            OnCompleteLoadPanel.Register(this);
        }

        private void OnDestroy()
        {
            OnCompleteLoadPanel.Unregister(this);
        }
    }
}
