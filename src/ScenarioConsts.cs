/*
 * Names the story-content entries as string constants, each equal to its field name, built as S_,
 * a region token, _story_contents_ and a three-digit number. Regions appear in a fixed order, and
 * numbering restarts at 001 for each with no gaps, so the last number in a region is also its
 * count: 4, 4, 10, 9, 8, 5, 17, 9, 6 and 14, which is 86 in all. Zero padding keeps text order
 * equal to number order, so 002 sorts before 010, whereas the unpadded 2 would sort after 10 as
 * text.
 */
using UnityEngine;

namespace RALNEZO
{
	public class ScenarioConsts : MonoBehaviour {
		// korea ==================
		public const string S_korea_story_contents_001 = "S_korea_story_contents_001";
		/// <summary>
		/// The region token is korea, not the seoul used by the matching StageConsts keys, so a
		/// scenario key cannot be built by reusing a stage key's prefix.
		/// </summary>
		public const string S_korea_story_contents_002 = "S_korea_story_contents_002";
		public const string S_korea_story_contents_003 = "S_korea_story_contents_003";
		public const string S_korea_story_contents_004 = "S_korea_story_contents_004";

		// Japan ==================
		public const string S_japan_story_contents_001 = "S_japan_story_contents_001";
		/// <summary>
		/// japan has four entries like korea, and its token matches the lower-case japan stage keys
		/// exactly.
		/// </summary>
		public const string S_japan_story_contents_002 = "S_japan_story_contents_002";
		public const string S_japan_story_contents_003 = "S_japan_story_contents_003";
		public const string S_japan_story_contents_004 = "S_japan_story_contents_004";

		// China ==================
		public const string S_china_story_contents_001 = "S_china_story_contents_001";
		/// <summary>
		/// china runs to 010. The three-digit padding puts 010 after 009 in both text and number
		/// order.
		/// </summary>
		public const string S_china_story_contents_002 = "S_china_story_contents_002";
		public const string S_china_story_contents_003 = "S_china_story_contents_003";
		public const string S_china_story_contents_004 = "S_china_story_contents_004";
		public const string S_china_story_contents_005 = "S_china_story_contents_005";
		public const string S_china_story_contents_006 = "S_china_story_contents_006";
		public const string S_china_story_contents_007 = "S_china_story_contents_007";
		public const string S_china_story_contents_008 = "S_china_story_contents_008";
		public const string S_china_story_contents_009 = "S_china_story_contents_009";
		public const string S_china_story_contents_010 = "S_china_story_contents_010";

		// Taiwan ==================
		public const string S_taiwan_story_contents_001 = "S_taiwan_story_contents_001";
		/// <summary>
		/// taiwan stops at 009, one short of china, so S_taiwan_story_contents_010 is not defined
		/// here; code that assumes ten entries per region would ask for a missing key.
		/// </summary>
		public const string S_taiwan_story_contents_002 = "S_taiwan_story_contents_002";
		public const string S_taiwan_story_contents_003 = "S_taiwan_story_contents_003";
		public const string S_taiwan_story_contents_004 = "S_taiwan_story_contents_004";
		public const string S_taiwan_story_contents_005 = "S_taiwan_story_contents_005";
		public const string S_taiwan_story_contents_006 = "S_taiwan_story_contents_006";
		public const string S_taiwan_story_contents_007 = "S_taiwan_story_contents_007";
		public const string S_taiwan_story_contents_008 = "S_taiwan_story_contents_008";
		public const string S_taiwan_story_contents_009 = "S_taiwan_story_contents_009";

		// austrailia ==================
		public const string S_austrailia_story_contents_001 = "S_austrailia_story_contents_001";
		/// <summary>
		/// The token is spelled austrailia in both field and value, while StageConsts uses
		/// australia, so string comparisons treat the two as different prefixes.
		/// </summary>
		public const string S_austrailia_story_contents_002 = "S_austrailia_story_contents_002";
		public const string S_austrailia_story_contents_003 = "S_austrailia_story_contents_003";
		public const string S_austrailia_story_contents_004 = "S_austrailia_story_contents_004";
		public const string S_austrailia_story_contents_005 = "S_austrailia_story_contents_005";
		public const string S_austrailia_story_contents_006 = "S_austrailia_story_contents_006";
		public const string S_austrailia_story_contents_007 = "S_austrailia_story_contents_007";
		public const string S_austrailia_story_contents_008 = "S_austrailia_story_contents_008";

