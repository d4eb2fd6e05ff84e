// Stand-in for the Prime31 Google Play billing plug-in (an app store). It takes no payment: a purchase
// raises purchaseFailedEvent, and an inventory query succeeds with the products owned, none unless paid.
// Only a test's own call may set testAnswersPaid, to make purchases succeed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
	public override string ToString() => "purchase " + productId;
}

public class GoogleSkuInfo
{
	public string productId;
	public override string ToString() => "sku " + productId;
}

public static class GoogleIAB
{
	/// <summary>For tests only: purchases succeed while set. The program never sets it.</summary>
	public static bool testAnswersPaid;
	static readonly List<string> owned = new List<string>();

	public static void init(string publicKey) => Debug.Log("billing: ready");

	public static void queryInventory(string[] skus) =>
		GoogleIABManager.InventoryQueried(owned.Where(skus.Contains).Select(s => new GooglePurchase { productId = s }).ToList(),
			skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (!testAnswersPaid)
		{
			Debug.Log("billing: " + sku + " not paid");
			GoogleIABManager.PurchaseFailed("not paid", 1);
			return;
		}
		owned.Add(sku);
		GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku)
	{
		owned.Remove(sku);
		Debug.Log("billing: " + sku + " consumed");
	}
}

public static class GoogleIABManager
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;

	internal static void PurchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
	internal static void PurchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);
	internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => queryInventorySucceededEvent?.Invoke(purchases, skus);
}

namespace Prime31
{
	public static class Utils
	{
		/// <summary>Logs an object, or each item of a list.</summary>
		public static void logObject(object obj)
		{
			foreach (var item in obj is IList list ? list.Cast<object>() : new[] { obj })
				Debug.Log(item);
		}
	}
}
