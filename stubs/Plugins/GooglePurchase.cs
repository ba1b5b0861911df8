// Stand-in for the Google billing plugin's purchase record (not the real plugin): what GoogleIAB hands to the billing events for a bought product.
using System;

public class GooglePurchase
{
	public string productId = string.Empty;
	public string orderId = string.Empty;
	public string purchaseToken = string.Empty;
	/// <summary>Milliseconds since 1970-01-01 UTC.</summary>
	public long purchaseTime;

	public override string ToString()
	{
		return "GooglePurchase(" + productId + ", order " + orderId + ")";
	}
}
