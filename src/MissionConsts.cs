/*
 * Supplies fixed string keys for mission and achievement entries, each declared as a public const
 * string whose value is exactly its own identifier. No fields, methods or Unity callbacks are
 * declared, so nothing runs here and no state is shared. Callers read a key as
 * MissionConsts.member; const members are implicitly static and need no instance or attached
 * component, even though the class derives from MonoBehaviour, which is why UnityEngine is
 * imported. Keys follow a few fixed spellings: a mis_ or ac_ prefix, a subject, an optional class
 * letter or level threshold, and a _name or _desc suffix. Const values are compiled into each call
 * site, so changing one means rebuilding every assembly that reads it.
 */
using UnityEngine;

namespace RALNEZO{
	//mission.csv에 있는 이름 나열
	public class MissionConsts : MonoBehaviour{
		//플레이
		public const string mis_getcar_name = "mis_getcar_name";
		/// <summary>
		/// Keys in this block come in name/desc pairs that differ only in the final suffix, so
		/// mis_getcar_name, declared just above, pairs with this line. Because each value repeats
		/// its identifier, searching the data for the identifier text finds the entry directly.
		/// Renaming a member without also changing its string, or the reverse, leaves a key that no
		/// longer matches its own name.
		/// </summary>
		public const string mis_getcar_desc = "mis_getcar_desc";
		public const string mis_getcharacter_name = "mis_getcharacter_name";
		public const string mis_getcharacter_desc = "mis_getcharacter_desc";
		/// <summary>
		/// The _count part sits before the suffix, so the shared base here is mis_buycash_count and
		/// the pair is mis_buycash_count_name and mis_buycash_count_desc. Appending _name or _desc
		/// to that base rebuilds either key exactly.
		/// </summary>
		public const string mis_buycash_count_name = "mis_buycash_count_name";
		public const string mis_buycash_count_desc = "mis_buycash_count_desc";
		/// <summary>
		/// The combo, jump and drift pairs use one-word subjects. mis_combo_name differs from
		/// mis_combo_total_name in the infinite-mode block further down, but a
		/// StartsWith("mis_combo") test matches both, so prefix tests must include the suffix to
		/// tell them apart.
		/// </summary>
		public const string mis_combo_name = "mis_combo_name";
		public const string mis_combo_desc = "mis_combo_desc";
		public const string mis_jump_name = "mis_jump_name";
		public const string mis_jump_desc = "mis_jump_desc";
		public const string mis_drift_name = "mis_drift_name";
		public const string mis_drift_desc = "mis_drift_desc";
		/// <summary>
		/// mis_startgame closes the first block. Each key in it is a two-member pair, and the name
		/// member is declared directly above its desc member.
		/// </summary>
		public const string mis_startgame_name = "mis_startgame_name";
		public const string mis_startgame_desc = "mis_startgame_desc";
		
