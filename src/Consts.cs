/*
 * Gathers fixed keys, ids, numbers and resource paths into one static class. Nested classes group
 * related sets: packet ids paired by request and response, signed error codes, friend, message,
 * crew and attendance states, equipment slot indices, crew score-board formats and VIP effect ids.
 * Many top-level strings are lowercase keys equal to their own field names, and many others are
 * extension-less paths under Table/ or Prefab/. Every member is a compile-time const except the
 * static Color field invisible, and C# copies const values into each place that reads them, so a
 * changed value only reaches code that is rebuilt.
 */
using UnityEngine;

namespace RALNEZO
{
	public static class Consts
	{
		/// <summary>
		/// Each value is the lowercase spelling of its own field name; renaming a field leaves the
		/// string unchanged, while editing the value changes what any comparison against it
		/// matches.
		/// </summary>
		public class Command
		{
			public const string traffic = "traffic";
			public const string admin = "admin";
			public const string log = "log";
			public const string net = "net";
			public const string drift = "drift";
			public const string api = "api";
		}

		/// <summary>
		/// Values are angle-bracketed tokens of the form &lt;Name&gt;, which sets them apart from
		/// the plain key strings elsewhere in this class; Etc follows the same form despite its
		/// capitalized field name.
		/// </summary>
		public class Tags
		{
			public const string carName = "<CarName>";
			public const string itemName = "<ItemName>";
			public const string characterName = "<CharacterName>";
			public const string characterNickname = "<CharacterNickname>";
			public const string messageBoxString = "<MessageBoxString>";
			public const string Etc = "<Etc>";
		}

		/// <summary>
		/// A slash-separated name in the form Unity uses for shader names, not a file path like the
		/// Table/ entries further down.
		/// </summary>
		public const string vehicleShaderPath = "DC/Vehicle/PlayerCompactNoGlow";

		/// <summary>
		/// invalidSessionID and initContext both hold -1, as does ErrorCode.Undefined, so a raw -1
		/// alone does not say which of them is meant; Success is 0, which lies between the positive
		/// and negative codes in ErrorCode.
		/// </summary>
		public const int invalidSessionID = -1;
		public const int initContext = -1;
		public const int Success = 0;
		public const int refreshSeasonMin = 10;

		/// <summary>
		/// The value "class" is a C# keyword and cannot serve as a field name without an @ prefix,
		/// so this field's name differs from its value while the other fields in this run match
		/// theirs.
		/// </summary>
		public const string classInfo = "class";
		public const string skill = "skill";
		public const string paint_id = "paint_id";
		public const string decal_id = "decal_id";
		public const string light_id = "light_id";
		public const string booster_id = "booster_id";
		/// <summary>
		/// The four upgrade keys follow the same speed, accel, crash, boost order as the first two
		/// rows of EquipSlot.
		/// </summary>
		public const string up_speed = "up_speed";
		public const string up_accel = "up_accel";
		public const string up_crash = "up_crash";
		public const string up_boost = "up_boost";

		public class Args
		{

		}
		/// <summary>
		/// Codes split by sign: ErrorReq and ErrorRes are positive and the rest are negative, with
		/// Success (0) in the outer class. Consts do not depend on declaration order, so
		/// NotEnoughGarage, declared after Max, is still -465.
		/// </summary>
		public class ErrorCode
		{
			public const int ErrorReq = 9;
			public const int ErrorRes = 10;

			public const int Undefined = -1;
			public const int InvalidPacket = -10;
			public const int InvalidSession = -11;
			public const int DuplicateLogin = -12;
			public const int UserNotExist = -13;
			public const int UserDeleted = -14;

			public const int RegisterFail = -401;
			public const int RegisterFailNickname = -402;

			public const int NotEnoughMito = -410;
			public const int NotEnoughtStamina = -411;

			/// <summary>
			/// At -1000 this is the lowest code in the class, so a test such as code &gt; Max holds
			/// for every other code listed here, for example -465 &gt; -1000.
			/// </summary>
			public const int Max = -1000;

			public const int NotEnoughGarage = -465;
		}

		public class Facebook
		{
			/// <summary>
			/// A Facebook Graph API path for the current user; the fields query limits the response
			/// to the id field, and the leading slash and query string are part of the value.
			/// </summary>
			public const string APIMyID = "/me?fields=id";
		}

		/// <summary>
		/// Requests and responses come in adjacent pairs, each Res one above its Req, for example
		/// LoginReq 111 and LoginRes 112. The character and car blocks step by two, so ListCarReq
		/// 171 is followed by SelectCarReq 173. DisConnect (999) and ChatReq (403) have no paired
		/// Res here. Ids are grouped by hundreds: 1xx for the register, login, user, friend,
		/// character and car packets, 4xx for chat, 5xx for the general command, and 7xx for the FB
		/// packets.
		/// </summary>
		public class PacketID
		{
			public const int RegisterReq = 101;
			public const int RegisterRes = 102;
			
			public const int LoginReq = 111;
			public const int LoginRes = 112;

			public const int FenveviaLoginReq = 113;
			public const int FenveviaLoginRes = 114;

			public const int FenveviaRegisterNicknameReq = 115;
			public const int FenveviaRegisterNicknameRes = 116;

			public const int UserInfoReq = 131;
			public const int UserInfoRes = 132;

			public const int UserItemReq = 133;
			public const int UserItemRes = 134;

			public const int FindNickNameReq = 151;
			public const int FindNickNameRes = 152;

