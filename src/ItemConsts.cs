/*
 * Holds item keys as public string constants, each value equal to its own field name, so other
 * code can write ItemConsts.item_paint_Red and have the compiler check the name instead of relying
 * on a typed literal. The comment headers item_costume, item_enchant and item_mito_part split the
 * list into three sections. The class derives from MonoBehaviour but has no methods or instance
 * state. Const fields are implicitly static, so they are read through the type name without any
 * component instance.
 */
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// When these values are compared with ==, C# compares strings ordinally and case-sensitively,
	/// so capitals such as the W in item_paint_White or RV in item_manufacture_RV_make are part of
	/// the key. Every value repeats its field name, and field names in one class must differ, so no
	/// two constants here share a value. A new entry that keeps the same pattern keeps that true.
	/// Because each field is a compile-time constant, it can also serve as a switch case label.
	/// </summary>
	public class ItemConsts: MonoBehaviour {
		// item_costume
		public const string item_paint_White = "item_paint_White";
		/// <summary>
		/// The paint keys run from item_paint_White just above through item_paint_Custom. That
		/// makes eight entries: seven colour names, then one Custom key last. The light and booster
		/// groups below have the same shape of seven colours plus a closing Custom key, but with
		/// different colours. Orange appears only in this group, and Pink appears only in the other
		/// two.
		/// </summary>
		public const string item_paint_Red = "item_paint_Red";
		public const string item_paint_Violet = "item_paint_Violet";
		public const string item_paint_Blue = "item_paint_Blue";
		public const string item_paint_Yellow = "item_paint_Yellow";
		public const string item_paint_Orange = "item_paint_Orange";
		public const string item_paint_Green = "item_paint_Green";
		public const string item_paint_Custom = "item_paint_Custom";
		/// <summary>
		/// There are ten base decal keys, from item_decal_basic_twoline to item_decal_specal_two.
		/// Each key's text is exactly its field name as spelled, including nife, havy and specal,
		/// so any lookup has to use that same spelling to match.
		/// </summary>
		public const string item_decal_basic_twoline = "item_decal_basic_twoline";
		public const string item_decal_line_triple = "item_decal_line_triple";
		public const string item_decal_paint_art = "item_decal_paint_art";
		public const string item_decal_nife_fire = "item_decal_nife_fire";
		public const string item_decal_rider_flare = "item_decal_rider_flare";
		public const string item_decal_havy_lightning = "item_decal_havy_lightning";
		public const string item_decal_shock_lightning = "item_decal_shock_lightning";
		public const string item_decal_pinpoint_fire = "item_decal_pinpoint_fire";
		public const string item_decal_specal_one = "item_decal_specal_one";
		public const string item_decal_specal_two = "item_decal_specal_two";
		/// <summary>
		/// item_decal_Custom stands on its own as a general key. It is separate from the per-design
		/// _Custom keys that follow.
		/// </summary>
		public const string item_decal_Custom = "item_decal_Custom";
		/// <summary>
		/// Each key from here to item_decal_pinpoint_fire_Custom is a base decal key from above
		/// with _Custom appended. They cover the first eight base designs in the same order;
		/// item_decal_specal_one and item_decal_specal_two have no _Custom counterpart. For
		/// example, item_decal_rider_flare plus the suffix gives item_decal_rider_flare_Custom, and
		/// the two are distinct values.
		/// </summary>
		public const string item_decal_basic_twoline_Custom = "item_decal_basic_twoline_Custom";
		public const string item_decal_line_triple_Custom = "item_decal_line_triple_Custom";
		public const string item_decal_paint_art_Custom = "item_decal_paint_art_Custom";
		public const string item_decal_nife_fire_Custom = "item_decal_nife_fire_Custom";
		public const string item_decal_rider_flare_Custom = "item_decal_rider_flare_Custom";
		public const string item_decal_havy_lightning_Custom = "item_decal_havy_lightning_Custom";
		public const string item_decal_shock_lightning_Custom = "item_decal_shock_lightning_Custom";
		public const string item_decal_pinpoint_fire_Custom = "item_decal_pinpoint_fire_Custom";
		/// <summary>
		/// The light keys list White, Yellow, Red, Violet, Pink, Blue, Green, then Custom. The
		/// first six colours are in the same order as the booster keys below, while the paint keys
		/// above use a different order.
		/// </summary>
		public const string item_light_White = "item_light_White";
		public const string item_light_Yellow = "item_light_Yellow";
		public const string item_light_Red = "item_light_Red";
		public const string item_light_Violet = "item_light_Violet";
		public const string item_light_Pink = "item_light_Pink";
		public const string item_light_Blue = "item_light_Blue";
		public const string item_light_Green = "item_light_Green";
		public const string item_light_Custom = "item_light_Custom";
		/// <summary>
		/// The booster keys match the light keys position by position except the seventh, where
		/// Aqua stands in place of Green. item_booster_Custom is the eighth and last entry, as in
		/// the other colour groups.
		/// </summary>
		public const string item_booster_White = "item_booster_White";
		public const string item_booster_Yellow = "item_booster_Yellow";
		public const string item_booster_Red = "item_booster_Red";
		public const string item_booster_Violet = "item_booster_Violet";
		public const string item_booster_Pink = "item_booster_Pink";
		public const string item_booster_Blue = "item_booster_Blue";
		public const string item_booster_Aqua = "item_booster_Aqua";
		public const string item_booster_Custom = "item_booster_Custom";
		// item_enchant
		public const string item_parts_accel_small = "item_parts_accel_small";
		/// <summary>
		/// The enchant section begins with item_parts_accel_small just above and holds 60 keys in
		/// fifteen blocks of four, one block per suffix from small through enigma. Every block
		/// lists accel, speed, crash and boost in that order. Each key is item_parts_, then the
		/// stat, an underscore and the suffix; for instance, crash with ghost gives
		/// item_parts_crash_ghost.
		/// </summary>
		public const string item_parts_speed_small = "item_parts_speed_small";
		public const string item_parts_crash_small = "item_parts_crash_small";
		public const string item_parts_boost_small = "item_parts_boost_small";
		public const string item_parts_accel_boxer = "item_parts_accel_boxer";
		public const string item_parts_speed_boxer = "item_parts_speed_boxer";
		public const string item_parts_crash_boxer = "item_parts_crash_boxer";
		public const string item_parts_boost_boxer = "item_parts_boost_boxer";
		public const string item_parts_accel_vivace = "item_parts_accel_vivace";
		public const string item_parts_speed_vivace = "item_parts_speed_vivace";
		public const string item_parts_crash_vivace = "item_parts_crash_vivace";
		public const string item_parts_boost_vivace = "item_parts_boost_vivace";
		public const string item_parts_accel_spectre = "item_parts_accel_spectre";
		public const string item_parts_speed_spectre = "item_parts_speed_spectre";
		public const string item_parts_crash_spectre = "item_parts_crash_spectre";
		public const string item_parts_boost_spectre = "item_parts_boost_spectre";
		public const string item_parts_accel_riddle = "item_parts_accel_riddle";
		public const string item_parts_speed_riddle = "item_parts_speed_riddle";
		public const string item_parts_crash_riddle = "item_parts_crash_riddle";
		public const string item_parts_boost_riddle = "item_parts_boost_riddle";
		public const string item_parts_accel_middle = "item_parts_accel_middle";
		public const string item_parts_speed_middle = "item_parts_speed_middle";
		public const string item_parts_crash_middle = "item_parts_crash_middle";
		public const string item_parts_boost_middle = "item_parts_boost_middle";
		public const string item_parts_accel_winner = "item_parts_accel_winner";
		public const string item_parts_speed_winner = "item_parts_speed_winner";
		public const string item_parts_crash_winner = "item_parts_crash_winner";
		public const string item_parts_boost_winner = "item_parts_boost_winner";
		public const string item_parts_accel_allegro = "item_parts_accel_allegro";
		public const string item_parts_speed_allegro = "item_parts_speed_allegro";
		public const string item_parts_crash_allegro = "item_parts_crash_allegro";
		public const string item_parts_boost_allegro = "item_parts_boost_allegro";
		public const string item_parts_accel_ghost = "item_parts_accel_ghost";
		public const string item_parts_speed_ghost = "item_parts_speed_ghost";
		public const string item_parts_crash_ghost = "item_parts_crash_ghost";
		public const string item_parts_boost_ghost = "item_parts_boost_ghost";
		public const string item_parts_accel_myth = "item_parts_accel_myth";
		public const string item_parts_speed_myth = "item_parts_speed_myth";
		public const string item_parts_crash_myth = "item_parts_crash_myth";
		public const string item_parts_boost_myth = "item_parts_boost_myth";
		public const string item_parts_accel_big = "item_parts_accel_big";
		public const string item_parts_speed_big = "item_parts_speed_big";
		public const string item_parts_crash_big = "item_parts_crash_big";
		public const string item_parts_boost_big = "item_parts_boost_big";
		public const string item_parts_accel_champion = "item_parts_accel_champion";
		public const string item_parts_speed_champion = "item_parts_speed_champion";
		public const string item_parts_crash_champion = "item_parts_crash_champion";
		public const string item_parts_boost_champion = "item_parts_boost_champion";
		public const string item_parts_accel_presto = "item_parts_accel_presto";
		public const string item_parts_speed_presto = "item_parts_speed_presto";
		public const string item_parts_crash_presto = "item_parts_crash_presto";
		public const string item_parts_boost_presto = "item_parts_boost_presto";
		public const string item_parts_accel_devil = "item_parts_accel_devil";
		public const string item_parts_speed_devil = "item_parts_speed_devil";
		public const string item_parts_crash_devil = "item_parts_crash_devil";
		public const string item_parts_boost_devil = "item_parts_boost_devil";
		public const string item_parts_accel_enigma = "item_parts_accel_enigma";
		public const string item_parts_speed_enigma = "item_parts_speed_enigma";
		public const string item_parts_crash_enigma = "item_parts_crash_enigma";
		/// <summary>
		/// item_parts_boost_enigma closes the last block. Each of the fifteen suffixes has exactly
		/// four stat keys, and a new suffix added with all four keeps every block complete.
		/// </summary>
		public const string item_parts_boost_enigma = "item_parts_boost_enigma";
		// item_mito_part
		public const string item_manufacture_normal_make = "item_manufacture_normal_make";
		/// <summary>
		/// The section that starts with item_manufacture_normal_make above opens with six _make
		/// keys: normal, hatchback, sports, RV, sedan and rare. RV is the only body word in upper
		/// case.
		/// </summary>
		public const string item_manufacture_hatchback_make = "item_manufacture_hatchback_make";
		public const string item_manufacture_sports_make = "item_manufacture_sports_make";
		public const string item_manufacture_RV_make = "item_manufacture_RV_make";
		public const string item_manufacture_sedan_make = "item_manufacture_sedan_make";
		public const string item_manufacture_rare_make = "item_manufacture_rare_make";
		/// <summary>
		/// The powder, stone and gemstone keys each come in four forms: a plain mitron entry, plus
		/// red, blue and purple variants. The colour is joined to the material word with no
		/// underscore, as in item_manufacture_mitron_redpowder.
		/// </summary>
		public const string item_manufacture_mitron_powder = "item_manufacture_mitron_powder";
		public const string item_manufacture_mitron_redpowder = "item_manufacture_mitron_redpowder";
		public const string item_manufacture_mitron_bluepowder = "item_manufacture_mitron_bluepowder";
		public const string item_manufacture_mitron_purplepowder = "item_manufacture_mitron_purplepowder";
		public const string item_manufacture_mitron_stone = "item_manufacture_mitron_stone";
		public const string item_manufacture_mitron_redstone = "item_manufacture_mitron_redstone";
		public const string item_manufacture_mitron_bluestone = "item_manufacture_mitron_bluestone";
		public const string item_manufacture_mitron_purplestone = "item_manufacture_mitron_purplestone";
		/// <summary>
		/// The manufacture part, component and perfectcomponent keys list their stats as speed,
		/// accel, crash, boost. This swaps the first two stats compared with the item_parts blocks
		/// above, which run accel, speed, crash, boost.
		/// </summary>
		public const string item_manufacture_speed_parts = "item_manufacture_speed_parts";
		public const string item_manufacture_accel_parts = "item_manufacture_accel_parts";
		public const string item_manufacture_crash_parts = "item_manufacture_crash_parts";
		public const string item_manufacture_boost_parts = "item_manufacture_boost_parts";
		/// <summary>
		/// The lighting_ keys repeat the four stats of the preceding block, with lighting_ inserted
		/// before the stat name.
		/// </summary>
		public const string item_manufacture_lighting_speed_parts = "item_manufacture_lighting_speed_parts";
		public const string item_manufacture_lighting_accel_parts = "item_manufacture_lighting_accel_parts";
		public const string item_manufacture_lighting_crash_parts = "item_manufacture_lighting_crash_parts";
		public const string item_manufacture_lighting_boost_parts = "item_manufacture_lighting_boost_parts";
		public const string item_manufacture_mitron_gemstone = "item_manufacture_mitron_gemstone";
		public const string item_manufacture_mitron_redgemstone = "item_manufacture_mitron_redgemstone";
		public const string item_manufacture_mitron_bluegemstone = "item_manufacture_mitron_bluegemstone";
		public const string item_manufacture_mitron_purplegemstone = "item_manufacture_mitron_purplegemstone";
		/// <summary>
		/// These four keys put the material name directly after mitron_ with no colour prefix,
		/// unlike the powder, stone and gemstone groups.
		/// </summary>
		public const string item_manufacture_mitron_gold = "item_manufacture_mitron_gold";
		public const string item_manufacture_mitron_ruby = "item_manufacture_mitron_ruby";
		public const string item_manufacture_mitron_kunzite = "item_manufacture_mitron_kunzite";
		public const string item_manufacture_mitron_diamond = "item_manufacture_mitron_diamond";
		public const string item_manufacture_speed_component = "item_manufacture_speed_component";
		public const string item_manufacture_accel_component = "item_manufacture_accel_component";
		public const string item_manufacture_crash_component = "item_manufacture_crash_component";
		public const string item_manufacture_boost_component = "item_manufacture_boost_component";
		public const string item_manufacture_speed_perfectcomponent = "item_manufacture_speed_perfectcomponent";
		public const string item_manufacture_accel_perfectcomponent = "item_manufacture_accel_perfectcomponent";
		public const string item_manufacture_crash_perfectcomponent = "item_manufacture_crash_perfectcomponent";
		public const string item_manufacture_boost_perfectcomponent = "item_manufacture_boost_perfectcomponent";
		public const string item_manufacture_pure_mitron_crystal = "item_manufacture_pure_mitron_crystal";
		/// <summary>
		/// From item_play_high_fuel onward, the keys are still under the item_mito_part heading but
		/// use several other prefixes. Among them are item_play_, item_manufacture_chance_, play_,
		/// item_etc_, Cash_, Mito_ and i_.
		/// </summary>
		public const string item_play_high_fuel = "item_play_high_fuel";
		public const string item_play_boost_charge = "item_play_boost_charge";
		public const string item_play_emergency_fuel = "item_play_emergency_fuel";
		public const string item_play_turbo  = "item_play_turbo";
		public const string item_manufacture_chance_improvers = "item_manufacture_chance_improvers";
		public const string item_manufacture_chance_high_improvers = "item_manufacture_chance_high_improvers";
		public const string play_omd_coin  = "play_omd_coin";
		public const string play_itembox = "play_itembox";
		/// <summary>
		/// The 30, 50 and 100 in the play_booster_charge keys are only part of the key text.
		/// Nothing in this class holds them as quantities.
		/// </summary>
		public const string play_booster_charge30 = "play_booster_charge30";
		public const string play_booster_charge50 = "play_booster_charge50";
		public const string play_booster_charge100 = "play_booster_charge100";
		public const string play_skidrush = "play_skidrush";
		public const string play_magnet = "play_magnet";
		public const string play_shield = "play_shield";
		public const string item_etc_inventory = "item_etc_inventory";
		public const string item_etc_friend  = "item_etc_friend";
		public const string item_etc_garage   = "item_etc_garage";
		public const string giftbox_test  = "giftbox_test";
		/// <summary>
		/// The 5 in item_stamina_recharge_5 is likewise only part of the key string.
		/// </summary>
		public const string item_stamina_recharge_5 = "item_stamina_recharge_5";
		/// <summary>
		/// Each of the three item_etc_ keys above has a partner here formed by appending _desc, as
		/// item_etc_garage pairs with item_etc_garage_desc.
		/// </summary>
		public const string item_etc_inventory_desc  = "item_etc_inventory_desc";
		public const string item_etc_friend_desc  = "item_etc_friend_desc";
		public const string item_etc_garage_desc  = "item_etc_garage_desc";
		/// <summary>
		/// The four stat _desc keys put the bare stat word right after item_. They list the stats
		/// in the speed, accel, crash, boost order used by the manufacture keys.
		/// </summary>
		public const string item_speed_desc  = "item_speed_desc";
		public const string item_accel_desc  = "item_accel_desc";
		public const string item_crash_desc  = "item_crash_desc";
		public const string item_boost_desc  = "item_boost_desc";
		/// <summary>
		/// The Cash_ and Mito_ reinforcing keys come as a pair, and each has a _desc partner two
		/// entries below it.
		/// </summary>
		public const string Cash_Parts_reinforcing  = "Cash_Parts_reinforcing";
		public const string Mito_Parts_reinforcing  = "Mito_Parts_reinforcing";
		public const string Cash_Parts_reinforcing_desc  = "Cash_Parts_reinforcing_desc";
		public const string Mito_Parts_reinforcing_desc  = "Mito_Parts_reinforcing_desc";
		public const string Equipable_Parts_desc  = "Equipable_Parts_desc";
		/// <summary>
		/// The i_ keys use the shortest prefix in the class. The i_ticket_ form covers three
		/// entries: gacha, character and deco.
		/// </summary>
		public const string i_buff_exp_booster  = "i_buff_exp_booster";
		public const string i_ticket_gacha  = "i_ticket_gacha";
		public const string i_ticket_character  = "i_ticket_character";
		public const string i_ticket_deco  = "i_ticket_deco";
	}
}
