/*
 * Hides the assigned popup object when NGUI sends this object a click.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	public class GachaPopupClose : MonoBehaviour
	{
		public Transform gachaPopup;
		
		void Awake()
		{
			Evaluation.ASSERT(this.gachaPopup);
		}
		
		public void OnClick()
		{
			this.gachaPopup.gameObject.SetActive(false);
		}
	}
}