		//계속 플레이
		public const string mis_gamedays_name = "mis_gamedays_name";
		/// <summary>
		/// The desc for the gamedays subject. Its name member is declared directly above under the
		/// continued-play heading, the same pairing order as in the first block.
		/// </summary>
		public const string mis_gamedays_desc = "mis_gamedays_desc";
		/// <summary>
		/// mis_getmito is a leading substring of mis_getmitototal, declared further down. A
		/// StartsWith("mis_getmito") test matches both families, so the two are told apart only by
		/// exact comparison.
		/// </summary>
		public const string mis_getmito_name = "mis_getmito_name";
		public const string mis_getmito_desc = "mis_getmito_desc";
		/// <summary>
		/// The login-time keys break the usual layout: the index comes after the suffix, not before
		/// it. Appending _name to a base does not produce them; the number must be added last, so
		/// "mis_logintime_name_" + 3 yields mis_logintime_name_3. The names run from 1 to 24 with
		/// no index 0, in ascending order.
		/// </summary>
		public const string mis_logintime_name_1 = "mis_logintime_name_1";
		public const string mis_logintime_name_2 = "mis_logintime_name_2";
		public const string mis_logintime_name_3 = "mis_logintime_name_3";
		public const string mis_logintime_name_4 = "mis_logintime_name_4";
		public const string mis_logintime_name_5 = "mis_logintime_name_5";
		public const string mis_logintime_name_6 = "mis_logintime_name_6";
		public const string mis_logintime_name_7 = "mis_logintime_name_7";
		public const string mis_logintime_name_8 = "mis_logintime_name_8";
		/// <summary>
		/// Index 9 ends in a single digit and index 10 in two, so these keys do not sort in numeric
		/// order as plain text: ordinal sorting puts mis_logintime_name_10 before
		/// mis_logintime_name_2, because '1' comes before '2'.
		/// </summary>
		public const string mis_logintime_name_9 = "mis_logintime_name_9";
		public const string mis_logintime_name_10 = "mis_logintime_name_10";
		public const string mis_logintime_name_11 = "mis_logintime_name_11";
		public const string mis_logintime_name_12 = "mis_logintime_name_12";
		public const string mis_logintime_name_13 = "mis_logintime_name_13";
		public const string mis_logintime_name_14 = "mis_logintime_name_14";
		public const string mis_logintime_name_15 = "mis_logintime_name_15";
		public const string mis_logintime_name_16 = "mis_logintime_name_16";
		public const string mis_logintime_name_17 = "mis_logintime_name_17";
		public const string mis_logintime_name_18 = "mis_logintime_name_18";
		public const string mis_logintime_name_19 = "mis_logintime_name_19";
		public const string mis_logintime_name_20 = "mis_logintime_name_20";
		public const string mis_logintime_name_21 = "mis_logintime_name_21";
		public const string mis_logintime_name_22 = "mis_logintime_name_22";
		public const string mis_logintime_name_23 = "mis_logintime_name_23";
		public const string mis_logintime_name_24 = "mis_logintime_name_24";
		/// <summary>
		/// The descs repeat the same range 1 to 24, so index n of the name list and index n of the
		/// desc list form one pair. Example: mis_logintime_name_7 and mis_logintime_desc_7 share
		/// only the "mis_logintime_" start and the trailing 7.
		/// </summary>
		public const string mis_logintime_desc_1 = "mis_logintime_desc_1";
		public const string mis_logintime_desc_2 = "mis_logintime_desc_2";
		public const string mis_logintime_desc_3 = "mis_logintime_desc_3";
		public const string mis_logintime_desc_4 = "mis_logintime_desc_4";
		public const string mis_logintime_desc_5 = "mis_logintime_desc_5";
		public const string mis_logintime_desc_6 = "mis_logintime_desc_6";
		public const string mis_logintime_desc_7 = "mis_logintime_desc_7";
		public const string mis_logintime_desc_8 = "mis_logintime_desc_8";
		public const string mis_logintime_desc_9 = "mis_logintime_desc_9";
		public const string mis_logintime_desc_10 = "mis_logintime_desc_10";
		public const string mis_logintime_desc_11 = "mis_logintime_desc_11";
		public const string mis_logintime_desc_12 = "mis_logintime_desc_12";
		public const string mis_logintime_desc_13 = "mis_logintime_desc_13";
		public const string mis_logintime_desc_14 = "mis_logintime_desc_14";
		public const string mis_logintime_desc_15 = "mis_logintime_desc_15";
		public const string mis_logintime_desc_16 = "mis_logintime_desc_16";
		public const string mis_logintime_desc_17 = "mis_logintime_desc_17";
		public const string mis_logintime_desc_18 = "mis_logintime_desc_18";
		public const string mis_logintime_desc_19 = "mis_logintime_desc_19";
		public const string mis_logintime_desc_20 = "mis_logintime_desc_20";
		public const string mis_logintime_desc_21 = "mis_logintime_desc_21";
		public const string mis_logintime_desc_22 = "mis_logintime_desc_22";
		public const string mis_logintime_desc_23 = "mis_logintime_desc_23";
		/// <summary>
		/// Index 24 is the last declared value in both lists. A 25th entry needs two new constants,
		/// mis_logintime_name_25 and mis_logintime_desc_25, so that both lists keep the same
		/// length.
		/// </summary>
		public const string mis_logintime_desc_24 = "mis_logintime_desc_24";
		/// <summary>
		/// This pair puts its extra word _total before the suffix, as the buycash pair does with
		/// _count, so the base to append _name or _desc to is mis_distance_total.
		/// </summary>
		public const string mis_distance_total_name = "mis_distance_total_name";
		public const string mis_distance_total_desc = "mis_distance_total_desc";
		/// <summary>
		/// The fullupcar keys vary one word, the body type: hatchback, sports, rv and sedan, in
		/// that order, each with a name and a desc. "mis_fullupcar_" + "sports" + "_desc" rebuilds
		/// the key declared two lines below.
		/// </summary>
		public const string mis_fullupcar_hatchback_name = "mis_fullupcar_hatchback_name";
		public const string mis_fullupcar_hatchback_desc = "mis_fullupcar_hatchback_desc";
		public const string mis_fullupcar_sports_name = "mis_fullupcar_sports_name";
		public const string mis_fullupcar_sports_desc = "mis_fullupcar_sports_desc";
		public const string mis_fullupcar_rv_name = "mis_fullupcar_rv_name";
		public const string mis_fullupcar_rv_desc = "mis_fullupcar_rv_desc";
		public const string mis_fullupcar_sedan_name = "mis_fullupcar_sedan_name";
		public const string mis_fullupcar_sedan_desc = "mis_fullupcar_sedan_desc";
		/// <summary>
		/// The rare pair for making a car and the rare pair for scrapping a car differ only in the
		/// verb part, makecar against scrapcar, and both keep _rare directly before the suffix.
		/// </summary>
		public const string mis_makecar_rare_name = "mis_makecar_rare_name";
		public const string mis_makecar_rare_desc = "mis_makecar_rare_desc";
		public const string mis_scrapcar_rare_name = "mis_scrapcar_rare_name";
		public const string mis_scrapcar_rare_desc = "mis_scrapcar_rare_desc";
		/// <summary>
		/// mis_killhuv and mis_tryhuv share the huv subject and differ only in the verb before it,
		/// so a substring search for "huv" returns all four keys in these two pairs.
		/// </summary>
		public const string mis_killhuv_name = "mis_killhuv_name";
		public const string mis_killhuv_desc = "mis_killhuv_desc";
		public const string mis_tryhuv_name = "mis_tryhuv_name";
		public const string mis_tryhuv_desc = "mis_tryhuv_desc";
		/// <summary>
		/// mis_synthesize_try and mis_making_try end their base in _try before the suffix. The
		/// substring "synthesize_try" also occurs inside mis_parts_synthesize_try further down, so
		/// a substring search for it matches both pairs.
		/// </summary>
		public const string mis_synthesize_try_name = "mis_synthesize_try_name";
		public const string mis_synthesize_try_desc = "mis_synthesize_try_desc";
		public const string mis_making_try_name = "mis_making_try_name";
		public const string mis_making_try_desc = "mis_making_try_desc";
		//추가미션
		public const string mis_register_friend_name = "mis_register_friend_name";
		public const string mis_register_friend_desc = "mis_register_friend_desc";
		public const string mis_change_car_name = "mis_change_car_name";
		public const string mis_change_car_desc = "mis_change_car_desc";
		//추가미션 end
		public const string mis_getmitototal_name = "mis_getmitototal_name";
		public const string mis_getmitototal_desc = "mis_getmitototal_desc";
		//데일리미션
		public const string mis_daily_login_name = "mis_daily_login_name";
		public const string mis_daily_login_desc = "mis_daily_login_desc";
		public const string mis_daily_upgradetry_name = "mis_daily_upgradetry_name";
		public const string mis_daily_upgradetry_desc = "mis_daily_upgradetry_desc";
		public const string mis_daily_upgrade_name = "mis_daily_upgrade_name";
		public const string mis_daily_upgrade_desc = "mis_daily_upgrade_desc";
		public const string mis_daily_stagetry_name = "mis_daily_stagetry_name";
		public const string mis_daily_stagetry_desc = "mis_daily_stagetry_desc";
		public const string mis_daily_useendfuel_name = "mis_daily_useendfuel_name";
		public const string mis_daily_useendfuel_desc = "mis_daily_useendfuel_desc";
		public const string mis_daily_getfriendpoint_name = "mis_daily_getfriendpoint_name";
		public const string mis_daily_getfriendpoint_desc = "mis_daily_getfriendpoint_desc";
		//클래스레벨업
		public const string mis_classup_try_name = "mis_classup_try_name";
		/// <summary>
		/// The class-level-up pair closes the general mission keys. The blocks that follow drop the
		/// name/desc pairing and declare only _name keys for each car at each class.
		/// </summary>
		public const string mis_classup_try_desc = "mis_classup_try_desc";
		//dclass
		public const string mis_Dclass_Near_LevelMax_name = "mis_Dclass_Near_LevelMax_name";
		public const string mis_Dclass_Mitea_LevelMax_name = "mis_Dclass_Mitea_LevelMax_name";
		public const string mis_Dclass_Rachel_LevelMax_name = "mis_Dclass_Rachel_LevelMax_name";
		public const string mis_Dclass_Rapido_LevelMax_name = "mis_Dclass_Rapido_LevelMax_name";
		public const string mis_Dclass_Urban_LevelMax_name = "mis_Dclass_Urban_LevelMax_name";
		public const string mis_Dclass_Acoupe_LevelMax_name = "mis_Dclass_Acoupe_LevelMax_name";
		public const string mis_Dclass_Cobalt_LevelMax_name = "mis_Dclass_Cobalt_LevelMax_name";
		public const string mis_Dclass_Cantata_LevelMax_name = "mis_Dclass_Cantata_LevelMax_name";
		public const string mis_Dclass_N1_LevelMax_name = "mis_Dclass_N1_LevelMax_name";
		public const string mis_Dclass_Aqua_LevelMax_name = "mis_Dclass_Aqua_LevelMax_name";
		public const string mis_Dclass_Elisha_LevelMax_name = "mis_Dclass_Elisha_LevelMax_name";	
		public const string mis_Dclass_Wind_LevelMax_name = "mis_Dclass_Wind_LevelMax_name";
		/// <summary>
		/// 324Spyder starts with digits, which C# forbids at the start of an identifier; it is
		/// legal here only because it comes after the mis_Dclass_ text. The key string keeps the
		/// same spelling as the identifier.
		/// </summary>
		public const string mis_Dclass_324Spyder_LevelMax_name = "mis_Dclass_324Spyder_LevelMax_name";
		public const string mis_Dclass_Ares_LevelMax_name = "mis_Dclass_Ares_LevelMax_name";
		public const string mis_Dclass_Sihouette_LevelMax_name = "mis_Dclass_Sihouette_LevelMax_name";
		public const string mis_Dclass_Venom_LevelMax_name = "mis_Dclass_Venom_LevelMax_name";
		public const string mis_Dclass_Icinco_LevelMax_name = "mis_Dclass_Icinco_LevelMax_name";
		public const string mis_Dclass_Spectre_LevelMax_name = "mis_Dclass_Spectre_LevelMax_name";
		public const string mis_Dclass_Nsro5_LevelMax_name = "mis_Dclass_Nsro5_LevelMax_name";
		/// <summary>
		/// NP_HS holds an underscore of its own, as do Ex_Aero, G_wing, F_327 and G_FROG below.
		/// Splitting mis_Dclass_NP_HS_LevelMax_name on '_' gives six parts where
		/// mis_Dclass_Near_LevelMax_name gives five, so the car cannot be taken from a fixed
		/// position.
		/// </summary>
		public const string mis_Dclass_NP_HS_LevelMax_name = "mis_Dclass_NP_HS_LevelMax_name";
		public const string mis_Dclass_Noble_LevelMax_name = "mis_Dclass_Noble_LevelMax_name";
		public const string mis_Dclass_Ex_Aero_LevelMax_name = "mis_Dclass_Ex_Aero_LevelMax_name";
		public const string mis_Dclass_Pietas_LevelMax_name = "mis_Dclass_Pietas_LevelMax_name";
		public const string mis_Dclass_G_wing_LevelMax_name = "mis_Dclass_G_wing_LevelMax_name";
		public const string mis_Dclass_Compact_LevelMax_name = "mis_Dclass_Compact_LevelMax_name";
		public const string mis_Dclass_Jimmy_LevelMax_name = "mis_Dclass_Jimmy_LevelMax_name";
		public const string mis_Dclass_F_327_LevelMax_name = "mis_Dclass_F_327_LevelMax_name";
		public const string mis_Dclass_Allied_LevelMax_name = "mis_Dclass_Allied_LevelMax_name";
		public const string mis_Dclass_Axis_LevelMax_name = "mis_Dclass_Axis_LevelMax_name";
		public const string mis_Dclass_TyrantX_LevelMax_name = "mis_Dclass_TyrantX_LevelMax_name";
		public const string mis_Dclass_G_FROG_LevelMax_name = "mis_Dclass_G_FROG_LevelMax_name";
		public const string mis_Dclass_Panzer_LevelMax_name = "mis_Dclass_Panzer_LevelMax_name";
		public const string mis_Dclass_Prime_LevelMax_name = "mis_Dclass_Prime_LevelMax_name";
		public const string mis_Dclass_Ponica_LevelMax_name = "mis_Dclass_Ponica_LevelMax_name";	
		public const string mis_Dclass_Mirage_LevelMax_name = "mis_Dclass_Mirage_LevelMax_name";
		public const string mis_Dclass_Swipe_LevelMax_name = "mis_Dclass_Swipe_LevelMax_name";
		/// <summary>
		/// The last car of the block. The same 37 cars follow in the same order in every class
		/// block, so the car at position k is the same in each; position 13 is 324Spyder in the D,
		/// C, B, A and S blocks alike.
		/// </summary>
		public const string mis_Dclass_Acrobat_LevelMax_name = "mis_Dclass_Acrobat_LevelMax_name";
		//cclass
		public const string mis_Cclass_Near_LevelMax_name = "mis_Cclass_Near_LevelMax_name";
		/// <summary>
		/// This block changes only the class letter. Any key can be rebuilt as "mis_" + letter +
		/// "class_" + car + "_LevelMax_name"; with letter C and car Mitea that gives
		/// mis_Cclass_Mitea_LevelMax_name, exactly the value on this line.
		/// </summary>
		public const string mis_Cclass_Mitea_LevelMax_name = "mis_Cclass_Mitea_LevelMax_name";
		public const string mis_Cclass_Rachel_LevelMax_name = "mis_Cclass_Rachel_LevelMax_name";
		public const string mis_Cclass_Rapido_LevelMax_name = "mis_Cclass_Rapido_LevelMax_name";
		public const string mis_Cclass_Urban_LevelMax_name = "mis_Cclass_Urban_LevelMax_name";
		public const string mis_Cclass_Acoupe_LevelMax_name = "mis_Cclass_Acoupe_LevelMax_name";
		public const string mis_Cclass_Cobalt_LevelMax_name = "mis_Cclass_Cobalt_LevelMax_name";
		public const string mis_Cclass_Cantata_LevelMax_name = "mis_Cclass_Cantata_LevelMax_name";
		public const string mis_Cclass_N1_LevelMax_name = "mis_Cclass_N1_LevelMax_name";
		public const string mis_Cclass_Aqua_LevelMax_name = "mis_Cclass_Aqua_LevelMax_name";
		/// <summary>
		/// Some lines in these blocks end with trailing whitespace after the semicolon. That
		/// whitespace is outside the string literal, so the stored key has no trailing space.
		/// </summary>
		public const string mis_Cclass_Elisha_LevelMax_name = "mis_Cclass_Elisha_LevelMax_name";	
		public const string mis_Cclass_Wind_LevelMax_name = "mis_Cclass_Wind_LevelMax_name";
		public const string mis_Cclass_324Spyder_LevelMax_name = "mis_Cclass_324Spyder_LevelMax_name";
		public const string mis_Cclass_Ares_LevelMax_name = "mis_Cclass_Ares_LevelMax_name";
		public const string mis_Cclass_Sihouette_LevelMax_name = "mis_Cclass_Sihouette_LevelMax_name";
		public const string mis_Cclass_Venom_LevelMax_name = "mis_Cclass_Venom_LevelMax_name";
		public const string mis_Cclass_Icinco_LevelMax_name = "mis_Cclass_Icinco_LevelMax_name";
		public const string mis_Cclass_Spectre_LevelMax_name = "mis_Cclass_Spectre_LevelMax_name";
		public const string mis_Cclass_Nsro5_LevelMax_name = "mis_Cclass_Nsro5_LevelMax_name";
		public const string mis_Cclass_NP_HS_LevelMax_name = "mis_Cclass_NP_HS_LevelMax_name";
		public const string mis_Cclass_Noble_LevelMax_name = "mis_Cclass_Noble_LevelMax_name";
		public const string mis_Cclass_Ex_Aero_LevelMax_name = "mis_Cclass_Ex_Aero_LevelMax_name";
		public const string mis_Cclass_Pietas_LevelMax_name = "mis_Cclass_Pietas_LevelMax_name";
		public const string mis_Cclass_G_wing_LevelMax_name = "mis_Cclass_G_wing_LevelMax_name";
		public const string mis_Cclass_Compact_LevelMax_name = "mis_Cclass_Compact_LevelMax_name";
		public const string mis_Cclass_Jimmy_LevelMax_name = "mis_Cclass_Jimmy_LevelMax_name";
		public const string mis_Cclass_F_327_LevelMax_name = "mis_Cclass_F_327_LevelMax_name";
		public const string mis_Cclass_Allied_LevelMax_name = "mis_Cclass_Allied_LevelMax_name";
		public const string mis_Cclass_Axis_LevelMax_name = "mis_Cclass_Axis_LevelMax_name";
		public const string mis_Cclass_TyrantX_LevelMax_name = "mis_Cclass_TyrantX_LevelMax_name";
		public const string mis_Cclass_G_FROG_LevelMax_name = "mis_Cclass_G_FROG_LevelMax_name";
		public const string mis_Cclass_Panzer_LevelMax_name = "mis_Cclass_Panzer_LevelMax_name";
		public const string mis_Cclass_Prime_LevelMax_name = "mis_Cclass_Prime_LevelMax_name";
		public const string mis_Cclass_Ponica_LevelMax_name = "mis_Cclass_Ponica_LevelMax_name";	
		public const string mis_Cclass_Mirage_LevelMax_name = "mis_Cclass_Mirage_LevelMax_name";
		public const string mis_Cclass_Swipe_LevelMax_name = "mis_Cclass_Swipe_LevelMax_name";
		/// <summary>
		/// The end of the 37-entry C block, matching the last line of the D block car for car. A
		/// new car needs one line in each of the five class blocks to keep the positions aligned.
		/// </summary>
		public const string mis_Cclass_Acrobat_LevelMax_name = "mis_Cclass_Acrobat_LevelMax_name";
		//bclass
		public const string mis_Bclass_Near_LevelMax_name = "mis_Bclass_Near_LevelMax_name";
		/// <summary>
		/// The B block repeats the layout with the letter B. The letter is uppercase and "class" is
		/// lowercase, so "mis_bclass_..." is a different string from these keys under ordinal
		/// comparison.
		/// </summary>
		public const string mis_Bclass_Mitea_LevelMax_name = "mis_Bclass_Mitea_LevelMax_name";
		public const string mis_Bclass_Rachel_LevelMax_name = "mis_Bclass_Rachel_LevelMax_name";
		public const string mis_Bclass_Rapido_LevelMax_name = "mis_Bclass_Rapido_LevelMax_name";
		public const string mis_Bclass_Urban_LevelMax_name = "mis_Bclass_Urban_LevelMax_name";
		public const string mis_Bclass_Acoupe_LevelMax_name = "mis_Bclass_Acoupe_LevelMax_name";
		public const string mis_Bclass_Cobalt_LevelMax_name = "mis_Bclass_Cobalt_LevelMax_name";
		public const string mis_Bclass_Cantata_LevelMax_name = "mis_Bclass_Cantata_LevelMax_name";
		public const string mis_Bclass_N1_LevelMax_name = "mis_Bclass_N1_LevelMax_name";
		public const string mis_Bclass_Aqua_LevelMax_name = "mis_Bclass_Aqua_LevelMax_name";
		public const string mis_Bclass_Elisha_LevelMax_name = "mis_Bclass_Elisha_LevelMax_name";	
		public const string mis_Bclass_Wind_LevelMax_name = "mis_Bclass_Wind_LevelMax_name";
		public const string mis_Bclass_324Spyder_LevelMax_name = "mis_Bclass_324Spyder_LevelMax_name";
		public const string mis_Bclass_Ares_LevelMax_name = "mis_Bclass_Ares_LevelMax_name";
		public const string mis_Bclass_Sihouette_LevelMax_name = "mis_Bclass_Sihouette_LevelMax_name";
		public const string mis_Bclass_Venom_LevelMax_name = "mis_Bclass_Venom_LevelMax_name";
		public const string mis_Bclass_Icinco_LevelMax_name = "mis_Bclass_Icinco_LevelMax_name";
		public const string mis_Bclass_Spectre_LevelMax_name = "mis_Bclass_Spectre_LevelMax_name";
		public const string mis_Bclass_Nsro5_LevelMax_name = "mis_Bclass_Nsro5_LevelMax_name";
		public const string mis_Bclass_NP_HS_LevelMax_name = "mis_Bclass_NP_HS_LevelMax_name";
		public const string mis_Bclass_Noble_LevelMax_name = "mis_Bclass_Noble_LevelMax_name";
		public const string mis_Bclass_Ex_Aero_LevelMax_name = "mis_Bclass_Ex_Aero_LevelMax_name";
		public const string mis_Bclass_Pietas_LevelMax_name = "mis_Bclass_Pietas_LevelMax_name";
		public const string mis_Bclass_G_wing_LevelMax_name = "mis_Bclass_G_wing_LevelMax_name";
		public const string mis_Bclass_Compact_LevelMax_name = "mis_Bclass_Compact_LevelMax_name";
		public const string mis_Bclass_Jimmy_LevelMax_name = "mis_Bclass_Jimmy_LevelMax_name";
		public const string mis_Bclass_F_327_LevelMax_name = "mis_Bclass_F_327_LevelMax_name";
		public const string mis_Bclass_Allied_LevelMax_name = "mis_Bclass_Allied_LevelMax_name";
		public const string mis_Bclass_Axis_LevelMax_name = "mis_Bclass_Axis_LevelMax_name";
		public const string mis_Bclass_TyrantX_LevelMax_name = "mis_Bclass_TyrantX_LevelMax_name";
		public const string mis_Bclass_G_FROG_LevelMax_name = "mis_Bclass_G_FROG_LevelMax_name";
		public const string mis_Bclass_Panzer_LevelMax_name = "mis_Bclass_Panzer_LevelMax_name";
		public const string mis_Bclass_Prime_LevelMax_name = "mis_Bclass_Prime_LevelMax_name";
		public const string mis_Bclass_Ponica_LevelMax_name = "mis_Bclass_Ponica_LevelMax_name";	
		public const string mis_Bclass_Mirage_LevelMax_name = "mis_Bclass_Mirage_LevelMax_name";
		public const string mis_Bclass_Swipe_LevelMax_name = "mis_Bclass_Swipe_LevelMax_name";
		public const string mis_Bclass_Acrobat_LevelMax_name = "mis_Bclass_Acrobat_LevelMax_name";
		//Aclass
		public const string mis_Aclass_Near_LevelMax_name = "mis_Aclass_Near_LevelMax_name";
		/// <summary>
		/// The A block follows the same rule: mis_Aclass_ + car + _LevelMax_name, with the cars
		/// listed in the same order as the D, C and B blocks.
		/// </summary>
		public const string mis_Aclass_Mitea_LevelMax_name = "mis_Aclass_Mitea_LevelMax_name";
		public const string mis_Aclass_Rachel_LevelMax_name = "mis_Aclass_Rachel_LevelMax_name";
		public const string mis_Aclass_Rapido_LevelMax_name = "mis_Aclass_Rapido_LevelMax_name";
		public const string mis_Aclass_Urban_LevelMax_name = "mis_Aclass_Urban_LevelMax_name";
		public const string mis_Aclass_Acoupe_LevelMax_name = "mis_Aclass_Acoupe_LevelMax_name";
		public const string mis_Aclass_Cobalt_LevelMax_name = "mis_Aclass_Cobalt_LevelMax_name";
		public const string mis_Aclass_Cantata_LevelMax_name = "mis_Aclass_Cantata_LevelMax_name";
		public const string mis_Aclass_N1_LevelMax_name = "mis_Aclass_N1_LevelMax_name";
		public const string mis_Aclass_Aqua_LevelMax_name = "mis_Aclass_Aqua_LevelMax_name";
		public const string mis_Aclass_Elisha_LevelMax_name = "mis_Aclass_Elisha_LevelMax_name";	
		public const string mis_Aclass_Wind_LevelMax_name = "mis_Aclass_Wind_LevelMax_name";
		public const string mis_Aclass_324Spyder_LevelMax_name = "mis_Aclass_324Spyder_LevelMax_name";
		public const string mis_Aclass_Ares_LevelMax_name = "mis_Aclass_Ares_LevelMax_name";
		public const string mis_Aclass_Sihouette_LevelMax_name = "mis_Aclass_Sihouette_LevelMax_name";
		public const string mis_Aclass_Venom_LevelMax_name = "mis_Aclass_Venom_LevelMax_name";
		public const string mis_Aclass_Icinco_LevelMax_name = "mis_Aclass_Icinco_LevelMax_name";
		public const string mis_Aclass_Spectre_LevelMax_name = "mis_Aclass_Spectre_LevelMax_name";
		public const string mis_Aclass_Nsro5_LevelMax_name = "mis_Aclass_Nsro5_LevelMax_name";
		public const string mis_Aclass_NP_HS_LevelMax_name = "mis_Aclass_NP_HS_LevelMax_name";
		public const string mis_Aclass_Noble_LevelMax_name = "mis_Aclass_Noble_LevelMax_name";
		public const string mis_Aclass_Ex_Aero_LevelMax_name = "mis_Aclass_Ex_Aero_LevelMax_name";
		public const string mis_Aclass_Pietas_LevelMax_name = "mis_Aclass_Pietas_LevelMax_name";
		public const string mis_Aclass_G_wing_LevelMax_name = "mis_Aclass_G_wing_LevelMax_name";
		public const string mis_Aclass_Compact_LevelMax_name = "mis_Aclass_Compact_LevelMax_name";
		public const string mis_Aclass_Jimmy_LevelMax_name = "mis_Aclass_Jimmy_LevelMax_name";
		public const string mis_Aclass_F_327_LevelMax_name = "mis_Aclass_F_327_LevelMax_name";
		public const string mis_Aclass_Allied_LevelMax_name = "mis_Aclass_Allied_LevelMax_name";
		public const string mis_Aclass_Axis_LevelMax_name = "mis_Aclass_Axis_LevelMax_name";
		public const string mis_Aclass_TyrantX_LevelMax_name = "mis_Aclass_TyrantX_LevelMax_name";
		public const string mis_Aclass_G_FROG_LevelMax_name = "mis_Aclass_G_FROG_LevelMax_name";
		public const string mis_Aclass_Panzer_LevelMax_name = "mis_Aclass_Panzer_LevelMax_name";
		public const string mis_Aclass_Prime_LevelMax_name = "mis_Aclass_Prime_LevelMax_name";
		public const string mis_Aclass_Ponica_LevelMax_name = "mis_Aclass_Ponica_LevelMax_name";	
		public const string mis_Aclass_Mirage_LevelMax_name = "mis_Aclass_Mirage_LevelMax_name";
		public const string mis_Aclass_Swipe_LevelMax_name = "mis_Aclass_Swipe_LevelMax_name";
		public const string mis_Aclass_Acrobat_LevelMax_name = "mis_Aclass_Acrobat_LevelMax_name";
		//Sclass
		public const string mis_Sclass_Near_LevelMax_name = "mis_Sclass_Near_LevelMax_name";
		/// <summary>
		/// The S block is the last of the five class blocks, which appear in the order D, C, B, A,
		/// S. Nothing in the strings encodes that order; it exists only in the declaration layout.
		/// </summary>
		public const string mis_Sclass_Mitea_LevelMax_name = "mis_Sclass_Mitea_LevelMax_name";
		public const string mis_Sclass_Rachel_LevelMax_name = "mis_Sclass_Rachel_LevelMax_name";
		public const string mis_Sclass_Rapido_LevelMax_name = "mis_Sclass_Rapido_LevelMax_name";
		public const string mis_Sclass_Urban_LevelMax_name = "mis_Sclass_Urban_LevelMax_name";
		public const string mis_Sclass_Acoupe_LevelMax_name = "mis_Sclass_Acoupe_LevelMax_name";
		public const string mis_Sclass_Cobalt_LevelMax_name = "mis_Sclass_Cobalt_LevelMax_name";
		public const string mis_Sclass_Cantata_LevelMax_name = "mis_Sclass_Cantata_LevelMax_name";
		public const string mis_Sclass_N1_LevelMax_name = "mis_Sclass_N1_LevelMax_name";
		public const string mis_Sclass_Aqua_LevelMax_name = "mis_Sclass_Aqua_LevelMax_name";
		public const string mis_Sclass_Elisha_LevelMax_name = "mis_Sclass_Elisha_LevelMax_name";	
		public const string mis_Sclass_Wind_LevelMax_name = "mis_Sclass_Wind_LevelMax_name";
		public const string mis_Sclass_324Spyder_LevelMax_name = "mis_Sclass_324Spyder_LevelMax_name";
		public const string mis_Sclass_Ares_LevelMax_name = "mis_Sclass_Ares_LevelMax_name";
		public const string mis_Sclass_Sihouette_LevelMax_name = "mis_Sclass_Sihouette_LevelMax_name";
		public const string mis_Sclass_Venom_LevelMax_name = "mis_Sclass_Venom_LevelMax_name";
		public const string mis_Sclass_Icinco_LevelMax_name = "mis_Sclass_Icinco_LevelMax_name";
		public const string mis_Sclass_Spectre_LevelMax_name = "mis_Sclass_Spectre_LevelMax_name";
		public const string mis_Sclass_Nsro5_LevelMax_name = "mis_Sclass_Nsro5_LevelMax_name";
		public const string mis_Sclass_NP_HS_LevelMax_name = "mis_Sclass_NP_HS_LevelMax_name";
		public const string mis_Sclass_Noble_LevelMax_name = "mis_Sclass_Noble_LevelMax_name";
		public const string mis_Sclass_Ex_Aero_LevelMax_name = "mis_Sclass_Ex_Aero_LevelMax_name";
		public const string mis_Sclass_Pietas_LevelMax_name = "mis_Sclass_Pietas_LevelMax_name";
		public const string mis_Sclass_G_wing_LevelMax_name = "mis_Sclass_G_wing_LevelMax_name";
		public const string mis_Sclass_Compact_LevelMax_name = "mis_Sclass_Compact_LevelMax_name";
		public const string mis_Sclass_Jimmy_LevelMax_name = "mis_Sclass_Jimmy_LevelMax_name";
		public const string mis_Sclass_F_327_LevelMax_name = "mis_Sclass_F_327_LevelMax_name";
		public const string mis_Sclass_Allied_LevelMax_name = "mis_Sclass_Allied_LevelMax_name";
		public const string mis_Sclass_Axis_LevelMax_name = "mis_Sclass_Axis_LevelMax_name";
		public const string mis_Sclass_TyrantX_LevelMax_name = "mis_Sclass_TyrantX_LevelMax_name";
		public const string mis_Sclass_G_FROG_LevelMax_name = "mis_Sclass_G_FROG_LevelMax_name";
		public const string mis_Sclass_Panzer_LevelMax_name = "mis_Sclass_Panzer_LevelMax_name";
		public const string mis_Sclass_Prime_LevelMax_name = "mis_Sclass_Prime_LevelMax_name";
		public const string mis_Sclass_Ponica_LevelMax_name = "mis_Sclass_Ponica_LevelMax_name";	
		public const string mis_Sclass_Mirage_LevelMax_name = "mis_Sclass_Mirage_LevelMax_name";
		public const string mis_Sclass_Swipe_LevelMax_name = "mis_Sclass_Swipe_LevelMax_name";
		/// <summary>
		/// The last per-class key. From here the ac_ keys per car begin; they drop the class letter
		/// and replace LevelMax with numeric thresholds.
		/// </summary>
		public const string mis_Sclass_Acrobat_LevelMax_name = "mis_Sclass_Acrobat_LevelMax_name";
		
		
		/// <summary>
		/// Each car gets five desc keys at thresholds 20, 40, 60, 80 and 100, in steps of 20, using
		/// lowercase "level" instead of LevelMax. Pattern: "ac_" + car + "_level_" + n + "_desc",
		/// so car Near with n = 60 gives ac_Near_level_60_desc. No matching _name keys are declared
		/// here.
		/// </summary>
		public const string ac_Near_level_20_desc = "ac_Near_level_20_desc";
		public const string ac_Near_level_40_desc = "ac_Near_level_40_desc";
		public const string ac_Near_level_60_desc = "ac_Near_level_60_desc";
		public const string ac_Near_level_80_desc = "ac_Near_level_80_desc";
		/// <summary>
		/// 100 is the highest threshold in every car block. Because the threshold sits between
		/// fixed words, n = 100 yields ac_Near_level_100_desc, three digits where the others have
		/// two.
		/// </summary>
		public const string ac_Near_level_100_desc = "ac_Near_level_100_desc";
		
