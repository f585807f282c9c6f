/*
 * Implements the base-vehicle slot of the synthesis panel and exposes it through the static Inst,
 * which is set in _Awake and cleared in _OnDestroy. It also shows the mito price of the next
 * upgrade in the price label.
 */
using UnityEngine;
using static RALNEZO.Define;
using RALNEZO.Content;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;
using Vehicle = RALNEZO.Content.Instance.Vehicle;

namespace RALNEZO
{
    public class SynthBasicVehicle : ISynthSelectedVehicle
    {
        public static SynthBasicVehicle Inst;
        public UILabel price;
        TweenScale scale;

        protected override void _Awake()
        {
            Inst = this;
            myPage = Define.AbilityPage.ManufactureBaseVehicle;
        }

        protected override void _Start()
        {
            Evaluation.ASSERT(price);
            Evaluation.ASSERT(uiTexture);
            Evaluation.ASSERT(carDisplay);

            scale = GetComponent<TweenScale>();
            Evaluation.ASSERT(scale);

            Evaluation.ASSERT(questionMark);
        }

        protected override void _OnDestroy()
        {
            Inst = null;
        }

        /// <summary>
        /// Selecting the current target again deselects it. A non-base selection of a different
        /// vehicle leaves target unchanged. The model is reloaded only when target actually
        /// changed.
        /// </summary>
        protected override void OnVehicleSelected(Vehicle vechicleInst, bool isBase)
        {
            Vehicle prevTarget = target;
            if (vechicleInst == target)
            {
                target = null;
            }
            else if (isBase)
            {
                target = vechicleInst;
                PlayTween();
            }

            UpdateUI(target != prevTarget);
            PriceUpdate();
        }

        /// <summary>
        /// Shows upgradeMito from the entry for the current level, which is the value the synthesis
        /// button checks against the account's mito. With no target it shows "0".
        /// </summary>
        public void PriceUpdate()
        {
            if (target != null)
            {
                VehicleUpgrade upgradeFly = target.stock.flyweight.UpgradeFly;
                int currLevel = target.stock.level;

                VehicleUpgrade.Level next = upgradeFly.Get(currLevel);
                price.text = next.upgradeMito.ToString();
            }
            else
            {
                price.text = "0";
            }
        }
    }
}
