/*
 * Defines seventeen op_-prefixed string keys, each equal to its own field name. Because they are
 * consts, the values are compiled into every caller and read through the type name, so no instance
 * of this MonoBehaviour is needed to use them.
 */
using UnityEngine;

namespace RALNEZO
{
	public class OptionConsts : MonoBehaviour {

		public const string op_stat_speed = "op_stat_speed";
		public const string op_stat_accel = "op_stat_accel";
		public const string op_stat_crash = "op_stat_crash";
		public const string op_stat_boost = "op_stat_boost";
		/// <summary>
		/// op_stat_all is a separate key from the four single-stat keys above, and nothing in this
		/// class links it to them.
		/// </summary>
		public const string op_stat_all = "op_stat_all";
		public const string op_mito_up = "op_mito_up";
		public const string op_score_up = "op_score_up";
		public const string op_combo_up = "op_combo_up";
		public const string op_endfuel_use = "op_endfuel_use";
		public const string op_turbo_use = "op_turbo_use";
		public const string op_startfuel_use = "op_startfuel_use";
		public const string op_boostercharge_use = "op_boostercharge_use";
		public const string op_boostcharge_up = "op_boostcharge_up";
		public const string op_unbeatable_use = "op_unbeatable_use";
		public const string op_magnet_use = "op_magnet_use";
		public const string op_shield_use = "op_shield_use";
		public const string op_exp_up = "op_exp_up";
	}
}
