/*
 * Collects the game's enumerations and one constant class as nested types of Define, which derives
 * from MonoBehaviour but declares no members of its own. Most enums name the action codes that
 * events carry. For example, DecalRenderTex reads DecalInfoAction to queue or release decals, and
 * sets it to DrawDecal to announce a finished texture. Most enums start at None = 0, so a field
 * left at its default reads as None. Several enums number their members implicitly, so inserting
 * or reordering a member changes the value of each member after it.
 */
using System;

namespace RALNEZO
{
    /// <summary>
    /// Code refers to these types through the class name, as in Define.DecalInfoAction.CreateDecal
    /// in DecalRenderTex.
    /// </summary>
    public class Define:UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Result code of a server answer (errorcode); 0 is success, as Proxy reads it.
        /// </summary>
        public enum RES_CODE
        {
            SUCCEEDED = 0,
        }

        /// <summary>
        /// The values are written out, so reordering the members leaves each number unchanged.
        /// </summary>
        public enum Scene
        {
            None = 0,
            Login = 1,
            Lobby = 2,
            Ingame = 3,
            Patch = 4,
        }

        /// <summary>
        /// The members run from 0 to 41 with no gaps.
        /// </summary>
        public enum Contents
        {
            None = 0,
            Vehicle = 1,
            Character = 2,
            Item = 3,
            VehicleList = 4,
            MultiPlayerVehicleList = 5,
            CharacterList = 6,
            ItemList = 7,
            MultiPlayerItemList = 8,
            QuestList = 9,
            Quest = 10,
            StageList = 11,
            Stage = 12,
            WorldList = 13,
            World = 14,
            Normal = 15,
            MyAccount = 16,
            OtherAccount = 17,
            Channel = 18,
            CouponCode = 19,
            MainVehicle = 20,
            MainCharacter = 21,
            MainItem = 22,
            Friend = 23,
            FriendList = 24,
            Stranger = 25,
            StrangerList = 26,
            Message = 27,
            MessageList = 28,
            Stamina = 29,
            Mito = 30,
            Cash = 31,
            Random = 32,
            Banner = 33,
            MainMission = 34,
            MainMissionList = 35,
            DailyMission = 36,
            DailyMissionList = 37,
            Crew = 38,
            CrewBattle = 39,
            ServerRanking = 40,
            StageRanking = 41,
        }

        public enum Quest
        {
            None = 0,
            Distance = 1,
            KillHUV = 2,
            Score = 3,
            Combo = 4,
            Coin = 5,
            Drift = 6,
            Dodge = 7,
            Collisions = 8,
        }

        /// <summary>
        /// ShopDecoration is 6, while ShopDecorationPaint through ShopDecorationBoost are 16 to 19,
        /// so the decoration pages do not form one continuous range of numbers.
        /// </summary>
        public enum AbilityPage
        {
            None = 0,
            LobbyMainVehicle = 1,
            LobbyMainCharacter = 2,
            GarageVehicle = 3,
            GarageCharacter = 4,
            ShopVehicle = 5,
            ShopDecoration = 6,
            ShopCharacter = 7,
            RankCharacter = 8,
            RankAccount = 9,
            ManufactureBaseVehicle = 10,
            ManufactureMaterialVehicle = 11,
            ShopItem = 12,
            RankMyAccount = 13,
            ShopGachaPopup = 14,
            AccountInfo = 15,
            ShopDecorationPaint = 16,
            ShopDecorationDecal = 17,
            ShopDecorationLight = 18,
            ShopDecorationBoost = 19,
            GarageParts = 20,
        }

        /// <summary>
        /// The modes are numbered 1 to 4, with None as 0.
        /// </summary>
        public enum IngameType
        {
            None = 0,
            StoryMode = 1,
            PvpMode = 2,
            BossMode = 3,
            CrewBattleMode = 4,
        }

        /// <summary>
        /// The three drift grades are 5, 6 and 7, rising from BadDrift to PerfectDrift.
        /// </summary>
        public enum UserInput
        {
            None = 0,
            Straight = 1,
            LeftTurn = 2,
            RightTurn = 3,
            Booster = 4,
            BadDrift = 5,
            NormalDrift = 6,
            PerfectDrift = 7,
            EngineToggle = 8,
            GamePause = 9,
        }

