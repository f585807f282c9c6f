/*
 * Maps a slider's normalized value onto the min..max range and writes the result into the UILabel
 * on the same GameObject. The label is fetched once in Awake, and both setters read the progress
 * bar currently held in UIProgressBar.current.
 */
using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// Value ラベル.
	/// </summary>
    public class DCLabel : MonoBehaviour 
	{
		/// <summary>
		/// Endpoints of the displayed range: a slider value of 0 shows min and 1 shows max.
		/// </summary>
		public float min;
		public float max;
		private UILabel label;
		
		// ======================================================================
		/*!
		@brief  初期化.
		*/
		// ----------------------------------------------------------------------
		void Awake () 
		{
            label = GetComponent<UILabel>();
		}
		
		// ======================================================================
		/*!
		@brief  スライダーから int値を取得.
		*/
		// ----------------------------------------------------------------------
		public void SetIntFromSlider()
		{
			float value = UIProgressBar.current.value;
			// Mathf.Lerp clamps value to 0..1, so with min 0 and max 100 a value of 0.255 gives
			// 25.5.
			float ret = Mathf.Lerp(min, max, value);
            // The int cast truncates toward zero, so 25.5 shows as "25".
            label.text = string.Format("{0}", (int)ret);
		}
		
		// ======================================================================
		/*!
		@brief  スライダーから float値を取得.
		*/
		// ----------------------------------------------------------------------
		public void SetFloatFromSlider()
		{
			float value = UIProgressBar.current.value;
			float ret = Mathf.Lerp(min, max, value);
            // Keeps two decimals, so 25.5 shows as "25.50".
            label.text = string.Format("{0:F2}", ret);
		}
	} // DCLabel

} // ns RALNEZO
