/*
 * Shows the coupon button only when the PromotionCodeEnable property is true, and on click opens
 * the coupon popup, whose confirmation sends the entered code to the server.
 */
using UnityEngine;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;


namespace RALNEZO
{
    public class UIOpenCouponDlg : MonoBehaviour
    {
        void Awake()
        {
            if(BinaryProperty.GetBool("PromotionCodeEnable")== true)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }


        }
        public void OnClick()
        {
            // SendCouponCode is passed as the popup's callback, so it runs when the popup invokes
            // it, not on this click.
            DCPopup.Create(Define.Contents.CouponCode, SendCouponCode, new DCPopup.Optionable(){});
        }

        void SendCouponCode()
        {
            // Any exception while reading the code or sending the request is logged and not
            // rethrown, so the popup callback never throws.
            try
            {
                var textCouponCode = RALNEZO.DCPopup.Inst.Get;
                // An empty field sends nothing.
                if (string.IsNullOrEmpty(textCouponCode))
                    return;
                var req = UsePromotionCodeReq.Instance();

                req.promotioncode = textCouponCode.ToString();

                RALNEZO.Network.Proxy.Send(req, false);
            }
            catch (System.Exception e)
            {
                Dev.Log.Error(e.ToString());
            }
        }
    }
}
