/*
 * Holds string constants and three empty singleton classes. In UIConsts and VIPConsts each
 * constant's value is the same text as its identifier. The three mediator classes add no members
 * to MonoSingleton.
 */
using UnityEngine;
using RALNEZO.Content.Generic;

namespace RALNEZO
{
	/// <summary>
	/// Every member is a const string, so the class holds no state, and C# compiles each value into
	/// the code that uses it. Changing a value means rebuilding the code that references it.
	/// </summary>
	public class UIConsts : MonoBehaviour
	{
		public const string NICKNAME = "NICKNAME";
		public const string SELECT_COUNTRY = "SELECT_COUNTRY";
		public const string Recommender = "Recommender";
		public const string Recommenders = "Recommenders";
		public const string You_can_get_rewards_depending_on_the_count = "You_can_get_rewards_depending_on_the_count";
		public const string Press_Here_And_Type_Your_NickName = "Press_Here_And_Type_Your_NickName";
		public const string Recommend_User_And_Get_Rewards = "Recommend_User_And_Get_Rewards";
		public const string Invite_your_Facebook_Friend = "Invite_your_Facebook_Friend";
		public const string TYPE_YOUR_NICKNAME_AND_RECOMMEND_USER_AND_SELECT_COUNTRY = "TYPE_YOUR_NICKNAME_AND_RECOMMEND_USER_AND_SELECT_COUNTRY";
		public const string NOTICE = "NOTICE";
		public const string EVENT = "EVENT";
		public const string Detail_View = "Detail_View";
		public const string My_Car = "My_Car";
		public const string Car_Retrofit = "Car_Retrofit";
		public const string My_Character = "My_Character";
		public const string Get_In = "Get_In";
		public const string Sell_It = "Sell_It";
		public const string SPECIAL_ABILITY = "SPECIAL_ABILITY";
		public const string SPECIAL_ABILITY_LV50 = "SPECIAL_ABILITY_LV50";
		public const string SPECIAL_ABILITY_LVMAX = "SPECIAL_ABILITY_LVMAX";
		public const string PARTS_SETTING = "PARTS_SETTING";
		public const string SPEED = "SPEED";
		public const string ACCEL = "ACCEL";
		public const string CRASH = "CRASH";
		public const string BOOST = "BOOST";
		/// <summary>
		/// The 1 and 2 suffixes give separate keys for the same four stat names; nothing here links
		/// them to the unsuffixed set.
		/// </summary>
		public const string SPEED1 = "SPEED1";
		public const string ACCEL1 = "ACCEL1";
		public const string CRASH1 = "CRASH1";
		public const string BOOST1 = "BOOST1";
		public const string SPEED2 = "SPEED2";
		public const string ACCEL2 = "ACCEL2";
		public const string CRASH2 = "CRASH2";
		public const string BOOST2 = "BOOST2";
		public const string CAR_SLOT = "CAR_SLOT";
		public const string BASIC = "BASIC";
		public const string MATERIAL = "MATERIAL";
		public const string Retrofit = "Retrofit";
		public const string ABILITY = "ABILITY";
		public const string Choose = "Choose";
		public const string Gacha = "Gacha";
		public const string Vehicles = "Vehicles";
		public const string Characters = "Characters";
		public const string Decoration = "Decoration";
		public const string Items = "Items";
		public const string Cash = "Cash";
		public const string List_Refresh = "List_Refresh";
		public const string EVENT_CASH_ITEM = "EVENT_CASH_ITEM";
		public const string EVENT_FREE_ITEM = "EVENT_FREE_ITEM";
		public const string CATEGORIZE = "CATEGORIZE";
		public const string Purchase = "Purchase";
		public const string PROFILE = "PROFILE";
		public const string PAINT = "PAINT";
		public const string DECAL = "DECAL";
		public const string LIGHTS = "LIGHTS";
		public const string BOOSTER = "BOOSTER";
		public const string Default = "Default";
		public const string Color_Customizing = "Color_Customizing";
		public const string ALL = "ALL";
		public const string PARTS = "PARTS";
		public const string ETC = "ETC";
		public const string SHOP_ITEM_LIST = "SHOP_ITEM_LIST";
		public const string MY_INVENTORY = "MY_INVENTORY";
		public const string CHARGE_CASH = "CHARGE_CASH";
		public const string CHARGE_MITO = "CHARGE_MITO";
		public const string VIP_GUIDE = "VIP_GUIDE";
		public const string Daily_Mission = "Daily_Mission";
		public const string MainMission = "MainMission";
		public const string Get_Reward = "Get_Reward";
		public const string Total_Ranking = "Total_Ranking";
		public const string Friends_Ranking = "Friends_Ranking";
		public const string Crew_Ranking_Tab = "Crew_Ranking_Tab";
		public const string Total_Server_Ranking = "Total_Server_Ranking";
		public const string Friends_Ranking_Label = "Friends_Ranking_Label";
		public const string Crew_Ranking_Label = "Crew_Ranking_Label";
		public const string My_Ranking = "My_Ranking";
		public const string Score = "Score";
		public const string Distance = "Distance";
		public const string PVP = "PVP";
		public const string My_Friends = "My_Friends";
		public const string Add_Player = "Add_Player";
		public const string Requests = "Requests";
		public const string Request = "Request";
		public const string Recommend = "Recommend";
		public const string Invite = "Invite";
		public const string Invited = "Invited";
		public const string Friend_Slot = "Friend_Slot";
		public const string Input_ID_Code = "Input_ID_Code";
		public const string Search = "Search";
		public const string Loged_in_day_ago = "Loged_in_day_ago";
		public const string USER_INFORMATION = "USER_INFORMATION";
		public const string Send = "Send";
		public const string Delete = "Delete";
		public const string Approve = "Approve";
		public const string Refuse = "Refuse";
		public const string Request_Sent = "Request_Sent";
		public const string Now_you_have = "Now_you_have";
		public const string Rewards = "Rewards";
		public const string You_Invited = "You_Invited";
		public const string CHANNEL = "CHANNEL";
		public const string CHATTING_VIEW = "CHATTING_VIEW";
		public const string CREW_ONLY = "CREW_ONLY";
		public const string CREW = "CREW";
		public const string CANCEL = "CANCEL";
		public const string Take_It = "Take_It";
		public const string Take_All = "Take_All";
		public const string Maximum_50_messages_can_be_kept = "Maximum_50_messages_can_be_kept";
		public const string BGM = "BGM";
		public const string Effect_Sound = "Effect_Sound";
		public const string Game_Quality = "Game_Quality";
		public const string High = "High";
		public const string Low = "Low";
		public const string English_Customer_Service = "English_Customer_Service";
		public const string Indonesia_Customer_Service = "Indonesia_Customer_Service";
		public const string Disconnected = "Disconnected";
		public const string Connected = "Connected";
		public const string Log_Out = "Log_Out";
		public const string NORMAL_STAGE = "NORMAL_STAGE";
		public const string Go_To_Special_Map = "Go_To_Special_Map";
		public const string MY_LAST_RECORD = "MY_LAST_RECORD";
		public const string GLOBAL_RANK = "GLOBAL_RANK";
		public const string FRIENDS_RANK = "FRIENDS_RANK";
		public const string MISSION = "MISSION";
		public const string Obtainable_items_by_chance = "Obtainable_items_by_chance";
		public const string PLAY_WITH_FRIEND = "PLAY_WITH_FRIEND";
		public const string PLAY_WITH_ITEMS = "PLAY_WITH_ITEMS";
		public const string Go_To_Normal_Map = "Go_To_Normal_Map";
		public const string Special_Stage_Pass = "Special_Stage_Pass";
		public const string ESTABLISH = "ESTABLISH";
		public const string SEARCH_JOIN_CREW = "SEARCH_JOIN_CREW";
		public const string Join = "Join";
		public const string INPUT_CREW_NAME = "INPUT_CREW_NAME";
		public const string Establish_Crew = "Establish_Crew";
		public const string Crew_creation_is_available_from_Level_10 = "Crew_creation_is_available_from_Level_10";
		public const string CREW_NAME = "CREW_NAME";
		public const string INTRODUCTION = "INTRODUCTION";
		public const string Parts_Retrofit = "Parts_Retrofit";
		public const string RETROFIT = "RETROFIT";
		public const string IN_USE = "IN_USE";
		public const string IN_USE_CAR = "IN_USE_CAR";
		public const string IN_USE_CHARACTER = "IN_USE_CHARACTER";
		public const string POSSESSION = "POSSESSION";
		public const string MY_PARTS = "MY_PARTS";
		public const string VIP_Available = "VIP_Available";
		public const string Character_Level_Available = "Character_Level_Available";
		public const string GET_METHOD = "GET_METHOD";
		public const string GACHA_GET = "GACHA_GET";
		/// <summary>
		/// These _GET keys repeat the country list that appears later, with a suffix, in the same
		/// order.
		/// </summary>
		public const string SOUTH_KOREA_GET = "SOUTH_KOREA_GET";
		public const string JAPAN_GET = "JAPAN_GET";
		public const string CHINA_GET = "CHINA_GET";
		public const string TAIWAN_GET = "TAIWAN_GET";
		public const string AUSTRAILIA_GET = "AUSTRAILIA_GET";
		public const string EGYPT_GET = "EGYPT_GET";
		public const string ITALY_GET = "ITALY_GET";
		public const string FRANCE_GET = "FRANCE_GET";
		public const string BRAZIL_GET = "BRAZIL_GET";
		public const string USA_GET = "USA_GET";
		public const string AVAILABLE_FOR_A_GRADE_CAR = "AVAILABLE_FOR_A_GRADE_CAR";
		public const string AVAILABLE_FOR_B_GRADE_CAR = "AVAILABLE_FOR_B_GRADE_CAR";
		public const string USER_RECOMMENDER_GET = "USER_RECOMMENDER_GET";
		public const string FACEBOOK_INVITE_GET = "FACEBOOK_INVITE_GET";
		public const string TYPE_YOUR_NICKNAME = "TYPE_YOUR_NICKNAME";
		public const string COUNTRY = "COUNTRY";
		public const string NEXT_STAGE = "NEXT_STAGE";
		public const string STAGE_LIST = "STAGE_LIST";
		public const string GO_TO_MAIN = "GO_TO_MAIN";
		public const string TRY_AGAIN = "TRY_AGAIN";
		public const string UNSELLABLE = "UNSELLABLE";
		public const string THERE_IS_NO_CREW_BATTLE = "THERE_IS_NO_CREW_BATTLE";
		public const string CLOSE = "CLOSE";
		public const string CrewBattle_SettingPlayer = "CrewBattle_SettingPlayer";
		public const string pvp_ranking = "pvp_ranking";
		public const string score_ranking = "score_ranking";
		public const string crew_ranking = "crew_ranking";
		public const string daily_mission = "daily_mission";
		public const string tutorial_reward = "tutorial_reward";
		public const string Lucky_100 = "Lucky_100";
		public const string Attendance_streak = "Attendance_streak";
		public const string CAR_SHOP_SLOT = "CAR_SHOP_SLOT";
		public const string GUILD_SCORE_UNKNOWN = "GUILD_SCORE_UNKNOWN";
		public const string My_Crew = "My_Crew";
		public const string Crew_Battle = "Crew_Battle";
		public const string NEXT = "NEXT";
		public const string WIN = "WIN";
		public const string LOSE = "LOSE";
		public const string TIE = "TIE";
		public const string BATTLE_POINT = "BATTLE_POINT";
		public const string SELECT_CITY = "SELECT_CITY";
		public const string SPECIAL_STAGE = "SPECIAL_STAGE";
		public const string SOUTH_KOREA = "SOUTH_KOREA";
		public const string JAPAN = "JAPAN";
		public const string CHINA = "CHINA";
		public const string TAIWAN = "TAIWAN";
		public const string AUSTRAILIA = "AUSTRAILIA";
		public const string EGYPT = "EGYPT";
		public const string ITALY = "ITALY";
		public const string FRANCE = "FRANCE";
		public const string BRAZIL = "BRAZIL";
		public const string USA = "USA";
		public const string Type_any_words_what_you_want_to_say = "Type_any_words_what_you_want_to_say";
		public const string LIST = "LIST";
		public const string DESCRIPTION = "DESCRIPTION";
		public const string MEMBER_LIST = "MEMBER_LIST";
		public const string WAITING = "WAITING";
		public const string CREW_BATTLE_SETTING = "CREW_BATTLE_SETTING";
		public const string BATTLE_SETTING_TIME = "BATTLE_SETTING_TIME";
        public const string BATTLE_TIME = "BATTLE_TIME";

