/*
 * Holds the item name label and icon sprite that GachaInfo fills for an item preview.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO
{
	public class GachaItemInfo : MonoBehaviour
	{
		public UILabel itemName;
		public UISprite itemImg;
		
		void Start()
		{
			Evaluation.ASSERT(this.itemName);
			Evaluation.ASSERT(this.itemImg);
		}
	}
}
