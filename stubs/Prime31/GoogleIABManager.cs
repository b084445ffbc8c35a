// Stands in for Prime31's GoogleIABManager: the billing events, raised on the next frame. It keeps each
// product's price as the store configures it, which products a test marked paid and which are bought and
// not yet consumed.
using System;
using System.Collections.Generic;
using Prime31;

public class GoogleIABManager : AbstractManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal readonly Dictionary<string, string> prices = new Dictionary<string, string>();
	internal readonly HashSet<string> paid = new HashSet<string>();
	readonly HashSet<string> owned = new HashSet<string>();

	internal void Init()
	{
		Post(() => billingSupportedEvent?.Invoke());
	}

	internal void QueryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> products = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			// A product the store has no price for is not listed, as the service leaves out unknown products.
			if (prices.ContainsKey(sku))
				products.Add(new GoogleSkuInfo(sku, prices[sku]));
			if (owned.Contains(sku))
				purchases.Add(new GooglePurchase(sku));
		}
		Post(() => queryInventorySucceededEvent?.Invoke(purchases, products));
	}

	internal void Purchase(string sku)
	{
		if (owned.Contains(sku))
			Post(() => purchaseFailedEvent?.Invoke("Unable to buy item (response: 7:Item Already Owned)"));
		else if (paid.Contains(sku))
		{
			owned.Add(sku);
			GooglePurchase purchase = new GooglePurchase(sku);
			Post(() => purchaseSucceededEvent?.Invoke(purchase));
		}
		else
			Post(() => purchaseFailedEvent?.Invoke("Unable to buy item (response: 1:User Canceled)"));
	}

	internal void Consume(string sku)
	{
		if (owned.Remove(sku))
		{
			GooglePurchase purchase = new GooglePurchase(sku);
			Post(() => consumePurchaseSucceededEvent?.Invoke(purchase));
		}
		else
			Post(() => consumePurchaseFailedEvent?.Invoke("Unable to consume item (response: 8:Item Not Owned)"));
	}
}