		/// <summary>
		/// The car blocks follow the same 37-car order as the class blocks, so Mitea is second both
		/// here and there. Each block is five lines long, followed by a blank line.
		/// </summary>
		public const string ac_Mitea_level_20_desc = "ac_Mitea_level_20_desc";
		public const string ac_Mitea_level_40_desc = "ac_Mitea_level_40_desc";
		public const string ac_Mitea_level_60_desc = "ac_Mitea_level_60_desc";
		public const string ac_Mitea_level_80_desc = "ac_Mitea_level_80_desc";
		public const string ac_Mitea_level_100_desc = "ac_Mitea_level_100_desc";
		
		public const string ac_Rachel_level_20_desc = "ac_Rachel_level_20_desc";
		public const string ac_Rachel_level_40_desc = "ac_Rachel_level_40_desc";
		public const string ac_Rachel_level_60_desc = "ac_Rachel_level_60_desc";
		public const string ac_Rachel_level_80_desc = "ac_Rachel_level_80_desc";
		public const string ac_Rachel_level_100_desc = "ac_Rachel_level_100_desc";
		
		public const string ac_Rapido_level_20_desc = "ac_Rapido_level_20_desc";
		public const string ac_Rapido_level_40_desc = "ac_Rapido_level_40_desc";
		public const string ac_Rapido_level_60_desc = "ac_Rapido_level_60_desc";
		public const string ac_Rapido_level_80_desc = "ac_Rapido_level_80_desc";
		public const string ac_Rapido_level_100_desc = "ac_Rapido_level_100_desc";
		