			public const int ListFriendReq = 155;
			public const int ListFriendRes = 156;

			public const int ListCharacterReq = 161;
			public const int ListCharacterRes = 162;
			public const int SelectCharacterReq = 163;
			public const int SelectCharacterRes = 164;
			public const int BuyCharacterReq = 165;
			public const int BuyCharacterRes = 166;

			public const int ListCarReq = 171;
			public const int ListCarRes = 172;
			public const int SelectCarReq = 173;
			public const int SelectCarRes = 174;
			public const int BuyCarReq = 175;
			public const int BuyCarRes = 176;
			public const int GochaCarReq = 177;
			public const int GochaCarRes = 178;

			public const int DisConnect = 999;

			public const int GeneralCmdReq = 501;
			public const int GeneralCmdRes = 502;

			public const int ChatReq = 403;

			public const int FBMyIDReq = 701;
			public const int FBMyIDRes = 702;
            public const int FBAppFriendReq = 703;
            public const int FBAppFriendRes = 704;
        }

		public class ADAttachType
		{
			public const string Panel = "Panel";
			public const string Flag = "Flag";
			public const string Cylinder = "Cylinder";
			public const string UIPopup = "UIPopup";
		}

		/// <summary>
		/// The values are not contiguous: 1 to 5 form one run and 16 to 19 another, with nothing
		/// from 6 to 15. An array indexed by state must therefore span 0 to 19 for DoNothing to
		/// fit.
		/// </summary>
		public class FriendState
		{
			public const int Both = 1;
			public const int SendReq = 2;
			public const int RecvReq = 3;
			public const int Reject = 4;
			public const int Delete = 5;

			public const int Block = 16;
			public const int UnBlock = 17;
			public const int Memo = 18;
			public const int DoNothing = 19;
		}

		/// <summary>
		/// The values run 0 to 3 with no gaps. The value 0 is TookItemAndDelete rather than an
		/// unread state, so an int field left at its default of 0 reads as TookItemAndDelete.
		/// </summary>
		public class MessageState
		{
			public const int TookItemAndDelete = 0;
			public const int NotReaded = 1;
			public const int Readed = 2;
			public const int TookItem = 3;
		}

		public class MessageSendType
		{
			public const int Mitron = 0;
		}

		/// <summary>
		/// Lowercase snake_case values identify ranking and reward senders. Lucky100 holds the same
		/// string as PVP_Ranking, so a sender equal to one also equals the other. GM is upper case,
		/// and Attendance's value differs from its field name.
		/// </summary>
		public class MessageSender
		{
			public const string PVP_Ranking = "pvp_ranking";
			public const string Score_Ranking = "score_ranking";
            public const string Crew_Ranking = "crew_ranking";
            public const string Daily_Mission = "daily_mission";
			public const string TutorialReward = "tutorial_reward";
			public const string GM = "GM";
			public const string Lucky100 = "pvp_ranking";
			public const string Attendance = "Attendance_streak";
		}

		public const string stageTip1 = "stageTip1";
		public const string stageTip2 = "stageTip2";
		
		/// <summary>
		/// The chat types run from channel 0 to GM 4 without gaps, so they can index a five-element
		/// array. Channel is 0, which is also the default value of an unset int.
		/// </summary>
		public const int chatTypeChannel = 0;
		public const int chatTypeCrew = 1;
		public const int chatTypeWhisper = 2;
		public const int chatTypeSystem = 3;
		public const int chatTypeGM = 4;

		public const int gachaMachineCash = 240;
		public const int gachaMachineMito = 3000;
		public const int gachaMachine10Cash = 2160;

		public const int googleID = 101;
		public const int appleID = 201;

		/// <summary>
		/// Each string in this run equals its own field name. The three *Req strings repeat the
		/// names of PacketID.RegisterReq, LoginReq and UserInfoReq as text, while PacketID holds
		/// them as numbers.
		/// </summary>
		public const string nickname = "nickname";
		public const string RegisterReq = "RegisterReq";
		public const string LoginReq = "LoginReq";
		public const string UserInfoReq = "UserInfoReq";
		public const string store = "store";
		public const string appid = "appid";
		public const string clientver = "clientver";
		public const string osver = "osver";
		public const string errorcode = "errorcode";
		public const string userid = "userid";
		public const string status = "status";
		public const string push = "push";
		public const string sessionid = "sessionid";
		public const string time = "time";
		public const string exp = "exp";
		public const string gold = "gold";
		public const string diamond = "diamond";
		public const string staminagen = "staminagen";
		public const string context = "context";
		public const string shape = "shape";
		public const string param = "param";
		public const string errormsg = "errormsg";
		public const string page = "page";
		public const string pagemax = "pagemax";
		public const string pagesize = "pagesize";
		public const string item = "item";
		public const string cmd = "cmd";
		public const string result = "result";
		/// <summary>
		/// This is the only float in a run of string keys; its name does not state a unit.
		/// </summary>
		public const float resPacketTime = 0.3f;
		public const string gid = "gid";
		public const string stack = "stack";

		public const string Lobby = "Lobby";
		public const string Login = "Login";
		public const string Ingame = "Ingame";
		public const string Patch = "Patch";

		public const string texture = "texture";
		public const string duration = "duration";

