/*
 * Starts a game mode once the server confirms it. A StageSelected event stores the chosen mode
 * and, when online, sends the matching start request; when offline it starts the mode at once.
 * Online, a later ContentChanged event for the stage or stage list, triggered by the start
 * response or the crew action event, fires StartGameMode with the stored mode. Returning to the
 * lobby clears and drops the mode. Handlers are registered in Awake and removed in OnDestroy.
 */
using RALNEZO.Content.Instance;
using RALNEZO.GameMode;

namespace RALNEZO
{
    public class GameModeManager : MonoSingletonUndyingPassive<GameModeManager>,
        EventManager.IHandler
    {
        /// <summary>
        /// Set only by the online path in QueryToServer and cleared when a lobby scene load
        /// completes.
        /// </summary>
        IGameMode mode;

        #region bride interface

        public IStage Stage
        {
            get { return null == mode ? null : mode.StageInst; }
        }

        #endregion

        #region unity event function
        void Awake()
        {
            StageSelected.Register(this);
            ContentChanged.Register(this);
            SceneLoadCompleted.Register(this);
        }

        void OnDestroy()
        {
            StageSelected.Unregister(this);
            ContentChanged.Unregister(this);
            SceneLoadCompleted.Unregister(this);
        }
        #endregion

        #region event interface
        public void OnEvent(IEvent iEvent)
        {
            // This block does not return, but a SceneLoadCompleted event matches neither branch
            // below, so nothing else runs for it.
            if (iEvent is SceneLoadCompleted)
            {
                SceneLoadCompleted evt = iEvent as SceneLoadCompleted;
                if(evt.scene == Define.Scene.Lobby && null != mode)
                {
                    mode.Clear();
                    mode = null;
                }
            }
            if (iEvent is StageSelected)
            {
                QueryToServer(iEvent as StageSelected);
                return;
            }
            else if (iEvent is ContentChanged)
            {
                ContentChanged evt = iEvent as ContentChanged;

                if (evt.contents == Define.Contents.Stage || evt.contents == Define.Contents.StageList)
                {
                    if (evt.triggerPacket is StartStageRes || evt.triggerPacket is PvpStartRes || evt.triggerPacket is CrewActionEvent)
                    {
                        // A start response that arrives with no stored mode is asserted and
                        // ignored instead of starting anything.
                        if (null == mode)
                        {
                            Evaluation.ASSERT(mode);
                            return;
                        }

                        StartGameMode evt2 = StartGameMode.Instance();
                        evt2.mode = mode;
                        evt2.Execute();
                    }
                    return;
                }
            }
        }
        #endregion

        #region local function

        void QueryToServer(StageSelected evt)
        {
            if (BinaryProperty.isOnline)
            {
                mode = evt.gameMode;
                // A story start also asks GMSettingListener for the event EXP boost, then sends
                // one StartStageReq carrying the race buddy, the stage ID and every usable item.
                if (mode is StoryMode)
                {
                    StoryMode storyMode = mode as StoryMode;
                    MonoSingletonUndyingPassive<GMSettingListener>.INST.ReqEventExpBoost();

                    StartStageReq packet = StartStageReq.Instance();
                    packet.friendhelp = storyMode.RaceBuddy;
                    packet.id = Content.Helper.StageHelper.ID(storyMode.StageInst);
                    for (int i = 0; i < storyMode.UsableItems.Count; ++i)
                        packet.item.Add(storyMode.UsableItems[i]);
                    Network.Proxy.Send(packet);
                }
                else if (mode is PVPMode)
                {
                    Network.Proxy.Send(PvpStartReq.Instance());
                }
                else if (mode is CrewBattleMode)
                {
                    // Crew battles start through a local crew action event rather than a packet;
                    // the ContentChanged branch above accepts a CrewActionEvent as the trigger.
                    var crewAction = CrewActionEvent.Instance();
                    crewAction.action = Define.CrewAction.StartCrewBattle;
                    crewAction.Execute();
                }
                else
                {
                    Dev.Log.Error("Unknown ingame type : " + mode.Type);
                }
            }
            else
            {
                // Offline, the mode from the event is started directly and is never stored in the
                // mode field.
                StartGameMode evt2 = StartGameMode.Instance();
                evt2.mode = evt.gameMode;
                evt2.Execute();
            }
        }
        #endregion
    }
}
