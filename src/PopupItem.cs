/*
 * Fills the item popup for buying a shop product or selling an item, routing on the exact runtime
 * type of the content.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Helper;

namespace RALNEZO
{
    public class PopupItem : DCPopupStyle
    {
        public override Define.Contents Content { get { return Define.Contents.Item; } }

        public override void SetOption(DCPopup.Optionable option)
        {
            base.SetOption(option);
            // GetType comparisons match exact types only, so subclasses of these types fall
            // through all branches; a null iContent throws here.
            if (typeof(Shop) == option.iContent.GetType())
            {
                var shop = option.iContent as Shop;
                BuyItem(shop);
            }
            else if (typeof(Item) == option.iContent.GetType())
            {
                var item = option.iContent as Item;
                SellItem(item);
            }
            else if (typeof(RALNEZO.Content.Instance.Item) == option.iContent.GetType())
            {
                var instance = option.iContent as RALNEZO.Content.Instance.Item;
                var item = instance.stock.flyweight;
                SellItem(item);
            }
        }

        public void SellItem(Item flyweight)
        {
            SetText(nameLabel, flyweight.Name);
            SetImage(spriteImage, flyweight.IconImage);
            //캐쉬지만 캐쉬 대신 Mito를 쓰고 있어서 Mito를 사용하도록 설정
            mitoPrice.SetActive(true);
            cashPrice.SetActive(false);
            mitoPrice.SetPrice(flyweight.SellPrice);
        }

        public void BuyItem(Shop product)
        {
            SetText(nameLabel, product.ShopName);
            SetImage(spriteImage, product.ItemIamge);
            // useCash picks the price source: the cash widget with PriceCash, or the mito widget
            // with PriceMito, with the other widget hidden.
            if (useCash)
            {
                mitoPrice.SetActive(false);
                cashPrice.SetActive(true);
                cashPrice.SetPrice(product.PriceCash);
            }
            else{
                mitoPrice.SetActive(true);
                cashPrice.SetActive(false);
                mitoPrice.SetPrice(product.PriceMito);
            }
        }
    }
}
