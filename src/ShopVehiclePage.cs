using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The shop's car page: the cars of the vehicle table in shop-level order, one ShopVehicleKey
    /// each. A key's tap picks the car (its UpdateAbilityBar for the ShopVehicle page), whose stats
    /// the graph draws; the buy button opens the confirm box, which shows the car's price, and on yes asks the server for it (BuyCarReq).
    /// </summary>
    public class ShopVehiclePage : SubPanel, EventManager.IHandler
    {
        public GameObject buyButton;
        public ShopVehicleGraph graph;

        private CircularScrollView circular;
        private List<Content.Flyweight.Vehicle> vehicles = new List<Content.Flyweight.Vehicle>();
        private Content.Flyweight.Vehicle selected = null;

        protected override void _Awake()
        {
            Evaluation.ASSERT(buyButton);
            circular = GetComponent<CircularScrollView>();
            Evaluation.ASSERT(circular);
            circular.onChangeItemPos = new CircularScrollView.OnChangeItemPos(OnChangeContents);

            UIEventListener.Get(buyButton).onClick += OnClickBuy;
            UpdateAbilityBar.Register(this);
        }

        protected override void _Start()
        {
            foreach (Content.Flyweight.Vehicle vehicle in Content.Flyweight.Vehicle.POOL)
            {
                vehicles.Add(vehicle);
            }
            vehicles.Sort((l, r) => l.ShopLevel.CompareTo(r.ShopLevel));
            circular.ItemCount = vehicles.Count;
        }

        protected override void _OnDestroy()
        {
            UpdateAbilityBar.Unregister(this);
            vehicles.Clear();
            selected = null;
        }

        public void OnEvent(IEvent iEvent)
        {
            UpdateAbilityBar bar = iEvent as UpdateAbilityBar;
            if (null == bar || Define.AbilityPage.ShopVehicle != bar.page)
            {
                return;
            }

            selected = bar.iContent as Content.Flyweight.Vehicle;
            if (null != selected)
            {
                graph.OnGraph(selected);
            }
            foreach (GameObject go in circular)
            {
                ShopVehicleKey key = go.GetComponent<ShopVehicleKey>();
                if (null != key && null != key.Vehicle && null != selected)
                {
                    key.OnVehicleSelected(selected);
                }
            }
        }

        private void OnChangeContents(GameObject go, int index)
        {
            ShopVehicleKey key = go.GetComponent<ShopVehicleKey>();
            Evaluation.ASSERT(key);

            if (vehicles.Count <= index)
            {
                key.Init();
                return;
            }

            key.SelectVehicle = selected;
            key.Open(vehicles[index]);
        }

        /// <summary>
        /// The first car of an empty garage is free when its table row says so, as the server's
        /// answer counts it.
        /// </summary>
        private bool IsFree
        {
            get { return selected.FirstFree && 0 == Content.Instance.Bag.Vehicle.Inst.Count; }
        }

        private void OnClickBuy(GameObject go)
        {
            if (null == selected)
            {
                return;
            }

            DCPopup.Optionable optionable = new DCPopup.Optionable();
            optionable.iContent = selected;
            optionable.useCssh = (0 == selected.PriceMito && 0 != selected.PriceCash);
            optionable.isFree = IsFree;
            if (!IsFree && !Content.Helper.PageHelper.CanPay(optionable.useCssh, optionable.useCssh ? selected.PriceCash : selected.PriceMito))
            {
                return;
            }
            DCPopup.Create(Define.Contents.Vehicle, QueryBuy, optionable);
        }

        private void QueryBuy()
        {
            BuyCarReq req = BuyCarReq.Instance();
            req.id = selected.ID;
            req.first = IsFree ? 1 : 0;
            Network.Proxy.Send(req);
        }
    }
}