        public enum ColState
        {
            None = 0,
            Enter = 1,
            Stay = 2,
            Exit = 3,
        }

        /// <summary>
        /// There is no None member: Low is 0, so an unset Quality reads as Low.
        /// </summary>
        public enum Quality
        {
            Low = 0,
            High = 1,
        }

        public enum PopupAction
        {
            None = 0,
            YES = 1,
            NO = 2,
        }
        
        public enum ScrollSlotAction
        {
            None = 0,
            SendSlotData = 1,
            AddSlot = 2,
        }

        public enum StageState
        {
            None = 0,	// 진행 안됨.
            Played = 1,	// 진행중
            Cleared = 2,// 클리어
            /// <summary>
            /// Played and not cleared. Failed and NonClear share the value, so they are equal.
            /// </summary>
            Failed = 3,
            NonClear = 3,
        }

        [Flags]
        public enum Track
        {
            /// <summary>
            /// Because None is 0, HasFlag(Track.None) is true for every value.
            /// </summary>
            None = 0,
            Right = 1 << 2,
            Left = 1 << 3,
            Short = 1 << 4,
            Long = 1 << 5,
            Line = 1 << 1,
            Arc = 1 << 6,
            LineArc = 1 << 7,

            /// <summary>
            /// Straight is 1 &lt;&lt; 1, the same value as Line, so the two names are equal and a
            /// flag test for one also matches the other.
            /// </summary>
            Straight = 1 << 1,
            /// <summary>
            /// These combinations use + rather than |, which gives the same result only because
            /// each part is a distinct single bit. ShortRight is 16 + 64 + 4 = 84 and LineLongLeft
            /// is 128 + 32 + 8 = 168. The test (track &amp; Track.Arc) != 0 matches only the four
            /// Short and Long combinations; the Line variants carry LineArc instead.
            /// </summary>
            ShortRight = Short + Arc + Right,
            ShortLeft = Short + Arc + Left,
            LongRight = Long + Arc + Right,
            LongLeft = Long + Arc + Left,
            LineShortRight = LineArc + Short + Right,
            LineShortLeft = LineArc + Short + Left,
            LineLongRight = LineArc + Long + Right,
            LineLongLeft = LineArc + Long + Left,
        }
        
        /// <summary>
        /// Explicit values 1 to 7 follow None.
        /// </summary>
        public enum Car
        {
            None = 0,
            Player = 1,
            Friend = 2,
            Traffic = 3,
            HUV = 4,
            BOSS = 5,
            COMMON = 6,
            RIVAL = 7,
        }
        
        /// <summary>
        /// Implicit numbering from Root = 0 gives Coordinate 1 through etc 6.
        /// </summary>
        public enum Attachement
        {
            Root = 0,
            Coordinate,
            HeadlightLeft,
            HeadlightRight,
            RightWheel,
            LeftWheel,
            etc
        }
        
        public enum Drift
        {
            None = 0,
            OnEntrance = 1,
            ShortOnCenter = 2,
        }
        
        /// <summary>
        /// RightLeft (3) and LeftRight (4) are values of their own, not Right | Left, because this
        /// enum is not a flags set.
        /// </summary>
        public enum DriftDirection
        {
            None = 0,
            Right = 1,
            Left = 2,
            RightLeft = 3,
            LeftRight = 4,
        }
        
        public enum BoosterType
        {
            None = 0,
            Instant = 1,
            Manual = 2,
            SkidRush = 3,
            UsableItem = 4,
        }
        
        public enum LobbyState
        {
            None= 0,
            Register = 1,
            Login = 2,
            UserInfo = 3,
        }
        
        /// <summary>
        /// Only None is numbered here; the rest count up from 1 in declaration order, so
        /// AchieveOpen is 1, StageOpen 26, ClosePanel 27 and OpenCrew 29. Blank lines between the
        /// groups do not affect the numbering.
        /// </summary>
        public enum LobbyAction
        {
            None = 0,

            AchieveOpen,
            AchieveUpdate,

