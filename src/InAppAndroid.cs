using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listens to the billing plugin's events and hands the results to the main menu: billing ready,
/// the products already bought, and the purchase messages. A bought coin pack adds its coins to
/// overallCoins.
/// </summary>
public class InAppAndroid : MonoBehaviour {
	/// <summary>
	/// Coins of packs cp1 to cp4, in store order.
	/// </summary>
	public int[] coinPacks = new int[4];
	
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupported;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceeded;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += purchaseFailed;
	}
	
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupported;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceeded;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailed;
	}
	
	void billingSupported()
	{
		MainMenuEvtHandler.m_handler.InAppReady = true;
	}
	
	void queryInventorySucceeded(List<GoogleSkuInfo> skus, List<GooglePurchase> purchases)
	{
		MainMenuEvtHandler.m_handler.purchaseHistory = purchases;
	}
	
	void purchaseSucceeded(GooglePurchase purchase)
	{
		int pack = int.Parse(purchase.productId.Substring(purchase.productId.Length - 1)) - 1;
		PlayerPrefs.SetInt("overallCoins", PlayerPrefs.GetInt("overallCoins") + coinPacks[pack]);
		MainMenuEvtHandler.m_handler.DisplayInAppSucess();
	}
	
	void purchaseFailed(string error)
	{
		if(error.Contains("cancel"))
			MainMenuEvtHandler.m_handler.DisplayInAppCancelled();
		else
			MainMenuEvtHandler.m_handler.DisplayInAppFailure();
	}
}
