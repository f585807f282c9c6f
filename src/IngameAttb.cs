/*
 * Holds what the ingame scene needs from the chosen game mode and restores dev debug switches
 * afterwards. Mode-specific data such as the race buddy, usable items and rivals is read through
 * the current mode; it comes back as 0 or null when the mode type does not match. When a
 * SceneLoadCompleted event reports the lobby, Clear writes the saved debug flags back to DevSetup,
 * blanks the car name, and clears and drops the mode.
 */
using RALNEZO.GameMode;
using RALNEZO.Content.Instance;

#region using

using System.Collections.Generic;

#endregion

namespace RALNEZO
{
    /// <summary>
    /// 인게임 넘어갈 때 필요한 정보 (ModeData 정제)
    /// </summary>
    public class IngameAttb : MonoSingletonUndyingPassive<IngameAttb>, EventManager.IHandler
    {
        /// <summary>
        /// Reading any of the three flags before it is set throws InvalidOperationException,
        /// because the null field is cast to bool; Clear sets them back to null.
        /// </summary>
        public bool WasEnableHUV { get { return (bool)wasEnableHUV; } set { wasEnableHUV = value; } }

        public bool WasEnableRandomBox { get { return (bool)wasEnableRandomBox; } set { wasEnableRandomBox = value; } }

        public bool WasEnableCheckPoint { get { return (bool)wasEnableCheckPoint; } set { wasEnableCheckPoint = value; } }

        public string PlayerCarName { get { return playerCarName; } set { playerCarName = value; } }

        public Define.IngameType Type
        {
            // With no mode, the type is the enum's default value.
            get { return CurrentMode == null ? default(Define.IngameType) : CurrentMode.Type; }
        }

        public IGameMode CurrentMode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
                Pref.Inst.ExtractStageData();
            }
        }

        public IStage IStageInst
        {
            get {
                return null == mode ? null : mode.StageInst;
            }
        }

        /// <summary>
        /// Returns 0 for every mode type other than StoryMode.
        /// </summary>
        public long RaceBuddy
        {
            get
            {
                if (Type != Define.IngameType.StoryMode)
                    return 0;

                var modeIMP = (mode as StoryMode);
                return modeIMP.RaceBuddy;
            }
        }

        public IList<string> UsableItems
        {
            get
            {
                if (Type != Define.IngameType.StoryMode)
                    return null;

                var modeIMP = (mode as StoryMode);
                return modeIMP.UsableItems;
            }
        }

        public IList<Account> Rivals
        {
            get
            {
                if (Type != Define.IngameType.PvpMode)
                    return null;

                // Returns PVPMode's read-only view, so callers cannot add rivals through it.
                var modeIMP = (mode as PVPMode);
                return modeIMP.Rivals;
            }
        }

        #region internal data member
        bool? wasEnableHUV;
        bool? wasEnableRandomBox;
        bool? wasEnableCheckPoint;
        /// <summary>
        /// Starts as "dev", but Clear sets it to an empty string, not back to "dev".
        /// </summary>
        string playerCarName = "dev";
        IGameMode mode;
        #endregion

        #region interface EventManager.IHandler
        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is SceneLoadCompleted)
            {
                SceneLoadCompleted evt = iEvent as SceneLoadCompleted;
                if (evt.scene == Define.Scene.Lobby)
                    Clear();
            }
        }
        #endregion

        /// <summary>
        /// A flag left null was never saved, so its debug setting stays as it is.
        /// </summary>
        private void Clear()
        {
            if (wasEnableHUV != null)
            {
                DevSetup.Inst.dev.debug.enableHUV = (bool)wasEnableHUV;
                wasEnableHUV = null;
            }

            if (wasEnableRandomBox != null)
            {
                DevSetup.Inst.dev.debug.enableRandomBox = (bool)wasEnableRandomBox;
                wasEnableRandomBox = null;
            }

            if (wasEnableCheckPoint != null)
            {
                DevSetup.Inst.dev.debug.enableCheckPoint = (bool)wasEnableCheckPoint;
                wasEnableCheckPoint = null;
            }

            playerCarName = string.Empty;

            if (mode != null)
            {
                mode.Clear();
                mode = null;
            }
        }

        void Awake()
        {
            SceneLoadCompleted.Register(this);
        }

        void OnDestroy()
        {
            SceneLoadCompleted.Unregister(this);
        }
    }
}
