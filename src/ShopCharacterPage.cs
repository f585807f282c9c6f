using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The shop's driver page: one character of the character table at a time, stepped through
    /// with the Prev/Next buttons (ShopCharEvent); the buy button opens the confirm box, which
    /// shows its price, and on yes asks the server for it (BuyCharacterReq).
    /// </summary>
    public class ShopCharacterPage : SubPanel, EventManager.IHandler
    {
        public ShopCharWdiget widget;
        public GameObject buyButton;

        private List<Content.Flyweight.Character> characters = new List<Content.Flyweight.Character>();
        private int index = 0;

        public Content.Flyweight.Character Shown { get { return widget.Flyweight; } }

        protected override void _Awake()
        {
            Evaluation.ASSERT(widget);
            Evaluation.ASSERT(buyButton);

            UIEventListener.Get(buyButton).onClick += OnClickBuy;
            ShopCharEvent.Register(this);
        }

        protected override void _Start()
        {
            foreach (Content.Flyweight.Character character in Content.Flyweight.Character.POOL)
            {
                characters.Add(character);
            }
            Show(0);
        }

        protected override void _OnDestroy()
        {
            ShopCharEvent.Unregister(this);
            characters.Clear();
        }

        public void OnEvent(IEvent iEvent)
        {
            ShopCharEvent evt = iEvent as ShopCharEvent;
            if (Define.ShopCharAction.Prev == evt.action)
            {
                Show(index - 1);
            }
            else if (Define.ShopCharAction.Next == evt.action)
            {
                Show(index + 1);
            }
        }

        /// <summary>
        /// Steps round: past the last comes the first.
        /// </summary>
        private void Show(int i)
        {
            if (0 == characters.Count)
            {
                return;
            }
            index = (i + characters.Count) % characters.Count;
            widget.Set(characters[index]);
        }

        /// <summary>
        /// The first driver of an empty bag is free when its table row says so, as the server's
        /// answer counts it.
        /// </summary>
        private bool IsFree
        {
            get { return Shown.Firstfree && 0 == Content.Instance.Bag.Character.Inst.Count; }
        }

        private void OnClickBuy(GameObject go)
        {
            if (null == Shown)
            {
                return;
            }

            DCPopup.Optionable optionable = new DCPopup.Optionable();
            optionable.iContent = Shown;
            optionable.useCssh = true;
            optionable.isFree = IsFree;
            if (!IsFree && !Content.Helper.PageHelper.CanPay(true, Shown.PriceCash))
            {
                return;
            }
            DCPopup.Create(Define.Contents.Character, QueryBuy, optionable);
        }

        private void QueryBuy()
        {
            BuyCharacterReq req = BuyCharacterReq.Instance();
            req.id = Shown.ID;
            req.first = IsFree ? 1 : 0;
            Network.Proxy.Send(req);
        }
    }
}
