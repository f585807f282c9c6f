/*
 * Forwards steering input to the player and handles the back key. While enabled, it registers for
 * SteeringWheel events and passes each event's input to PlayerStock.Inst.OnUserInput. Each OnGUI
 * pass sizes bold button and label fonts to 2% of the screen width and calls ButtonControll. On
 * Android or the Windows editor, ButtonControll runs EscapeState.EXECUTE when Escape is released.
 * Inst holds the single instance: it is asserted empty in Awake and cleared in OnDestroy.
 */
using UnityEngine;

namespace RALNEZO {
    using Content.Helper;
    using Content.Flyweight;

    /// <summary>
    /// input interface manage class
    /// </summary>
    public class UserInterface : MonoBehaviour, EventManager.IHandler {
        public static UserInterface Inst = null;

        void Awake() {
            // A second instance fails the assert before it can replace Inst.
            Evaluation.ASSERT(null == Inst);
            Inst = this;
        }

        void Start() {
        }

        void OnEnable() {
            // Registration follows the enabled state, so a disabled UserInterface stops forwarding
            // steering input.
            SteeringWheel.Register(this);
        }

        void OnDisable() {
            SteeringWheel.Unregister(this);
        }

        #region EventManager.IHandler
        public void OnEvent(IEvent iEvent) {
            // The exact type is compared, so subclasses of SteeringWheel are not forwarded.
            if (iEvent.GetType() == typeof(SteeringWheel)) {
                var wheel = iEvent as SteeringWheel;
                PlayerStock.Inst.OnUserInput(wheel.input);
            }
        }

        #endregion EventManager.IHandler

        void OnDestroy() {
            Inst = null;
        }

        void OnGUI()
        {
            GUI.skin.button.fontStyle = FontStyle.Bold;
            // Example: a screen 1280 pixels wide gives 25.6, rounded to a font size of 26.
            GUI.skin.button.fontSize = Mathf.RoundToInt(Screen.width * 0.02f);
            GUI.skin.label.fontStyle = FontStyle.Bold;
            GUI.skin.label.fontSize = Mathf.RoundToInt(Screen.width * 0.02f);

            ButtonControll();
        }
        


        /// <summary>
        /// Draws the combo, boost and speed figures in a box 30% of the screen wide and high,
        /// starting halfway down the left edge.
        /// </summary>
        void PlayerStatusInfo()
        {
            PlayerStock player = PlayerStock.Inst;
            int maxComboCount = MonoSingletonUndying<Pref>.Inst.combo.maxCombo;
            int maxObsCount = MonoSingletonUndying<Pref>.Inst.player.booster.maxBooster;
            // Speeds use the "f" fixed-point format, while combo and boost counts are shown as
            // whole values against their Pref maximums.
            string info = " Combo : " + player.CurComboCount  + " / " + maxComboCount +
                          "\n Boost : " + player.CurBooster + " / " + maxObsCount +
                          "\n Speed : " + player.curSpeed.ToString("f") + " / " + player.maxSpeed.ToString("f");

            float w = Screen.width * 0.3f;
            float h = Screen.height * 0.3f;

            GUI.Label(new Rect(0, Screen.height * 0.5f, w, h), info);
        }
        void TrafficStatusInfo()
        {
            uint curTraffic = TrafficManager.Inst.CurTrafficCount;
            int maxTraffic = MonoSingletonUndying<Pref>.Inst.trafficCreation.trafficCount;
            string info = " Traffic Count : " + curTraffic + " / " + maxTraffic;

            float w = Screen.width * 0.3f;
            float h = Screen.height * 0.3f;

            // Placed at 70% of the screen height, below the player status box.
            GUI.Label(new Rect(0, Screen.height * 0.7f, w, h), info);
        }

        void Reflection()
        {
        }

        #region Back Key & Button Control
        /// <summary>
        /// Called every OnGUI pass, which can run several times per frame; GetKeyUp is true for the
        /// whole frame, so the key is read only on the repaint pass.
        /// </summary>
        void ButtonControll()
        {
            this.Reflection();
            // The back key is handled only on Android and in the Windows editor; other platforms
            // never reach EscapeState here.
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Event.current.type == EventType.Repaint && Input.GetKeyUp(KeyCode.Escape))
                {
                    EscapeState.EXECUTE();
                }
            }
        }
        #endregion Back Key & Button Control
    }
}
