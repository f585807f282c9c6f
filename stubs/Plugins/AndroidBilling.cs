// Stand-in for the Android native plugin's Google Play billing (AndroidInAppPurchaseManager, AndroidInventory,
// BillingResult, GooglePurchaseTemplate, GoogleProductTemplate): a billing service, not rebuilt.
// Connecting and loading the store succeed with no owned products and with details for the SKUs it was given;
// a purchase answers unpaid (a failed BillingResult naming the SKU). Answers come through the static Action*
// events on the next frame.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class GooglePurchaseTemplate
{
	public string SKU;
	public string orderId;
	public string token;
	public string developerPayload;
	public string originalJson;
}

public class GoogleProductTemplate
{
	public string SKU;
	public string title;
	public string description;
	public string price;
	public string priceCurrencyCode;
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
}

/// <summary>
/// The answer of a billing call; response 0 is success (Google Play's response codes). ToString writes it
/// out so that the string constructor reads it back.
/// </summary>
public class BillingResult
{
	public const int RESULT_OK = 0;
	public const int RESULT_USER_CANCELED = 1;
	public const int RESULT_ITEM_NOT_OWNED = 8;

	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	[JsonIgnore]
	public bool isSuccess { get { return RESULT_OK == response; } }

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public BillingResult(string saved)
	{
		JsonConvert.PopulateObject(saved, this);
	}

	public override string ToString()
	{
		return JsonConvert.SerializeObject(this);
	}
}

public class AndroidInAppPurchaseManager
{
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	/// <summary>
	/// For tests only: the answer that the next purchase gets in place of the unpaid one. Only a test's own
	/// call sets it; game code, settings and the Player never do. It is used once.
	/// </summary>
	public static BillingResult TestNextPurchaseResult;

	static AndroidInAppPurchaseManager _instance;
	public static AndroidInAppPurchaseManager instance
	{
		get { return _instance ?? (_instance = new AndroidInAppPurchaseManager()); }
	}

	readonly List<string> skus = new List<string>();
	public AndroidInventory inventory { get; private set; }

	AndroidInAppPurchaseManager()
	{
		inventory = new AndroidInventory();
	}

	public void addProduct(string sku)
	{
		if (!skus.Contains(sku))
			skus.Add(sku);
	}

	public void loadStore(string base64EncodedPublicKey)
	{
		Plugins.NextFrame.Run(() => Raise(ActionBillingSetupFinished, new BillingResult(BillingResult.RESULT_OK, "Setup successful.")));
	}

	public void retrieveProducDetails()
	{
		Plugins.NextFrame.Run(() =>
		{
			inventory.products.Clear();
			foreach (var sku in skus)
				inventory.products.Add(new GoogleProductTemplate { SKU = sku, title = sku + " (store stand-in)", description = sku, price = string.Empty, priceCurrencyCode = string.Empty });
			Raise(ActionRetrieveProducsFinished, new BillingResult(BillingResult.RESULT_OK, "Inventory refresh done."));
		});
	}

	public void purchase(string sku)
	{
		BillingResult result = TestNextPurchaseResult;
		TestNextPurchaseResult = null;
		if (null == result)
			result = new BillingResult(BillingResult.RESULT_USER_CANCELED, "Purchase of " + sku + " not paid.", new GooglePurchaseTemplate { SKU = sku });
		else if (result.isSuccess && null != result.purchase)
			inventory.purchases.Add(result.purchase);
		Plugins.NextFrame.Run(() => Raise(ActionProductPurchased, result));
	}

	public void consume(string sku)
	{
		GooglePurchaseTemplate owned = inventory.purchases.Find(p => p.SKU == sku);
		BillingResult result = new BillingResult(BillingResult.RESULT_ITEM_NOT_OWNED, sku + " is not owned.", new GooglePurchaseTemplate { SKU = sku });
		if (null != owned && inventory.purchases.Remove(owned))
			result = new BillingResult(BillingResult.RESULT_OK, "Successful consume of " + sku + ".", owned);
		Plugins.NextFrame.Run(() => Raise(ActionProductConsumed, result));
	}

	static void Raise(Action<BillingResult> handlers, BillingResult result)
	{
		if (null != handlers)
			handlers(result);
	}
}
