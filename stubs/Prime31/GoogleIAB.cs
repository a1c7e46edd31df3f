// Stand-in for Prime31's Google Play In-App Billing plugin: billing works, but no payment is ever made here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public class GoogleSkuInfo
	{
		public string productId;
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
		internal static void ConsumeSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
	}

	/// <summary>Events are raised at once, inside the call. The inventory holds only what a test granted.</summary>
	public static class GoogleIAB
	{
		public static List<GooglePurchase> Owned = new List<GooglePurchase>();

		public static void init(string publicKey)
		{
			GoogleIABManager.BillingSupported();
		}

		public static void queryInventory(string[] skus)
		{
			var infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
				infos.Add(new GoogleSkuInfo { productId = sku });
			GoogleIABManager.InventoryQueried(new List<GooglePurchase>(Owned), infos);
		}

		public static void purchaseProduct(string sku)
		{
			Host.Show("billing", "Google Play: " + sku + " | payment not made");
			GoogleIABManager.PurchaseFailed("Payment not made for " + sku);
		}

		/// <summary>Only an owned product is consumed (a test's grant); there is nothing else to consume.</summary>
		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase = Owned.Find(p => p.productId == sku);
			if (purchase == null)
				return;
			Owned.Remove(purchase);
			GoogleIABManager.ConsumeSucceeded(purchase);
		}

		/// <summary>Tests only: a paid purchase of sku; it is owned (in the inventory) until consumed.</summary>
		public static GooglePurchase TestGrant(string sku)
		{
			var purchase = new GooglePurchase { productId = sku };
			Owned.Add(purchase);
			GoogleIABManager.PurchaseSucceeded(purchase);
			return purchase;
		}
	}
}