            BossOpen,

            CarInfoUpdate,

            ChattingOpen,
            ChattingUpdate,

            CharacterInfoUpdate,

            FriendOpen,
            FriendUpdate,

            GarageOpen,
            GarageUpdate,

            InventoryOpen,
            InventoryUpdate,

            NoticeOpen,
            NoticeUpdate,
            MessageOpen,
            MessageUpdate,

            ManufactureOpen,
            ManufactureUpdate,

            OptionOpen,

            PresentOpen,

            RankOpen,
            RackUpdate,

            ShopOpen,
            ShopUpdate,

            StageOpen,

            ClosePanel,

            OpenNotice,

            OpenCrew,
        }
        
        public enum NoticeAction
        {
            None = 0,
            ClosePanel = 1,
        }
        
        /// <summary>
        /// Implicit numbering gives ClosePanel 1, EquipVehicle 5, EquipParts 15 and
        /// PartsRetrofitOpend 20.
        /// </summary>
        public enum GarageAction
        {
            None = 0,

            ClosePanel,
            VehiclePanelOpened,
            CharacterPanelOpened,

            EquipCharacter,
            EquipVehicle,

            SellCharacter,
            SellVehicle,

            PreviewCharacter,
            PreviewVehicle,

            PartsInventroyOpen,
            PartsInventroyClose,

            PartsSelectOn,
            PartsSelectOff,

            KeySelect,
            EquipParts,

            OpenSynthesis,
            VehicleSelected,

            StartSynthesis,
            EndSynthesis,

            PartsRetrofitOpend,
        }

        public enum GarageInfoEvent
        {
            None = 0,
            UIVehicleButtonLeft = 1,
            UIVehicleButtonRight = 2,
            UIGarageInfo = 3,
            CreateVehicle = 4,
        }

        public enum InventoryAction
        {
            None = 0,
            ClosePanel = 1,
            AddInven = 2,
            UpdateInven = 3,
        }
        
        /// <summary>
        /// Implicit numbering gives ClosePanel 1 through Reward 10. AcceptFriend (6) and Accept (8)
        /// are separate values.
        /// </summary>
        public enum FriendAction
        {
            None = 0,

            ClosePanel,

            FriendList,
            Recommander,
            SuggestUser,

            InviteFriend,
            AcceptFriend,

            Delete,
            Accept,
            Request,

            // Reward
            Reward,
    }
        
        public enum ChattingAction
        {
    	    None = 0,
    	    /// <summary>
    	    /// Implicit numbering makes ClosePanel 1, as it is in MessageAction.
    	    /// </summary>
    	    ClosePanel,
        }

        public enum ChatAction
        {
            None = 0,
            InLobby = 1,
            Init = 2,
            Add = 3,
        }
        
        public enum MessageAction
        {
            None = 0,
            ClosePanel,
        }
        
        /// <summary>
        /// The values are not in declaration order: Distance_NotUse is 1 and Score_NotUse is 2.
        /// None is -1, so 0 is not a named value.
        /// </summary>
        /// <summary>
        /// The ranking types of RankingRes.ranktype that are not a RankType: the crew ranking by
        /// level is the crew tab's board (RankType.CrewScore).
        /// </summary>
        public enum RANKINGTYPE
        {
            CREWLEVEL = 7,
        }

        /// <summary>
        /// NotifyEventRes.eventtype values that receivers compare with the packet's number.
        /// </summary>
        public static class EventType
        {
            /// <summary>
            /// The cast gives the long value 1, so it compares with a long eventtype without a
            /// further cast; being a const, it is inlined wherever it is used.
            /// </summary>
            public const long DAILY = (long)NotifyEventType.DailyMission;
        }

        public enum RankType
        {
            None = -1,

            Score_NotUse = 2,
            Distance_NotUse = 1,
            HUV_NotUse = 3,

            Boss = 4,

            NormalScore = 5,
            PVPScore = 6,
            /// <summary>
            /// CrewScore is 7, the same number as RANKINGTYPE.CREWLEVEL.
            /// </summary>
            CrewScore = 7,
        }
        