		public const string Booster = "Booster";
		public const string Light = "Light";
		public const string Paint = "Paint";
		public const string Decal = "Decal";
		public const string Material = "Material";
		public const string UseItem = "UseItem";
		public const string StaminaItem = "StaminaItem";
		public const string MakeAdd = "MakeAdd";
		public const string Expand = "Expand";
		public const string MitoGift = "MitoGift";
		public const string CashGift = "CashGift";
		public const string GiftBox = "GiftBox";
		public const string InstantItem = "InstantItem";
		public const string MitoPrice = "MitoPrice";
		public const string additive = "additive";
		public const string CashPrice = "CashPrice";

		public const string friend = "friend";
		public const string FriendUserNo = "FriendUserNo";
		public const string state = "state";
		public const string memo = "memo";
		public const string character = "character";
		public const string first = "first";
		public const string user = "user";
		public const string UserNo = "UserNo";
		public const string car = "car";
		public const string curcharacter = "curcharacter";
		public const string curcar = "curcar";
		public const string info = "info";

		public const string Coin_cash = "Coin_cash";
		public const string Coin_mito = "Coin_mito";
		public const string P_01 = "P_01";
		public const string P_02 = "P_02";
		/// <summary>
		/// _MainTex is the standard Unity shader property name for a material's main texture, the
		/// one Material.mainTexture reads and writes.
		/// </summary>
		public const string _MainTex = "_MainTex";

		public const string event_charge_firsttime = "event_charge_firsttime";
		public const string event_charge_firsttime_reward = "event_charge_firsttime_reward";
		public const string page_title = "page_title";
		public const string row_btn_text = "row_btn_text";
		public const string row_desc = "row_desc";
		public const string row_title = "row_title";
		public const string row_text = "row_text";
		public const string row_reward_title = "row_reward_title";
		public const string row_reward = "row_reward";
		public const string rowno = "rowno";
		/// <summary>
		/// row_reward_ is the shared prefix of the five numbered fields below. For example,
		/// row_reward_ + 3 gives "row_reward_3", the same text as row_reward_3.
		/// </summary>
		public const string row_reward_ = "row_reward_";
		public const string row_reward_1 = "row_reward_1";
		public const string row_reward_2 = "row_reward_2";
		public const string row_reward_3 = "row_reward_3";
		public const string row_reward_4 = "row_reward_4";
		public const string row_reward_5 = "row_reward_5";
		public const string reward1 = "reward1";
		public const string reward2 = "reward2";
		public const string rb_stage_default_itembox1 = "rb_stage_default_itembox1";
		public const string rb_stage_default_itembox2 = "rb_stage_default_itembox2";

		public const string local = "local";
		/// <summary>
		/// eng, kor and chi repeat the values in the Language class exactly; equal string literals
		/// compare equal, so either set can be used against the same data.
		/// </summary>
		public const string eng = "eng";
		public const string kor = "kor";
		public const string chi = "chi";

		/// <summary>
		/// Twelve slots in three rows of four, with rows starting at 0, 4 and 8. A slot's row is
		/// slot / 4 and its place in the row is slot % 4. For example, Crash2 = 6 gives row 1,
		/// place 2, matching Crash1 = 2 in row 0, and Speed2 - Speed1 = 4 holds for each pair of
		/// the first two rows. EquipOff shares 0 with FirstRowBegin and Speed1, so 0 alone does not
		/// tell them apart. Count is 12, one past Muffler (11), and fits as an array length.
		/// </summary>
		public class EquipSlot
		{
			public const int EquipOff = 0;

			public const int FirstRowBegin = 0;
			public const int Speed1 = 0;
			public const int Accel1 = 1;
			public const int Crash1 = 2;
			public const int Boost1 = 3;

			public const int SecondRowBegin = 4;
			public const int Speed2 = 4;
			public const int Accel2 = 5;
			public const int Crash2 = 6;
			public const int Boost2 = 7;

			public const int ThirdRowBegin = 8;
			public const int Paint = 8;
			public const int Decal = 9;
			public const int Light = 10;
			public const int Muffler = 11;//boost
			public const int Count = 12;
		}

		/// <summary>
		/// Relative, extension-less paths under Table/Server. The same folder appears in the
		/// TablePath class and in achievePath, buildingGroupPath and characterPath, while
		/// decalInfoPath points into Table/Local instead.
		/// </summary>
		public const string boosterPath = "Table/Server/ItemBoosterAttb";
		public const string lightPath = "Table/Server/ItemLightAttb";
		public const string decalPath = "Table/Server/ItemDecalAttb";
		public const string paintPath = "Table/Server/ItemPaintAttb";
		public const string noticePath = "Table/Server/notice";
		public const string messageBoxPath = "Table/Server/MessageBox";
		public const string decalCarIDPath = "Table/Server/DecalCarIDHelper";
		public const string decalIDPath = "Table/Server/DecalIDHelper";
        public const string partsUpgradeStat = "Table/Server/PartsUpgradeStat";
		public const string decalInfoPath = "Table/Local/DecalInfo";

		/// <summary>
		/// Every value shares the Table/Localize/Local_ prefix followed by a table name. The table
		/// name tracks the field name except for localizeVipDescription, whose value ends in
		/// Local_VIP.
		/// </summary>
		public const string localizeStagePath = "Table/Localize/Local_Stage";
		public const string localizeQuestPath = "Table/Localize/Local_Quest";
		public const string localizeMissionPath = "Table/Localize/Local_Mission";
		public const string localizeTutorialPath = "Table/Localize/Local_Tutorial";
		public const string localizeScenarioPath = "Table/Localize/Local_Scenario";
		public const string localizeMessageBoxPath = "Table/Localize/Local_MessageBox";
		public const string localizeItemPath = "Table/Localize/Local_Item";
		public const string localizeOptionPath = "Table/Localize/Local_Option";
		public const string localizeCharacterPath = "Table/Localize/Local_Character";
		public const string localizeLodingTipPath = "Table/Localize/Local_LodingTip";
		public const string localizeVipDescription = "Table/Localize/Local_VIP";
		public const string localizePacketResultPath = "Table/Localize/Local_PacketResult";
		public const string localizeUIPath = "Table/Localize/Local_UI";

