using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// One gacha slot, in the season lists and in the ten-draw popup: a car (gacha, with its level
	/// and grade mark) or an item, and the name under it.
	/// </summary>
	public class GachaChild : MonoBehaviour
	{
		public GameObject gacha;
		public GameObject item;
		public GameObject level;

		public UITexture imgGacha;
		public UISprite  mark;
		public UISprite  imgItem;
		public UILabel   uiName;
	}
}
