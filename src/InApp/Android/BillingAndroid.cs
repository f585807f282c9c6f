/*
 * Runs Android in-app billing on top of the shared base. Start waits for InAppHelper, registers
 * the SKUs, subscribes the store callbacks and loads the store. The products callback
 * force-consumes owned purchases and marks the state Initialized. A purchase then goes through
 * purchase, consume and EndProcess, which saves the result and a cash snapshot in PlayerPrefs
 * before sending the order to the server. When a saved result exists, the connection callback
 * requests user info, and OnEvent replays that result if the server cash equals the snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RALNEZO.Network;

using UnityEngine;

namespace RALNEZO.InApp.Android
{
	public class BillingAndroid : BillingCommon, EventManager.IHandler
	{
        /// <summary>
        /// Returns null until billing is initialized or while the inventory has no products.
        /// Otherwise it maps each SKU to a Product, and a repeated SKU makes Dictionary.Add throw.
        /// </summary>
        public override Dictionary<string, InAppHelper.Product> GetProducts()
        {
            if (!initialized)
            {
				Dev.Log.Error("InApp is not initialized yet!");
                return null;
            }

			if (iap.inventory.products == null || iap.inventory.products.Count == 0)
			{
				Dev.Log.Error("iap products count 0");
				return null;
			}

			AndroidInventory inv = iap.inventory;
			Dictionary<string, InAppHelper.Product> ProductSet = 
					new Dictionary<string, InAppHelper.Product>();

			foreach (GoogleProductTemplate item in inv.products)  
			{
				InAppHelper.Product product = new InAppHelper.Product();

				product.id = item.SKU;
				product.title = item.title;
				product.desc = item.description;
				product.price = item.price;
				product.currencyCode = item.priceCurrencyCode;
					
				Dev.Log.Warning("product.id : " + item.SKU + 
				", product.title : " + item.title + 
				", product.desc : " + item.description +
				", product.price : " + item.price +
				", product.currencyCode : " + item.priceCurrencyCode);
				
				ProductSet.Add(product.id, product);
			}

            return ProductSet;
        }

		AndroidInAppPurchaseManager iap;

		/// <summary>
		/// Set only when a saved result was found on connection, so OnEvent acts on the first
		/// UserInfoRes after that and then clears it.
		/// </summary>
		bool isInitCheck;

		/// <summary>
		/// A coroutine that polls once per frame until InAppHelper is initialized; it exits at once
		/// if billing is already initialized.
		/// </summary>
		public IEnumerator Start()
		{
			if (initialized)
				yield break;
			
			while (!InAppHelper.INST.initialized)
				yield return null;

			iap = AndroidInAppPurchaseManager.instance;
			isInitCheck = false;

			foreach (string sku in MonoSingletonUndyingPassive<InAppHelper>.INST.skus) {
				Dev.Log.Warning(string.Format("iap.addProduct( {0} )", sku));
				
				iap.addProduct(sku);
			}
				
			UserInfoRes.Register(this);
			
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += 	OnBillingConnected;
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProducts;
			AndroidInAppPurchaseManager.ActionProductPurchased += 		OnPurchased;
			AndroidInAppPurchaseManager.ActionProductConsumed += 		OnConsumed;
			
			iap.loadStore(Cryptography.AESDecrypt256(MonoSingletonUndyingPassive<InAppHelper>.INST.licenseKey));
		}

		public void OnBillingConnected(BillingResult result)
		{
			if (result.isSuccess) {
				iap.retrieveProducDetails();

				// A saved result is one that OnEndServerCertificationResult has not cleared. Its
				// SKU is marked busy so Purchase refuses new orders, and user info is requested so
				// the cash can be compared.
				string pendingResultStr = PlayerPrefs.GetString(pendingIap);
				if (!string.IsNullOrEmpty(pendingResultStr))
				{
					BillingResult pendingResult = new BillingResult(pendingResultStr);
					if (null == pendingResult.purchase)
					{
						Dev.Log.Error("null == pendingResult.purchase");
					}
					else
					{
						Dev.Log.Warning("Add - " + pendingResult.purchase.SKU);
						processing.Add(pendingResult.purchase.SKU);
					}

					isInitCheck = true;

					Proxy.Send(UserInfoReq.Instance(), false);
				}
			}
		}

		public void OnEvent(IEvent iEvent)
		{
			if (iEvent is UserInfoRes) {
				if (!isInitCheck)
					return;

				Dev.Log.Warning("BillingAndroid OnStoreKitInitComplete");
				isInitCheck = false;

				string pendingCashStr = PlayerPrefs.GetString("UserCash");
				if (string.IsNullOrEmpty(pendingCashStr))
					return;

				UserInfoRes responce = iEvent as UserInfoRes;

				int server_cash = (int)responce.info.diamond;

				// When the server cash equals the snapshot, the saved result goes through
				// EndProcess again; a different value leaves both keys in place. Convert.ToInt32
				// throws if the snapshot is not a number.
				if (Convert.ToInt32(pendingCashStr) == server_cash)
				{
					PlayerPrefs.DeleteKey("UserCash");
					PlayerPrefs.Save();

					string pendingResultStr = PlayerPrefs.GetString(pendingIap);
					if (string.IsNullOrEmpty(pendingResultStr))
						return;

					BillingResult pendingResult = new BillingResult(pendingResultStr);

					EndProcess(pendingResult);
				}
			}
		}

		public void OnRetriveProducts(BillingResult result)
		{
			if (result.isSuccess) {
				List<GooglePurchaseTemplate> purchaseList = iap.inventory.purchases;
				Dev.Log.Warning("inventory contains : " + purchaseList.Count + " products");
				Dev.Log.Warning("products count : " + iap.inventory.products.Count);

				// Each purchase already owned is marked busy and consumed, and OnConsumed then
				// finishes it through EndProcess.
				foreach (GooglePurchaseTemplate purchase in purchaseList) {
					if (null == purchase) {
						Dev.Log.Error(null == purchase);
						continue;
					}

					Dev.Log.Warning(string.Format("Add - {0}", purchase.SKU));
					processing.Add(purchase.SKU);

					BillingResult consumeResult = new BillingResult(0, "ForceConsume", purchase);
					Consume(consumeResult);
				}

				this.state = State.Initialized;
				Dev.Log.Normal("state\t= State.Initialized");
				Dev.Log.Normal("Initialized : " + initialized);
			}
			else
			{
				// On failure the state stays as it was, so GetProducts keeps returning null.
				AndroidMessage.Create("Connection Response", result.response.ToString() + " " + result.message);
			}
		}

		/// <summary>
		/// Only one purchase runs at a time: while any SKU is in processing, the call returns
		/// without invoking the callback.
		/// </summary>
		public override void Purchase(string sku, Action<bool> _callback)
		{
			if (processing.Count > 0)
			{
				Dev.Log.Error("Busy : " + processing.Count);
				return;
			}
			callback = _callback;

			BeginProcess(sku);

			iap.purchase(sku);
		}

		void Consume(BillingResult result)
		{
			if (null == result.purchase)
			{
				Dev.Log.Error("null == result.purchase");
				return;
			}

			iap.consume(result.purchase.SKU);
		}

		/// <summary>
		/// Success defers the callback to EndProcess after consumption; failure frees the SKU and
		/// reports false at once.
		/// </summary>
		public void OnPurchased(BillingResult result)
		{
			if (result.isSuccess) {
				Consume(result);
			} else {
				if (null == result.purchase) {
					Dev.Log.Error(null == result.purchase);
				}
				else {
					Dev.Log.Error(result.purchase.SKU + " - " + result.purchase.developerPayload);
					Dev.Log.Warning(" Remove - " + result.purchase.SKU);
					processing.Remove(result.purchase.SKU);
				}

				Dev.Log.Error(string.Format("Product Purchase Failed : {0} {1}", 
					result.response.ToString(), result.message));

                if (null != callback)
				    callback.Invoke(false);
			}
			Dev.Log.Normal(string.Format("Purchases Response : {0} {1} JSON : {2}", 
				result.response.ToString(), result.message,
				null != result.purchase ? result.purchase.originalJson : null));
		}

		public void OnConsumed(BillingResult result)
		{
			EndProcess(result);
		}

		void BeginProcess(string sku)
		{
			processing.Add(sku);
		}

		/// <summary>
		/// On success, the result overwrites the pending key, the current cash is saved as a
		/// snapshot, and the order is sent. The pending key stays until
		/// OnEndServerCertificationResult deletes it. In both cases the SKU is freed and the
		/// callback receives the success flag.
		/// </summary>
		void EndProcess(BillingResult result)
		{
			if (null == result.purchase)
			{
				Dev.Log.Error("null == result.purchase");
				return;
			}
			Dev.Log.Normal(string.Format("Consumed Response : {0} {1} JSON : {2}",
				result.response.ToString(), result.message, result.purchase.originalJson));

			string productID = result.purchase.SKU;

			if (result.isSuccess)
			{
				PlayerPrefs.SetString(pendingIap, result.ToString());
				PlayerPrefs.SetString("UserCash", Content.Instance.MyAccount.Inst.stock.cash.ToString());
				PlayerPrefs.Save();

				BillingCommon.orderID 	= result.purchase.orderId;

				// Send data to server
				InAppPurchaseGoogleReq net = InAppPurchaseGoogleReq.Instance();
				net.productid 	= productID;
				net.token 		= result.purchase.token;
				net.orderno		= BillingCommon.orderID;

				Proxy.Send(net, false);
			}
			else
			{
				AndroidMessage.Create("Product Consume Failed", result.response.ToString() + " " + result.message); 
			}

			if (processing.Contains(productID))
			{
				processing.Remove(productID);
			}

			if (null != callback)
				callback.Invoke(result.isSuccess);
		}
	}
}
