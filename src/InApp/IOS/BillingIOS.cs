/*
 * Runs iOS in-app billing on top of the shared base. Start waits for InAppHelper, registers
 * product ids, subscribes the StoreKit callbacks and loads the store. When init completes, the
 * state becomes Initialized; if a response was saved, its product is marked busy and user info is
 * requested. Every finished transaction goes to EndProcess, which for a purchase saves the
 * response and a cash snapshot and sends the receipt to the server. OnEvent replays the saved
 * response when the server cash matches the snapshot.
 */
using System;
using System.Collections.Generic;
using RALNEZO.Network;

using UnityEngine;

namespace RALNEZO.InApp.IOS
{
	//	Handling of IAP of iOS
	public class BillingIOS : BillingCommon, EventManager.IHandler
	{
		public override Dictionary<string, InAppHelper.Product> GetProducts()
		{
			if (!initialized)
			{
				Dev.Log.Error("InApp is not initialized yet!");
				return null;
			}

			// A null and an empty product list both return null and differ only in the logged
			// message.
			if (null == iap.products || 0 == iap.products.Count)
			{
				if (null != iap.products)
				{
					Dev.Log.Error("iap products count 0");
				}
				else 
				{
					Dev.Log.Error("iap proudcts null");
				}

				return null;
			}

			Dictionary<string, InAppHelper.Product> ProductSet = 
				new Dictionary<string, InAppHelper.Product>();

			foreach (IOSProductTemplate item in iap.products)  
			{
				InAppHelper.Product product = new InAppHelper.Product();
				product.id = item.id;
				product.title = item.title;
				product.desc = item.description;
				product.price = item.price;
				product.currencySymbol = item.currencySymbol;
				product.currencyCode = item.currencyCode;
				product.localPrice = item.localizedPrice;

				ProductSet.Add(product.id, product);

				Dev.Log.Warning("id : " + item.id + 
					", title : " + item.title + 
					", description : " + item.description +
					", price : " + item.price +
					", localizedPrice : " + item.localizedPrice +
					", currencySymbol : " + item.currencySymbol +
					", currencyCode : " + item.currencyCode);
			}

			return ProductSet;
		}

		IOSInAppPurchaseManager iap;

		/// <summary>
		/// Raised only when init found a saved response, so one later UserInfoRes is checked and
		/// the rest are ignored.
		/// </summary>
		bool isInitCheck;

		System.Collections.IEnumerator Start()
		{ 
			if (initialized)
				yield break;
			
			while (!InAppHelper.INST.initialized)
				yield return null;
		
			isInitCheck = false;
			iap = IOSInAppPurchaseManager.instance;
			
			foreach (string sku in InAppHelper.INST.skus) {
				Dev.Log.Warning(string.Format("iap.addProduct( {0} )", sku));
				
				iap.addProductId(sku);
			}
				
			UserInfoRes.Register(this);
			
			iap.OnStoreKitInitComplete += 				OnStoreKitInitComplete;
			iap.OnTransactionComplete += 				OnTransactionComplete;
			iap.OnPurchasesStateSettingsLoaded += 		OnPurchasesStateSettingsLoaded;
			iap.loadStore();
		}
	
		/// <summary>
		/// Logs the manager's IsInAppPurchasesEnabled flag at error level.
		/// </summary>
		public void OnPurchasesStateSettingsLoaded(bool isEnabled) {
			Dev.Log.Error("In-app purchase is " + (iap.IsInAppPurchasesEnabled ? "Enabled." : "Disabled."));
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is UserInfoRes) {
				if (!isInitCheck)
					return;

				Dev.Log.Warning("BillingIOS OnStoreKitInitComplete");
				isInitCheck = false;

				string pendingCashStr = PlayerPrefs.GetString("UserCash");
				if (string.IsNullOrEmpty(pendingCashStr))
					return;

				UserInfoRes responce = iEvent as UserInfoRes;

				int server_cash = (int)responce.info.diamond;

				// Matching cash sends the saved response through EndProcess again, which makes
				// another server request; a mismatch keeps both keys. A non-numeric snapshot makes
				// Convert.ToInt32 throw.
				if (Convert.ToInt32(pendingCashStr) == server_cash)
				{
					PlayerPrefs.DeleteKey("UserCash");
					PlayerPrefs.Save();

					string pendingResultStr = PlayerPrefs.GetString(pendingIap);
					if (string.IsNullOrEmpty(pendingResultStr))
						return;

					IOSStoreKitResponse pendingResult = new IOSStoreKitResponse(pendingResultStr);

					EndProcess(pendingResult);
				}
			}
		}

