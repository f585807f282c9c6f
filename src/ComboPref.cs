/*
 * Serializable combo tuning with fixed defaults; Init and Dispose are empty, and the inherited
 * Extract does nothing, so stage data never changes these values.
 */
using UnityEngine;

namespace RALNEZO
{
	[System.Serializable]
	public class ComboPref : IPreference
	{
		public int maxCombo = 99999;
		public int comboRepeatAt = 1;
		public float ComboExpireAtSec = 2f;
		public float comboStartAt = 3f;
		
		public ComboPref (){}
		
		public override void Init () {
		}
		
		public void Dispose () {
		}
	}
}
