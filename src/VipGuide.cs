/*
 * Drives a VIP guide panel that starts hidden, opens from a button, and lets the user page left
 * and right through VIP tiers with wrap-around. Opening resets the page to the first tier, fills
 * the tier labels, sprite and localized description from the VIP pool, and sets a progress slider
 * from the account's VIP level and purchase total. A static instance, set in Awake, lets other
 * code check whether the panel is shown or close it.
 */
using UnityEngine;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;

namespace RALNEZO {

    public class VIPGuide : MonoBehaviour {

        // -------------------------------------------------------------------------
        // PUBLIC MEMBERS

        public GameObject openButton;
        public GameObject closeButton;
        public GameObject rightButton;
        public GameObject leftButton;

        public UILabel description;
        public UILabel licenseVIP;
        public UILabel topVIP;
        public UILabel rightVIP;
        public UILabel leftVIP;
        public UISprite licenseLine;
        public DCSlider vipSlider;
        public UILabel nextPoint;

        /// <summary>
        /// Pool position of the tier on screen; paging keeps it within 1 to Count-1, so position 0
        /// is never shown.
        /// </summary>
        private int index = 1;

        // -------------------------------------------------------------------------
        // STATIC MEMBERS

        private static VIPGuide Inst = null;

        /// <summary>
        /// Reports false until some instance has run Awake.
        /// </summary>
        public static bool IsActive {
            get {
                if(null == Inst)
                    return false;

                return Inst.gameObject.activeSelf;
            }
        }

        public static void ForceClose() {
            if(null == Inst)
                return;

            Inst.gameObject.SetActive(false);
        }

        // -------------------------------------------------------------------------
        // MONO SUPPORT

        void Awake() {
            // A later instance that wakes replaces this reference.
            Inst = this;
            Evaluation.ASSERT(openButton);
            Evaluation.ASSERT(closeButton);
            Evaluation.ASSERT(rightButton);
            Evaluation.ASSERT(leftButton);
            Evaluation.ASSERT(description);
            Evaluation.ASSERT(licenseVIP);
            Evaluation.ASSERT(topVIP);
            Evaluation.ASSERT(rightVIP);
            Evaluation.ASSERT(leftVIP);
            Evaluation.ASSERT(licenseLine);
            Evaluation.ASSERT(vipSlider);
            Evaluation.ASSERT(nextPoint);

            UIEventListener.Get(openButton).onClick = Open;
            UIEventListener.Get(closeButton).onClick = Close;
            UIEventListener.Get(rightButton).onClick = OnClickRight;
            UIEventListener.Get(leftButton).onClick = OnClickLeft;

            // Listeners are bound before hiding, so the panel is inactive until Open runs.
            this.gameObject.SetActive(false);
        }

        private void IndexControll(bool isRight) {
            if(isRight) {
                index++;
                // With Count 12, moving right from 11 gives 12, which wraps to 1; moving left from
                // 1 gives 0, which wraps to 11.
                if(index >= VIP.Pool.Count)
                    index = 1;
            } else {
                index--;
                if(1 > index)
                    index = VIP.Pool.Count - 1;
            }
            LabelUpdate();
        }

        /// <summary>
        /// Index 를 보고 VIP 레벨을 Update 한다.
        /// </summary>
        private void LabelUpdate() {

            // With an empty pool the labels keep whatever text they had.
            if(0 == VIP.Pool.Count)
                return;

            var count = VIP.Pool.Count;
            var vip = VIP.Pool.Get(index);

            string format = "VIP {0}";

            var left = vip.Level - 1;
            var right = vip.Level + 1;

            // On the first tier the left neighbour wraps to the last tier, e.g. Count 12 gives 11,
            // shown as VVIP because it is above 10. On the last tier the right neighbour wraps to
            // VIP 1, and levels above 10 show VVIP with empty license text.
            if(1 == index) {
                left = count - 1;
                licenseVIP.text = vip.Level.ToString();
                leftVIP.text = left > 10 ? "VVIP" : string.Format(format, left);
                rightVIP.text = string.Format(format, right);
                topVIP.text = string.Format(format, vip.Level);
            }
            else if(count - 1 == index) {
                right = 1;
                licenseVIP.text = vip.Level > 10 ? string.Empty : vip.Level.ToString();
                leftVIP.text = string.Format(format, left);
                rightVIP.text = string.Format(format, right);
                topVIP.text = vip.Level > 10 ? "VVIP" : string.Format(format, vip.Level);
            }
            else {
                licenseVIP.text = vip.Level.ToString();
                leftVIP.text = string.Format(format, left);
                rightVIP.text = string.Format(format, right);
                topVIP.text = string.Format(format, vip.Level);
            }

            licenseLine.spriteName = vip.Image;
            // The description text is looked up in the localize pool by the tier's ID.
            var locale = RALNEZO.Content.Flyweight.Localize.POOL.Create(vip.ID);
            description.text = locale.ToString();
        }

        private void SliderUpdate() {
            // The account's VIP level is used directly as the pool position and compared with
            // Count-1 to detect the top tier.
            var level = (int)MyAccount.Inst.stock.viplevel;
            var maxLevel = VIP.Pool.Count - 1;
            var vip = VIP.Pool.Get(level);
            var bVvip = maxLevel == level;


            // At the top tier the slider is pinned at 1 of 1 with MAX text.
            var point = bVvip ? 1 : (int)MyAccount.Inst.stock.stordBuyCash;
            // Remaining cash is NextLevelToCash minus purchases; e.g. 500 and 200 give 300, while
            // 500 and 600 would go negative, so 600 is shown instead.
            var nextPoint = 0 > vip.NextLevelToCash - point ? point : vip.NextLevelToCash - point;
            var max = bVvip ? 1 : vip.NextLevelToCash;
            if(bVvip)
                this.vipSlider.Set(string.Format("VIP {0}", vip.Level), point, max, "MAX");
            else
                this.vipSlider.Set(string.Format("VIP {0}", vip.Level), point, max, true);

            this.nextPoint.text = maxLevel == level ? string.Empty : string.Format("Next Level : {0}", nextPoint);
        }

        private void Open(GameObject go) {
            // Ignoring a repeat Open keeps the current page from being reset while the panel is
            // visible.
            if(gameObject.activeSelf) return;

            index = 1;
            LabelUpdate();
            SliderUpdate();
            gameObject.SetActive(true);
        }

        private void Close(GameObject go) {
            if(!gameObject.activeSelf) return;

            gameObject.SetActive(false);
        }


        private void OnClickRight(GameObject go) {
            IndexControll(true);
        }

        private void OnClickLeft(GameObject go) {
            IndexControll(false);
        }

    }

}
