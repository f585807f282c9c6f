/*
 * Defines sixteen string keys, each equal to its field name, that pair a _name key with a _desc
 * key for one cache entry and seven stage measures: distance, score, combo, coin, evasion, crash
 * and drift.
 */
using UnityEngine;

namespace RALNEZO
{
	public class QuestConsts : MonoBehaviour {

		public const string cache_huv_name = "cache_huv_name";
		public const string stage_distance_name = "stage_distance_name";

		/// <summary>
		/// The first two name keys come before their desc keys, unlike the later pairs, so a name
		/// is matched to its desc by stem and not by position.
		/// </summary>
		public const string cache_huv_desc = "cache_huv_desc";
		public const string stage_distance_desc = "stage_distance_desc";
		public const string stage_score_name = "stage_score_name";
		public const string stage_score_desc = "stage_score_desc";
		public const string stage_combo_name = "stage_combo_name";
		public const string stage_combo_desc = "stage_combo_desc";
		public const string stage_coin_name = "stage_coin_name";
		public const string stage_coin_desc = "stage_coin_desc";
		public const string stage_evasion_name = "stage_evasion_name";
		public const string stage_evasion_desc = "stage_evasion_desc";
		public const string stage_crash_name = "stage_crash_name";
		public const string stage_crash_desc = "stage_crash_desc";
		public const string stage_drift_name = "stage_drift_name";
		public const string stage_drift_desc = "stage_drift_desc";
	}
}