		// Egypt ==================
		public const string S_egypt_story_contents_001 = "S_egypt_story_contents_001";
		/// <summary>
		/// egypt has five entries, 001 to 005.
		/// </summary>
		public const string S_egypt_story_contents_002 = "S_egypt_story_contents_002";
		public const string S_egypt_story_contents_003 = "S_egypt_story_contents_003";
		public const string S_egypt_story_contents_004 = "S_egypt_story_contents_004";
		public const string S_egypt_story_contents_005 = "S_egypt_story_contents_005";

		// Italy ==================
		public const string S_italy_story_contents_001 = "S_italy_story_contents_001";
		/// <summary>
		/// italy is the longest run, with 17 entries reaching 017; the three-digit padding still
		/// has room up to 999.
		/// </summary>
		public const string S_italy_story_contents_002 = "S_italy_story_contents_002";
		public const string S_italy_story_contents_003 = "S_italy_story_contents_003";
		public const string S_italy_story_contents_004 = "S_italy_story_contents_004";
		public const string S_italy_story_contents_005 = "S_italy_story_contents_005";
		public const string S_italy_story_contents_006 = "S_italy_story_contents_006";
		public const string S_italy_story_contents_007 = "S_italy_story_contents_007";
		public const string S_italy_story_contents_008 = "S_italy_story_contents_008";
		public const string S_italy_story_contents_009 = "S_italy_story_contents_009";
		public const string S_italy_story_contents_010 = "S_italy_story_contents_010";
		public const string S_italy_story_contents_011 = "S_italy_story_contents_011";
		public const string S_italy_story_contents_012 = "S_italy_story_contents_012";
		public const string S_italy_story_contents_013 = "S_italy_story_contents_013";
		public const string S_italy_story_contents_014 = "S_italy_story_contents_014";
		public const string S_italy_story_contents_015 = "S_italy_story_contents_015";
		public const string S_italy_story_contents_016 = "S_italy_story_contents_016";
		public const string S_italy_story_contents_017 = "S_italy_story_contents_017";

		// france ==================
		public const string S_france_story_contents_001 = "S_france_story_contents_001";
		/// <summary>
		/// france has nine entries, the same count as taiwan.
		/// </summary>
		public const string S_france_story_contents_002 = "S_france_story_contents_002";
		public const string S_france_story_contents_003 = "S_france_story_contents_003";
		public const string S_france_story_contents_004 = "S_france_story_contents_004";
		public const string S_france_story_contents_005 = "S_france_story_contents_005";
		public const string S_france_story_contents_006 = "S_france_story_contents_006";
		public const string S_france_story_contents_007 = "S_france_story_contents_007";
		public const string S_france_story_contents_008 = "S_france_story_contents_008";
		public const string S_france_story_contents_009 = "S_france_story_contents_009";

		// brazil ==================
		public const string S_brazil_story_contents_001 = "S_brazil_story_contents_001";
		/// <summary>
		/// brazil has six entries, 001 to 006.
		/// </summary>
		public const string S_brazil_story_contents_002 = "S_brazil_story_contents_002";
		public const string S_brazil_story_contents_003 = "S_brazil_story_contents_003";
		public const string S_brazil_story_contents_004 = "S_brazil_story_contents_004";
		public const string S_brazil_story_contents_005 = "S_brazil_story_contents_005";
		public const string S_brazil_story_contents_006 = "S_brazil_story_contents_006";

		// USA ==================
		public const string S_usa_story_contents_001 = "S_usa_story_contents_001";
		/// <summary>
		/// usa is last in the region order and has 14 entries, ending at 014. Its token is lower
		/// case here, although the matching circuit key in StageConsts starts with USA.
		/// </summary>
		public const string S_usa_story_contents_002 = "S_usa_story_contents_002";
		public const string S_usa_story_contents_003 = "S_usa_story_contents_003";
		public const string S_usa_story_contents_004 = "S_usa_story_contents_004";
		public const string S_usa_story_contents_005 = "S_usa_story_contents_005";
		public const string S_usa_story_contents_006 = "S_usa_story_contents_006";
		public const string S_usa_story_contents_007 = "S_usa_story_contents_007";
		public const string S_usa_story_contents_008 = "S_usa_story_contents_008";
		public const string S_usa_story_contents_009 = "S_usa_story_contents_009";
		public const string S_usa_story_contents_010 = "S_usa_story_contents_010";
		public const string S_usa_story_contents_011 = "S_usa_story_contents_011";
		public const string S_usa_story_contents_012 = "S_usa_story_contents_012";
		public const string S_usa_story_contents_013 = "S_usa_story_contents_013";
		public const string S_usa_story_contents_014 = "S_usa_story_contents_014";
	}
}
