using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The shop's decoration page (PageHelper.OpenDecoShop): puts up the paint, decal, light and
    /// booster goods of its ShopDecoPage once, and opens it on the car on show in the garage, else
    /// on the car the player drives; the goods picked are bought for that car.
    /// </summary>
    public class ShopDecoPanel : SubPanel
    {
        public ShopDecoPage page;

        protected override void _Awake()
        {
            Evaluation.ASSERT(page);
        }

        protected override void _Start()
        {
            page.Initialize();

            IContent car = (null != ViewCar.Inst) ? ViewCar.Inst.viewingInst : null;
            page.Open(car ?? Content.Instance.MyAccount.Inst.vehicle);
        }
    }
}
