/*
 * Fills the vehicle popup either for buying, from a vehicle flyweight, or for selling, from an
 * owned vehicle instance. SetOption routes on the content type, and each path sets the name,
 * image, grade icon and at most one visible price.
 */
using UnityEngine;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Helper;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
    public class PopupVehicle : DCPopupStyle
    {
        public UISprite grade;
        public bool isFree = false;

        public override Define.Contents Content { get { return Define.Contents.Vehicle; } }

        public override void SetOption(DCPopup.Optionable option)
        {
            isFree = option.isFree;
            // Any content that is not a vehicle flyweight is treated as a vehicle instance; for
            // other types the cast in SetAsSell yields null.
            if (option.iContent is RALNEZO.Content.Flyweight.Vehicle)
            {
                SetAsBuy(option.iContent);
            }
            else
            {
                SetAsSell(option.iContent);
            }
        }

        public void SetAsBuy(IContent content)
        {
            //구매할때는 Mito , Cash 두가지로 Pricing
            var obj = content as RALNEZO.Content.Flyweight.Vehicle;

            var textGrade = VehicleHelper.GetGradeIconName(obj.ShopLevel, true);
            SetText(nameLabel, obj.Name);
            SetImage(uiImage, content);
            SetImage(grade, textGrade);
            if (isFree)
            {
                cashPrice.SetActive(false);
                mitoPrice.SetActive(false);
            }
            else
            {
                // Cash is shown only for a vehicle priced in cash alone, e.g. mito 0 and cash 50
                // shows cash 50, while mito 0 and cash 0 shows a mito price of 0.
                bool condition = (obj.PriceMito == 0 && obj.PriceCash != 0);
                mitoPrice.SetActive(!condition);
                cashPrice.SetActive(condition);
                if (condition)
                    cashPrice.SetPrice(obj.PriceCash);
                else
                {
                    mitoPrice.SetPrice(obj.PriceMito);
                }
            }
        }

        public void SetAsSell(IContent content)
        {
            RALNEZO.Content.Instance.Vehicle instance = content as RALNEZO.Content.Instance.Vehicle;
            RALNEZO.Content.Flyweight.Vehicle flyweight = instance.stock.flyweight;
            // The sell grade comes from the owned stock level, not from the shop level used when
            // buying.
            string textGrade = VehicleHelper.GetGradeIconName(instance.stock.level, true);

            SetText(nameLabel, flyweight.Name);
            SetImage(uiImage, content);
            SetImage(grade, textGrade);

            // The resale value is looked up in the flyweight's upgrade data for the current stock
            // level and is always shown as a mito price.
            var _currLevelVehicleUp = flyweight.UpgradeFly.Get(instance.stock.level);
            mitoPrice.SetActive(true);
            cashPrice.SetActive(false);
            mitoPrice.SetPrice(_currLevelVehicleUp.resellMito);
        }
    }
}