		public const string ac_Urban_level_20_desc = "ac_Urban_level_20_desc";
		public const string ac_Urban_level_40_desc = "ac_Urban_level_40_desc";
		public const string ac_Urban_level_60_desc = "ac_Urban_level_60_desc";
		public const string ac_Urban_level_80_desc = "ac_Urban_level_80_desc";
		public const string ac_Urban_level_100_desc = "ac_Urban_level_100_desc";
		
		public const string ac_Acoupe_level_20_desc = "ac_Acoupe_level_20_desc";
		public const string ac_Acoupe_level_40_desc = "ac_Acoupe_level_40_desc";
		public const string ac_Acoupe_level_60_desc = "ac_Acoupe_level_60_desc";
		public const string ac_Acoupe_level_80_desc = "ac_Acoupe_level_80_desc";
		public const string ac_Acoupe_level_100_desc = "ac_Acoupe_level_100_desc";
		
		public const string ac_Cobalt_level_20_desc = "ac_Cobalt_level_20_desc";
		public const string ac_Cobalt_level_40_desc = "ac_Cobalt_level_40_desc";
		public const string ac_Cobalt_level_60_desc = "ac_Cobalt_level_60_desc";
		public const string ac_Cobalt_level_80_desc = "ac_Cobalt_level_80_desc";
		public const string ac_Cobalt_level_100_desc = "ac_Cobalt_level_100_desc";
		
		public const string ac_Cantata_level_20_desc = "ac_Cantata_level_20_desc";
		public const string ac_Cantata_level_40_desc = "ac_Cantata_level_40_desc";
		public const string ac_Cantata_level_60_desc = "ac_Cantata_level_60_desc";
		public const string ac_Cantata_level_80_desc = "ac_Cantata_level_80_desc";
		public const string ac_Cantata_level_100_desc = "ac_Cantata_level_100_desc";
		
		public const string ac_N1_level_20_desc = "ac_N1_level_20_desc";
		public const string ac_N1_level_40_desc = "ac_N1_level_40_desc";
		public const string ac_N1_level_60_desc = "ac_N1_level_60_desc";
		public const string ac_N1_level_80_desc = "ac_N1_level_80_desc";
		public const string ac_N1_level_100_desc = "ac_N1_level_100_desc";
		
		public const string ac_Aqua_level_20_desc = "ac_Aqua_level_20_desc";
		public const string ac_Aqua_level_40_desc = "ac_Aqua_level_40_desc";
		public const string ac_Aqua_level_60_desc = "ac_Aqua_level_60_desc";
		public const string ac_Aqua_level_80_desc = "ac_Aqua_level_80_desc";
		public const string ac_Aqua_level_100_desc = "ac_Aqua_level_100_desc";
		
		public const string ac_Elisha_level_20_desc = "ac_Elisha_level_20_desc";
		public const string ac_Elisha_level_40_desc = "ac_Elisha_level_40_desc";
		public const string ac_Elisha_level_60_desc = "ac_Elisha_level_60_desc";
		public const string ac_Elisha_level_80_desc = "ac_Elisha_level_80_desc";
		public const string ac_Elisha_level_100_desc = "ac_Elisha_level_100_desc";	
		
		public const string ac_Wind_level_20_desc = "ac_Wind_level_20_desc";
		public const string ac_Wind_level_40_desc = "ac_Wind_level_40_desc";
		public const string ac_Wind_level_60_desc = "ac_Wind_level_60_desc";
		public const string ac_Wind_level_80_desc = "ac_Wind_level_80_desc";
		public const string ac_Wind_level_100_desc = "ac_Wind_level_100_desc";
		
		/// <summary>
		/// ac_324Spyder keeps the digit-led car part, which is legal because the identifier begins
		/// with ac_. Its five thresholds match every other car.
		/// </summary>
		public const string ac_324Spyder_level_20_desc = "ac_324Spyder_level_20_desc";
		public const string ac_324Spyder_level_40_desc = "ac_324Spyder_level_40_desc";
		public const string ac_324Spyder_level_60_desc = "ac_324Spyder_level_60_desc";
		public const string ac_324Spyder_level_80_desc = "ac_324Spyder_level_80_desc";
		public const string ac_324Spyder_level_100_desc = "ac_324Spyder_level_100_desc";
		
		public const string ac_Ares_level_20_desc = "ac_Ares_level_20_desc";
		public const string ac_Ares_level_40_desc = "ac_Ares_level_40_desc";
		public const string ac_Ares_level_60_desc = "ac_Ares_level_60_desc";
		public const string ac_Ares_level_80_desc = "ac_Ares_level_80_desc";
		public const string ac_Ares_level_100_desc = "ac_Ares_level_100_desc";
		
		public const string ac_Sihouette_level_20_desc = "ac_Sihouette_level_20_desc";
		public const string ac_Sihouette_level_40_desc = "ac_Sihouette_level_40_desc";
		public const string ac_Sihouette_level_60_desc = "ac_Sihouette_level_60_desc";
		public const string ac_Sihouette_level_80_desc = "ac_Sihouette_level_80_desc";
		public const string ac_Sihouette_level_100_desc = "ac_Sihouette_level_100_desc";
		
		public const string ac_Venom_level_20_desc = "ac_Venom_level_20_desc";
		public const string ac_Venom_level_40_desc = "ac_Venom_level_40_desc";
		public const string ac_Venom_level_60_desc = "ac_Venom_level_60_desc";
		public const string ac_Venom_level_80_desc = "ac_Venom_level_80_desc";
		public const string ac_Venom_level_100_desc = "ac_Venom_level_100_desc";
		
		public const string ac_Icinco_level_20_desc = "ac_Icinco_level_20_desc";
		public const string ac_Icinco_level_40_desc = "ac_Icinco_level_40_desc";
		public const string ac_Icinco_level_60_desc = "ac_Icinco_level_60_desc";
		public const string ac_Icinco_level_80_desc = "ac_Icinco_level_80_desc";
		public const string ac_Icinco_level_100_desc = "ac_Icinco_level_100_desc";
		
		public const string ac_Spectre_level_20_desc = "ac_Spectre_level_20_desc";
		public const string ac_Spectre_level_40_desc = "ac_Spectre_level_40_desc";
		public const string ac_Spectre_level_60_desc = "ac_Spectre_level_60_desc";
		public const string ac_Spectre_level_80_desc = "ac_Spectre_level_80_desc";
		public const string ac_Spectre_level_100_desc = "ac_Spectre_level_100_desc";
		
		public const string ac_Nsro5_level_20_desc = "ac_Nsro5_level_20_desc";
		public const string ac_Nsro5_level_40_desc = "ac_Nsro5_level_40_desc";
		public const string ac_Nsro5_level_60_desc = "ac_Nsro5_level_60_desc";
		public const string ac_Nsro5_level_80_desc = "ac_Nsro5_level_80_desc";
		public const string ac_Nsro5_level_100_desc = "ac_Nsro5_level_100_desc";
		
		/// <summary>
		/// Splitting on '_' gives ac / NP / HS / level / 20 / desc, six parts against five for
		/// ac_Near_level_20_desc. The same holds for Ex_Aero, G_wing, F_327 and G_FROG, so a parser
		/// must locate "_level_" in the key, not count parts.
		/// </summary>
		public const string ac_NP_HS_level_20_desc = "ac_NP_HS_level_20_desc";
		public const string ac_NP_HS_level_40_desc = "ac_NP_HS_level_40_desc";
		public const string ac_NP_HS_level_60_desc = "ac_NP_HS_level_60_desc";
		public const string ac_NP_HS_level_80_desc = "ac_NP_HS_level_80_desc";
		public const string ac_NP_HS_level_100_desc = "ac_NP_HS_level_100_desc";
		
		public const string ac_Noble_level_20_desc = "ac_Noble_level_20_desc";
		public const string ac_Noble_level_40_desc = "ac_Noble_level_40_desc";
		public const string ac_Noble_level_60_desc = "ac_Noble_level_60_desc";
		public const string ac_Noble_level_80_desc = "ac_Noble_level_80_desc";
		public const string ac_Noble_level_100_desc = "ac_Noble_level_100_desc";
		