		public const int maxStringCount = 16;

		public const string rank = "rank";
		public const string achievePath = "Table/Server/Achieve";
		public const string ADPrefix = "AD_";
		public const string DriftActionHideStage = "DriftSignHideStage";
		public const string contents = "contents";

		public const string reward_mito = "reward_mito";
		public const string reward_cash = "reward_cash";
		public const string reward_item = "reward_item";
		public const string price_mito = "price_mito";

		public const string exception_ignore = "exception_ignore";

		public const string compareID = "compareID";
		public const string contentsID = "contentsID";
		public const string rewardtype = "rewardtype";
		public const string item_image = "item_image";
		public const string icon_image = "icon_image";

		public const string I_expand_inven = "I_expand_inven";
		public const string I_expand_friend = "I_expand_friend";
		public const string I_expand_garage = "I_expand_garage";
		
		/// <summary>
		/// I_stamina is a prefix of I_stamina_5, so a StartsWith test against chargeStamina also
		/// matches chargeStaminaByCash; only an exact comparison separates them.
		/// </summary>
		public const string chargeStaminaByCash = "I_stamina_5";
		public const string chargeStamina = "I_stamina";
		
		/// <summary>
		/// These fields come in pairs with the same value: each chargeMitoByCashN and the
		/// chargeMito field after it. For example, chargeMitoByCash3 and chargeMito30000 both hold
		/// I_mito_03. Both names reach one item id, and the number in the second name is not part
		/// of the string.
		/// </summary>
		public const string chargeMitoByCash1 = "I_mito_01";
		public const string chargeMito10000 = "I_mito_01";
		public const string chargeMitoByCash2 = "I_mito_02";
		public const string chargeMito20000 = "I_mito_02";
		public const string chargeMitoByCash3 = "I_mito_03";
		public const string chargeMito30000 = "I_mito_03";
		public const string chargeMitoByCash4 = "I_mito_04";
		public const string chargeMito50000 = "I_mito_04";
		public const string chargeMitoByCash5 = "I_mito_05";
		public const string chargeMito80000 = "I_mito_05";
		public const string chargeMitoByCash6 = "I_mito_06";
		public const string chargeMito100000 = "I_mito_06";

		public const string subpage = "subpage";

		public const string Class = "Class";
		public const string stage = "stage";
		public const string itemimage1 = "itemimage1";
		public const string itemimage2 = "itemimage2";
		public const string itemimage3 = "itemimage3";
		public const string effectid = "effectid";
		
		public class Crew
		{
			public class StringFormats
			{
				/// <summary>
				/// A composite format with three arguments, each padded to two digits by the 00
				/// custom format. For example, string.Format(hhmmss, 1, 5, 9) gives 01:05:09. A
				/// value above 99 prints all its digits, so 125 shows as 125.
				/// </summary>
				public const string hhmmss = "{0:00}:{1:00}:{2:00}";
				/// <summary>
				/// Both labels end in two spaces, which separate them from any text appended after
				/// them.
				/// </summary>
				public const string BattleTime = "BATTLE TIME  ";
				public const string MatchingTime = "BATTLE SETTING TIME  ";
			}

			/// <summary>
			/// Each format wraps a label or argument in a bracketed six-hex-digit tag that is
			/// closed by [-]. Arguments fill left to right, so GameCount with ("GAMES", 12) gives
			/// [01C9FD]GAMES[-]   12. WinLossTieFormat takes six arguments, as label and count
			/// pairs for win, loss and tie, using the same tags as WinCount, LossCount and
			/// TieCount.
			/// </summary>
			public class ScoreBoardFormat
			{
				public const string GameCount = "[01C9FD]{0}[-]   {1}";
				public const string WinCount = "[5DFD01]WIN[-]   {0}";
				public const string LossCount = "[FD3A01]LOSS[-]   {0}";
				public const string TieCount = "[C27EDF]TIE[-]   {0}";
				public const string BattlePoint = "[FD7901]{0}[-]   {1}";
				public const string WinLossTieFormat = "[5DFD01]{0}[-]   {1}      [FD3A01]{2}[-]   {3}      [C27EDF]{4}[-]   {5}";
			}

			/// <summary>
			/// Values rise from JoinCancel 0 to Master 5. Member, Manager and Master are 3, 4 and
			/// 5, so a test such as permission &gt;= Manager covers both Manager and Master.
			/// </summary>
			public class Permission
			{
				public const int JoinCancel = 0;
				public const int Leave = 1;
				public const int WaitJoin = 2;
				public const int Member = 3;
				public const int Manager = 4;
				public const int Master = 5;
			}

			/// <summary>
			/// Only the three top Permission levels have a string. The Member field holds DRIVER,
			/// and JoinCancel, Leave and WaitJoin have no entry here.
			/// </summary>
			public class PermissionString
			{
				public const string Master = "MASTER";
				public const string Manager = "MANAGER";
				public const string Member = "DRIVER";
			}

