using UnityEngine;
using System.Collections.Generic;

using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
    public class ShopCash : SubPanel, EventManager.IHandler
	{
        public GameObject	            cashGrid;
		public GameObject	            mitoGrid;
		public GameObject	            cashPrefab;
		public GameObject	            mitoPrefab;
        public bool                     event_charge_firsttime = false;
        public string                   event_charge_firsttime_text = string.Empty;

		#region overriding
        protected override void _Awake()
        {
          	UserInfoRes.Register(this);
			GetDataRes.Register(this);
            GetGMSettingRes.Register(this);
            OnPacketSend();

            AddMito();                        
            AddCash();
        }
   
        protected override void _OnDestroy()
        {
            UserInfoRes.Unregister(this);
			GetDataRes.Unregister(this);
            GetGMSettingRes.Unregister(this);

            foreach (Transform tf in cashGrid.transform)
            {
                UnityEngine.GameObject.Destroy( tf.gameObject );
            }

            foreach (Transform tf in mitoGrid.transform)
            {
                UnityEngine.GameObject.Destroy( tf.gameObject );
            }

            cashPrefab = null;
            mitoPrefab = null;
        }

        public void OnEvent(IEvent iEvent) 
		{ 
               
            if (iEvent is GetDataRes)
			{
                GetDataRes res = iEvent as GetDataRes;
                if (res.datatag != "event_charge_firsttime")
                    return;
                bool isEventClosed = string.Empty == res.datavalue ? true : false;
                OnPacket(isEventClosed && event_charge_firsttime, string.Empty);
            }
			else if (iEvent is GetGMSettingRes)
            {
                GetGMSettingRes setting = iEvent as GetGMSettingRes;
                if (setting.tag == "event_charge_firsttime")
				{
                    if ("1" != setting.value )
					{
                        event_charge_firsttime = false;
                        
                        OnPacket(event_charge_firsttime, string.Empty);
                    }
					else
					{
						event_charge_firsttime = true;                        

                        GetDataReq req = GetDataReq.Instance();
                        req.datatag = "event_charge_firsttime";
                        Network.Proxy.Send(req, false);

                        GetGMSettingReq gmreq = GetGMSettingReq.Instance();
                        gmreq.tag = "event_charge_firsttime_reward";
                        Network.Proxy.Send(gmreq, false);
					}
				}
                else if (setting.tag == "event_charge_firsttime_reward")
                {                
                    string result = setting.value;

                    result = result.Replace("\"", string.Empty);
					result = result.Replace(" ", string.Empty);
					result = result.Replace("{", string.Empty);
					result = result.Replace("}", string.Empty);
                    string[] abstracts = result.Split( new string[]{":", ","}, System.StringSplitOptions.RemoveEmptyEntries );
                    string type = abstracts[1];
                    string text = string.Format("Coin {0}%", type);
                    event_charge_firsttime_text = text;

					OnPacket(default(bool?), text);
                }
            }
            else if (iEvent is UserInfoRes)
            {
                GetDataReq req = GetDataReq.Instance();
                req.datatag = "event_charge_firsttime";
                Network.Proxy.Send(req, false);
            }
		}
		#endregion

        private void OnPacket(bool? isActive, string text)
        {
            foreach (Transform tf in cashGrid.transform)
            {
                ShopCoinGoods goods = tf.GetComponent<ShopCoinGoods>();
                if (null != goods)
                {
                    if (null != isActive)
                    {
                        goods.eventRoot.SetActive((bool)isActive);
                    }
                    if( string.Empty != text)
                    {
                        goods.eventCoin.text = text;
                    }
                }
            }
        }
        private void OnPacketSend()
        {
            GetGMSettingReq req = GetGMSettingReq.Instance();
            req.tag = "event_charge_firsttime";
            Network.Proxy.Send(req, false);
        }

		#region private functions
		void AddMito()
		{
			var productList = new SortedList<int, RALNEZO.Content.Flyweight.Shop>();
			foreach( RALNEZO.Content.Flyweight.Shop product in RALNEZO.Content.Flyweight.Shop.POOL )
			{
				if( 0 == product.ShopType.CompareTo( "mito" ) && true == product.Support )
					productList.Add(product.ItemCount, product);
			}

			int mitoItemCount = 0;
			foreach( KeyValuePair<int, RALNEZO.Content.Flyweight.Shop> pair in productList )
			{
				GameObject obj = NGUITools.AddChild( mitoGrid, mitoPrefab);
				obj.SetActive(true);

				ShopCoinGoods goods = obj.GetComponent<ShopCoinGoods>();
				goods.Flyweight = pair.Value;
				goods.isMito = true;
                UISprite sprite = goods.mainImg;
                sprite.spriteName = string.Format("02Mito_Icon{0}", ++mitoItemCount);

			}
			productList.Clear();
			productList = null;
		}

		void AddCash()
		{

#if UNITY_EDITOR
			EditorCash();
#elif UNITY_ANDROID || UNITY_IOS
			MobileCash();
#endif
		}

        void EditorCash()
        {
			var productList = new SortedList<int, RALNEZO.Content.Flyweight.Shop>();
			
			int cashItemCount = 0;
			
			foreach( RALNEZO.Content.Flyweight.Shop product in RALNEZO.Content.Flyweight.Shop.POOL )
			{
				if( 0 == product.ShopType.CompareTo( "cash" ) && true == product.Support )
				{
					productList.Add(product.ItemCount, product);
					
					GameObject obj = NGUITools.AddChild(cashGrid, cashPrefab);
					obj.SetActive(true);
					
					ShopCoinGoods goods = obj.GetComponent<ShopCoinGoods>();
					goods.Flyweight = product;
					goods.isMito = false;
                    UISprite sprite = goods.mainImg;
                    sprite.spriteName = string.Format("01Coin_Icon{0}", ++cashItemCount);

				}
			}
			
			if (null != productList)
			{
				productList.Clear();
				productList = null;
			}
        }

		void MobileCash()
		{
			if (null == InAppHelper.INST.GetProducts())
			{
                RALNEZO.Content.Instance.Localize abuse = RALNEZO.Content.Flyweight.Localize.POOL.Create("SYS_ERR");
                MessageBox.Open(abuse.ToString(), "Failed loading InApp", MessageBox.Type.Message);
				return;
			}

			var productList = new SortedList<string, InAppHelper.Product>();

			foreach (KeyValuePair<string, InAppHelper.Product> pair in InAppHelper.INST.GetProducts())
			{
				InAppHelper.Product inAppProduct = pair.Value;
				productList.Add(inAppProduct.id, inAppProduct);
			}

			int actIndex = 0;
			foreach (KeyValuePair<string, InAppHelper.Product> pair in productList)
			{
				GameObject obj = NGUITools.AddChild(cashGrid, cashPrefab);
				obj.SetActive(true);

				InAppHelper.Product inAppProduct = pair.Value;

				ShopCoinGoods.ProductInfo info = new ShopCoinGoods.ProductInfo();
				info.productID = inAppProduct.id;
				info.description = inAppProduct.desc;
				info.price = inAppProduct.price;

				string[] nameTokens = inAppProduct.title.Split(' ');
				info.name = nameTokens.Length > 1 ? string.Format("{0} {1}", nameTokens[0], nameTokens[1]) : inAppProduct.title;

				ShopCoinGoods goods = obj.GetComponent<ShopCoinGoods>();
				goods.Info = info;
                UISprite sprite = goods.mainImg;
                sprite.spriteName = string.Format("01Coin_Icon{0}", ++actIndex);

				goods.isMito = false;
			}
			productList.Clear();
			productList = null;
		}

		#endregion
	}
}