		public const string ac_Ex_Aero_level_20_desc = "ac_Ex_Aero_level_20_desc";
		public const string ac_Ex_Aero_level_40_desc = "ac_Ex_Aero_level_40_desc";
		public const string ac_Ex_Aero_level_60_desc = "ac_Ex_Aero_level_60_desc";
		public const string ac_Ex_Aero_level_80_desc = "ac_Ex_Aero_level_80_desc";
		public const string ac_Ex_Aero_level_100_desc = "ac_Ex_Aero_level_100_desc";
		
		public const string ac_Pietas_level_20_desc = "ac_Pietas_level_20_desc";
		public const string ac_Pietas_level_40_desc = "ac_Pietas_level_40_desc";
		public const string ac_Pietas_level_60_desc = "ac_Pietas_level_60_desc";
		public const string ac_Pietas_level_80_desc = "ac_Pietas_level_80_desc";
		public const string ac_Pietas_level_100_desc = "ac_Pietas_level_100_desc";
		
		public const string ac_G_wing_level_20_desc = "ac_G_wing_level_20_desc";
		public const string ac_G_wing_level_40_desc = "ac_G_wing_level_40_desc";
		public const string ac_G_wing_level_60_desc = "ac_G_wing_level_60_desc";
		public const string ac_G_wing_level_80_desc = "ac_G_wing_level_80_desc";
		public const string ac_G_wing_level_100_desc = "ac_G_wing_level_100_desc";
		
		public const string ac_Compact_level_20_desc = "ac_Compact_level_20_desc";
		public const string ac_Compact_level_40_desc = "ac_Compact_level_40_desc";
		public const string ac_Compact_level_60_desc = "ac_Compact_level_60_desc";
		public const string ac_Compact_level_80_desc = "ac_Compact_level_80_desc";
		public const string ac_Compact_level_100_desc = "ac_Compact_level_100_desc";
		
		public const string ac_Jimmy_level_20_desc = "ac_Jimmy_level_20_desc";
		public const string ac_Jimmy_level_40_desc = "ac_Jimmy_level_40_desc";
		public const string ac_Jimmy_level_60_desc = "ac_Jimmy_level_60_desc";
		public const string ac_Jimmy_level_80_desc = "ac_Jimmy_level_80_desc";
		public const string ac_Jimmy_level_100_desc = "ac_Jimmy_level_100_desc";
		
		public const string ac_F_327_level_20_desc = "ac_F_327_level_20_desc";
		public const string ac_F_327_level_40_desc = "ac_F_327_level_40_desc";
		public const string ac_F_327_level_60_desc = "ac_F_327_level_60_desc";
		public const string ac_F_327_level_80_desc = "ac_F_327_level_80_desc";
		public const string ac_F_327_level_100_desc = "ac_F_327_level_100_desc";
		
		/// <summary>
		/// Allied and Axis share their first letter but differ in full, so a single-letter test
		/// does not separate them. Their keys follow the standard five-threshold layout.
		/// </summary>
		public const string ac_Allied_level_20_desc = "ac_Allied_level_20_desc";
		public const string ac_Allied_level_40_desc = "ac_Allied_level_40_desc";
		public const string ac_Allied_level_60_desc = "ac_Allied_level_60_desc";
		public const string ac_Allied_level_80_desc = "ac_Allied_level_80_desc";
		public const string ac_Allied_level_100_desc = "ac_Allied_level_100_desc";
		
		public const string ac_Axis_level_20_desc = "ac_Axis_level_20_desc";
		public const string ac_Axis_level_40_desc = "ac_Axis_level_40_desc";
		public const string ac_Axis_level_60_desc = "ac_Axis_level_60_desc";
		public const string ac_Axis_level_80_desc = "ac_Axis_level_80_desc";
		public const string ac_Axis_level_100_desc = "ac_Axis_level_100_desc";
		
		public const string ac_TyrantX_level_20_desc = "ac_TyrantX_level_20_desc";
		public const string ac_TyrantX_level_40_desc = "ac_TyrantX_level_40_desc";
		public const string ac_TyrantX_level_60_desc = "ac_TyrantX_level_60_desc";
		public const string ac_TyrantX_level_80_desc = "ac_TyrantX_level_80_desc";
		public const string ac_TyrantX_level_100_desc = "ac_TyrantX_level_100_desc";
		
		/// <summary>
		/// G_FROG mixes an uppercase word with an underscore, and its key keeps that case exactly;
		/// ac_G_frog_level_20_desc would be a different string.
		/// </summary>
		public const string ac_G_FROG_level_20_desc = "ac_G_FROG_level_20_desc";
		public const string ac_G_FROG_level_40_desc = "ac_G_FROG_level_40_desc";
		public const string ac_G_FROG_level_60_desc = "ac_G_FROG_level_60_desc";
		public const string ac_G_FROG_level_80_desc = "ac_G_FROG_level_80_desc";
		public const string ac_G_FROG_level_100_desc = "ac_G_FROG_level_100_desc";
		
		public const string ac_Panzer_level_20_desc = "ac_Panzer_level_20_desc";
		public const string ac_Panzer_level_40_desc = "ac_Panzer_level_40_desc";
		public const string ac_Panzer_level_60_desc = "ac_Panzer_level_60_desc";
		public const string ac_Panzer_level_80_desc = "ac_Panzer_level_80_desc";
		public const string ac_Panzer_level_100_desc = "ac_Panzer_level_100_desc";
		
		public const string ac_Prime_level_20_desc = "ac_Prime_level_20_desc";
		public const string ac_Prime_level_40_desc = "ac_Prime_level_40_desc";
		public const string ac_Prime_level_60_desc = "ac_Prime_level_60_desc";
		public const string ac_Prime_level_80_desc = "ac_Prime_level_80_desc";
		public const string ac_Prime_level_100_desc = "ac_Prime_level_100_desc";
		
		public const string ac_Ponica_level_20_desc = "ac_Ponica_level_20_desc";
		public const string ac_Ponica_level_40_desc = "ac_Ponica_level_40_desc";
		public const string ac_Ponica_level_60_desc = "ac_Ponica_level_60_desc";
		public const string ac_Ponica_level_80_desc = "ac_Ponica_level_80_desc";
		public const string ac_Ponica_level_100_desc = "ac_Ponica_level_100_desc";	
		
		public const string ac_Mirage_level_20_desc = "ac_Mirage_level_20_desc";
		public const string ac_Mirage_level_40_desc = "ac_Mirage_level_40_desc";
		public const string ac_Mirage_level_60_desc = "ac_Mirage_level_60_desc";
		public const string ac_Mirage_level_80_desc = "ac_Mirage_level_80_desc";
		public const string ac_Mirage_level_100_desc = "ac_Mirage_level_100_desc";
		
		public const string ac_Swipe_level_20_desc = "ac_Swipe_level_20_desc";
		public const string ac_Swipe_level_40_desc = "ac_Swipe_level_40_desc";
		public const string ac_Swipe_level_60_desc = "ac_Swipe_level_60_desc";
		public const string ac_Swipe_level_80_desc = "ac_Swipe_level_80_desc";
		public const string ac_Swipe_level_100_desc = "ac_Swipe_level_100_desc";
		
		/// <summary>
		/// The last of the 37 car blocks, matching the last car of each class block. A new car
		/// needs five ac_ lines here in addition to five class lines above.
		/// </summary>
		public const string ac_Acrobat_level_20_desc = "ac_Acrobat_level_20_desc";
		public const string ac_Acrobat_level_40_desc = "ac_Acrobat_level_40_desc";
		public const string ac_Acrobat_level_60_desc = "ac_Acrobat_level_60_desc";
		public const string ac_Acrobat_level_80_desc = "ac_Acrobat_level_80_desc";
		public const string ac_Acrobat_level_100_desc = "ac_Acrobat_level_100_desc";	




		
		/// <summary>
		/// Eight character blocks start here, each with 13 name keys at thresholds 10, 20, 25, 30,
		/// 35, 40, 45, 50, 60, 70, 80, 90 and 100. The steps are 5 between 20 and 50 and 10
		/// elsewhere. The infix is Level_UP, capitalised with an underscore, unlike LevelMax and
		/// Levelup elsewhere.
		/// </summary>
		public const string mis_Miki_Level_UP_10_name = "mis_Miki_Level_UP_10_name";
		public const string mis_Miki_Level_UP_20_name = "mis_Miki_Level_UP_20_name";
		public const string mis_Miki_Level_UP_25_name = "mis_Miki_Level_UP_25_name";
		public const string mis_Miki_Level_UP_30_name = "mis_Miki_Level_UP_30_name";
		/// <summary>
		/// The gap from 20 to 50 is filled at 25, 30, 35, 40 and 45, so the fifth key in each
		/// character block is the 35 threshold. Each block is 13 lines long, followed by a blank
		/// line.
		/// </summary>
		public const string mis_Miki_Level_UP_35_name = "mis_Miki_Level_UP_35_name";	
		public const string mis_Miki_Level_UP_40_name = "mis_Miki_Level_UP_40_name";
		public const string mis_Miki_Level_UP_45_name = "mis_Miki_Level_UP_45_name";
		public const string mis_Miki_Level_UP_50_name = "mis_Miki_Level_UP_50_name";
		public const string mis_Miki_Level_UP_60_name = "mis_Miki_Level_UP_60_name";
		public const string mis_Miki_Level_UP_70_name = "mis_Miki_Level_UP_70_name";
		public const string mis_Miki_Level_UP_80_name = "mis_Miki_Level_UP_80_name";
		public const string mis_Miki_Level_UP_90_name = "mis_Miki_Level_UP_90_name";
		/// <summary>
		/// Threshold 100 closes this character's block. The pattern "mis_" + character +
		/// "_Level_UP_" + n + "_name" rebuilds any key; with n = 45 it gives the value two lines
		/// above the 50 entry.
		/// </summary>
		public const string mis_Miki_Level_UP_100_name = "mis_Miki_Level_UP_100_name";
		
		/// <summary>
		/// The second character block lists the same 13 thresholds in the same order, so position k
		/// means the same threshold in every block; position 3 is 25 in each.
		/// </summary>
		public const string mis_Jina_Level_UP_10_name = "mis_Jina_Level_UP_10_name";
		public const string mis_Jina_Level_UP_20_name = "mis_Jina_Level_UP_20_name";
		public const string mis_Jina_Level_UP_25_name = "mis_Jina_Level_UP_25_name";
		public const string mis_Jina_Level_UP_30_name = "mis_Jina_Level_UP_30_name";
		public const string mis_Jina_Level_UP_35_name = "mis_Jina_Level_UP_35_name";	
		public const string mis_Jina_Level_UP_40_name = "mis_Jina_Level_UP_40_name";
		public const string mis_Jina_Level_UP_45_name = "mis_Jina_Level_UP_45_name";
		public const string mis_Jina_Level_UP_50_name = "mis_Jina_Level_UP_50_name";
		public const string mis_Jina_Level_UP_60_name = "mis_Jina_Level_UP_60_name";
		public const string mis_Jina_Level_UP_70_name = "mis_Jina_Level_UP_70_name";
		public const string mis_Jina_Level_UP_80_name = "mis_Jina_Level_UP_80_name";
		public const string mis_Jina_Level_UP_90_name = "mis_Jina_Level_UP_90_name";
		public const string mis_Jina_Level_UP_100_name = "mis_Jina_Level_UP_100_name";	
		