		public const string No_Battle = "No_Battle";
		public const string CURRENT_BATTLE = "CURRENT_BATTLE";
		public const string HISTORY_OF_BATTLE = "HISTORY_OF_BATTLE";
		public const string CURRENT_PROGRESS = "CURRENT_PROGRESS";
		public const string DAILY_LOGIN_BONUS = "DAILY_LOGIN_BONUS";
		public const string Each_consecutive_day_You_will_receive_a_better_reward = "Each_consecutive_day_You_will_receive_a_better_reward";
		public const string Check_your_Message_Box = "Check_your_Message_Box";
		public const string ATTENDANCE_N_DAY = "ATTENDANCE_N_DAY";
		public const string STAMINA = "STAMINA";
		public const string NONE = "NONE";
		public const string GRADE = "GRADE";
		public const string ASCENDING = "ASCENDING";
		public const string DESCENDING = "DESCENDING";
		public const string SPORTS = "SPORTS";
		public const string SEDAN = "SEDAN";
		public const string HATCHBACK = "HATCHBACK";
		public const string RV = "RV";
		public const string ADDITIVE_SLOT_BG = "ADDITIVE_SLOT_BG";
		public const string Dont_want_to_see_this_today = "Dont_want_to_see_this_today";
		public const string RANKING_REWARD = "RANKING_REWARD";
		public const string MINUTE = "MINUTE";
		public const string HOUR = "HOUR";
		public const string DAY = "DAY";
		public const string WEEK = "WEEK";
		public const string MONTH = "MONTH";
		public const string FRIEND = "FRIEND";
		public const string STRANGER = "STRANGER";
		public const string Friendship = "Friendship";
		public const string MENU = "MENU";
		public const string CONTINUE = "CONTINUE";
		public const string OPTION = "OPTION";
		public const string MISSION_FAILED = "MISSION_FAILED";
		public const string MISSION_SUCCESS = "MISSION_SUCCESS";
		public const string REAL_TIME_RANKING = "REAL_TIME_RANKING";
		public const string SETTING = "SETTING";
		public const string Push_Notification = "Push_Notification";
		public const string Input_Coupon_Code = "Input_Coupon_Code";
		public const string MESSAGES = "MESSAGES";
		public const string ATTENDANCE_RATE = "ATTENDANCE_RATE";
		public const string CREW_MEMBERS = "CREW_MEMBERS";
		public const string CREW_MEMBER = "CREW_MEMBER";
		public const string JOIN_REQUESTS = "JOIN_REQUESTS";
		public const string Kick_Out = "Kick_Out";
		public const string EDIT  = "EDIT";
		public const string Game = "Game";
		public const string Crew_Dissolution = "Crew_Dissolution";
		public const string Withdraw = "Withdraw";
		public const string POSITION = "POSITION";
		public const string Draw = "Draw";
		public const string RESULT = "RESULT";
		
