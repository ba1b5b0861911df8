// Stand-in for the Google billing plugin (not the real plugin): init reports billing supported, queryInventory lists the products asked for and the purchases still owned (none unless a test paid for one), purchaseProduct fails with "unpaid" unless a test called TestMarkPaid for that product, consumeProduct uses an owned purchase up; results arrive through GoogleIABManager's events on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	/// <summary>The failure message of a purchase nobody paid for.</summary>
	public const string UnpaidMessage = "unpaid";

	static readonly object sync = new object();
	static readonly Dictionary<string, int> paid = new Dictionary<string, int>();
	static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
	static readonly List<string> purchaseRequests = new List<string>();
	static bool initialised;
	static int nextOrder = 1;

	/// <summary>
	/// Starts billing with the app's public key: billingSupportedEvent follows on a later frame
	/// (billingNotSupportedEvent when the key is empty).
	/// </summary>
	public static void init(string publicKey)
	{
		Debug.Log("[Billing stand-in] init");
		if (string.IsNullOrEmpty(publicKey))
		{
			initialised = false;
			PluginCallbacks.Post(() => GoogleIABManager.RaiseBillingNotSupported("no public key"));
			return;
		}
		initialised = true;
		PluginCallbacks.Post(GoogleIABManager.RaiseBillingSupported);
	}

	/// <summary>
	/// Asks for the products: queryInventorySucceededEvent follows with one GoogleSkuInfo per id and
	/// the purchases owned and not consumed (none unless a test paid for one);
	/// queryInventoryFailedEvent before init.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		Debug.Log("[Billing stand-in] query inventory: " + (skus == null ? string.Empty : string.Join(",", skus)));
		if (!initialised)
		{
			PluginCallbacks.Post(() => GoogleIABManager.RaiseQueryInventoryFailed("billing is not initialised"));
			return;
		}
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		if (skus != null)
		{
			foreach (string sku in skus)
				infos.Add(new GoogleSkuInfo { productId = sku, title = sku });
		}
		List<GooglePurchase> purchases;
		lock (sync)
			purchases = new List<GooglePurchase>(owned);
		PluginCallbacks.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(infos, purchases));
	}

	/// <summary>
	/// Buys a product: purchaseFailedEvent("unpaid") follows unless a test paid for it with
	/// TestMarkPaid, in which case purchaseSucceededEvent follows with the purchase, now owned until
	/// consumed. An owned product fails with "item already owned"; before init, "billing is not
	/// initialised".
	/// </summary>
	public static void purchaseProduct(string sku)
	{
		Debug.Log("[Billing stand-in] purchase " + sku);
		GooglePurchase purchase = null;
		string error = null;
		lock (sync)
		{
			purchaseRequests.Add(sku);
			int credits;
			if (!initialised)
				error = "billing is not initialised";
			else if (owned.Exists(p => p.productId == sku))
				error = "item already owned";
			else if (!paid.TryGetValue(sku ?? string.Empty, out credits) || credits <= 0)
				error = UnpaidMessage;
			else
			{
				paid[sku] = credits - 1;
				int order = nextOrder++;
				purchase = new GooglePurchase
				{
					productId = sku,
					orderId = "STANDIN." + order.ToString("D6"),
					purchaseToken = "standin-purchase-" + order,
					purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
				};
				owned.Add(purchase);
			}
		}
		if (purchase != null)
		{
			Debug.Log("[Billing stand-in] purchased " + sku + " (" + purchase.orderId + ")");
			PluginCallbacks.Post(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
		}
		else
		{
			Debug.Log("[Billing stand-in] purchase of " + sku + " failed: " + error);
			PluginCallbacks.Post(() => GoogleIABManager.RaisePurchaseFailed(error));
		}
	}

	/// <summary>
	/// Uses an owned purchase up so the product can be bought again: consumePurchaseSucceededEvent
	/// follows with it, or consumePurchaseFailedEvent when the product is not owned.
	/// </summary>
	public static void consumeProduct(string sku)
	{
		Debug.Log("[Billing stand-in] consume " + sku);
		GooglePurchase purchase;
		lock (sync)
		{
			purchase = owned.Find(p => p.productId == sku);
			if (purchase != null)
				owned.Remove(purchase);
		}
		if (purchase != null)
			PluginCallbacks.Post(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase));
		else
			PluginCallbacks.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed("item not owned: " + sku));
	}

	/// <summary>
	/// Test only: pays for one purchase of the product, so the next purchaseProduct(sku) succeeds.
	/// Each call pays for one more purchase.
	/// </summary>
	public static void TestMarkPaid(string sku)
	{
		lock (sync)
		{
			int credits;
			paid.TryGetValue(sku, out credits);
			paid[sku] = credits + 1;
		}
	}

	/// <summary>The product ids purchaseProduct was called with, in order.</summary>
	public static IList<string> PurchaseRequests
	{
		get { lock (sync) return purchaseRequests.ToArray(); }
	}

	/// <summary>Forgets init, payments, purchases and notes (for tests).</summary>
	public static void TestReset()
	{
		lock (sync)
		{
			paid.Clear();
			owned.Clear();
			purchaseRequests.Clear();
			nextOrder = 1;
		}
		initialised = false;
	}
}
