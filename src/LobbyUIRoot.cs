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

        void Start()
        {
            // The lobby's main view, and over it the main frame (cash, mito, stamina, the panel's title).
            AppendSimplePanel("UILobby", "UI/UILobby/00Lobby/LobbyMainPanel", "LobbyMain");
            AppendSimplePanel("UILobby", "UI/UILobby/00Lobby/MainFramePanel", "MainFrame");
            DoLoad(Loading.Cat.Lobby);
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
            // The stage panel: the worlds, a nation's stage list and the equipment screen.
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.StageOpen, "UI/UILobby/Stage/StagePanel");
            // crew
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.OpenCrew, "UI/UILobby/Crew/CrewUIManager");
            loader.Register(typeof(CrewActionEvent), (int)Define.CrewAction.Guide, "UI/UILobby/Crew/CrewJoinPanel");
            loader.Register(typeof(CrewActionEvent), (int)Define.CrewAction.Crew, "UI/UILobby/Crew/CrewPanel");
            loader.Register(typeof(CrewActionEvent), (int)Define.CrewAction.OpenCrewBattlePage, "UI/UILobby/Crew/CrewBattleMonitor");
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.RankOpen, "UI/UILobby/Rank/RankPanel");
            // The friend screen and its tabs.
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.FriendOpen, "UI/UILobby/06Friend/FriendPanel.prefab");
            loader.Register(typeof(FriendEvent), (int)Define.FriendAction.FriendList, "UI/UILobby/06Friend/FriendListPanel.prefab");
            loader.Register(typeof(FriendEvent), (int)Define.FriendAction.SuggestUser, "UI/UILobby/06Friend/AddPlayerPanel.prefab");
            loader.Register(typeof(FriendEvent), (int)Define.FriendAction.AcceptFriend, "UI/UILobby/06Friend/RequestFriendPanel.prefab");
            loader.Register(typeof(FriendEvent), (int)Define.FriendAction.Recommander, "UI/UILobby/06Friend/RecommenderPanel.prefab");
            loader.Register(typeof(FriendEvent), (int)Define.FriendAction.InviteFriend, "UI/UILobby/06Friend/InviteFriendPanel.prefab");
            // The mailbox.
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.MessageOpen, "UI/UILobby/08Message/MessagePanel.prefab");
            // The lobby chat.
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.ChattingOpen, "UI/UILobby/07Chatting/ChattingPanel.prefab");
            // Garage
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.GarageOpen, "UI/Garage/GaragePanel.prefab");
            loader.Register(typeof(GarageButtonEvent), (int)Define.GarageAction.VehiclePanelOpened, "UI/Garage/GarageCar.prefab");
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.InventoryOpen, "UI/Garage/InventoryPanel.prefab");
            loader.Register(typeof(GarageButtonEvent), (int)Define.GarageAction.PartsRetrofitOpend, "UI/Garage/PartsSynthesis.prefab");
            loader.Register(typeof(GarageButtonEvent), (int)Define.GarageAction.OpenSynthesis, "UI/Garage/CarSynthesis.prefab");
            loader.Register(typeof(ShopButtonEvent), (int)Define.ShopAction.OpenDecoration, "UI/Shop/ShopDecoPanel.prefab");
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.ShopOpen, "UI/Shop/ShopPanel.prefab");
            loader.Register(typeof(ShopButtonEvent), (int)Define.ShopAction.OpenVehicles, "UI/Shop/ShopVehiclePage.prefab");
            loader.Register(typeof(ShopButtonEvent), (int)Define.ShopAction.OpenCharacters, "UI/Shop/ShopCharacterPage.prefab");
            loader.Register(typeof(ShopButtonEvent), (int)Define.ShopAction.OpenItems, "UI/Shop/ShopItemPanel.prefab");
            loader.Register(typeof(ShopButtonEvent), (int)Define.ShopAction.OpenCash, "UI/Shop/ShopCashPanel.prefab");
            loader.Register(typeof(ShopButtonEvent), (int)Define.ShopAction.OpenGatha, "UI/Shop/ShopGachaPanel.prefab");
            // The achievement panel (its daily tab or, with extraData 1, its main tab) and its two tabs.
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.AchieveOpen, "UI/UILobby/05Achievement/AchievementPanel.prefab");
            loader.Register(typeof(AchieveButtonEvent), (int)Define.AchieveAction.DailyMission, "UI/UILobby/05Achievement/DailyMissionPanel.prefab");
            loader.Register(typeof(AchieveButtonEvent), (int)Define.AchieveAction.MainMission, "UI/UILobby/05Achievement/MainMissionPanel.prefab");
            // Options
            loader.Register(typeof(LobbyButtonEvent), (int)Define.LobbyAction.OptionOpen, "UI/UILobby/Option/OptionPanel.prefab");
        }
    }
}