		public const string mis_Martin_Level_UP_10_name = "mis_Martin_Level_UP_10_name";
		public const string mis_Martin_Level_UP_20_name = "mis_Martin_Level_UP_20_name";
		public const string mis_Martin_Level_UP_25_name = "mis_Martin_Level_UP_25_name";
		public const string mis_Martin_Level_UP_30_name = "mis_Martin_Level_UP_30_name";
		public const string mis_Martin_Level_UP_35_name = "mis_Martin_Level_UP_35_name";	
		public const string mis_Martin_Level_UP_40_name = "mis_Martin_Level_UP_40_name";
		public const string mis_Martin_Level_UP_45_name = "mis_Martin_Level_UP_45_name";
		public const string mis_Martin_Level_UP_50_name = "mis_Martin_Level_UP_50_name";
		public const string mis_Martin_Level_UP_60_name = "mis_Martin_Level_UP_60_name";
		public const string mis_Martin_Level_UP_70_name = "mis_Martin_Level_UP_70_name";
		public const string mis_Martin_Level_UP_80_name = "mis_Martin_Level_UP_80_name";
		public const string mis_Martin_Level_UP_90_name = "mis_Martin_Level_UP_90_name";
		public const string mis_Martin_Level_UP_100_name = "mis_Martin_Level_UP_100_name";
		
		public const string mis_Dana_Level_UP_10_name = "mis_Dana_Level_UP_10_name";
		public const string mis_Dana_Level_UP_20_name = "mis_Dana_Level_UP_20_name";
		public const string mis_Dana_Level_UP_25_name = "mis_Dana_Level_UP_25_name";
		public const string mis_Dana_Level_UP_30_name = "mis_Dana_Level_UP_30_name";
		public const string mis_Dana_Level_UP_35_name = "mis_Dana_Level_UP_35_name";	
		public const string mis_Dana_Level_UP_40_name = "mis_Dana_Level_UP_40_name";
		public const string mis_Dana_Level_UP_45_name = "mis_Dana_Level_UP_45_name";
		public const string mis_Dana_Level_UP_50_name = "mis_Dana_Level_UP_50_name";
		public const string mis_Dana_Level_UP_60_name = "mis_Dana_Level_UP_60_name";
		public const string mis_Dana_Level_UP_70_name = "mis_Dana_Level_UP_70_name";
		public const string mis_Dana_Level_UP_80_name = "mis_Dana_Level_UP_80_name";
		public const string mis_Dana_Level_UP_90_name = "mis_Dana_Level_UP_90_name";
		public const string mis_Dana_Level_UP_100_name = "mis_Dana_Level_UP_100_name";
		
		/// <summary>
		/// The fifth block follows the same 13-entry layout. The threshold list for each character
		/// is identical and is not shared through any array.
		/// </summary>
		public const string mis_Brian_Level_UP_10_name = "mis_Brian_Level_UP_10_name";
		public const string mis_Brian_Level_UP_20_name = "mis_Brian_Level_UP_20_name";
		public const string mis_Brian_Level_UP_25_name = "mis_Brian_Level_UP_25_name";
		public const string mis_Brian_Level_UP_30_name = "mis_Brian_Level_UP_30_name";
		public const string mis_Brian_Level_UP_35_name = "mis_Brian_Level_UP_35_name";	
		public const string mis_Brian_Level_UP_40_name = "mis_Brian_Level_UP_40_name";
		public const string mis_Brian_Level_UP_45_name = "mis_Brian_Level_UP_45_name";
		public const string mis_Brian_Level_UP_50_name = "mis_Brian_Level_UP_50_name";
		public const string mis_Brian_Level_UP_60_name = "mis_Brian_Level_UP_60_name";
		public const string mis_Brian_Level_UP_70_name = "mis_Brian_Level_UP_70_name";
		public const string mis_Brian_Level_UP_80_name = "mis_Brian_Level_UP_80_name";
		public const string mis_Brian_Level_UP_90_name = "mis_Brian_Level_UP_90_name";
		public const string mis_Brian_Level_UP_100_name = "mis_Brian_Level_UP_100_name";
		
		public const string mis_Natasha_Level_UP_10_name = "mis_Natasha_Level_UP_10_name";
		public const string mis_Natasha_Level_UP_20_name = "mis_Natasha_Level_UP_20_name";
		public const string mis_Natasha_Level_UP_25_name = "mis_Natasha_Level_UP_25_name";
		public const string mis_Natasha_Level_UP_30_name = "mis_Natasha_Level_UP_30_name";
		public const string mis_Natasha_Level_UP_35_name = "mis_Natasha_Level_UP_35_name";	
		public const string mis_Natasha_Level_UP_40_name = "mis_Natasha_Level_UP_40_name";
		public const string mis_Natasha_Level_UP_45_name = "mis_Natasha_Level_UP_45_name";
		public const string mis_Natasha_Level_UP_50_name = "mis_Natasha_Level_UP_50_name";
		public const string mis_Natasha_Level_UP_60_name = "mis_Natasha_Level_UP_60_name";
		public const string mis_Natasha_Level_UP_70_name = "mis_Natasha_Level_UP_70_name";
		public const string mis_Natasha_Level_UP_80_name = "mis_Natasha_Level_UP_80_name";
		public const string mis_Natasha_Level_UP_90_name = "mis_Natasha_Level_UP_90_name";
		public const string mis_Natasha_Level_UP_100_name = "mis_Natasha_Level_UP_100_name";
		
		public const string mis_Zio_Level_UP_10_name = "mis_Zio_Level_UP_10_name";
		public const string mis_Zio_Level_UP_20_name = "mis_Zio_Level_UP_20_name";
		public const string mis_Zio_Level_UP_25_name = "mis_Zio_Level_UP_25_name";
		public const string mis_Zio_Level_UP_30_name = "mis_Zio_Level_UP_30_name";
		public const string mis_Zio_Level_UP_35_name = "mis_Zio_Level_UP_35_name";	
		public const string mis_Zio_Level_UP_40_name = "mis_Zio_Level_UP_40_name";
		public const string mis_Zio_Level_UP_45_name = "mis_Zio_Level_UP_45_name";
		public const string mis_Zio_Level_UP_50_name = "mis_Zio_Level_UP_50_name";
		public const string mis_Zio_Level_UP_60_name = "mis_Zio_Level_UP_60_name";
		public const string mis_Zio_Level_UP_70_name = "mis_Zio_Level_UP_70_name";
		public const string mis_Zio_Level_UP_80_name = "mis_Zio_Level_UP_80_name";
		public const string mis_Zio_Level_UP_90_name = "mis_Zio_Level_UP_90_name";
		public const string mis_Zio_Level_UP_100_name = "mis_Zio_Level_UP_100_name";
		
		public const string mis_Dorosi_Level_UP_10_name = "mis_Dorosi_Level_UP_10_name";
		public const string mis_Dorosi_Level_UP_20_name = "mis_Dorosi_Level_UP_20_name";
		public const string mis_Dorosi_Level_UP_25_name = "mis_Dorosi_Level_UP_25_name";
		public const string mis_Dorosi_Level_UP_30_name = "mis_Dorosi_Level_UP_30_name";
		public const string mis_Dorosi_Level_UP_35_name = "mis_Dorosi_Level_UP_35_name";	
		public const string mis_Dorosi_Level_UP_40_name = "mis_Dorosi_Level_UP_40_name";
		public const string mis_Dorosi_Level_UP_45_name = "mis_Dorosi_Level_UP_45_name";
		public const string mis_Dorosi_Level_UP_50_name = "mis_Dorosi_Level_UP_50_name";
		public const string mis_Dorosi_Level_UP_60_name = "mis_Dorosi_Level_UP_60_name";
		public const string mis_Dorosi_Level_UP_70_name = "mis_Dorosi_Level_UP_70_name";
		public const string mis_Dorosi_Level_UP_80_name = "mis_Dorosi_Level_UP_80_name";
		public const string mis_Dorosi_Level_UP_90_name = "mis_Dorosi_Level_UP_90_name";
		/// <summary>
		/// The end of the eighth and last character name block. Adding a threshold means adding one
		/// line to each of the eight blocks and one to each matching ac_ block below.
		/// </summary>
		public const string mis_Dorosi_Level_UP_100_name = "mis_Dorosi_Level_UP_100_name";

		/// <summary>
		/// The ac_ keys for characters mirror the name blocks: the same eight characters, the same
		/// 13 thresholds and the same order. Case differs between the two families:
		/// mis_..._Level_UP_35_name against ac_..._level_35_desc, so one cannot be made from the
		/// other by swapping the suffix alone.
		/// </summary>
		public const string ac_Miki_level_10_desc = "ac_Miki_level_10_desc";
		public const string ac_Miki_level_20_desc = "ac_Miki_level_20_desc";
		public const string ac_Miki_level_25_desc = "ac_Miki_level_25_desc";
		public const string ac_Miki_level_30_desc = "ac_Miki_level_30_desc";
		/// <summary>
		/// The 35 entry. The trailing tabs after the semicolon sit outside the literal and do not
		/// change the key.
		/// </summary>
		public const string ac_Miki_level_35_desc = "ac_Miki_level_35_desc";		
		public const string ac_Miki_level_40_desc = "ac_Miki_level_40_desc";
		public const string ac_Miki_level_45_desc = "ac_Miki_level_45_desc";
		public const string ac_Miki_level_50_desc = "ac_Miki_level_50_desc";
		public const string ac_Miki_level_60_desc = "ac_Miki_level_60_desc";
		public const string ac_Miki_level_70_desc = "ac_Miki_level_70_desc";
		public const string ac_Miki_level_80_desc = "ac_Miki_level_80_desc";
		public const string ac_Miki_level_90_desc = "ac_Miki_level_90_desc";
		/// <summary>
		/// Threshold 100 closes the first ac_ character block. The ac_ car blocks above start at 20
		/// and step by 20, so the threshold lists differ between cars and characters.
		/// </summary>
		public const string ac_Miki_level_100_desc = "ac_Miki_level_100_desc";
		
		public const string ac_Jina_level_10_desc = "ac_Jina_level_10_desc";
		public const string ac_Jina_level_20_desc = "ac_Jina_level_20_desc";
		public const string ac_Jina_level_25_desc = "ac_Jina_level_25_desc";
		public const string ac_Jina_level_30_desc = "ac_Jina_level_30_desc";
		public const string ac_Jina_level_35_desc = "ac_Jina_level_35_desc";		
		public const string ac_Jina_level_40_desc = "ac_Jina_level_40_desc";
		public const string ac_Jina_level_45_desc = "ac_Jina_level_45_desc";
		public const string ac_Jina_level_50_desc = "ac_Jina_level_50_desc";
		public const string ac_Jina_level_60_desc = "ac_Jina_level_60_desc";
		public const string ac_Jina_level_70_desc = "ac_Jina_level_70_desc";
		public const string ac_Jina_level_80_desc = "ac_Jina_level_80_desc";
		public const string ac_Jina_level_90_desc = "ac_Jina_level_90_desc";
		public const string ac_Jina_level_100_desc = "ac_Jina_level_100_desc";	
		
		public const string ac_Martin_level_10_desc = "ac_Martin_level_10_desc";
		public const string ac_Martin_level_20_desc = "ac_Martin_level_20_desc";
		public const string ac_Martin_level_25_desc = "ac_Martin_level_25_desc";
		public const string ac_Martin_level_30_desc = "ac_Martin_level_30_desc";
		public const string ac_Martin_level_35_desc = "ac_Martin_level_35_desc";		
		public const string ac_Martin_level_40_desc = "ac_Martin_level_40_desc";
		public const string ac_Martin_level_45_desc = "ac_Martin_level_45_desc";
		public const string ac_Martin_level_50_desc = "ac_Martin_level_50_desc";
		public const string ac_Martin_level_60_desc = "ac_Martin_level_60_desc";
		public const string ac_Martin_level_70_desc = "ac_Martin_level_70_desc";
		public const string ac_Martin_level_80_desc = "ac_Martin_level_80_desc";
		public const string ac_Martin_level_90_desc = "ac_Martin_level_90_desc";
		public const string ac_Martin_level_100_desc = "ac_Martin_level_100_desc";	
		