		public const string KillHUV = "KillHUV";
		public const string Combo = "Combo";
		public const string Coin = "Coin";
		
		public const string Start_battle_mission = "Start_battle_mission";
		public const string NOTICE_EVENT = "NOTICE_EVENT";
		public const string Please_choice_another_one = "Please_choice_another_one";
		public const string Connecting_to_server = "Connecting_to_server";
		/// <summary>
		/// The double underscore makes these keys distinct from GLOBAL_RANK, FRIENDS_RANK and
		/// Establish_Crew above; the two forms are not interchangeable.
		/// </summary>
		public const string GLOBAL__RANK = "GLOBAL__RANK";
		public const string FRIENDS__RANK = "FRIENDS__RANK";
		public const string Establish__Crew = "Establish__Crew";
		public const string Join_Request_Sent = "Join_Request_Sent";
		public const string Set_country_section = "Set_country_section";
		public const string You_are_waiting_Crew_Managers_Acceptance___ = "You_are_waiting_Crew_Managers_Acceptance___";
		public const string EVENT_GACHA_BOOST_DESC = "EVENT_GACHA_BOOST_DESC";
		public const string EVENT_ITEMUPGRADE_BOOST_DESC = "EVENT_ITEMUPGRADE_BOOST_DESC";
		public const string EVENT_CARUPGRADE_BOOST_DESC = "EVENT_CARUPGRADE_BOOST_DESC";