        /// <summary>
        /// Implicit numbering gives ClosePanel 1, NormalScore 2, PvpScore 3, FriendRank 4,
        /// TotalRank 5 and CrewRank 6. These do not match RankType, where NormalScore is 5, so a
        /// cast between the two enums does not map like-named members onto each other.
        /// </summary>
        public enum RankAction
        {
            None = 0,

            ClosePanel,

            NormalScore,
            PvpScore,
            FriendRank,
            TotalRank,
            CrewRank,
        }
        
        /// <summary>
        /// Implicit numbering gives OpenVehicles 1 through OpenGatha 6, then ClosePanel 7 and
        /// OnMessageBox 8.
        /// </summary>
        public enum ShopAction
        {
            None = 0,

            OpenVehicles,
            OpenCharacters,
            OpenDecoration,
            OpenItems,
            OpenCash,
            OpenGatha,

            ClosePanel,

            OnMessageBox,
        }
        
        public enum ShopCharAction
        {
            None = 0,
            Prev = 1,
            Next = 2,
        }
        
        /// <summary>
        /// After Buy = 4 the numbering continues implicitly: TryUpgrade 5, Upgrade 6,
        /// TryManufactory 7, Manufactory 8, Select 9 and SelectOff 10. The #region lines only fold
        /// the editor view and do not affect the values.
        /// </summary>
        public enum TradeAction
        {
            None = 0,
#region [trade]
            TrySell = 1,
            Sell = 2,

            TryBuy = 3,
            Buy = 4,

            TryUpgrade,
            Upgrade,

            TryManufactory,
            Manufactory,
#endregion
#region [trade] change parts
            Select,
            SelectOff,
#endregion
        }
        
        /// <summary>
        /// DecalRenderTex queues a request on CreateDecal and frees the vehicle's texture on
        /// ReleaseDecal. It raises DrawDecal itself, with the finished texture, once a queued
        /// request has rendered, and it ignores DrawDecal and None when it receives them.
        /// </summary>
        public enum DecalInfoAction
        {
            None = 0,
            CreateDecal = 1,
            DrawDecal = 2,
            ReleaseDecal = 3,
        }
        
        public enum UserInfoAction
        {
            None = 0,

            UserInfo = 1,
        }
        
        public enum FullScreenAction
        {
            None = 0,

            CarPanelOpen = 1,
            CarPanelClose = 2,
            CarTouchScreen = 3,

            CharacterPanelOpen = 4,
            CharacterPanelClose = 5,
            CharacterTouchScreen = 6,

            StartDrag = 7,
            Dragging = 8,
            EndDrag = 9,
        }
        
        public enum OptionAction
        {
            None = 0,
            ClosePanel = 1,
            OpenPanel = 2,

            QuickDevSetting = 3,

            SFXVolume = 4,
            BGMVolume = 5,
        }
        
        /// <summary>
        /// From Register = 2 the rest count on: NickNameIsNotRegistered 3, NicknameRegisterSucceed
        /// 4 and NicknameRegisterFailed 5.
        /// </summary>
        public enum NetworkStateAction
        {
            None = 0,

            LoadCompleted = 1,

            Register = 2,
            NickNameIsNotRegistered,
            NicknameRegisterSucceed,
            NicknameRegisterFailed
        }
        
        public enum DailyAttendAction
        {
            None = 0,
            Close = 1,
        }

        public enum FacebookAction
        {
            None = 0,
            Login = 1,
            Logout = 2,
            AppRequestFriendList = 3,
            FeedDialog = 4,
            ScreenShot = 5,
            API = 6,
            LoginRes = 7,
        }