		public const string ac_Dana_level_10_desc = "ac_Dana_level_10_desc";
		public const string ac_Dana_level_20_desc = "ac_Dana_level_20_desc";
		public const string ac_Dana_level_25_desc = "ac_Dana_level_25_desc";
		public const string ac_Dana_level_30_desc = "ac_Dana_level_30_desc";
		public const string ac_Dana_level_35_desc = "ac_Dana_level_35_desc";		
		public const string ac_Dana_level_40_desc = "ac_Dana_level_40_desc";
		public const string ac_Dana_level_45_desc = "ac_Dana_level_45_desc";
		public const string ac_Dana_level_50_desc = "ac_Dana_level_50_desc";
		public const string ac_Dana_level_60_desc = "ac_Dana_level_60_desc";
		public const string ac_Dana_level_70_desc = "ac_Dana_level_70_desc";
		public const string ac_Dana_level_80_desc = "ac_Dana_level_80_desc";
		public const string ac_Dana_level_90_desc = "ac_Dana_level_90_desc";
		public const string ac_Dana_level_100_desc = "ac_Dana_level_100_desc";	
		
		/// <summary>
		/// The fifth ac_ character block matches the fifth name block line for line, 13 entries
		/// from 10 to 100.
		/// </summary>
		public const string ac_Brian_level_10_desc = "ac_Brian_level_10_desc";
		public const string ac_Brian_level_20_desc = "ac_Brian_level_20_desc";
		public const string ac_Brian_level_25_desc = "ac_Brian_level_25_desc";
		public const string ac_Brian_level_30_desc = "ac_Brian_level_30_desc";
		public const string ac_Brian_level_35_desc = "ac_Brian_level_35_desc";		
		public const string ac_Brian_level_40_desc = "ac_Brian_level_40_desc";
		public const string ac_Brian_level_45_desc = "ac_Brian_level_45_desc";
		public const string ac_Brian_level_50_desc = "ac_Brian_level_50_desc";
		public const string ac_Brian_level_60_desc = "ac_Brian_level_60_desc";
		public const string ac_Brian_level_70_desc = "ac_Brian_level_70_desc";
		public const string ac_Brian_level_80_desc = "ac_Brian_level_80_desc";
		public const string ac_Brian_level_90_desc = "ac_Brian_level_90_desc";
		public const string ac_Brian_level_100_desc = "ac_Brian_level_100_desc";	
		
		public const string ac_Natasha_level_10_desc = "ac_Natasha_level_10_desc";
		public const string ac_Natasha_level_20_desc = "ac_Natasha_level_20_desc";
		public const string ac_Natasha_level_25_desc = "ac_Natasha_level_25_desc";
		public const string ac_Natasha_level_30_desc = "ac_Natasha_level_30_desc";
		public const string ac_Natasha_level_35_desc = "ac_Natasha_level_35_desc";		
		public const string ac_Natasha_level_40_desc = "ac_Natasha_level_40_desc";
		public const string ac_Natasha_level_45_desc = "ac_Natasha_level_45_desc";
		public const string ac_Natasha_level_50_desc = "ac_Natasha_level_50_desc";
		public const string ac_Natasha_level_60_desc = "ac_Natasha_level_60_desc";
		public const string ac_Natasha_level_70_desc = "ac_Natasha_level_70_desc";
		public const string ac_Natasha_level_80_desc = "ac_Natasha_level_80_desc";
		public const string ac_Natasha_level_90_desc = "ac_Natasha_level_90_desc";
		public const string ac_Natasha_level_100_desc = "ac_Natasha_level_100_desc";	
		
		public const string ac_Zio_level_10_desc = "ac_Zio_level_10_desc";
		public const string ac_Zio_level_20_desc = "ac_Zio_level_20_desc";
		public const string ac_Zio_level_25_desc = "ac_Zio_level_25_desc";
		public const string ac_Zio_level_30_desc = "ac_Zio_level_30_desc";
		public const string ac_Zio_level_35_desc = "ac_Zio_level_35_desc";		
		public const string ac_Zio_level_40_desc = "ac_Zio_level_40_desc";
		public const string ac_Zio_level_45_desc = "ac_Zio_level_45_desc";
		public const string ac_Zio_level_50_desc = "ac_Zio_level_50_desc";
		public const string ac_Zio_level_60_desc = "ac_Zio_level_60_desc";
		public const string ac_Zio_level_70_desc = "ac_Zio_level_70_desc";
		public const string ac_Zio_level_80_desc = "ac_Zio_level_80_desc";
		public const string ac_Zio_level_90_desc = "ac_Zio_level_90_desc";
		public const string ac_Zio_level_100_desc = "ac_Zio_level_100_desc";
		
		public const string ac_Dorosi_level_10_desc = "ac_Dorosi_level_10_desc";
		public const string ac_Dorosi_level_20_desc = "ac_Dorosi_level_20_desc";
		public const string ac_Dorosi_level_25_desc = "ac_Dorosi_level_25_desc";
		public const string ac_Dorosi_level_30_desc = "ac_Dorosi_level_30_desc";
		public const string ac_Dorosi_level_35_desc = "ac_Dorosi_level_35_desc";		
		public const string ac_Dorosi_level_40_desc = "ac_Dorosi_level_40_desc";
		public const string ac_Dorosi_level_45_desc = "ac_Dorosi_level_45_desc";
		public const string ac_Dorosi_level_50_desc = "ac_Dorosi_level_50_desc";
		public const string ac_Dorosi_level_60_desc = "ac_Dorosi_level_60_desc";
		public const string ac_Dorosi_level_70_desc = "ac_Dorosi_level_70_desc";
		public const string ac_Dorosi_level_80_desc = "ac_Dorosi_level_80_desc";
		public const string ac_Dorosi_level_90_desc = "ac_Dorosi_level_90_desc";
		/// <summary>
		/// The last ac_ character key. The eight name blocks and the eight desc blocks each hold
		/// 104 keys, eight times 13.
		/// </summary>
		public const string ac_Dorosi_level_100_desc = "ac_Dorosi_level_100_desc";	
		
		
		//무한모드
		public const string mis_score_total_name = "mis_score_total_name";
		/// <summary>
		/// The three infinite-mode totals follow the usual name/desc pairing with _total before the
		/// suffix. mis_combo_total and mis_coin_total differ only in the subject word.
		/// </summary>
		public const string mis_score_total_desc = "mis_score_total_desc";
		public const string mis_combo_total_name = "mis_combo_total_name";
		public const string mis_combo_total_desc = "mis_combo_total_desc";
		public const string mis_coin_total_name = "mis_coin_total_name";
		public const string mis_coin_total_desc = "mis_coin_total_desc";
		//미션
		public const string mis_stage_china_veryhard_play_5_name = "mis_stage_china_veryhard_play_5_name";
		public const string mis_stage_egypt_veryhard_huv_10_name = "mis_stage_egypt_veryhard_huv_10_name";
		public const string mis_stage_italy_veryhard_perfectdrift_50_name = "mis_stage_italy_veryhard_perfectdrift_50_name";
		/// <summary>
		/// The number here is three digits where the others have two or one; nothing in the layout
		/// pads it, so the keys vary in length.
		/// </summary>
		public const string mis_stage_france_veryhard_coin_500_name = "mis_stage_france_veryhard_coin_500_name";
		public const string mis_stage_brazil_veryhard_bestcombo_120_name = "mis_stage_brazil_veryhard_bestcombo_120_name";
		//어칩먼트
		public const string ac_stage_china_veryhard_play_5_desc ="ac_stage_china_veryhard_play_5_desc";
		public const string ac_stage_eqypt_veryhard_huv_10_desc = "ac_stage_eqypt_veryhard_huv_10_desc";
		public const string ac_stage_italy_veryhard_perfectdrift_50_desc = "ac_stage_italy_veryhard_perfectdrift_50_desc";
		public const string ac_stage_france_veryhard_coin_500_desc = "ac_stage_france_veryhard_coin_500_desc";
		public const string ac_stage_brazil_veryhard_bestcombo_120_desc = "ac_stage_brazil_veryhard_bestcombo_120_desc";
		//데일리미션 인피니트모드
		public const string mis_daily_score_name = "mis_daily_score_name";
		public const string mis_daily_score_desc = "mis_daily_score_desc";
		public const string mis_daily_coin_name = "mis_daily_coin_name";
		public const string mis_daily_coin_desc = "mis_daily_coin_desc";
		public const string mis_daily_evasion_name = "mis_daily_evasion_name";
		public const string mis_daily_evasion_desc = "mis_daily_evasion_desc";
		public const string mis_daily_complete_name = "mis_daily_complete_name";
		public const string mis_daily_complete_desc = "mis_daily_complete_desc";
		/// <summary>
		/// mis_evasion_total carries no daily word and ends in _total, like the infinite-mode
		/// totals, although it is declared in this block. A search for "mis_daily_" does not find
		/// it.
		/// </summary>
		public const string mis_evasion_total_name = "mis_evasion_total_name";
		public const string mis_evasion_total_desc = "mis_evasion_total_desc";
		//데일리미션 미션모드
		public const string mis_stage_clear_kor_name ="mis_stage_clear_kor_name";
		public const string mis_stage_clear_jap_name = "mis_stage_clear_jap_name";
		public const string mis_stage_clear_chi_name = "mis_stage_clear_chi_name";
		public const string mis_stage_clear_tai_name = "mis_stage_clear_tai_name";
		public const string mis_stage_clear_aus_name = "mis_stage_clear_aus_name";
		public const string mis_stage_clear_egt_name = "mis_stage_clear_egt_name";
		public const string mis_stage_clear_ita_name = "mis_stage_clear_ita_name";
		public const string mis_stage_clear_fra_name = "mis_stage_clear_fra_name";
		public const string mis_stage_clear_bra_name = "mis_stage_clear_bra_name";
		/// <summary>
		/// usa is the last of the ten codes. The desc list below uses the same order, so the tenth
		/// name and the tenth desc form one pair.
		/// </summary>
		public const string mis_stage_clear_usa_name = "mis_stage_clear_usa_name";
		
		/// <summary>
		/// The desc keys repeat the ten codes in the same order, so index i of the names and index
		/// i of the descs share one code. The missing space after '=' on this line, as on the first
		/// name line, is outside the literal.
		/// </summary>
		public const string mis_stage_clear_kor_desc ="mis_stage_clear_kor_desc";
		public const string mis_stage_clear_jap_desc = "mis_stage_clear_jap_desc";
		public const string mis_stage_clear_chi_desc = "mis_stage_clear_chi_desc";
		public const string mis_stage_clear_tai_desc = "mis_stage_clear_tai_desc";
		public const string mis_stage_clear_aus_desc = "mis_stage_clear_aus_desc";
		public const string mis_stage_clear_egt_desc = "mis_stage_clear_egt_desc";
		public const string mis_stage_clear_ita_desc = "mis_stage_clear_ita_desc";
		public const string mis_stage_clear_fra_desc = "mis_stage_clear_fra_desc";
		public const string mis_stage_clear_bra_desc = "mis_stage_clear_bra_desc";
		/// <summary>
		/// The end of the stage-clear descs. A new stage needs one code added to both lists at the
		/// same position.
		/// </summary>
		public const string mis_stage_clear_usa_desc = "mis_stage_clear_usa_desc";
		//부품합성
		public const string mis_parts_synthesize_try_name = "mis_parts_synthesize_try_name";
		/// <summary>
		/// The parts-synthesis pair uses mis_parts_synthesize_try as its base. Its text contains
		/// "synthesize_try", as does mis_synthesize_try above, so exact comparison is what tells
		/// the two apart.
		/// </summary>
		public const string mis_parts_synthesize_try_desc = "mis_parts_synthesize_try_desc";
		
		//새로운 엔진레벨업 차종 추가
		//small
		public const string mis_small_accel_Levelup_name = "mis_small_accel_Levelup_name";
		public const string mis_small_speed_Levelup_name = "mis_small_speed_Levelup_name";
		public const string mis_small_boost_Levelup_name = "mis_small_boost_Levelup_name";
		public const string mis_small_crash_Levelup_name = "mis_small_crash_Levelup_name";
		
