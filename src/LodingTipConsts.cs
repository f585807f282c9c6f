/*
 * Provides tip keys as string constants, each value equal to its field name. There is one _name
 * key and one _desc key for each number from 001 to 037, so every tip number maps to exactly two
 * keys sharing the same three-digit part.
 */
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// This class derives from MonoBehaviour and holds only const fields. Those are implicitly
	/// static, so they are read through LodingTipConsts without an instance.
	/// </summary>
	public class LodingTipConsts: MonoBehaviour {
		/// <summary>
		/// Numbers are zero-padded to three digits so that ordinal string order matches numeric
		/// order. tip_007_name sorts before tip_010_name because at the sixth character '0' is less
		/// than '1'. An unpadded tip_7_name would sort after tip_10_name, since '7' is greater than
		/// '1'. The key for tip 7 is therefore tip_007_name, not tip_7_name.
		/// </summary>
		public const string tip_001_name  = "tip_001_name";
		public const string tip_002_name  = "tip_002_name";
		public const string tip_003_name  = "tip_003_name";
		public const string tip_004_name  = "tip_004_name";
		public const string tip_005_name  = "tip_005_name";
		public const string tip_006_name  = "tip_006_name";
		public const string tip_007_name  = "tip_007_name";
		public const string tip_008_name  = "tip_008_name";
		public const string tip_009_name  = "tip_009_name";
		public const string tip_010_name  = "tip_010_name";
		public const string tip_011_name  = "tip_011_name";
		public const string tip_012_name  = "tip_012_name";
		public const string tip_013_name  = "tip_013_name";
		public const string tip_014_name  = "tip_014_name";
		public const string tip_015_name  = "tip_015_name";
		public const string tip_016_name  = "tip_016_name";
		public const string tip_017_name  = "tip_017_name";
		public const string tip_018_name  = "tip_018_name";
		public const string tip_019_name  = "tip_019_name";
		public const string tip_020_name  = "tip_020_name";
		public const string tip_021_name  = "tip_021_name";
		public const string tip_022_name  = "tip_022_name";
		public const string tip_023_name  = "tip_023_name";
		public const string tip_024_name  = "tip_024_name";
		public const string tip_025_name  = "tip_025_name";
		public const string tip_026_name  = "tip_026_name";
		public const string tip_027_name  = "tip_027_name";
		public const string tip_028_name  = "tip_028_name";
		public const string tip_029_name  = "tip_029_name";
		public const string tip_030_name  = "tip_030_name";
		public const string tip_031_name  = "tip_031_name";
		public const string tip_032_name  = "tip_032_name";
		public const string tip_033_name  = "tip_033_name";
		public const string tip_034_name  = "tip_034_name";
		public const string tip_035_name  = "tip_035_name";
		public const string tip_036_name  = "tip_036_name";
		/// <summary>
		/// tip_037_name carries the highest number. The _desc list below stops at the same number,
		/// so every name key has a desc key.
		/// </summary>
		public const string tip_037_name  = "tip_037_name";

		/// <summary>
		/// The _desc block repeats the numbering of the _name block in the same order, so
		/// tip_012_name pairs with tip_012_desc.
		/// </summary>
		public const string tip_001_desc  = "tip_001_desc";
		public const string tip_002_desc  = "tip_002_desc";
		public const string tip_003_desc  = "tip_003_desc";
		public const string tip_004_desc  = "tip_004_desc";
		public const string tip_005_desc  = "tip_005_desc";
		public const string tip_006_desc  = "tip_006_desc";
		public const string tip_007_desc  = "tip_007_desc";
		public const string tip_008_desc  = "tip_008_desc";
		public const string tip_009_desc  = "tip_009_desc";
		public const string tip_010_desc  = "tip_010_desc";
		public const string tip_011_desc  = "tip_011_desc";
		public const string tip_012_desc  = "tip_012_desc";
		public const string tip_013_desc  = "tip_013_desc";
		public const string tip_014_desc  = "tip_014_desc";
		public const string tip_015_desc  = "tip_015_desc";
		public const string tip_016_desc  = "tip_016_desc";
		public const string tip_017_desc  = "tip_017_desc";
		public const string tip_018_desc  = "tip_018_desc";
		public const string tip_019_desc  = "tip_019_desc";
		public const string tip_020_desc  = "tip_020_desc";
		public const string tip_021_desc  = "tip_021_desc";
		public const string tip_022_desc  = "tip_022_desc";
		public const string tip_023_desc  = "tip_023_desc";
		public const string tip_024_desc  = "tip_024_desc";
		public const string tip_025_desc  = "tip_025_desc";
		public const string tip_026_desc  = "tip_026_desc";
		public const string tip_027_desc  = "tip_027_desc";
		public const string tip_028_desc  = "tip_028_desc";
		public const string tip_029_desc  = "tip_029_desc";
		public const string tip_030_desc  = "tip_030_desc";
		public const string tip_031_desc  = "tip_031_desc";
		public const string tip_032_desc  = "tip_032_desc";
		public const string tip_033_desc  = "tip_033_desc";
		public const string tip_034_desc  = "tip_034_desc";
		public const string tip_035_desc  = "tip_035_desc";
		public const string tip_036_desc  = "tip_036_desc";
		public const string tip_037_desc  = "tip_037_desc";
  }
}
