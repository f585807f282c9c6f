/*
 * Shows one shop entry as a widget: icon, shop name, class description and a single price. Open
 * always calls Init first, so a reused widget starts with blank labels and both prices hidden
 * before the Shop content is applied.
 */
using UnityEngine;
using RALNEZO.Content.Helper;
using RALNEZO.Content.Flyweight;
using RALNEZO.Network;

namespace RALNEZO
{
	public class ShopDescWidget : ItemWidget
	{
		public UILabel itemName;
		public DCPrice mitoPrice;
		public DCPrice cashPrice;
		public UILabel classDesc;
		
		protected override void _Awake()
		{
			Evaluation.ASSERT(itemName);
			Evaluation.ASSERT(mitoPrice);
			Evaluation.ASSERT(cashPrice);
			Evaluation.ASSERT(classDesc);
		}
		
		public override void Init()
		{
			base.Init();
			
			itemName.text = string.Empty;
			classDesc.text = string.Empty;
			
			mitoPrice.SetActive(false);
			cashPrice.SetActive(false);
		}
		
		public override void Open(IContent icontent)
		{
			Init();
			
			iContent = icontent;
			
			// Null content leaves the widget cleared and its active state unchanged; non-Shop
			// content activates it but leaves it blank.
			if (iContent == null) return;
			
			gameObject.SetActive(true);
			
			var flyweight = icontent as Shop;
			
			if (flyweight == null) return;
			
			icon.spriteName = flyweight.ItemIamge;
			gameObject.name = flyweight.ID;
			
			itemName.text = flyweight.ShopName;
			
			classDesc.text = ItemHelper.EquipableDesc(flyweight);
			
			// A nonzero cash price takes precedence; otherwise the mito price is shown, even when
			// it is zero.
			if(flyweight.PriceCash != 0)
			{
				mitoPrice.SetActive(false);
				cashPrice.SetActive(true);
				cashPrice.SetPrice(flyweight.PriceCash);
			}
			else
			{
				cashPrice.SetActive(false);
				mitoPrice.SetActive(true);
				mitoPrice.SetPrice(flyweight.PriceMito);
			}
		}
	}
}
