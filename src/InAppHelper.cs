/*
 * Tracks in-app purchase setup and reports completed purchases. OnPacket asks the server for the
 * license key and the product list; each settings response updates the SKU set and recomputes
 * initialized. A successful purchase response refreshes user info and sends the price to AppsFlyer
 * and GPManager. Every purchase response, successful or not, hands its error code back to
 * BillingCommon. Product lookups, purchases and the ready check all delegate to
 * BillingCommon.Inst.
 */
using RALNEZO.InApp;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace RALNEZO
{
    public class InAppHelper : MonoSingletonUndyingPassive<InAppHelper>, EventManager.IHandler
    {
        /// <summary>
        /// Entries returned by GetProducts, keyed by product ID; price is a string that the
        /// purchase handlers turn into a number.
        /// </summary>
        public class Product
        {
            public string id;
            public string title;
            public string desc;
            public string price;
            public string currencyCode;
            public string localPrice;
            public string currencySymbol;
        }

        public string licenseKey;
        public HashSet<string> skus;
        public bool initialized;

        /// <summary>
        /// Adds the Android billing component to the same GameObject; the SKU set must exist before
        /// any settings response arrives.
        /// </summary>
        void Start()
        {
            GetGMSettingRes.Register(this);
            InAppPurchaseGoogleRes.Register(this);
            InAppPurchaseAppleRes.Register(this);

            skus = new HashSet<string>();
            licenseKey = string.Empty;
            initialized = false;

            gameObject.AddComponent<RALNEZO.InApp.Android.BillingAndroid>();
        }

        void OnDestroy()
        {
            GetGMSettingRes.Unregister(this);
            InAppPurchaseGoogleRes.Unregister(this);
            InAppPurchaseAppleRes.Unregister(this);
            if (null != skus)
            {
                skus.Clear();
                skus = null;
            }
        }

        #region Interface : EventManager.IHandler
        /// <summary>
        /// Both requests use GetGMSettingReq and are told apart only by their tag, which OnEvent
        /// matches when the responses arrive.
        /// </summary>
        public void OnPacket()
        {
            GetGMSettingReq googleLicenseKey = GetGMSettingReq.Instance();
            googleLicenseKey.tag = "google_license_key";
            Network.Proxy.Send(googleLicenseKey, false);

            GetGMSettingReq googlePruductList = GetGMSettingReq.Instance();
            googlePruductList.tag = "google_product_list";
            Network.Proxy.Send(googlePruductList, false);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is GetGMSettingRes)
            {
                GetGMSettingRes rev = iEvent as GetGMSettingRes;
                if (rev.tag == "google_license_key")
                {
                    licenseKey = Cryptography.AESEncrypt256(rev.value);
                    // Each response recomputes the flag, so it becomes true once both the key and
                    // at least one SKU have arrived, in either order.
                    initialized = (string.Empty != licenseKey && 0 != skus.Count) ? true : false;
                }
                else if (rev.tag == "google_product_list")
                {
                    // Splits on single spaces. The set drops repeated IDs, but an empty value
                    // still adds one empty entry, which makes Count nonzero.
                    string[] id_list = rev.value.Split(' ');
                    foreach (var id in id_list)
                        skus.Add(id);
                    initialized = (string.Empty != licenseKey && 0 != skus.Count) ? true : false;
                }
                else if (rev.tag == "apple_product_list")
                {
                    string[] id_list = rev.value.Split(' ');
                    foreach (var id in id_list)
                        skus.Add(id);
                    // For the Apple list, the SKUs alone set the flag; no license key is checked.
                    initialized = (0 != skus.Count) ? true : false;
                }
            }
            else if (iEvent is InAppPurchaseGoogleRes)
            {
                InAppPurchaseGoogleRes rev = iEvent as InAppPurchaseGoogleRes;
                if (rev.errorcode == 0)
                {
                    Network.Proxy.Send(UserInfoReq.Instance(), false);

                    var productid = rev.productid;
                    // The product ID must be a key of the product dictionary, or the indexer
                    // throws KeyNotFoundException.
                    var currencyCode = GetProducts()[productid].currencyCode;
                    var price = GetProducts()[productid].price;
                    // Removes every character except digits, dots and minus signs; for example, a
                    // price of "$4.99" becomes "4.99" and then the number 4.99.
                    var priceCK = Regex.Replace(price, "[^0-9.-]", string.Empty);
                    var priceNum = Convert.ToDouble(priceCK);

                    AppsFlyer.setCurrencyCode(currencyCode);
                    AppsFlyer.trackEvent("purchase", priceNum.ToString());

                    // Cash from the response is cast to int for both GPManager reports.
                    MonoSingletonUndyingPassive<GPManager>.INST.OnPayment(BillingCommon.orderID, productid, priceNum, (int)rev.cash, "Android", currencyCode);
                    MonoSingletonUndyingPassive<GPManager>.INST.OnObtainCoin("cash", (int)rev.cash, "cash purchase", "cash purchase");

                    Dev.Log.Warning(string.Format("AppsFlyer CurrencyCode : {0}, purchase : {1}", currencyCode, price));
                }
                // Runs for failed purchases too, passing the nonzero error code on.
                BillingCommon.Inst.OnEndServerCertificationResult(rev.errorcode);
            }
            else if(iEvent is InAppPurchaseAppleRes)
            {
                InAppPurchaseAppleRes rev = iEvent as InAppPurchaseAppleRes;
                if (rev.errorcode == 0)
                {
                    Network.Proxy.Send(UserInfoReq.Instance(), false);

                    var productid = rev.productid;
                    var currencyCode = GetProducts()[productid].currencyCode;
                    var price = GetProducts()[productid].price;
                    var priceNum = Convert.ToDouble(price);

                    AppsFlyer.setCurrencyCode(currencyCode);
                    AppsFlyer.trackEvent("purchase", price);

                    MonoSingletonUndyingPassive<GPManager>.INST.OnPayment(BillingCommon.orderID, productid, priceNum, (int)rev.cash, "iOS", currencyCode);
                    MonoSingletonUndyingPassive<GPManager>.INST.OnObtainCoin("cash", (int)rev.cash, "cash purchase", "cash purchase");

                    Dev.Log.Warning(string.Format("AppsFlyer CurrencyCode : {0}, purchase : {1}", currencyCode, price));
                }
                BillingCommon.Inst.OnEndServerCertificationResult(rev.errorcode);
            }
        }
        #endregion

        /// <summary>
        /// Reads BillingCommon's own initialized flag, not this class's field, and returns false
        /// while BillingCommon.Inst is null.
        /// </summary>
        public bool IsInitialized()
        {
            var bKoreanLocale = true;
            return null != BillingCommon.Inst && bKoreanLocale == BillingCommon.Inst.initialized;
        }

        public Dictionary<string, Product> GetProducts()
        {
            return BillingCommon.Inst.GetProducts();
        }

        public void Purchase(string sku, Action<bool> callback)
        {
            BillingCommon.Inst.Purchase(sku, callback);
        }
    }
}
