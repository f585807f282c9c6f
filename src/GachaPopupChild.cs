/*
 * Holds the popup prefab's references that GachaPopup fills and toggles, and keeps a static
 * instance so other code can check or close the popup.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	public class GachaPopupChild : MonoBehaviour
	{
		public Transform popupOnceRoot;
		public Transform popupTenRoot;
		public Transform tenGrid;
		public Transform failedRoot;
		
		public GameObject tenSlotGacha;
		
		public UITexture  oneGacha;
		public UISprite   oneItem;
		public UILabel    oneName;
		public UISprite   oneMark;
		public TweenAlpha tween;
		
		public GameObject okButton;
		public UILabel    failedText;

		public GameObject facebookTen;
		public GameObject facebookOne;
		
		private static GachaPopupChild Inst = null;
		
		public static bool IsActive
		{
			get
			{
				if (null == Inst)
				{
					return false;
				}
				
				return Inst.gameObject.activeSelf;
			}
		}
		
		public static void ForceClose()
		{
			if (null == Inst)
			{
				return;
			}
			
			Inst.gameObject.SetActive(false);
		}
		
		void Start()
		{
			// Set in Start, which Unity runs only once the object is active; GachaPopup
			// deactivates the popup right after creating it, so IsActive stays false and
			// ForceClose does nothing until the popup has been shown once.
			Inst = this;
			
			Evaluation.ASSERT(this.tenSlotGacha);
			Evaluation.ASSERT(this.popupOnceRoot);	
			Evaluation.ASSERT(this.popupTenRoot);
			Evaluation.ASSERT(this.tenGrid);
			Evaluation.ASSERT(this.oneGacha);
			Evaluation.ASSERT(this.oneItem);
			Evaluation.ASSERT(this.oneName);
			Evaluation.ASSERT(this.oneMark);
			Evaluation.ASSERT(this.tween);
			Evaluation.ASSERT(this.okButton);
			Evaluation.ASSERT(this.failedText);
			Evaluation.ASSERT(this.facebookTen);
			Evaluation.ASSERT(this.facebookOne);
		}
	}
}
