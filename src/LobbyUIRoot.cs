using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
    /// <summary>
    /// Root of the lobby scene's UI: panels opened by the lobby's buttons and the popups of
    /// PopupPrefabLoader come up under it, and UIPrefabLoader takes its views from the "UILobby"
    /// bundle while it exists. It registers, in one place, the view of each (event type, action)
    /// pair that the lobby opens.
    /// </summary>
    public class LobbyUIRoot : DCUIRoot
    {
        public static LobbyUIRoot Inst;

        protected override void _Awake()
        {
            Inst = this;
            sceneType = Define.Scene.Lobby;

            RegisterViews(MonoSingletonUndyingPassive<UIPrefabLoader>.INST);
        }

        void OnDestroy()
        {
            Inst = null;
        }

        /// <summary>
        /// The views that UIPrefabLoader loads for the lobby's button events, by the path of the
        /// view under the bundle. The first path given for a pair is kept, so registering again on
        /// the next lobby changes nothing.
        /// </summary>
        static void RegisterViews(UIPrefabLoader loader)
        {
            // crew
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.OpenCrew, "UI/UILobby/Crew/CrewUIManager");
            loader.Register(typeof(CrewActionEvent), (int)Define.CrewAction.Guide, "UI/UILobby/Crew/CrewJoinPanel");
            loader.Register(typeof(CrewActionEvent), (int)Define.CrewAction.Crew, "UI/UILobby/Crew/CrewPanel");
        }
    }
}
