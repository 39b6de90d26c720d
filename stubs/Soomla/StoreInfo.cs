// Stand-in for the Soomla store: StoreInfo, the catalogue read from the IStoreAssets given to SoomlaStore.Initialize.
using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>
	/// Indexes the catalogue given by IStoreAssets by item id, and each good a category lists to
	/// that category; SetStoreAssets replaces both maps, and a repeated id keeps the last entry
	/// read.
	/// </summary>
	public static class StoreInfo
	{
		static Dictionary<string, VirtualItem> s_Items = new Dictionary<string, VirtualItem>();
		static Dictionary<string, VirtualCategory> s_CategoryOfGood = new Dictionary<string, VirtualCategory>();

		/// <summary>
		/// Throws VirtualItemNotFoundException for an id that is not in the catalogue (and for
		/// every id before the store is initialised).
		/// </summary>
		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			if (itemId != null && s_Items.TryGetValue(itemId, out item))
				return item;

			throw new VirtualItemNotFoundException("itemId", itemId);
		}

		public static VirtualCategory GetCategoryForVirtualGood(string goodItemId)
		{
			VirtualCategory category;
			if (goodItemId != null && s_CategoryOfGood.TryGetValue(goodItemId, out category))
				return category;

			throw new VirtualItemNotFoundException("goodItemId", goodItemId);
		}

		internal static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
		{
			foreach (VirtualItem item in s_Items.Values)
			{
				PurchasableVirtualItem pvi = item as PurchasableVirtualItem;
				if (pvi != null && pvi.PurchaseType is PurchaseWithMarket && ((PurchaseWithMarket)pvi.PurchaseType).MarketItem.ProductId == productId)
					return pvi;
			}

			throw new VirtualItemNotFoundException("productId", productId);
		}

		internal static void SetStoreAssets(IStoreAssets storeAssets)
		{
			s_Items = new Dictionary<string, VirtualItem>();
			s_CategoryOfGood = new Dictionary<string, VirtualCategory>();

			foreach (VirtualCurrency currency in storeAssets.GetCurrencies())
				s_Items[currency.ItemId] = currency;
			foreach (VirtualGood good in storeAssets.GetGoods())
				s_Items[good.ItemId] = good;
			foreach (VirtualCurrencyPack pack in storeAssets.GetCurrencyPacks())
				s_Items[pack.ItemId] = pack;
			foreach (VirtualCategory category in storeAssets.GetCategories())
			{
				foreach (string goodItemId in category.GoodItemIds)
					s_CategoryOfGood[goodItemId] = category;
			}
		}
	}
}