        /// <summary>
        /// FxType and EffectType number similar effects differently: FxType.LevelUp is 20 but
        /// EffectType.LEVELUP is 10, so values cannot be cast from one enum to the other.
        /// </summary>
        public enum FxType
        {
            None = 0,
            PlayerSkidSound = 1,
            PlayerBooster = 2,
            HuvWarning = 3,
            HuvEngine = 4,
            HuvSkid = 5,
            TrafficEngine = 6,
            TrafficHonk = 7,
            DriftBad = 8,
            DriftGood = 9,
            DriftPerfect = 10,
            HitVehicle = 11,
            HitGuardRailLeft = 12,
            HitGuardRailRight = 13,
            RandomBoxDestroy = 14,
            CoinDestroy = 15,
            Magnet = 16,
            ShieldStart = 17,
            ShieldDestroy = 18,
            SkidRush = 19,
            LevelUp = 20,
            Combo = 21,
            CallsignRing = 22,
            FuelWarning = 23,
            WindFlow = 24,
            SKIDMARK = 25,
            WHEELSMOKE = 26,
            PlayerJump = 27,
            WHEELSPARK = 28,
            CarDodge = 29,
        }

        public enum EffectType
        {
            NONE = 0,
            DRIFT = 1,
            DRIFT_FAIL = 2,
            DRIFT_GOOD = 3,
            DRIFT_PERFECT = 4,
            COMBO = 5,
            HIT = 6,

            PlayerBoosterSound = 7,
            CALLSIGN_RING = 8,
            FUEL_EMPTY = 9,
            LEVELUP = 10,
            PLAYER_ENGINE = 11,
            TRAFFIC_ENGINE = 12,
            HUV_WARNING = 13,
            WINDFLOW = 14,
            JUMP = 15,
            BGM = 16,
            SKIDMARK = 17,
            WHEELSMOKE = 18,
            TRAFFIC_HONK = 19,
            COIN_GET = 20,
            ITEMBOX_GET = 21,
            GOGOGO = 22,

            /// <summary>
            /// The gacha results 23 to 26 and the item gacha results 38 and 39 are not adjacent.
            /// </summary>
            GACHA_EFFECT = 23,
            GACHA_NORMAL = 24,
            GACHA_RARE = 25,
            GACHA_SUPERRARE = 26,

            SYNTH_UPGRADE_SUCCESS = 27,
            SYNTH_UPGRADE_FAIL = 28,

            COUNTDOWN = 29,
            GAMEOVER = 30,
            GEAR_UP = 31,
            GEAR_DOWN = 32,
            BOOST_READY = 33,
            GATE_PASS = 34,
            VOICE_SKIDRUSH = 35,
            VOICE_BOOST = 36,
            HIT_HUV = 37,
            GACHA_ITEM_NORMAL = 38,
            GACHA_ITEM_RARE = 39,
        }

        public enum ConsoleAction
        {
            None = 0,

            Open = 1,
            Close = 2,
            CommandInput = 3,
            CommandOutput = 4,
            RemoteInput = 5,
        }

        public enum BossAction
        {
            None = 0,

            ClosePanel = 1,
        }

        public enum AchieveAction
        {
            None = 0,

            ClosePanel = 1,

            DailyMission = 2,

            MainMission = 3,
        }

        public enum PresentAction
        {
            None = 0,
            ClosePanel = 1,
        }

        public enum NoticeEventAction
        {
            None = 0,
            Button = 1,
            Close = 2,
        }

        /// <summary>
        /// GetDecorationAction and SetDecorationAction give the same numbers (1 to 5) to the same
        /// names, so a value cast from one to the other lands on the like-named member.
        /// </summary>
        public enum GetDecorationAction
        {
            None = 0,
            CarPaint = 1,
            CarDecal = 2,
            CarDecalColor = 3,
            CarLight = 4,
            CarMuffler = 5,
        }

        public enum SetDecorationAction
        {
            None = 0,
            CarPaint = 1,
            CarDecal = 2,
            CarDecalColor = 3,
            CarLight = 4,
            CarMuffler = 5,
        }

        public enum CinematicAction
        {
            None = 0,
            Play = 1,
            Stop = 2,
            End = 3,
        }

        public enum BubbleImageType
        {
            None = 0,

            New = 1,

            InGameEvent = 2,

            DailyMission = 3,
        }

        /// <summary>
        /// Explicit values 0 to 14, with adjacent pairs for the cameras (8, 9), the animation (10,
        /// 11) and the active state (13, 14).
        /// </summary>
        public enum GachaMachineAction
        {
            None = 0,

            MitoMachineButton = 1,
            CashMachineButton = 2,
            Cash10MachineButton = 3,

