/*
 * Names the stage keys as string constants, each equal to its field name: ten regions times four
 * difficulties, in two groups, for 80 keys. The first group uses lower-case region words with the
 * suffixes easy, normal, hard and veryhard. The second group uses circuit names in mixed case and
 * ends in very_hard. Both groups list regions in the same order (seoul or Korea, japan, china,
 * taiwan, australia, egypt, italy, france, brazil, usa), and within each region the difficulties
 * run from easiest to hardest.
 */
using UnityEngine;

namespace RALNEZO
{
	public class StageConsts : MonoBehaviour {
		/// <summary>
		/// seoul is the region token in the first group, while the matching entry in the second
		/// group begins Korea_International_Circuit.
		/// </summary>
		public const string seoul_easy = "seoul_easy";
		public const string seoul_normal = "seoul_normal";
		public const string seoul_hard = "seoul_hard";
		/// <summary>
		/// veryhard is one word here, so splitting seoul_veryhard on underscores gives two parts,
		/// seoul and veryhard.
		/// </summary>
		public const string seoul_veryhard = "seoul_veryhard";
		public const string japan_easy = "japan_easy";
		public const string japan_normal = "japan_normal";
		public const string japan_hard = "japan_hard";
		public const string japan_veryhard = "japan_veryhard";
		public const string china_easy = "china_easy";
		public const string china_normal = "china_normal";
		public const string china_hard = "china_hard";
		public const string china_veryhard = "china_veryhard";
		public const string taiwan_easy = "taiwan_easy";
		public const string taiwan_normal = "taiwan_normal";
		public const string taiwan_hard = "taiwan_hard";
		public const string taiwan_veryhard = "taiwan_veryhard";
		/// <summary>
		/// australia is spelled this way here, unlike the austrailia token in ScenarioConsts, so
		/// the two sets of strings do not share this region prefix.
		/// </summary>
		public const string australia_easy = "australia_easy";
		public const string australia_normal = "australia_normal";
		public const string australia_hard = "australia_hard";
		public const string australia_veryhard = "australia_veryhard";
		public const string egypt_easy = "egypt_easy";
		public const string egypt_normal = "egypt_normal";
		public const string egypt_hard = "egypt_hard";
		public const string egypt_veryhard = "egypt_veryhard";
		public const string italy_easy = "italy_easy";
		public const string italy_normal = "italy_normal";
		public const string italy_hard = "italy_hard";
		public const string italy_veryhard = "italy_veryhard";
		public const string france_easy = "france_easy";
		public const string france_normal = "france_normal";
		public const string france_hard = "france_hard";
		public const string france_veryhard = "france_veryhard";
		public const string brazil_easy = "brazil_easy";
		public const string brazil_normal = "brazil_normal";
		public const string brazil_hard = "brazil_hard";
		public const string brazil_veryhard = "brazil_veryhard";
		public const string usa_easy = "usa_easy";
		public const string usa_normal = "usa_normal";
		public const string usa_hard = "usa_hard";
		/// <summary>
		/// This closes the first group at 40 keys. usa is lower case here but USA in the circuit
		/// group.
		/// </summary>
		public const string usa_veryhard = "usa_veryhard";

