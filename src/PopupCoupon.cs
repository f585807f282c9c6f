/*
 * Sets up the coupon code popup with localized instruction and placeholder texts.
 */
using UnityEngine;
using RALNEZO;
using RALNEZO.Content.Flyweight.Venders;
using RALNEZO.Content.Flyweight;
using Localize = RALNEZO.Content.Instance.Localize;
using RALNEZO.Content.Instance;

namespace RALNEZO
{
    public class PopupCoupon : DCPopupStyle
    {
        public override Define.Contents Content { get { return Define.Contents.CouponCode; } }

        /// <summary>
        /// The option passed in is not read; only the two labels are filled.
        /// </summary>
        public override void SetOption(DCPopup.Optionable option)
        {
            descLabel.text = Localize.POOL.Create("input_your_coupon_code_correctly").ToString();
            inputText.text = Localize.POOL.Create("input_here").ToString();
        }
    }

}