			/// <summary>
			/// These values are long rather than int. Crew1Win and Crew2Win reuse the values of Win
			/// and Loss, so a state of 1 equals both Win and Crew1Win. A switch cannot list both as
			/// case labels, because C# rejects duplicate constant cases.
			/// </summary>
			public class BattleState
			{
				public const long Battle = 0;
				public const long Win = 1;
				public const long Loss = 2;
				public const long Draw = 3;
				public const long Crew1Win = 1;
				public const long Crew2Win = 2;


			}

			public const int None = 0;
			public const int CreateCrewPrice = 10000;
		}

		public class VIP
		{
			public const string vip = "VIP";
			public const string vip_daily_reward = "VIP-DAILY";
			public const string vip_levelup_reward = "VIP-LEVELUP";

			public class DefaultCount
			{
				public const int DaliyMitoGacha = 1;
			}

			/// <summary>
			/// Every id starts with ve_. DailyBoostCharge through DaliyEndFuel share
			/// ve_daily_item_bonus_I_cs_ followed by an item name, and DailyMaterialItem shares
			/// ve_daily_item_bonus_ without the I_cs_ part.
			/// </summary>
			public class EffectID
			{
				public const string DailyMitoGacha = "ve_daily_mitogacha_count_bonus";
				public const string DailyRuby = "ve_daily_ruby_bonus";
				public const string DailyBoostCharge = "ve_daily_item_bonus_I_cs_boostercharge";
				public const string DailyTurbo = "ve_daily_item_bonus_I_cs_turbo";
				public const string DailyStartFuel = "ve_daily_item_bonus_I_cs_startfuel";
				public const string DaliyEndFuel = "ve_daily_item_bonus_I_cs_endfuel";
				public const string DailyEventStageCount = "ve_daily_eventstage_count_bonus";
				public const string DailyMaterialItem = "ve_daily_item_bonus_material";
				public const string DailyPvpCount = "ve_daily_pvp_count_bonus";
				public const string RubyAddTimeRate = "ve_decrease_rechargerubytime_rate";
				public const string MitoAddRate = "ve_increase_rewardmito_rate";
				public const string CharExpAddRate = "ve_increase_rewardexp_rate";
				public const string DailyDiscountRuby = "ve_discount_buy_ruby_count";
			}
		}

		public class Rank
		{
			public const string CrewLabel = "Crew_Ranking_Label";
			public const string FriendLabel = "Friends_Ranking_Label";
			public const string TotalScroeLabel = "Total_Server_Ranking";
		}

		/// <summary>
		/// The values are event names rather than copies of the field names; for example,
		/// OnPatchDone holds PatchDownloadedAllFiles. Any comparison must use the value on the
		/// right, not the field name.
		/// </summary>
		public class AppInstallStep
		{
			public const string OnAppStart = "AppStarted";
			public const string OnDownloadedNotice = "PatchDownloadedNotice";
			public const string OnDownloadedBinaryProperty = "PatchDownloadedBinaryProperty";
			public const string OnDownloadedPatchList = "PatchDownloadedBundleList";
			public const string OnPatchDone = "PatchDownloadedAllFiles";

			public const string OnFenveviaLuncherStart = "FenveviaLoginStart";
			public const string OnFenveviaLuncherEnd = "FenveviaLoginClientEnd";
			public const string OnServerToFenveviaLogin = "PacketFenveviaLoginReq";
			public const string OnReciveFenveviaLogin = "PacketFenveviaLoginRes";
		}

		/// <summary>
		/// Each setting comes as a flag key and a second key with _ratio appended, for example
		/// event_mito_boost and event_mito_boost_ratio.
		/// </summary>
		public class GMSettingTAG
		{
			public const string EventExpBoost = "event_exp_boost";
			public const string EventExpBoostRatio = "event_exp_boost_ratio";
			public const string EventMitoBoost = "event_mito_boost";
			public const string EventMitoBoostRatio = "event_mito_boost_ratio";
			public const string EventItemUpgradeBoost = "event_itemupgrade_boost";
			public const string EventItemUpgradeBoostRatio = "event_itemupgrade_boost_ratio";
			public const string EventCarUpgradeBoost = "event_carupgrade_boost";
			public const string EventCarUpgradeBoostRatio = "event_carupgrade_boost_ratio";
			public const string event_gacha_boost = "event_gacha_boost";
			public const string event_gacha_boost_ratio = "event_gacha_boost_ratio";
		}

		/// <summary>
		/// Color is a struct and cannot be const, so this is a static field created when the class
		/// is first initialized. The red channel is 1, but alpha 0 makes it fully transparent.
		/// Because it is not readonly, any code can reassign it for all readers.
		/// </summary>
		public static Color invisible = new Color(1f, 0f, 0f, 0f);

		public const int RefreshTimeReqCarList = 20;



		/// <summary>
		/// Each basic capacity is lower than its matching max: inventory and garage go from 20 to
		/// 50, friends from 15 to 50.
		/// </summary>
		public const int BasicInvenCapacity = 20;
		public const int BasicGarageCapacity = 20;
		public const int BasicFriendCapacity = 15;
		public const int MaxInvenCapacity = 50;
		public const int MaxGarageCapacity = 50;
		public const int MaxFriendCapcity = 50;
		public const string devNickPrefix = "DEV_";

		public const string databaseVersionKey = "databaseVersion";
		/// <summary>
		/// The value is a string of eight digits, so comparing it with another version is a text
		/// comparison unless both are parsed as numbers first.
		/// </summary>
		public const string databaseVersion = "20140828";

