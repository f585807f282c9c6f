/*
 * Collects 138 message keys as string constants, each equal to its field name. They cover download
 * and version errors, confirmations, shortage notices, crew actions, store and license messages,
 * and single-word keys. No comments group the entries: related keys mostly sit in runs, with a few
 * placed apart from their run. The fields are const, so they are implicitly static and read
 * through the type name.
 */
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Field names here mix case freely: all-lower keys such as not_found, capitalised ones like
	/// Do_you_want_to_sell_vehicle, and all-caps ones like YES and SYS_ERR. Every value copies its
	/// name, and C# string equality is case-sensitive, so a lookup must match that exact case.
	/// </summary>
	public class MessageBoxConsts: MonoBehaviour {
		/// <summary>
		/// The lower-case download and parse keys from here to cannot_parse_binary_property are
		/// distinct values from the capitalised Cannot_ and Invalid_ keys further down. Those later
		/// keys add words such as Try_later_please to the key text, so the two sets never compare
		/// equal.
		/// </summary>
		public const string cannot_download_game_data  = "cannot_download_game_data";
		public const string cannot_download_version_info  = "cannot_download_version_info";
		public const string version_info_has_invalid_head  = "version_info_has_invalid_head";
		public const string failed_to_verify_build_version  = "failed_to_verify_build_version";
		public const string cannot_download_binary_property  = "cannot_download_binary_property";
		public const string binary_property_has_invalid_head  = "binary_property_has_invalid_head";
		public const string cannot_parse_binary_property  = "cannot_parse_binary_property";
		public const string you_dont_have_a_Character  = "you_dont_have_a_Character";
		public const string not_found  = "not_found";
		public const string you_dont_have_a_vehicle  = "you_dont_have_a_vehicle";
		public const string sorry_failed_to_upgrade  = "sorry_failed_to_upgrade";
		/// <summary>
		/// Most confirmation keys in this run begin with are_you_sure_ or do_you_want_.
		/// are_you_sure_want_to_send and are_you_sure_want_to_remove leave out the word you, and
		/// the value is exactly as written.
		/// </summary>
		public const string will_you_get_this_reward  = "will_you_get_this_reward";
		public const string are_you_sure_you_want_to_request  = "are_you_sure_you_want_to_request";
		public const string your_friend_count_is_Max  = "your_friend_count_is_Max";
		public const string equip_your_character_and_vehicle  = "equip_your_character_and_vehicle";
		public const string are_you_sure_want_to_send  = "are_you_sure_want_to_send";
		public const string are_you_sure_want_to_remove  = "are_you_sure_want_to_remove";
		public const string do_you_want_open_the_giftBox  = "do_you_want_open_the_giftBox";
		public const string are_you_sure_you_want_to_accept  = "are_you_sure_you_want_to_accept";
		public const string are_you_sure_you_want_to_refuse  = "are_you_sure_you_want_to_refuse";
		public const string are_you_sure_you_want_to_get_in  = "are_you_sure_you_want_to_get_in";
		public const string do_you_want_to_go_to_item_shop  = "do_you_want_to_go_to_item_shop";
		public const string are_you_sure_you_want_to_choose  = "are_you_sure_you_want_to_choose";
		public const string are_you_sure_you_want_to_quit  = "are_you_sure_you_want_to_quit";
		public const string select_a_vehicle_to_start  = "select_a_vehicle_to_start";
		public const string select_a_character_to_start  = "select_a_character_to_start";
		public const string do_you_want_more_stamina  = "do_you_want_more_stamina";
		public const string select_a_base_vehicle  = "select_a_base_vehicle";
		public const string select_a_material_vehicle  = "select_a_material_vehicle";
		public const string maximum_level_already  = "maximum_level_already";
		/// <summary>
		/// not_enough_mito sits apart from the other not_enough_ keys further down, which are
		/// interleaved with unrelated entries.
		/// </summary>
		public const string not_enough_mito  = "not_enough_mito";
		public const string you_are_driving_this_vehicle  = "you_are_driving_this_vehicle";
		public const string sorry_there_are_same_vehicle  = "sorry_there_are_same_vehicle";
		public const string you_need_a_material_same_level_to_promote  = "you_need_a_material_same_level_to_promote";
		public const string do_you_want_to_synthesize  = "do_you_want_to_synthesize";
		public const string Retrofit_Next_Class  = "Retrofit_Next_Class";
		public const string log_out_and_will_be_quit_app  = "log_out_and_will_be_quit_app";
		/// <summary>
		/// These three keys begin with sure_you_want_to rather than are_you_sure_, so they share no
		/// prefix with the confirmation run above.
		/// </summary>
		public const string sure_you_want_to_buy  = "sure_you_want_to_buy";
		public const string sure_you_want_to_cash  = "sure_you_want_to_cash";
		public const string sure_you_want_to_mito  = "sure_you_want_to_mito";
		public const string do_you_want_to_buy_a_decoration_item  = "do_you_want_to_buy_a_decoration_item";
		/// <summary>
		/// The space-shortage keys come in three forms: garage or inventory combined, inventory
		/// alone, and garage alone. Other keys sit between them.
		/// </summary>
		public const string not_enough_space_in_garage_or_inventory  = "not_enough_space_in_garage_or_inventory";
		public const string not_enough_space_in_inventory  = "not_enough_space_in_inventory";
		public const string not_enough_cash  = "not_enough_cash";
		public const string you_already_have_this_character  = "you_already_have_this_character";
		public const string not_enough_space_in_garage  = "not_enough_space_in_garage";
		public const string not_enough_stamina  = "not_enough_stamina";
		public const string succeeded_it_takes_several_minutes  = "succeeded_it_takes_several_minutes";
		public const string increase_to_space  = "increase_to_space";
		/// <summary>
		/// inventory, garage and friend are bare words with no prefix in their values. They
		/// therefore never equal ItemConsts keys for similar words, such as item_etc_inventory.
		/// </summary>
		public const string inventory  = "inventory";
		public const string garage  = "garage";
		public const string friend  = "friend";
		public const string you_are_getting_on_the_vehicle  = "you_are_getting_on_the_vehicle";
		public const string vehicle_is_equipped_with_parts  = "vehicle_is_equipped_with_parts";
		public const string Do_you_want_to_sell_vehicle  = "Do_you_want_to_sell_vehicle";
		public const string Exit_without_purchasing_selected_items  = "Exit_without_purchasing_selected_items";
		public const string You_have_no_License_Please_download_from_Google_Play_Store  = "You_have_no_License_Please_download_from_Google_Play_Store";
		public const string Store  = "Store";
		public const string Quit  = "Quit";
		public const string Cannot_verify_license  = "Cannot_verify_license";
		public const string Google_license_verification_failed  = "Google_license_verification_failed";
		public const string Retry  = "Retry";
		public const string Disconnected_Try_again_later  = "Disconnected_Try_again_later";
		public const string SYS_ERR  = "SYS_ERR";
		/// <summary>
		/// The capitalised error keys from here down to
		/// Invalid_binary_property_format_Try_later_please put whole phrases into the key. They
		/// match only when the full text, including every underscore, is identical.
		/// </summary>
		public const string Cannot_download_asset_bundles  = "Cannot_download_asset_bundles";
		public const string Cannot_download_asset_version_file_Try_later_please  = "Cannot_download_asset_version_file_Try_later_please";
		public const string Invalid_asset_version_file_format_Try_later_please  = "Invalid_asset_version_file_format_Try_later_please";
		public const string Cannot_figure_build_version_Try_later_please  = "Cannot_figure_build_version_Try_later_please";
		public const string Cannot_download_binary_property_Server_is_un_accessable_Check_Network_or_Try_later_please  = "Cannot_download_binary_property_Server_is_un_accessable_Check_Network_or_Try_later_please";
		public const string Invalid_binary_property_format_Try_later_please  = "Invalid_binary_property_format_Try_later_please";
		/// <summary>
		/// Nickname_is_too_long, the two Cannot_use_ keys that follow and Cannot_use_badword below
		/// are independent values. A shared Cannot_use_ prefix is the only link among three of
		/// them.
		/// </summary>
		public const string Nickname_is_too_long  = "Nickname_is_too_long";
		public const string Cannot_use_nickname_as_a_nickname  = "Cannot_use_nickname_as_a_nickname";
		public const string Cannot_use_special_characters  = "Cannot_use_special_characters";
		public const string App_will_be_quit  = "App_will_be_quit";
		/// <summary>
		/// These two keys differ only after update_from_, one ending Google_Play_Store and the
		/// other App_Store. They are two distinct values.
		/// </summary>
		public const string Client_is_not_up_to_date_Please_update_from_Google_Play_Store  = "Client_is_not_up_to_date_Please_update_from_Google_Play_Store";
		public const string Client_is_not_up_to_date_Please_update_from_App_Store  = "Client_is_not_up_to_date_Please_update_from_App_Store";
		public const string Thank_Enjoy_fun  = "Thank_Enjoy_fun";
		public const string Cannot_use_badword  = "Cannot_use_badword";
		public const string Shop  = "Shop";
		public const string Cancel  = "Cancel";
		public const string All_decoration_parts_will_be_destroyed  = "All_decoration_parts_will_be_destroyed";
		public const string Ignore  = "Ignore";
		public const string All_progress_will_be_lost  = "All_progress_will_be_lost";
		public const string Finish_Game  = "Finish_Game";
		public const string Server_doesnt_response  = "Server_doesnt_response";
		public const string Cannot_connect_to_server  = "Cannot_connect_to_server";
		public const string NetError  = "NetError";
		/// <summary>
		/// OK here, and YES and NO near the end, are all upper case. Cancel, Retry and Ignore are
		/// capitalised only at the start, and the case in each value must be matched.
		/// </summary>
		public const string OK  = "OK";
		public const string Warning  = "Warning";
		public const string Message  = "Message";
		public const string Time_left_until_the_Mito_Gacha_reset  = "Time_left_until_the_Mito_Gacha_reset";
		public const string Query_PVP_Start  = "Query_PVP_Start";
		public const string Fail_Today_PVP  = "Fail_Today_PVP";
		public const string DC_Mobile  = "DC_Mobile";
		/// <summary>
		/// The Crew_ run holds eleven keys, from Crew_Create to Crew_Must_Cancel_Join.
		/// Crew_Activation_Cost and the lower-case crew_master_delegation sit outside it.
		/// crew_master_delegation differs from any Crew_ key by the case of its first letter.
		/// </summary>
		public const string Crew_Create  = "Crew_Create";
		public const string Crew_Join  = "Crew_Join";
		public const string Crew_Cancel_Join  = "Crew_Cancel_Join";
		public const string Crew_Disperse  = "Crew_Disperse";
		public const string Crew_Leave  = "Crew_Leave";
		public const string Crew_Master_Leave  = "Crew_Master_Leave";
		public const string Crew_KickOut_User  = "Crew_KickOut_User";
		public const string Crew_JoinRequest_Accept  = "Crew_JoinRequest_Accept";
		public const string Crew_JoinRequest_Cancel  = "Crew_JoinRequest_Cancel";
		public const string Crew_SetMemberPosition  = "Crew_SetMemberPosition";
		public const string Crew_Must_Cancel_Join  = "Crew_Must_Cancel_Join";
		public const string Purchase_Failed  = "Purchase_Failed";
		public const string Channel_Name  = "Channel_Name";
		public const string Channel_Personnel  = "Channel_Personnel";
		public const string Riding_on_the_car  = "Riding_on_the_car";
		public const string Character_selected  = "Character_selected";
		public const string Set_option  = "Set_option";
		public const string Crew_Activation_Cost  = "Crew_Activation_Cost";
		public const string If_you_enjoy_using_DriftCity  = "If_you_enjoy_using_DriftCity";
		/// <summary>
		/// The three LocalPush_ keys are adjacent: one named for maximum stamina, and a
		/// before-and-after pair named for rank.
		/// </summary>
		public const string LocalPush_MaxStamina  = "LocalPush_MaxStamina";
		public const string LocalPush_RankBefore  = "LocalPush_RankBefore";
		public const string LocalPush_RankAfter  = "LocalPush_RankAfter";
		/// <summary>
		/// The 40 and the 1 in these two key names are only part of the key text. Nothing here
		/// holds them as numbers.
		/// </summary>
		public const string Play_again_now_with_40_Cash  = "Play_again_now_with_40_Cash";
		public const string Playing_the_game_will_use  = "Playing_the_game_will_use";
		public const string Starting_game_will_requires_1Cash_and_Stamina_Start_Game  = "Starting_game_will_requires_1Cash_and_Stamina_Start_Game";
		public const string Special_Map_SELECT_CITY_Message  = "Special_Map_SELECT_CITY_Message";
		public const string Change_Channel  = "Change_Channel";
		public const string Input_Channel_Name_What_You_Want_To_Go_or_Create_New  = "Input_Channel_Name_What_You_Want_To_Go_or_Create_New";
		/// <summary>
		/// Only_same_part_types_can_be_used_for_retrofition keeps that spelling in its value.
		/// Retrofit_Next_Class, earlier, uses a different stem, so the two share no common prefix.
		/// </summary>
		public const string This_grade_of_this_part_is_already_MAX  = "This_grade_of_this_part_is_already_MAX";
		public const string Only_same_part_types_can_be_used_for_retrofition  = "Only_same_part_types_can_be_used_for_retrofition";
		public const string Choose_the_base_part  = "Choose_the_base_part";
		public const string Choose_the_material_part  = "Choose_the_material_part";
		public const string character_level_is_low  = "character_level_is_low";
		/// <summary>
		/// The VIP keys are spread out: VIP_level_is_low here, and the two VIP_ gift keys a few
		/// entries later.
		/// </summary>
		public const string VIP_level_is_low  = "VIP_level_is_low";
		public const string crew_master_delegation  = "crew_master_delegation";
		public const string Daily_Ruby_Purchase_Limit  = "Daily_Ruby_Purchase_Limit";
		public const string VIP_Daily_Gift_Message  = "VIP_Daily_Gift_Message";
		public const string VIP_Levelup_Gift_Message = "VIP_Levelup_Gift_Message";
		/// <summary>
		/// MESSAGEBOX_TITLE_COMMON is the only key here written fully in upper case with more than
		/// two words joined by underscores.
		/// </summary>
		public const string MESSAGEBOX_TITLE_COMMON = "MESSAGEBOX_TITLE_COMMON";
		public const string YES = "YES";
		public const string NO = "NO";
		/// <summary>
		/// The last three keys, ending with thank_you_for_rating, return to all-lower names.
		/// Entries added after them should keep the rule that each value repeats its field name,
		/// which keeps every value in the class distinct.
		/// </summary>
		public const string are_you_sure_sell_item = "are_you_sure_sell_item";
		public const string friend_sent_you_a_ruby = "friend_sent_you_a_ruby";
		public const string thank_you_for_rating = "thank_you_for_rating";
	}
}
