// Stand-in for the iOS native plugin's StoreKit billing (IOSInAppPurchaseManager, IOSProductTemplate,
// IOSStoreKitResponse, InAppPurchaseState) and its result types (ISN_Result, ISN_Error): a billing service,
// not rebuilt. Loading the store succeeds with details for the product ids it was given; a purchase answers
// unpaid (state Failed, an error naming the product). Answers come through the events on the next frame.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class ISN_Error
{
	public int code;
	public string description;

	public ISN_Error() { }

	public ISN_Error(int code, string description)
	{
		this.code = code;
		this.description = description;
	}

	public override string ToString()
	{
		return code + " : " + description;
	}
}

public class ISN_Result
{
	public bool IsSucceeded { get; private set; }
	public ISN_Error error { get; private set; }

	public ISN_Result(bool isSucceeded, ISN_Error error = null)
	{
		IsSucceeded = isSucceeded;
		this.error = error;
	}

	public override string ToString()
	{
		return IsSucceeded ? "Succeeded" : "Failed : " + error;
	}
}

public enum InAppPurchaseState
{
	Purchased,
	Restored,
	Deferred,
	Failed,
}

public class IOSProductTemplate
{
	public string id;
	public string title;
	public string description;
	public string price;
	public string localizedPrice;
	public string currencySymbol;
	public string currencyCode;
}

/// <summary>The answer of a purchase. ToString writes it out so that the string constructor reads it back.</summary>
public class IOSStoreKitResponse
{
	public string productIdentifier;
	public InAppPurchaseState state;
	public string receipt;
	public string transactionIdentifier;
	public ISN_Error error;

	public IOSStoreKitResponse() { }

	public IOSStoreKitResponse(string saved)
	{
		JsonConvert.PopulateObject(saved, this);
	}

	public override string ToString()
	{
		return JsonConvert.SerializeObject(this);
	}
}

public class IOSInAppPurchaseManager
{
	/// <summary>StoreKit's error code for a payment that did not go through.</summary>
	public const int PAYMENT_CANCELLED = 2;

	/// <summary>
	/// For tests only: the answer that the next purchase gets in place of the unpaid one. Only a test's own
	/// call sets it; game code, settings and the Player never do. It is used once.
	/// </summary>
	public static IOSStoreKitResponse TestNextPurchaseResponse;

	static IOSInAppPurchaseManager _instance;
	public static IOSInAppPurchaseManager instance
	{
		get { return _instance ?? (_instance = new IOSInAppPurchaseManager()); }
	}

	public event Action<ISN_Result> OnStoreKitInitComplete;
	public event Action<IOSStoreKitResponse> OnTransactionComplete;
	public event Action<bool> OnPurchasesStateSettingsLoaded;

	readonly List<string> productIds = new List<string>();
	public List<IOSProductTemplate> products { get; private set; }
	public bool IsInAppPurchasesEnabled { get { return true; } }

	IOSInAppPurchaseManager()
	{
		products = new List<IOSProductTemplate>();
	}

	public void addProductId(string productId)
	{
		if (!productIds.Contains(productId))
			productIds.Add(productId);
	}

	public void loadStore()
	{
		Plugins.NextFrame.Run(() =>
		{
			if (null != OnPurchasesStateSettingsLoaded)
				OnPurchasesStateSettingsLoaded(IsInAppPurchasesEnabled);
			products.Clear();
			foreach (var id in productIds)
				products.Add(new IOSProductTemplate { id = id, title = id + " (store stand-in)", description = id, price = string.Empty, localizedPrice = string.Empty, currencySymbol = string.Empty, currencyCode = string.Empty });
			if (null != OnStoreKitInitComplete)
				OnStoreKitInitComplete(new ISN_Result(true));
		});
	}

	public void buyProduct(string productId)
	{
		IOSStoreKitResponse response = TestNextPurchaseResponse;
		TestNextPurchaseResponse = null;
		if (null == response)
			response = new IOSStoreKitResponse { productIdentifier = productId, state = InAppPurchaseState.Failed, error = new ISN_Error(PAYMENT_CANCELLED, "Purchase of " + productId + " not paid.") };
		Plugins.NextFrame.Run(() =>
		{
			if (null != OnTransactionComplete)
				OnTransactionComplete(response);
		});
	}
}
