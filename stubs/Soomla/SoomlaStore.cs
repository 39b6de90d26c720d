// Stand-in for the Soomla store: SoomlaStore, with the billing stand-in (no app store here: market purchases come back unpaid).
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	/// <summary>
	/// Sets up the catalogue and the inventory, and talks to the app store. There is no app store
	/// here: it answers a frame later (from StoreEvents' Update, as the store's messages arrive),
	/// a market purchase is started and then cancelled with nothing given, a restore finishes
	/// having restored nothing, and a price refresh finishes with no product details. Only a
	/// test's own call changes that (TestPaysNextMarketPurchase, TestRestorableProductIds).
	/// </summary>
	public static class SoomlaStore
	{
		/// <summary>
		/// Test-only: set true by a test to have the next market purchase paid (it is then given
		/// and OnMarketPurchase raised). The purchase uses it up.
		/// </summary>
		public static bool TestPaysNextMarketPurchase = false;

		/// <summary>
		/// Test-only: the market product ids a test says the player's app store account owns;
		/// RestoreTransactions gives their items back.
		/// </summary>
		public static List<string> TestRestorableProductIds = new List<string>();

		class MarketPurchase
		{
			public PurchasableVirtualItem Item;
			public string Payload;
			public bool Paid;
		}

		static List<MarketPurchase> s_PendingPurchases = new List<MarketPurchase>();
		static bool s_RefreshPending = false;
		static bool s_RestorePending = false;
		static StoreEvents s_Receiver = null;

		public static bool Initialized { get; private set; }

		/// <summary>
		/// Reads the catalogue and the saved inventory, then raises OnSoomlaStoreInitialized. Each
		/// call starts the store afresh, as an app start does.
		/// </summary>
		public static bool Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
			VirtualItemStorage.Load();

			s_PendingPurchases = new List<MarketPurchase>();
			s_RefreshPending = false;
			s_RestorePending = false;
			if (s_Receiver == null)
			{
				GameObject go = new GameObject("StoreEvents");
				Object.DontDestroyOnLoad(go);
				s_Receiver = go.AddComponent<StoreEvents>();
			}

			Initialized = true;
			StoreEvents.OnSoomlaStoreInitialized();
			return true;
		}

		public static void RefreshMarketItemsDetails()
		{
			StoreEvents.OnMarketItemsRefreshStarted();
			s_RefreshPending = true;
		}

		public static void RestoreTransactions()
		{
			s_RestorePending = true;
		}

		/// <summary>
		/// Ends every market purchase still waiting for the store's answer, as cancelled.
		/// </summary>
		public static void CancelTransactions()
		{
			List<MarketPurchase> purchases = s_PendingPurchases;
			s_PendingPurchases = new List<MarketPurchase>();
			foreach (MarketPurchase purchase in purchases)
				StoreEvents.OnMarketPurchaseCancelled(purchase.Item);
		}

		internal static void BuyMarketItem(PurchasableVirtualItem item, string payload)
		{
			StoreEvents.OnMarketPurchaseStarted(item);
			s_PendingPurchases.Add(new MarketPurchase { Item = item, Payload = payload, Paid = TestPaysNextMarketPurchase });
			TestPaysNextMarketPurchase = false;
		}

		/// <summary>Whether anything asked of the store waits for its answer.</summary>
		internal static bool Asked { get { return s_PendingPurchases.Count > 0 || s_RefreshPending || s_RestorePending; } }

		/// <summary>
		/// The store's answers to everything asked of it since it last answered.
		/// </summary>
		internal static void Answer()
		{
			List<MarketPurchase> purchases = s_PendingPurchases;
			s_PendingPurchases = new List<MarketPurchase>();
			foreach (MarketPurchase purchase in purchases)
			{
				if (purchase.Paid)
					GivePurchased(purchase.Item, purchase.Payload);
				else
					StoreEvents.OnMarketPurchaseCancelled(purchase.Item);
			}

			if (s_RefreshPending)
			{
				s_RefreshPending = false;
				StoreEvents.OnMarketItemsRefreshFinished(new List<MarketItem>());
			}

			if (s_RestorePending)
			{
				s_RestorePending = false;
				foreach (string productId in TestRestorableProductIds)
					GivePurchased(StoreInfo.GetPurchasableItemWithProductId(productId), "");
				StoreEvents.OnRestoreTransactionsFinished(true);
			}
		}

		static void GivePurchased(PurchasableVirtualItem item, string payload)
		{
			StoreEvents.OnMarketPurchase(item, payload, new Dictionary<string, string>());
			item.Give(1);
		}
	}
}
