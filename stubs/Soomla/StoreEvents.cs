// Stand-in for the Soomla store: StoreEvents, the store's events, and the object that receives the app store's answers each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public class StoreEvents : MonoBehaviour
	{
		public static Action OnSoomlaStoreInitialized = delegate { };

		/// <summary>(currency, balance after, amount added: negative when taken)</summary>
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		/// <summary>(good, balance after, amount added: negative when taken)</summary>
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<EquippableVG> OnGoodEquipped = delegate { };
		public static Action<EquippableVG> OnGoodUnEquipped = delegate { };

		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		/// <summary>(item, payload, extra information from the store)</summary>
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		/// <summary>Awaiting someone's approval; this stand-in never defers.</summary>
		public static Action<PurchasableVirtualItem, string> OnMarketPurchaseDeferred = delegate { };
		/// <summary>(error code); this stand-in has no store to fail.</summary>
		public static Action<int> OnUnexpectedStoreError = delegate { };

		public static Action OnMarketItemsRefreshStarted = delegate { };
		public static Action<List<MarketItem>> OnMarketItemsRefreshFinished = delegate { };
		/// <summary>(success)</summary>
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };

		/// <summary>Seconds the app store takes to answer what it is asked (its purchase dialog's round trip).</summary>
		const float AnswerTime = 0.5f;
		float m_Waited;

		void Update()
		{
			m_Waited = SoomlaStore.Asked ? m_Waited + Time.unscaledDeltaTime : 0f;
			if (m_Waited < AnswerTime) return;
			m_Waited = 0f;
			SoomlaStore.Answer();
		}
	}
}
