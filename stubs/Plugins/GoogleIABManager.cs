// Stand-in for the Google billing plugin's event class (not the real plugin): the static events a billing listener subscribes to, raised by GoogleIAB through PluginCallbacks on the engine's main thread.
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
	/// <summary>GoogleIAB.init: billing can be used.</summary>
	public static event Action billingSupportedEvent;

	/// <summary>GoogleIAB.init: billing cannot be used; the argument says why.</summary>
	public static event Action<string> billingNotSupportedEvent;

	/// <summary>GoogleIAB.queryInventory: the products asked for, and the purchases owned (bought, not consumed yet).</summary>
	public static event Action<List<GoogleSkuInfo>, List<GooglePurchase>> queryInventorySucceededEvent;

	public static event Action<string> queryInventoryFailedEvent;

	/// <summary>GoogleIAB.purchaseProduct: the product was paid for.</summary>
	public static event Action<GooglePurchase> purchaseSucceededEvent;

	/// <summary>GoogleIAB.purchaseProduct: no purchase; the argument says why ("unpaid", "item already owned", ...).</summary>
	public static event Action<string> purchaseFailedEvent;

	/// <summary>GoogleIAB.consumeProduct: the owned purchase was used up and may be bought again.</summary>
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

	public static event Action<string> consumePurchaseFailedEvent;

	internal static void RaiseBillingSupported()
	{
		Action handler = billingSupportedEvent;
		if (handler != null)
			handler();
	}

	internal static void RaiseBillingNotSupported(string error)
	{
		Action<string> handler = billingNotSupportedEvent;
		if (handler != null)
			handler(error);
	}

	internal static void RaiseQueryInventorySucceeded(List<GoogleSkuInfo> skus, List<GooglePurchase> purchases)
	{
		Action<List<GoogleSkuInfo>, List<GooglePurchase>> handler = queryInventorySucceededEvent;
		if (handler != null)
			handler(skus, purchases);
	}

	internal static void RaiseQueryInventoryFailed(string error)
	{
		Action<string> handler = queryInventoryFailedEvent;
		if (handler != null)
			handler(error);
	}

	internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
	{
		Action<GooglePurchase> handler = purchaseSucceededEvent;
		if (handler != null)
			handler(purchase);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		Action<string> handler = purchaseFailedEvent;
		if (handler != null)
			handler(error);
	}

	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		Action<GooglePurchase> handler = consumePurchaseSucceededEvent;
		if (handler != null)
			handler(purchase);
	}

	internal static void RaiseConsumePurchaseFailed(string error)
	{
		Action<string> handler = consumePurchaseFailedEvent;
		if (handler != null)
			handler(error);
	}

	/// <summary>Removes every subscriber (for tests).</summary>
	public static void TestClearSubscribers()
	{
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
	}
}
