/*
 * Shows one item slot. The slot displays either a shop product or an owned item instance, and
 * reports clicks as trade selections. Open clears the labels through Init and stores the content,
 * then fills the icon and the two labels according to the content's kind. OnClick sends the stored
 * content with this widget's page and the Select action through TradeEvent, whose handlers filter
 * by page. Sorting is a static comparator over slot transforms that reads each slot's ItemWidget
 * content.
 */
using UnityEngine;

namespace RALNEZO
{
    public class ItemWidget : DCWidget
	{
		public UILabel 		itemCount;
		public UILabel 		upgradeCount;

        /// <summary>
        /// Copied into every TradeEvent raised by OnClick; handlers such as ShopItemList ignore
        /// events whose page differs from their own.
        /// </summary>
        public Define.AbilityPage page;

		#region overriding
		protected override void _Awake()
		{
			if( null != itemCount )
				itemCount.enabled = true;
			if( null != upgradeCount )
				upgradeCount.enabled = true;
		}

		protected override void _OnDestroy()
		{
			if( null != itemCount )
				itemCount = null;
			if( null != upgradeCount )
				upgradeCount = null;
		}

		public override void Init()
		{
			base.Init();

			if( null != itemCount )
				itemCount.text = string.Empty;
			if( null != upgradeCount )
				upgradeCount.text = string.Empty;
		}

		public override void Open(IContent icontent)
		{
			// Init runs before the null check, so labels left from earlier content are cleared
			// even when Open returns early; in that case the game object's active state is left
			// unchanged.
			Init();
	        iContent = icontent;
	        if (iContent == null)
	        {
	            return;
	        }
			
			gameObject.SetActive(true);
            RALNEZO.Content.Flyweight.Shop product = icontent as RALNEZO.Content.Flyweight.Shop;
            if (product == null)
            {
				// Any content that isn't a Shop product is treated as an Item instance; the ASSERT
				// flags a failed cast.
				RALNEZO.Content.Instance.Item item = icontent as RALNEZO.Content.Instance.Item;
				Evaluation.ASSERT( item );
				RALNEZO.Content.Flyweight.Item flyweight = item.stock.flyweight;

                icon.spriteName = flyweight.IconImage;

				// Additive items show their stack count and no upgrade; any other item shows, for
				// upgrade 3, "+3" with an empty count.
				bool isAdditive = flyweight.type == RALNEZO.Content.Flyweight.Item.Type.Additive;
                if (null != itemCount)
                {
					itemCount.text = isAdditive ? item.stock.stack.ToString() : string.Empty;
                }
                if (null != upgradeCount)
                {
					upgradeCount.text = isAdditive ? string.Empty : string.Format("+{0}", item.stock.upgrade.ToString());
                }				
			}
			else
			{
                icon.spriteName = product.ItemIamge;

                if (null != itemCount)
                {
                    itemCount.text = product.ItemCount.ToString();
                }
				if (null != upgradeCount)
				{
					upgradeCount.text = string.Empty;
				}
			}
        }
		#endregion

		#region event
		public void OnClick()
		{
			if( null == iContent )
				return;

	        var write = TradeEvent.Instance();
            write.page = page;
	        write.action = Define.TradeAction.Select;
	        write.iContent = iContent;
	        write.Execute();
		}
		#endregion

		/// <summary>
		/// Widgets with content sort before empty ones, and two empty widgets compare as 1. A's
		/// content kind decides how both sides are read. Additive items come first. When the types
		/// differ, Class decides, and a Class tie goes to the lower type. Equal types fall through
		/// to an ID comparison.
		/// </summary>
		public static int Sorting(Transform A, Transform B)
		{
			ItemWidget A_ItemWidget = A.GetComponent< ItemWidget >();
			ItemWidget B_ItemWidget = B.GetComponent< ItemWidget >();

			if( null != A_ItemWidget.IContent && null != B_ItemWidget.IContent )
			{
				RALNEZO.Content.Flyweight.Item aItem;
				RALNEZO.Content.Flyweight.Item bItem;

				if( A_ItemWidget.IContent is RALNEZO.Content.Flyweight.Shop )
				{
					var item = A_ItemWidget.IContent as RALNEZO.Content.Flyweight.Shop;
					aItem = item.Product;

					item = B_ItemWidget.IContent as RALNEZO.Content.Flyweight.Shop;
					bItem = item.Product;
				}
				else if( A_ItemWidget.IContent is RALNEZO.Content.Instance.Item )
				{
					var item = A_ItemWidget.IContent as RALNEZO.Content.Instance.Item;
					Evaluation.ASSERT( item );
					aItem = item.stock.flyweight;

					item = B_ItemWidget.IContent as RALNEZO.Content.Instance.Item;
					Evaluation.ASSERT( item );
					bItem = item.stock.flyweight;
				}
				else
				{
					Evaluation.ASSERT( false, "Unknown Item...." );
					return 1;
				}

				// Any exception while reading type or Class is reported through ASSERT with both
				// object names and yields 1.
				try
				{
					if( aItem.type == RALNEZO.Content.Flyweight.Item.Type.Additive && bItem.type != RALNEZO.Content.Flyweight.Item.Type.Additive )
						return -1;

					if( aItem.type != RALNEZO.Content.Flyweight.Item.Type.Additive && bItem.type == RALNEZO.Content.Flyweight.Item.Type.Additive )
						return 1;

					if( aItem.type < bItem.type )
					{
						if( aItem.Class < bItem.Class )
							return -1;
						if( aItem.Class > bItem.Class )
							return 1;
						if( aItem.Class == bItem.Class )
							return -1;
					}
					else if( aItem.type > bItem.type )
					{
						if( aItem.Class > bItem.Class )
							return 1;
						if( aItem.Class < bItem.Class )
							return -1;
						if( aItem.Class == bItem.Class )
							return 1;
					}
				}
				catch
				{
					Evaluation.ASSERT( false, "Unknown ItemType! [ " + A.name + ", " + B.name + " ]" );
					return 1;
				}
				// Reached when both items have the same type, or when the additive rules didn't
				// decide.
				return aItem.ID.CompareTo( bItem.ID );
			}
			else if( null != A_ItemWidget.IContent && null == B_ItemWidget.IContent )
				return -1;
			else if( null == A_ItemWidget.IContent && null != B_ItemWidget.IContent )
				return 1;

			return 1;
		}
	}
}