		public const string DRIVER = "DRIVER";
		public const string MANAGER = "MANAGER";
		public const string MASTER = "MASTER";
		public const string Drift = "Drift";
		public const string Dodge = "Dodge";
		public const string Collisions = "Collisions";

		public const string EVENT2 = "EVENT2";
        public const string input_here = "input_here";
		public const string input_your_coupon_code_correctly = "input_your_coupon_code_correctly";

		/// <summary>
		/// Each _unit key matches an earlier key of the same stem (Distance, KillHUV, Score, Combo,
		/// Coin, Drift, Dodge, Collisions), plus None_unit.
		/// </summary>
		public const string None_unit = "None_unit";
		public const string Distance_unit = "Distance_unit";
		public const string KillHUV_unit = "KillHUV_unit";
		public const string Score_unit = "Score_unit";
		public const string Combo_unit = "Combo_unit";
		public const string Coin_unit = "Coin_unit";
		public const string Drift_unit = "Drift_unit";
		public const string Dodge_unit = "Dodge_unit";
		public const string Collisions_unit = "Collisions_unit";
	}
	
	/// <summary>
	/// Ten numbered keys from vip_1 to vip_10 plus vip_vvip, each equal to its own name.
	/// </summary>
	public class VIPConsts : MonoBehaviour
	{
		public const string vip_1 = "vip_1";
		public const string vip_2 = "vip_2";
		public const string vip_3 = "vip_3";
		public const string vip_4 = "vip_4";
		public const string vip_5 = "vip_5";
		public const string vip_6 = "vip_6";
		public const string vip_7 = "vip_7";
		public const string vip_8 = "vip_8";
		public const string vip_9 = "vip_9";
		public const string vip_10 = "vip_10";
		public const string vip_vvip = "vip_vvip";
	}

	/// <summary>
	/// Adds nothing to MonoSingleton; it only supplies itself as the type argument, as do
	/// PlayerMediator and TrafficMediator.
	/// </summary>
	public class GameMediator : MonoSingleton<GameMediator>
	{
	}


	public class PlayerMediator : MonoSingleton<PlayerMediator>
	{
	}


	public class TrafficMediator : MonoSingleton<TrafficMediator>
	{
	}
}