		//CONSTS
		public const float speedMeterToKM = 3.6f;
		/// <summary>
		/// Unity appends (Instance) to the name of a material copied through Renderer.material, so
		/// this matches a per-renderer copy of the built-in Default-Diffuse material rather than
		/// the shared asset.
		/// </summary>
		public const string defaultMaterial = "Default-Diffuse (Instance)";
		public const float carNormalSize = 4.3f;

		public const int sessionTimeoutSec = 50;
		/// <summary>
		/// staminaChargeIntervalSec equals staminaChargeIntervalMin times 60 (10 × 60 = 600). The
		/// two are separate literals, so changing one does not change the other.
		/// </summary>
		public const int staminaChargeIntervalMin = 10;
		public const int staminaChargeIntervalSec = 600;

		/// <summary>
		/// This is the lowercase text of the boolean. bool.ToString() returns False with a capital
		/// F, so an ordinal comparison between that output and this value fails.
		/// </summary>
		public const string _false = "false";
		public const string dev ="dev";
		public const string seoul ="seoul";

		public const string ingameRandomBox = "rb_itembox";
		public const string dailyMissionRandomBox = "rb_dailymission";

		public const string assetVersionFile = "AssetVersions.txt";
		public const string binaryPropertyFile = "BinaryProperty.txt";
		public const string NonCryptBinaryPropertyFile = "NonCrpytBinaryProperty.txt";
		/// <summary>
		/// The colon is part of the value, so a prefix test with this constant only matches text
		/// where the colon follows dcmd directly.
		/// </summary>
		public const string cheatChatHeader = "dcmd:";
		/// <summary>
		/// Both base addresses end with a slash, so a file name such as binaryPropertyFile can be
		/// appended directly. The two differ only by the _Dev suffix on the folder.
		/// </summary>
		public const string propertyDevUrl = "http://cdn.game.example/Binary_Dev/";
		public const string propertyReleaseUrl = "http://cdn.game.example/Binary/";
		public const string Android = "Android";
		public const string IOS = "IOS";
		public const string Desktop = "Desktop";

		public const string Table = "Table";
		public const string Vehicle = "Vehicle";
		public const string Environment = "Environment";
		public const string FX = "FX";
		public const string UI = "UI";
		public const string Other = "Other";

		public const string envRandomPath = "Prefab/Environment/Random/";

		public const string buildingGroupPath = "Table/Server/BuildingGroup";

		public const string characterPath = "Table/Server/UserCharacterList";

		public static class Country
		{
			public const string KR = "KR";
			public const string TW = "TW";
		}

		public static class GoogleLicense
		{
			public const string Result = "Result";
			public const string CheckAgain = "CheckAgain";
			public const string LICENSED = "LICENSED";
			public const string NOTLICENSED = "NOT_LICENSED";
			public const string RETRY = "RETRY";
		}

		public static class Language
		{
			public const string eng = "eng";
			public const string kor = "kor";
			public const string chi = "chi";
		}

		/// <summary>
		/// Every entry shares Table/Server/. normalStage holds the same path as the top-level
		/// tableStageList, and several fields outside this class point into the same folder.
		/// </summary>
		public static class TablePath
		{
			public const string carStat = "Table/Server/CarStat";
			public const string characterMiki = "Table/Server/Miki";
			public const string characterJina = "Table/Server/Jina";
			public const string characterMartin = "Table/Server/Martin";
			public const string characterDana = "Table/Server/Dana";
			public const string characterBrian = "Table/Server/Brian";
			public const string characterNatasha = "Table/Server/Natasha";
			public const string characterZio = "Table/Server/Zio";
			public const string characterDorosi = "Table/Server/Dorosi";
			public const string dailyMission = "Table/Server/DailyMission";
			public const string eventStage = "Table/Server/EventStageList";
			public const string mainMission = "Table/Server/Mission";
			public const string levelCap = "Table/Server/ExpLevel";
			public const string loadingTip = "Table/Server/LoadingTip";
			public const string huv = "Table/Server/HuvList";
			public const string huvGroup = "Table/Server/HuvGroup";
			public const string item = "Table/Server/Item";
			public const string itemSet = "Table/Server/ItemSet";
			public const string making = "Table/Server/Making";
			public const string opening = "Table/Server/opening";
			public const string option = "Table/Server/Option";
			public const string packetError = "Table/Server/PacketError";
			public const string quest = "Table/Server/Quest";
			public const string shop = "Table/Server/Shop";
			public const string randombox = "Table/Server/RandomBox";
			public const string scenario = "Table/Server/scenario";
			public const string normalStage = "Table/Server/StageList";
			public const string traffic = "Table/Server/TrafficCarList";
			public const string track = "Table/Server/TrackList";
			public const string tutorial = "Table/Server/Tutorial";
			public const string vehicle = "Table/Server/UserCarList";
			public const string vehicleUpgrade = "Table/Server/CarUpgrade";
			public const string nation = "Table/Server/WorldList";
			public const string vip = "Table/Server/VIP";
			public const string vipEffect = "Table/Server/VIPEffect";
			public const string countryCode = "Table/Server/Country";
			public const string crewExp = "Table/Server/ExpLevelGuild";
			public const string adObjectList = "Table/Server/AdObject";
		}