            CashGachaInfoButton = 4,
            MitoGachaInfoButton = 5,

            GachaCarInfo = 6,
            GachaItemInfo = 7,

            StandCam = 8,
            AnimationCam = 9,

            AnimaitonPlay = 10,
            AnimaitonStop = 11,

            FailedPopup = 12,

            SetActiveFalse = 13,
            SetActiveTrue = 14,
        }

        /// <summary>
        /// Values 1 to 12 run in sequence, while RegisterCrew stands apart at 10001.
        /// EventType.DAILY is derived from DailyMission here.
        /// </summary>
        public enum NotifyEventType
        {
            None = 0,
            DailyMission = 1,
            MainMission = 2,

            RankingReward = 3,
            AttendenceChain = 4,
            LoginReward = 5,

            Banner = 6,

            UpdateMainMission = 7,

            ChangeChatChannel = 8,

            VehicleUpgrade = 9,
            VehicleGacha = 10,

            PartsUpgrade = 11,
            CrewCommission = 12,
            
            RegisterCrew = 10001,
        }

        /// <summary>
        /// A crew member's permission as the server gives it: below Pending the player is in no
        /// crew, Pending has applied, and Driver and up are members. The join screens name the
        /// applicant Guest (it sees only the crew it applied to, with its cancel button).
        /// </summary>
        public enum CrewGrade
        {
            Guest = 2,
            /// <summary>
            /// Guest and Pending are both 2, so comparisons cannot tell them apart, a switch cannot
            /// list both as case labels, and ToString may return either name.
            /// </summary>
            Pending = 2,
            Driver = 3,
            Manager = 4,
            Master = 5,
        }

        public enum CrewAction
        {
            None = 0,

            Close,

            OpenJoinCrew,
            OpenCrewPage,
            OpenCreateCrewPopup,
            OpenSetPlayerPopup,
            OpenCrewBattlePage,

            CurrentBattlePage,
            HitoryBattlePage,

            StartCrewBattle,

            /// <summary>
            /// Implicit numbering gives Close 1, OpenJoinCrew 2, OpenCrewBattlePage 6,
            /// StartCrewBattle 9, Crew 10 and Guide 11.
            /// </summary>
            Crew,
            Guide,
            // The crew tabs' toggles (CrewToggleButton), each keyed by the action that its page comes up under.
            ToggleCrew = Crew,
            /// <summary>
            /// The aliases add no new numbers: ToggleCrew is 10 and ToggleCrewBattle is 6, so a
            /// switch cannot have case labels for both an alias and its target.
            /// </summary>
            ToggleCrewBattle = OpenCrewBattlePage,
        }

        public enum ShopColorCustomAction
        {
            None = 0,
            DefaultColor = 1,
            SavedColor = 2,
            Close = 3,
            CustomizeColorList = 4,
        }

        /// <summary>
        /// There is no None member: OnFather is 0 and the default, followed by OnFar 1 through
        /// OnCross 5.
        /// </summary>
        public enum ObjectPositionLayer
        {
            OnFather,
            OnFar,
            OnNear,
            OnEdge,
            OnInside,
            OnCross,
        }

        public enum PauseAction
        {
            None = 0,

            Open = 1,
            Close = 2,
        }

        /// <summary>
        /// Implicit numbering gives ClosePanel 1, NormalWorldSelected 2, OpenNormalEquipment 6,
        /// EventWorldSelected 7, OpenEventEquipment 11, CloseNationDialog 12, OpenStageMode 14 and
        /// OpenPVPWorld 17.
        /// </summary>
        public enum StageAction
        {
            None = 0,

            ClosePanel,

            NormalWorldSelected,
            NormalStageSelected,

            OpenNormalWorld,
            OpenNormalNation,
            OpenNormalEquipment,

            EventWorldSelected,
            EventStageSelected,

            OpenEventWorld,
            OpenEventNation,
            OpenEventEquipment,

            CloseNationDialog,
            CloseEquiqDialog,

            OpenStageMode,
            CloseStoryMode,
            
            ClosePvpMode,
            OpenPVPWorld,
        }
    }
}
