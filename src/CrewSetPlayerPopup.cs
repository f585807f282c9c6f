/*
 * Popup for choosing the crew battle size: one of the lamps for disabled, 5, 15, 30 or 50 players.
 * It registers for CrewActionEvent and SetGuildBattleTypeRes, loads the preset size, lights the
 * matching lamp and then hides itself, and OnEvent shows it again on an OpenSetPlayerPopup action.
 * Lamp buttons only change the local playerCount; OK sends it in a SetGuildBattleTypeReq. A
 * successful reply shows a message box whose OK closes the popup. The time label is rebuilt every
 * frame.
 */
using RALNEZO.Content.Flyweight;
using RALNEZO.Network;
using UnityEngine;

namespace RALNEZO
{
    public class CrewSetPlayerPopup : ICrewUI, EventManager.IHandler
    {
        /// <summary>
        /// The one lamp currently lit, so SetLamp(string) can switch it off before lighting
        /// another.
        /// </summary>
        private GameObject prevLamp;

        /// <summary>
        /// Selected battle size: 0 means disabled; it is overwritten from the preset in _OnInit.
        /// </summary>
        private long playerCount = 5;

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is CrewActionEvent)
            {
                CrewActionEvent e = iEvent as CrewActionEvent;
                if (e.action == Define.CrewAction.OpenSetPlayerPopup)
                {
                    if (false == gameObject.activeSelf)
                    {
                        gameObject.SetActive(true);
                    }
                }
            }
            else if (iEvent is SetGuildBattleTypeRes)
            {
                SetGuildBattleTypeRes e = iEvent as SetGuildBattleTypeRes;
                // A non-zero error code is ignored silently, and the popup stays open.
                if (e.errorcode != 0)
                {
                    return;
                }
                else
                {
                    Content.Instance.Localize windowTitle = Localize.POOL.Create("DC_Mobile");
                    long battletype = e.battletype;
                    if (battletype > 0)
                    {
                        // For example, battletype 15 produces "15 vs 15 Rule set."; zero or a
                        // negative value produces the disabled message.
                        string restSet = string.Format("{0} vs {1} Rule set.", battletype, battletype);
                        MessageBox.Open(windowTitle.ToString(), restSet, () =>
                        {
                            gameObject.SetActive(false);
                        }, MessageBox.Type.Message);
                    }
                    else
                    {
                        MessageBox.Open(windowTitle.ToString(), "Disable CrewBattle.", () =>
                        {
                            gameObject.SetActive(false);
                        }, MessageBox.Type.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Handlers are registered before the popup hides itself, because OnEvent is what shows it
        /// again.
        /// </summary>
        protected override void _OnInit()
        {
            CrewActionEvent.Register(this);
            SetGuildBattleTypeRes.Register(this);
            playerCount = CrewBattleManager.INST.PresetBattleType;
            Content.Instance.Localize settingPlayerCountText = Localize.POOL.Create("CrewBattle_SettingPlayer");
            FindChild<UILabel>("LABEL.SettingNum").text = settingPlayerCountText.ToString();

            InitLamp();
            BuildButton();

            gameObject.SetActive(false);
        }

        private void Update()
        {
            // Label text is re-localized and rebuilt on every frame.
            UpdateTime();
        }

        private void OnDestroy()
        {
            CrewActionEvent.Unregister(this);
            SetGuildBattleTypeRes.Unregister(this);
        }

        private void InitLamp()
        {
            // All lamps start hidden, because prevLamp is still null and SetLamp would otherwise
            // switch off only the newly chosen one.
            FindChild("SPRITE.DisableBattle").SetActive(false);
            FindChild("SPRITE.VS5").SetActive(false);
            FindChild("SPRITE.VS15").SetActive(false);
            FindChild("SPRITE.VS30").SetActive(false);
            FindChild("SPRITE.VS50").SetActive(false);

            SetLamp(playerCount);
        }

        private void BuildButton()
        {
            UIEventListener.Get(FindChild("BT.DisableBattle")).onClick += OnDisableBattle;
            UIEventListener.Get(FindChild("BT.VS5")).onClick += OnClickLamp5;
            UIEventListener.Get(FindChild("BT.VS15")).onClick += OnClickLamp15;
            UIEventListener.Get(FindChild("BT.VS30")).onClick += OnClickLamp30;
            UIEventListener.Get(FindChild("BT.VS50")).onClick += OnClickLamp50;

            // These handlers are added with += rather than assigned, unlike the row classes, which
            // assign onClick.
            UIEventListener.Get(FindChild("BT.SettingOK")).onClick += OnClickOK;
            UIEventListener.Get(FindChild("BT.ClosePopup")).onClick += OnClickClose;
        }

        private void UpdateTime()
        {
            string battleTimeString = Localize.POOL.Create("BATTLE_TIME").ToString();
            string settingTimeString = Localize.POOL.Create("BATTLE_SETTING_TIME").ToString();
            // The prefix depends on whether a battle is running; the manager's Timer value is
            // appended to it.
            string timeText = CrewBattleManager.INST.IsBattle ? battleTimeString : settingTimeString;

            FindChild<UILabel>("LABEL.CurrentTime").text = timeText + CrewBattleManager.INST.Timer;
        }

        private void OnDisableBattle(GameObject go)
        {
            SetLamp("SPRITE.DisableBattle");
            playerCount = 0;
        }

        private void OnClickLamp5(GameObject go)
        {
            SetLamp("SPRITE.VS5");
            playerCount = 5;
        }

        private void OnClickLamp15(GameObject go)
        {
            SetLamp("SPRITE.VS15");
            playerCount = 15;
        }

        private void OnClickLamp30(GameObject go)
        {
            SetLamp("SPRITE.VS30");
            playerCount = 30;
        }

        private void OnClickLamp50(GameObject go)
        {
            SetLamp("SPRITE.VS50");
            playerCount = 50;
        }

        /// <summary>
        /// Sends whatever size is currently selected; the popup closes only after a successful
        /// reply and its message box.
        /// </summary>
        private void OnClickOK(GameObject go)
        {
            SetGuildBattleTypeReq request = SetGuildBattleTypeReq.Instance();
            request.battletype = playerCount;
            Proxy.Send(request, false);
        }

        private void OnClickClose(GameObject go)
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Maps a size to its lamp name; any value outside 0, 5, 15, 30 and 50 lights the VS5 lamp.
        /// </summary>
        private void SetLamp(long count)
        {
            switch (count)
            {
                case 0:
                    SetLamp("SPRITE.DisableBattle");
                    break;
                case 5:
                    SetLamp("SPRITE.VS5");
                    break;
                case 15:
                    SetLamp("SPRITE.VS15");
                    break;
                case 30:
                    SetLamp("SPRITE.VS30");
                    break;
                case 50:
                    SetLamp("SPRITE.VS50");
                    break;
                default:
                    SetLamp("SPRITE.VS5");
                    break;
            }
        }

        /// <summary>
        /// Keeps exactly one lamp lit after the first call: the previous one is switched off and
        /// the new one becomes prevLamp.
        /// </summary>
        private void SetLamp(string lampName)
        {
            if (null != prevLamp)
            {
                prevLamp.SetActive(false);
            }

            GameObject targetLamp = FindChild(lampName);
            targetLamp.SetActive(true);

            prevLamp = targetLamp;
        }
    }
}