		/// <summary>
		/// Paths follow Table/Local/WordFilter/&lt;country&gt;/&lt;kind&gt;_&lt;country in
		/// lowercase&gt;; for example, the KR slang list is slang_kr under KR. TW, US and KR each
		/// have one slang list and one nickname list.
		/// </summary>
		public const string wordFilterTWslang = "Table/Local/WordFilter/TW/slang_tw";
        public const string wordFilterTWnickname = "Table/Local/WordFilter/TW/nickname_tw";

        public const string wordFilterUSslang = "Table/Local/WordFilter/US/slang_us";
        public const string wordFilterUSnickname = "Table/Local/WordFilter/US/nickname_us";

        public const string wordFilterKRslang = "Table/Local/WordFilter/KR/slang_kr";
        public const string wordFilterKRnickname = "Table/Local/WordFilter/KR/nickname_kr";

		/// <summary>
		/// Most values in this run equal their field names. The exceptions map camelCase fields to
		/// snake_case values, such as checkPointDist to check_point_dist and coinBoxSpawn to
		/// coin_box_spawn. all_stat holds all stat with a space, and DailyMission holds Daily
		/// Mission with a space.
		/// </summary>
		public const string accel = "accel";
		public const string accumulate = "accumulate";
		public const string all_stat = "all stat";
		public const string boost = "boost";
		public const string boostercharge = "boostercharge";
		public const string boosterFull = "boosterFull";
		public const string boss_group = "boss_group";
		public const string building_group = "building_group";
		public const string cash = "cash";
		public const string cell_radius = "cell_radius";
		public const string chance = "chance";
		public const string charge_min_time = "charge_min_time";
		public const string charge_max_time = "charge_max_time";
		public const string check_point = "check_point";
		public const string checkPointDist = "check_point_dist";
		public const string choice = "choice";
		public const string count = "count";
		public const string clear = "clear";
		public const string clone = "clone";
		public const string coinBoxSpawn = "coin_box_spawn";
		public const string color = "color";
		public const string comboup = "comboup";
		public const string comment = "comment";
		public const string condition_type = "condition_type";
		public const string crash = "crash";
		public const string cross = "cross";
		public const string day = "day";
		public const string DailyMission = "Daily Mission";
		public const string defence = "defence";
		public const string desc = "desc";
		public const string difficulty = "difficulty";
		public const string edge = "edge";
		public const string endfuel = "endfuel";
		public const string Exp_table = "Exp_table";
		public const string far = "far";
		public const string huv_group = "huv_group";
		public const string hp = "hp";
		public const string icon = "icon";
		public const string id = "id";
		public const string lobbyscale = "lobbyscale";
		public const string LOCALIZE = "LOCALIZE";
		public const string idnum = "idnum";
		public const string image = "image";
		public const string item_id = "item_id";
		public const string item_count = "item_count";
		public const string driver = "driver";
		public const string landmark = "landmark";
		public const string level = "level";
		public const string line_arc_depth = "line_arc_depth";
		public const string magnet = "magnet";
		public const string maxspeed = "maxspeed";
		public const string mito = "mito";
		public const string mitoup = "mitoup";
		public const string min_curve_count = "min_curve_count";
		public const string max_curve_count = "max_curve_count";
		public const string max_straight_count = "max_straight_count";
		public const string min_level = "min_level";
		public const string reqlevel = "reqlevel";
		public const string min_straight_count = "min_straight_count";
		public const string model = "model";
		public const string name = "name";
		public const string nation_name = "nation_name";
		public const string nation_id = "nation_id";
		public const string near = "near";
		public const string need_exp = "need_exp";
		public const string objectSpawn = "object_spawn";
		public const string option = "option";
		public const string outside_texture = "outside_texture";
		public const string outside_width = "outside_width";
		public const string parts = "parts";
		public const string per_lane_width = "per_lane_width";
		public const string play_once = "play_once";
		public const string position = "position";
		public const string price = "price";
		public const string price_cash = "price_cash";
		public const string profile = "profile";
		public const string prop_period = "prop_period";
		public const string prop_etc = "prop_etc";
		public const string firstfree = "firstfree";
		public const string quest = "quest";
		public const string quest_id = "quest_id";
		public const string random = "random";
		public const string Ranking = "Ranking";
		public const string req_clear_id = "req_clear_id";
		public const string resell = "resell";
		public const string result_id = "result_id";
		public const string result_desc = "result_desc";
		public const string scoreup = "scoreup";
		public const string sell = "sell";
		public const string shield = "shield";
		public const string shop_name = "shop_name";
		public const string shop_type = "shop_type";
		public const string shop_desc = "shop_desc";
		public const string spawn_interval = "spawn_interval";
		public const string speed = "speed";
		public const string stamina = "stamina";
		public const string locked = "locked";
		public const string setid = "setid";
		public const string skill1 = "skill1";
		public const string skill2 = "skill2";
		public const string shopLevel = "shopLevel";
		public const string charlevel = "charlevel";
		public const string viplevel = "viplevel";
		public const string desc1 = "desc1";
		public const string desc2 = "desc2";
		public const string buff = "buff";
		public const string expup = "expup";
		public const string stat = "stat";
		public const string stat_accel = "stat_accel";
		public const string stat_boost = "stat_boost";
		public const string stat_crash = "stat_crash";
		public const string stat_speed = "stat_speed";
		public const string startfuel = "startfuel";
		public const string support = "support";
		public const string System = "System";
		public const string total_lane_count = "total_lane_count";
		public const string total_exp = "total_exp";
		public const string track_id = "track_id";
		public const string track_texture = "track_texture";
		public const string trafficSpawn = "traffic_spawn";
		public const string turbo = "turbo";
		public const string type = "type";
		public const string unbeatable = "unbeatable";
		public const string upgrade = "upgrade";
		public const string upgrade_id = "upgrade_id";
		public const string value = "value";
		public const string vehicle = "vehicle";
		public const string word = "word";
		/// <summary>
		/// zero holds the same one-character text as _0 further down.
		/// </summary>
		public const string zero = "0";
		public const string human = "human";
		public const string tableStageList = "Table/Server/StageList";

