/*
 * Handles one store entry that is bought either with in-game cash (isMito) or through an in-app
 * purchase. Start fills the price and amount labels from the Shop flyweight or from ProductInfo,
 * so the matching one must be set before Start runs. A click highlights the entry and checks a
 * feature flag. It then runs BuyMito, which confirms in a popup and sends BuyShopItemReq, or
 * BuyCash, which confirms and calls InAppHelper.Purchase.
 */
using DC.Chrome;
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using RALNEZO.Network;
using UnityEngine;

namespace RALNEZO
{
    public class ShopCoinGoods : MonoBehaviour
    {
        public bool isMito;
        public GameObject eventLabel;
        public UILabel lbPrice;
        public UILabel lbAmount;
        public UISprite selectImage;
        public UISprite mainImg;
        public GameObject eventRoot;
        public UILabel eventCoin;
        public Shop Flyweight { get; set; }
        public ProductInfo Info { get; set; }

        void Awake()
        {
            Evaluation.ASSERT( mainImg );
            Evaluation.ASSERT( lbPrice );
            Evaluation.ASSERT( lbAmount );
            Evaluation.ASSERT( selectImage );
            selectImage.enabled = false;
        }

        void Start()
        {
            string itemCount = string.Empty;
            string itemName = string.Empty;

            if ( isMito )
            {
                itemCount = Utility.FormatHugeNum(this.Flyweight.ItemCount);
                itemName = "Mito";

                lbPrice.text = intEx.Thousand(this.Flyweight.PriceCash);
                lbAmount.text = string.Format("{0} {1}", itemCount, itemName);
            }
            else
            {
                lbPrice.text = this.Info.price;
                lbAmount.text = this.Info.name;
            }
        }

        void OnClick()
        {
            selectImage.enabled = true;

            if ( isMito )
            {
                if ( OnCheckEnable( "MitoEnable" ) )
                    return;

                this.BuyMito();
            }
            else
            {
                if ( OnCheckEnable( "CashEnable" ) )
                    return;

                this.BuyCash();
            }
        }

        /// <summary>
        /// Returns true, meaning stop, when the named BinaryProperty flag is off; it then shows a
        /// message and clears the highlight itself, so callers only return.
        /// </summary>
        bool OnCheckEnable( string code )
        {
            if ( BinaryProperty.GetBool( code ) == false )
            {
                var title = Content.Flyweight.Localize.POOL.Create( "DC_Mobile" );
                MessageBox.Open( title.ToString(), "Currently unavailable.", MessageBox.Type.Message );

                selectImage.enabled = false;
                return true;
            }

            return false; //정상진행
        }

        void BuyMito()
        {
            if ( null == Flyweight )
                return;

            var stock = RALNEZO.Content.Instance.MyAccount.Inst.stock;

            // The player's cash must cover the flyweight's PriceCash; otherwise a not-enough-cash
            // message is shown, the highlight is cleared and no popup opens.
            if ( stock.cash < Flyweight.PriceCash )
            {
                var title = Content.Flyweight.Localize.POOL.Create( "DC_Mobile" );
                var body = Content.Flyweight.Localize.POOL.Create( "not_enough_cash" );
                
                MessageBox.Open( title.ToString(), body.ToString(), MessageBox.Type.Message );

                selectImage.enabled = false;
                return;
            }

            var pop = new DCPopup.Optionable
            {
                iContent = this.Flyweight,
                useCssh = true,
            };

            // The request is sent only from the popup's confirm callback; both confirm and cancel
            // clear the highlight.
            DCPopup.Create( Define.Contents.Item, () => {
                var msg = BuyShopItemReq.Instance();
                msg.shopid = this.Flyweight.ID;
                Proxy.Send( msg, false );

                selectImage.enabled = false;

            }, () => {
                //취소했으니까...
                selectImage.enabled = false;

            }, pop );
        }

        void BuyCash()
        {
            var body = Content.Flyweight.Localize.POOL.Create("sure_you_want_to_cash");
               
            var title = Content.Flyweight.Localize.POOL.Create("DC_Mobile");
            MessageBox.Open(title.ToString(), body.ToString(), () => {

                // Info.productID names the store product; the result arrives later in
                // PurchaseCallBack, while the highlight is cleared as soon as the purchase starts.
                MonoSingletonUndyingPassive<InAppHelper>.INST.Purchase(Info.productID, PurchaseCallBack);
                selectImage.enabled = false;
            }, () => {
            
                selectImage.enabled = false;
            }, MessageBox.Type.Message);
            
        }
        
        void PurchaseCallBack(bool isCallback)
        {           
            selectImage.enabled = false;
            // A false result shows a Purchase_Failed message; a true one needs nothing further
            // here.
            if ( false == isCallback )
            {
                var title = Content.Flyweight.Localize.POOL.Create( "DC_Mobile" );
                var body = Content.Flyweight.Localize.POOL.Create( "Purchase_Failed" );
                MessageBox.Open( title.ToString(), body.ToString(), MessageBox.Type.Message );
            }
        }

        /// <summary>
        /// Store product details used by the non-Mito path; Start shows price and name as given.
        /// </summary>
        public struct ProductInfo
        {
            public string productID;
            public string name;
            public string description;
            public string price;
            public string currencySymbol;
        }
    }
}
