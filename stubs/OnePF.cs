// Stand-in for OnePF's OpenIAB billing plugin. Billing is supported, and the inventory lists the queried
// products with no purchases. Every purchase answers unpaid (purchaseFailedEvent) and a restore restores
// nothing, unless a test's own call marked a product paid (OpenIAB.paid, visible to the tests only);
// nothing else marks one. Like the store's, the answers to a purchase or a restore come a second later.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace OnePF
{
	public class SkuDetails
	{
		public string Sku;
		public string Price;
	}

	public class Purchase
	{
		public string Sku;
	}

	public class Inventory
	{
		private readonly List<SkuDetails> skus;
		private readonly List<string> purchases;
		internal Inventory (List<SkuDetails> skus, List<string> purchases) { this.skus = skus; this.purchases = purchases; }
		public bool HasPurchase (string sku) { return purchases.Contains (sku); }
		public List<SkuDetails> GetAllAvailableSkus () { return skus; }
	}

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }
	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public class Options
	{
		public bool checkInventory;
		public SearchStrategy storeSearchStrategy;
		public string[] availableStoreNames;
		public string[] prefferedStoreNames;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string> ();
		public OptionsVerifyMode verifyMode;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public static class OpenIABEventManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
		public static Action<Inventory> queryInventorySucceededEvent;
		public static Action<Purchase> purchaseSucceededEvent;
		public static Action<int, string> purchaseFailedEvent;
		public static Action restoreSucceededEvent;
		public static Action<string> transactionRestoredEvent;
		public static Action<string> restoreFailedEvent;
	}

	public static class OpenIAB
	{
		/// <summary>The products that a test marked paid; a consumed one is no longer paid.</summary>
		internal static readonly HashSet<string> paid = new HashSet<string> ();

		public static void mapSku (string sku, string storeName, string storeSku) { }

		public static void init (Options options)
		{
			Debug.Log ("OpenIAB: billing supported");
			OpenIABEventManager.billingSupportedEvent?.Invoke ();
		}

		public static void queryInventory (string[] skus)
		{
			Debug.Log ("OpenIAB: inventory of " + string.Join (", ", skus));
			var details = skus.Select (sku => new SkuDetails { Sku = sku, Price = "0.99" }).ToList ();
			OpenIABEventManager.queryInventorySucceededEvent?.Invoke (new Inventory (details, skus.Where (paid.Contains).ToList ()));
		}

		public static void purchaseProduct (string sku, string developerPayload = "")
		{
			Debug.Log ("OpenIAB: purchase " + sku + (paid.Contains (sku) ? ": paid" : ": unpaid"));
			if (paid.Contains (sku)) Engine.Later (1f, () => OpenIABEventManager.purchaseSucceededEvent?.Invoke (new Purchase { Sku = sku }));
			else Engine.Later (1f, () => OpenIABEventManager.purchaseFailedEvent?.Invoke (-1005, "unpaid"));
		}

		public static void consumeProduct (Purchase purchase)
		{
			Debug.Log ("OpenIAB: consumed " + purchase.Sku);
			paid.Remove (purchase.Sku);
		}

		public static void restoreTransactions ()
		{
			Debug.Log ("OpenIAB: restore");
			Engine.Later (1f, () => {
				foreach (string sku in paid.ToList ()) OpenIABEventManager.transactionRestoredEvent?.Invoke (sku);
				OpenIABEventManager.restoreSucceededEvent?.Invoke ();
			});
		}
	}
}
