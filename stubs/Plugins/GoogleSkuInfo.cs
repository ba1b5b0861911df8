// Stand-in for the Google billing plugin's product record (not the real plugin): the product ids asked for in GoogleIAB.queryInventory; the stand-in has no catalogue, so title is the id and price and description are empty.
public class GoogleSkuInfo
{
	public string productId = string.Empty;
	public string type = "inapp";
	public string title = string.Empty;
	public string price = string.Empty;
	public string description = string.Empty;

	public override string ToString()
	{
		return "GoogleSkuInfo(" + productId + ")";
	}
}
