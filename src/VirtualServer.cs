/*
 * Settles a store purchase on the device. A transaction ID already saved in PlayerPrefs is
 * refused. Otherwise the product's cash amount is worked out, a shop purchase request is sent, and
 * the receipt and cash are saved under the transaction ID. The Flyweight shop entry must be set
 * before any purchase.
 */
using RALNEZO.Content.Flyweight;
using UnityEngine;

namespace RALNEZO
{
    public class VirtualServer : Singleton<VirtualServer>
    {
        public Shop Flyweight { get; set; }

        public void OnEndPurchase(string transationID, string productID, string receipt)
        {
            // Duplicates are found by the transaction ID alone, which SaveOrderResult writes as
            // the PlayerPrefs key.
            if (!IsFirstOrder(transationID))
            {
                Debug.LogError("Already purchased.");
                OnEndPurchaseResult(transationID, false);
                return;
            }

            var serverResult = false;
            if (VerifyPurchaseStatus(receipt))
            {
                Debug.Log("Complete : " + productID + " - " + receipt);
                serverResult = true;
                SaveOrderResult(productID, transationID, AddCash(productID), receipt);
            }
            else
                Debug.LogError("Invalid status.");

            OnEndPurchaseResult(transationID, serverResult);
        }

        private void OnEndPurchaseResult(string transationID, bool succeed)
        {
        }

        private bool VerifySignature(GooglePurchaseTemplate purchase)
        {
            return true;
        }

        private bool VerifyPurchaseStatus(string receipt)
        {
            return true;
        }

        private int AddCash(string productID)
        {
            int cashPlus = 0;
            // The first matching substring wins, checked from 01 to 06; for example, an ID
            // containing craen03 gives 1180, and an ID matching none gives 0.
            if (productID.Contains("craen01"))
                cashPlus = 120;
            else if (productID.Contains("craen02"))
                cashPlus = 300;
            else if (productID.Contains("craen03"))
                cashPlus = 1180;
            else if (productID.Contains("craen04"))
                cashPlus = 1780;
            else if (productID.Contains("craen05"))
                cashPlus = 2980;
            else if (productID.Contains("craen06"))
                cashPlus = 5980;

            var packet = BuyShopItemReq.Instance();
            packet.shopid = Flyweight.ID;
            Network.Proxy.Send(packet, false);

            // Writes the shop entry's PriceCash under the Cash key, replacing any earlier value
            // rather than adding to it.
            SaveCash();
            return cashPlus;
        }

        private void SaveCash()
        {
            PlayerPrefs.SetInt("Cash", Flyweight.PriceCash);
            PlayerPrefs.Save();
        }

        private int LoadCash()
        {
            return PlayerPrefs.GetInt("Cash");
        }

        private string DBKey(string payload, string sku)
        {
            return "Server.IAP." + payload + "." + sku;
        }

        private bool IsFirstOrder(string orderid)
        {
            return !PlayerPrefs.HasKey(orderid);
        }

        private void SaveOrderResult(string productID, string transationID, int cash, string receipt)
        {
            // For example, receipt "R" and cash 300 store "R.Cash.300".
            PlayerPrefs.SetString(transationID, receipt + ".Cash." + cash);
            PlayerPrefs.Save();
        }
    }
}