		public void OnStoreKitInitComplete(ISN_Result result) {
			if(result.IsSucceeded)	{
				Dev.Log.Warning(string.Format("Products Count : {0}", iap.products.Count));

				string pendingResultStr = PlayerPrefs.GetString(pendingIap);
				if (!string.IsNullOrEmpty(pendingResultStr))
				{
					IOSStoreKitResponse pendingResult = new IOSStoreKitResponse(pendingResultStr);
					if (null == pendingResult.productIdentifier)
					{
						Dev.Log.Error("null == pendingResult.productIdentifier");
					}
					else
					{
						Dev.Log.Warning("Add - " + pendingResult.productIdentifier);
						processing.Add(pendingResult.productIdentifier);
					}

					isInitCheck = true;
				
					Proxy.Send(UserInfoReq.Instance(), false);
				}

				// Initialized is set even while a saved response is still being checked; on
				// failure the state is unchanged.
				this.state = State.Initialized;
			}
			else
			{
				Dev.Log.Error(string.Format("Initializing IAP Failed : {0} ( {1} )",  result.error.code, result.error.description)); 
			}
		}

		public override void Purchase(string sku, Action<bool> _callback)
		{
			// Busy while any product is in processing; the call then returns without invoking the
			// callback.
			if (processing.Count > 0)
			{
				Dev.Log.Error("Busy : " + processing.Count);
				return;
			}
			callback = _callback;

			BeginProcess(sku);

			iap.buyProduct(sku);
		}

		public void OnTransactionComplete(IOSStoreKitResponse response) {
			Dev.Log.Warning(string.Format("OnTransactionComplete : {0} - {1}",  response.productIdentifier, response.state));
			EndProcess(response);
		}

		void BeginProcess(string sku)
		{
			Dev.Log.Warning("Add - " + sku);
			processing.Add(sku);
		}

		void EndProcess(IOSStoreKitResponse response)
		{
			string productID = response.productIdentifier;

			bool iret = false;
			// Purchased and Restored report true and send the receipt. Failed logs the error, and
			// any other state falls through and reports false. In every case the product is freed
			// and the callback is invoked.
			switch (response.state)
			{
			case InAppPurchaseState.Purchased:
			case InAppPurchaseState.Restored:   // 게임 캐쉬는 소비형이라 복원은 의미가 없음
				iret = true;
				// The response overwrites the pending key, which OnEndServerCertificationResult
				// later deletes.
				PlayerPrefs.SetString(pendingIap, response.ToString());
				PlayerPrefs.SetString("UserCash", Content.Instance.MyAccount.Inst.stock.cash.ToString());
				PlayerPrefs.Save();

		        InAppPurchaseAppleReq net = InAppPurchaseAppleReq.Instance();
		        net.productid 		= productID;
		        net.receipt_data 	= response.receipt;

				Proxy.Send(net, false);

				BillingCommon.orderID   = response.transactionIdentifier;
				break;

			case InAppPurchaseState.Failed:
				Dev.Log.Error(string.Format("{0} : {1}", response.error.code, response.error.description)); 
				break;
			}

			if (processing.Contains(productID))
			{
				processing.Remove(productID);
			}

			if (null != callback)
				callback.Invoke(iret);
		}
	}
}
