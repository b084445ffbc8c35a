// Stands in for Prime31's Google in-app billing plugin (GoogleIAB, GooglePurchase, GoogleSkuInfo).
// The answers come through GoogleIABManager's events on the next frame. A product's price is what the
// host set up for it (SetStorePrice). No purchase is paid unless a test calls MarkPaidForTest for that
// product.
using System.Collections.Generic;
using Prime31;

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		AbstractManager.Get<GoogleIABManager>().Init();
	}

	public static void queryInventory(string[] skus)
	{
		AbstractManager.Get<GoogleIABManager>().QueryInventory(skus);
	}

	public static void purchaseProduct(string sku, string developerPayload = "")
	{
		AbstractManager.Get<GoogleIABManager>().Purchase(sku);
	}

	public static void consumeProduct(string sku)
	{
		AbstractManager.Get<GoogleIABManager>().Consume(sku);
	}

	// The store's configuration, set up by the host: the price the service answers for this product.
	public static void SetStorePrice(string sku, string price)
	{
		AbstractManager.Get<GoogleIABManager>().prices[sku] = price;
	}

	// For tests only: purchases of this product are paid from now on, in the current world.
	public static void MarkPaidForTest(string sku)
	{
		AbstractManager.Get<GoogleIABManager>().paid.Add(sku);
	}
}

public class GooglePurchase
{
	public string productId { get; private set; }

	internal GooglePurchase(string productId)
	{
		this.productId = productId;
	}
}

public class GoogleSkuInfo
{
	public string productId { get; private set; }
	public string price { get; private set; }

	internal GoogleSkuInfo(string productId, string price)
	{
		this.productId = productId;
		this.price = price;
	}
}
