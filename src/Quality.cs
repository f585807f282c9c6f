/*
 * Button handler that steps Unity's quality level up or down by one, as upward says, without
 * expensive changes, and shows the level index in label.
 */
using UnityEngine;


namespace RALNEZO
{
	public class Quality : MonoBehaviour
	{
		public UILabel label;
		public bool upward;
		
		void Start()
		{
			label.text = QualitySettings.GetQualityLevel().ToString();
		}

		public void OnClick()
		{
			if (upward)
			{
				QualitySettings.IncreaseLevel(false);
			}
			else
			{
				QualitySettings.DecreaseLevel(false);
			}
			
			label.text = QualitySettings.GetQualityLevel().ToString();
		}
	}
}
