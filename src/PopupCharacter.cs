/*
 * Fills the character purchase popup from either a character flyweight or an owned character
 * instance, and chooses which price widget to show.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Helper;

namespace RALNEZO
{
    public class PopupCharacter : DCPopupStyle
    {
        // 무료 캐릭터 사기 팝업에서 캐쉬를 표현해주지 않도록 하는 플래그.
        public bool isFree = false;

        public override Define.Contents Content { get { return Define.Contents.Character; } }

        public override void SetOption(DCPopup.Optionable option)
        {
            base.SetOption(option);
            var flyweight = option.iContent as Character;
            // isFree is copied before FlyweightHandling runs because that method reads it.
            isFree = option.isFree;

            // When the content is not a flyweight it must be an instance character, whose stock
            // supplies the flyweight; anything else fails the assertion.
            if (flyweight == null)
            {
                var instance = option.iContent as RALNEZO.Content.Instance.Character;
                Evaluation.ASSERT(instance);
                flyweight = instance.stock.flyweight;
            }
            FlyweightHandling(flyweight);
        }

        //캐릭터 구매에만 사용되요
        public void FlyweightHandling(Character flyweight)
        {
            SetText(nameLabel, flyweight.Name);
            // A free character hides both price widgets; otherwise useCash decides whether the
            // cash or the mito price widget is visible, and the other one is hidden.
            if (isFree) //무료 캐릭터일때
            {
                cashPrice.SetActive(false);
                mitoPrice.SetActive(false);
            }
            else //유료 캐릭터일때
            {
                if (useCash)
                {
                    mitoPrice.SetActive(false);
                    cashPrice.SetActive(true);
                    cashPrice.SetPrice(flyweight.PriceCash);
                }
                else
                {
                    mitoPrice.SetActive(true);
                    cashPrice.SetActive(false);
                    mitoPrice.SetPrice(flyweight.PriceCash);
                }
            }
        }
    }
}