		/// <summary>
		/// Ends with a slash, like envRandomPath, so a prefab name can be concatenated without
		/// adding a separator.
		/// </summary>
		public const string uiPrefabFolder = "Prefab/UI/";



		#region TABLE_COLUMN
		/// <summary>
		/// Column names are upper case. The SUB_ fields hold dotted values, for example SUB_NAME
		/// holds SUB.NAME, since a C# identifier cannot contain a dot.
		/// </summary>
		public const string ACTION = "ACTION";
		public const string NAME = "NAME";
		public const string FIELD = "FIELD";
		public const string PATH = "PATH";
		public const string INIT = "INIT";
		public const string VALUE = "VALUE";

		public const string EVENT = "EVENT";
		public const string EXEC = "EXEC";

		public const string SUB_NAME = "SUB.NAME";
		public const string SUB_FIELD = "SUB.FIELD";
		public const string SUB_INIT = "SUB.INIT";

		/// <summary>
		/// A one-character string holding a tab, not a char.
		/// </summary>
		public const string TAB = "\t";
		#endregion

		#region ITEM_EFFECT
		public const string enchantEffect = "enchantEffect";
		#endregion

		#region MAX

		public const int partsEnchantMax = 10;
		#endregion

		/// <summary>
		/// Digit strings whose field names start with an underscore, since a C# identifier cannot
		/// begin with a digit.
		/// </summary>
		public const string _0 = "0";
		public const string _1 = "1";
		public const string _2 = "2";
		public const string _3 = "3";


		/// <summary>
		/// These repeat EquipSlot.Paint, Decal, Light and Muffler (8 to 11) as separate literals,
		/// so changing one set does not update the other. boostSlot matches Muffler, not Boost1 or
		/// Boost2 (3 and 7).
		/// </summary>
		public const int paintSlot = 8;
		public const int decalSlot = 9;
		public const int lightSlot = 10;
		public const int boostSlot = 11;
		
		#region DECOUPLE_PARAM
		public const string carId = "carId";
		public const string decalId = "decalId";
		public const string stickerCount = "stickerCount";
		public const string stickerName = "stickerName";
		public const string stickerPart = "stickerPart";
		public const string flip = "flip";
		public const string scale = "scale";
		public const string rotation = "rotation";
		public const string translate = "translate";
		#endregion

		public const string request = "request";
		public const string to = "to";

		public class PanelID
		{
			public const string LobbyMain = "LobbyMain";
			public const string Stage = "Stage";
			public const string Garage = "Garage";
			public const string Shop = "Shop";
			public const string Achievement = "Achievement";
			public const string Ranking = "Ranking";
			public const string Friend = "Friend";
			public const string Chatting = "Chatting";
			public const string Message = "Message";
			public const string Option = "Option";
			public const string InGame = "InGame";
		}

		/// <summary>
		/// SubPanelID.DailyMission holds DailyMission without a space, unlike the top-level
		/// DailyMission field's Daily Mission, so the two strings are not equal.
		/// </summary>
		public class SubPanelID
		{
			public const string Character = "Character";
			public const string Vehicle = "Vehicle";
			public const string Manufacture = "Manufacture";
			public const string Gacha = "Gacha";
			public const string Decoration = "Decoration";
			public const string Item = "Item";
			public const string Cash = "Cash";

			public const string DailyMission = "DailyMission";
			public const string MainMission = "MainMission";

			public const string FriendList = "FriendList";
			public const string AddUser = "AddUser";
			public const string Request = "Request";
			public const string Recommender = "Recommender";
			public const string Invate = "Invate";

			public const string Nations = "Nations";
			public const string Citys = "Citys";
			public const string PrepareStage = "PrepareStage";

		}

		/// <summary>
		/// These are messages with spaces and capitals, unlike the lowercase command words in
		/// Command.
		/// </summary>
		public const string unknownCommand = "Unknown Command";
		public const string invalidArguments = "Invalid Arguments";

		/// <summary>
		/// A StartsWith test with these two slashes also accepts lines that begin with three or
		/// more slashes.
		/// </summary>
		public const string lineCommentStart = "//";
		public const string none = "none";

		/// <summary>
		/// Type values start at 4 and 5 rather than 0. Reward runs 0 to 4 without gaps, and its 0
		/// (Stemina) is also the default of an unset int field.
		/// </summary>
		public class Attendance
		{
			public class Type
			{
				public const int attendanceStreak = 4;
				public const int attendanceEvent = 5; 
			}

			public class Reward
			{
				public const int Stemina = 0;
				public const int Item = 1;
				public const int Vehicle = 2;
				public const int Mito = 3;
				public const int Cash = 4;
			}
			
		}

		/// <summary>
		/// A one-argument composite format; for example, string.Format(EquipableFormat, 3) gives
		/// Equipable 3 Vehicle.
		/// </summary>
		public const string EquipableFormat = "Equipable {0} Vehicle";
	}
}