		/// <summary>
		/// The second group starts here, and its hardest level ends in very_hard. Splitting
		/// Korea_International_Circuit_very_hard on underscores gives five parts (Korea,
		/// International, Circuit, very, hard), so the last part alone reads hard, the same as the
		/// plain hard key.
		/// </summary>
		public const string Korea_International_Circuit_easy = "Korea_International_Circuit_easy";
		public const string Korea_International_Circuit_normal = "Korea_International_Circuit_normal";
		public const string Korea_International_Circuit_hard = "Korea_International_Circuit_hard";
		public const string Korea_International_Circuit_very_hard = "Korea_International_Circuit_very_hard";
		public const string Japan_Circuit_easy = "Japan_Circuit_easy";
		public const string Japan_Circuit_normal = "Japan_Circuit_normal";
		public const string Japan_Circuit_hard = "Japan_Circuit_hard";
		public const string Japan_Circuit_very_hard = "Japan_Circuit_very_hard";
		public const string China_Circuit_easy = "China_Circuit_easy";
		public const string China_Circuit_normal = "China_Circuit_normal";
		public const string China_Circuit_hard = "China_Circuit_hard";
		public const string China_Circuit_very_hard = "China_Circuit_very_hard";
		public const string Taiwan_International_Circuit_easy = "Taiwan_International_Circuit_easy";
		public const string Taiwan_International_Circuit_normal = "Taiwan_International_Circuit_normal";
		public const string Taiwan_International_Circuit_hard = "Taiwan_International_Circuit_hard";
		public const string Taiwan_International_Circuit_very_hard = "Taiwan_International_Circuit_very_hard";
		/// <summary>
		/// Circuit_de_Australia puts the region word last rather than first, so no single position
		/// in this group always holds the region.
		/// </summary>
		public const string Circuit_de_Australia_easy = "Circuit_de_Australia_easy";
		public const string Circuit_de_Australia_normal = "Circuit_de_Australia_normal";
		public const string Circuit_de_Australia_hard = "Circuit_de_Australia_hard";
		public const string Circuit_de_Australia_very_hard = "Circuit_de_Australia_very_hard";
		public const string Egypt_International_Circuit_easy = "Egypt_International_Circuit_easy";
		public const string Egypt_International_Circuit_normal = "Egypt_International_Circuit_normal";
		public const string Egypt_International_Circuit_hard = "Egypt_International_Circuit_hard";
		public const string Egypt_International_Circuit_very_hard = "Egypt_International_Circuit_very_hard";
		/// <summary>
		/// These keys have five underscore-separated words before the difficulty, against two for
		/// Japan_Circuit, so the difficulty cannot be found at a fixed index from the start.
		/// </summary>
		public const string Autodromo_Enzo_e_Dino_Italy_easy = "Autodromo_Enzo_e_Dino_Italy_easy";
		public const string Autodromo_Enzo_e_Dino_Italy_normal = "Autodromo_Enzo_e_Dino_Italy_normal";
		public const string Autodromo_Enzo_e_Dino_Italy_hard = "Autodromo_Enzo_e_Dino_Italy_hard";
		public const string Autodromo_Enzo_e_Dino_Italy_very_hard = "Autodromo_Enzo_e_Dino_Italy_very_hard";
		/// <summary>
		/// france and brazil begin in lower case here while the other circuit keys begin in upper
		/// case, and ordinal comparison treats France and france as different strings.
		/// </summary>
		public const string france_Magny_Circuit_easy = "france_Magny_Circuit_easy";
		public const string france_Magny_Circuit_normal = "france_Magny_Circuit_normal";
		public const string france_Magny_Circuit_hard = "france_Magny_Circuit_hard";
		public const string france_Magny_Circuit_very_hard = "france_Magny_Circuit_very_hard";
		public const string brazil_Interlagos_Circuit_easy = "brazil_Interlagos_Circuit_easy";
		public const string brazil_Interlagos_Circuit_normal = "brazil_Interlagos_Circuit_normal";
		public const string brazil_Interlagos_Circuit_hard = "brazil_Interlagos_Circuit_hard";
		public const string brazil_Interlagos_Circuit_very_hard = "brazil_Interlagos_Circuit_very_hard";
		public const string USA_Indianapolis_Speedway_easy = "USA_Indianapolis_Speedway_easy";
		public const string USA_Indianapolis_Speedway_normal = "USA_Indianapolis_Speedway_normal";
		public const string USA_Indianapolis_Speedway_hard = "USA_Indianapolis_Speedway_hard";
		/// <summary>
		/// This is the last of the 80 keys, and its value matches the name exactly, including the
		/// USA capitals.
		/// </summary>
		public const string USA_Indianapolis_Speedway_very_hard = "USA_Indianapolis_Speedway_very_hard";
	}
}