		/// <summary>
		/// The small type's four descs follow the same stat order as its names, so the fourth name
		/// and the fourth desc both refer to crash.
		/// </summary>
		public const string mis_small_accel_Levelup_desc = "mis_small_accel_Levelup_desc";
		public const string mis_small_speed_Levelup_desc = "mis_small_speed_Levelup_desc";
		public const string mis_small_boost_Levelup_desc = "mis_small_boost_Levelup_desc";
		public const string mis_small_crash_Levelup_desc = "mis_small_crash_Levelup_desc";
		
		//boxer
		public const string mis_boxer_accel_Levelup_name = "mis_boxer_accel_Levelup_name";
		public const string mis_boxer_speed_Levelup_name = "mis_boxer_speed_Levelup_name";
		public const string mis_boxer_boost_Levelup_name = "mis_boxer_boost_Levelup_name";
		public const string mis_boxer_crash_Levelup_name = "mis_boxer_crash_Levelup_name";
		
		public const string mis_boxer_accel_Levelup_desc = "mis_boxer_accel_Levelup_desc";
		public const string mis_boxer_speed_Levelup_desc = "mis_boxer_speed_Levelup_desc";
		public const string mis_boxer_boost_Levelup_desc = "mis_boxer_boost_Levelup_desc";
		public const string mis_boxer_crash_Levelup_desc = "mis_boxer_crash_Levelup_desc";
		
		//vivace
		public const string mis_vivace_accel_Levelup_name = "mis_vivace_accel_Levelup_name";
		public const string mis_vivace_speed_Levelup_name = "mis_vivace_speed_Levelup_name";
		public const string mis_vivace_boost_Levelup_name = "mis_vivace_boost_Levelup_name";
		public const string mis_vivace_crash_Levelup_name = "mis_vivace_crash_Levelup_name";
		
		public const string mis_vivace_accel_Levelup_desc = "mis_vivace_accel_Levelup_desc";
		public const string mis_vivace_speed_Levelup_desc = "mis_vivace_speed_Levelup_desc";
		public const string mis_vivace_boost_Levelup_desc = "mis_vivace_boost_Levelup_desc";
		public const string mis_vivace_crash_Levelup_desc = "mis_vivace_crash_Levelup_desc";

		//spectre
		public const string mis_spectre_accel_Levelup_name = "mis_spectre_accel_Levelup_name";
		public const string mis_spectre_speed_Levelup_name = "mis_spectre_speed_Levelup_name";
		public const string mis_spectre_boost_Levelup_name = "mis_spectre_boost_Levelup_name";
		public const string mis_spectre_crash_Levelup_name = "mis_spectre_crash_Levelup_name";
		
		public const string mis_spectre_accel_Levelup_desc = "mis_spectre_accel_Levelup_desc";
		public const string mis_spectre_speed_Levelup_desc = "mis_spectre_speed_Levelup_desc";
		public const string mis_spectre_boost_Levelup_desc = "mis_spectre_boost_Levelup_desc";
		public const string mis_spectre_crash_Levelup_desc = "mis_spectre_crash_Levelup_desc";
		
		//riddle
		public const string mis_riddle_accel_Levelup_name = "mis_riddle_accel_Levelup_name";
		public const string mis_riddle_speed_Levelup_name = "mis_riddle_speed_Levelup_name";
		public const string mis_riddle_boost_Levelup_name = "mis_riddle_boost_Levelup_name";
		public const string mis_riddle_crash_Levelup_name = "mis_riddle_crash_Levelup_name";
		
		public const string mis_riddle_accel_Levelup_desc = "mis_riddle_accel_Levelup_desc";
		public const string mis_riddle_speed_Levelup_desc = "mis_riddle_speed_Levelup_desc";
		public const string mis_riddle_boost_Levelup_desc = "mis_riddle_boost_Levelup_desc";
		public const string mis_riddle_crash_Levelup_desc = "mis_riddle_crash_Levelup_desc";
		
		//middle
		public const string mis_middle_accel_Levelup_name = "mis_middle_accel_Levelup_name";
		public const string mis_middle_speed_Levelup_name = "mis_middle_speed_Levelup_name";
		public const string mis_middle_boost_Levelup_name = "mis_middle_boost_Levelup_name";
		public const string mis_middle_crash_Levelup_name = "mis_middle_crash_Levelup_name";
		
		public const string mis_middle_accel_Levelup_desc = "mis_middle_accel_Levelup_desc";
		public const string mis_middle_speed_Levelup_desc = "mis_middle_speed_Levelup_desc";
		public const string mis_middle_boost_Levelup_desc = "mis_middle_boost_Levelup_desc";
		public const string mis_middle_crash_Levelup_desc = "mis_middle_crash_Levelup_desc";
		
		//winner
		public const string mis_winner_accel_Levelup_name = "mis_winner_accel_Levelup_name";
		public const string mis_winner_speed_Levelup_name = "mis_winner_speed_Levelup_name";
		public const string mis_winner_boost_Levelup_name = "mis_winner_boost_Levelup_name";
		public const string mis_winner_crash_Levelup_name = "mis_winner_crash_Levelup_name";
		
		public const string mis_winner_accel_Levelup_desc = "mis_winner_accel_Levelup_desc";
		public const string mis_winner_speed_Levelup_desc = "mis_winner_speed_Levelup_desc";
		public const string mis_winner_boost_Levelup_desc = "mis_winner_boost_Levelup_desc";
		public const string mis_winner_crash_Levelup_desc = "mis_winner_crash_Levelup_desc";
		
		//allegro
		public const string mis_allegro_accel_Levelup_name = "mis_allegro_accel_Levelup_name";
		public const string mis_allegro_speed_Levelup_name = "mis_allegro_speed_Levelup_name";
		public const string mis_allegro_boost_Levelup_name = "mis_allegro_boost_Levelup_name";
		public const string mis_allegro_crash_Levelup_name = "mis_allegro_crash_Levelup_name";
		
		public const string mis_allegro_accel_Levelup_desc = "mis_allegro_accel_Levelup_desc";
		public const string mis_allegro_speed_Levelup_desc = "mis_allegro_speed_Levelup_desc";
		public const string mis_allegro_boost_Levelup_desc = "mis_allegro_boost_Levelup_desc";
		public const string mis_allegro_crash_Levelup_desc = "mis_allegro_crash_Levelup_desc";
		
		//ghost
		public const string mis_ghost_accel_Levelup_name = "mis_ghost_accel_Levelup_name";
		public const string mis_ghost_speed_Levelup_name = "mis_ghost_speed_Levelup_name";
		public const string mis_ghost_boost_Levelup_name = "mis_ghost_boost_Levelup_name";
		public const string mis_ghost_crash_Levelup_name = "mis_ghost_crash_Levelup_name";
		
		public const string mis_ghost_accel_Levelup_desc = "mis_ghost_accel_Levelup_desc";
		public const string mis_ghost_speed_Levelup_desc = "mis_ghost_speed_Levelup_desc";
		public const string mis_ghost_boost_Levelup_desc = "mis_ghost_boost_Levelup_desc";
		public const string mis_ghost_crash_Levelup_desc = "mis_ghost_crash_Levelup_desc";
		
		//myth
		public const string mis_myth_accel_Levelup_name = "mis_myth_accel_Levelup_name";
		public const string mis_myth_speed_Levelup_name = "mis_myth_speed_Levelup_name";
		public const string mis_myth_boost_Levelup_name = "mis_myth_boost_Levelup_name";
		public const string mis_myth_crash_Levelup_name = "mis_myth_crash_Levelup_name";
		
		public const string mis_myth_accel_Levelup_desc = "mis_myth_accel_Levelup_desc";
		public const string mis_myth_speed_Levelup_desc = "mis_myth_speed_Levelup_desc";
		public const string mis_myth_boost_Levelup_desc = "mis_myth_boost_Levelup_desc";
		public const string mis_myth_crash_Levelup_desc = "mis_myth_crash_Levelup_desc";
		
		//big
		public const string mis_big_accel_Levelup_name = "mis_big_accel_Levelup_name";
		public const string mis_big_speed_Levelup_name = "mis_big_speed_Levelup_name";
		public const string mis_big_boost_Levelup_name = "mis_big_boost_Levelup_name";
		public const string mis_big_crash_Levelup_name = "mis_big_crash_Levelup_name";
		
		public const string mis_big_accel_Levelup_desc = "mis_big_accel_Levelup_desc";
		public const string mis_big_speed_Levelup_desc = "mis_big_speed_Levelup_desc";
		public const string mis_big_boost_Levelup_desc = "mis_big_boost_Levelup_desc";
		public const string mis_big_crash_Levelup_desc = "mis_big_crash_Levelup_desc";
		
		//champion
		public const string mis_champion_accel_Levelup_name = "mis_champion_accel_Levelup_name";
		public const string mis_champion_speed_Levelup_name = "mis_champion_speed_Levelup_name";
		public const string mis_champion_boost_Levelup_name = "mis_champion_boost_Levelup_name";
		public const string mis_champion_crash_Levelup_name = "mis_champion_crash_Levelup_name";
		
		public const string mis_champion_accel_Levelup_desc = "mis_champion_accel_Levelup_desc";
		public const string mis_champion_speed_Levelup_desc = "mis_champion_speed_Levelup_desc";
		public const string mis_champion_boost_Levelup_desc = "mis_champion_boost_Levelup_desc";
		public const string mis_champion_crash_Levelup_desc = "mis_champion_crash_Levelup_desc";
		
		//presto
		public const string mis_presto_accel_Levelup_name = "mis_presto_accel_Levelup_name";
		public const string mis_presto_speed_Levelup_name = "mis_presto_speed_Levelup_name";
		public const string mis_presto_boost_Levelup_name = "mis_presto_boost_Levelup_name";
		public const string mis_presto_crash_Levelup_name = "mis_presto_crash_Levelup_name";
		
		public const string mis_presto_accel_Levelup_desc = "mis_presto_accel_Levelup_desc";
		public const string mis_presto_speed_Levelup_desc = "mis_presto_speed_Levelup_desc";
		public const string mis_presto_boost_Levelup_desc = "mis_presto_boost_Levelup_desc";
		public const string mis_presto_crash_Levelup_desc = "mis_presto_crash_Levelup_desc";
		
		//devil
		public const string mis_devil_accel_Levelup_name = "mis_devil_accel_Levelup_name";
		public const string mis_devil_speed_Levelup_name = "mis_devil_speed_Levelup_name";
		public const string mis_devil_boost_Levelup_name = "mis_devil_boost_Levelup_name";
		public const string mis_devil_crash_Levelup_name = "mis_devil_crash_Levelup_name";
		
		public const string mis_devil_accel_Levelup_desc = "mis_devil_accel_Levelup_desc";
		public const string mis_devil_speed_Levelup_desc = "mis_devil_speed_Levelup_desc";
		public const string mis_devil_boost_Levelup_desc = "mis_devil_boost_Levelup_desc";
		public const string mis_devil_crash_Levelup_desc = "mis_devil_crash_Levelup_desc";
		
		//enigma
		public const string mis_enigma_accel_Levelup_name = "mis_enigma_accel_Levelup_name";
		public const string mis_enigma_speed_Levelup_name = "mis_enigma_speed_Levelup_name";
		public const string mis_enigma_boost_Levelup_name = "mis_enigma_boost_Levelup_name";
		public const string mis_enigma_crash_Levelup_name = "mis_enigma_crash_Levelup_name";
		
		public const string mis_enigma_accel_Levelup_desc = "mis_enigma_accel_Levelup_desc";
		public const string mis_enigma_speed_Levelup_desc = "mis_enigma_speed_Levelup_desc";
		public const string mis_enigma_boost_Levelup_desc = "mis_enigma_boost_Levelup_desc";
		/// <summary>
		/// The last constant in the class. A new engine type needs eight constants: four stats,
		/// each as a name and a desc.
		/// </summary>
		public const string mis_enigma_crash_Levelup_desc = "mis_enigma_crash_Levelup_desc";		
	}
}
