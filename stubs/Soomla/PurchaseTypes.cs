// Stand-in for the Soomla store: the purchase types (at the market, or with a virtual item) and MarketItem.
using UnityEngine;

namespace Soomla.Store
{
	public abstract class PurchaseType
	{
		public PurchasableVirtualItem AssociatedItem;

		public abstract void Buy(string payload);
	}

	/// <summary>
	/// A product of the app store, with the price the game lists. MarketPriceAndCurrency is the
	/// store's own price text, set only when the store has given it.
	/// </summary>
	public class MarketItem
	{
		public string ProductId;
		public double Price;
		public string MarketPriceAndCurrency;

		public MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	/// <summary>
	/// Bought for money at the app store: SoomlaStore passes the purchase to the market.
	/// </summary>
	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(MarketItem marketItem)
		{
			MarketItem = marketItem;
		}

		public override void Buy(string payload)
		{
			SoomlaStore.BuyMarketItem(AssociatedItem, payload);
		}
	}

	/// <summary>
	/// Bought with Amount of another virtual item (a currency): takes the amount and gives the
	/// item, or throws InsufficientFundsException when the balance is short. A target item that
	/// is not in the catalogue is logged and nothing happens.
	/// </summary>
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		public override void Buy(string payload)
		{
			VirtualItem target;
			try
			{
				target = StoreInfo.GetItemByItemId(TargetItemId);
			}
			catch (VirtualItemNotFoundException)
			{
				Debug.LogError("SOOMLA PurchaseWithVirtualItem: target virtual item '" + TargetItemId + "' doesn't exist, can't buy " + AssociatedItem.ItemId);
				return;
			}

			if (target.GetBalance() < Amount)
				throw new InsufficientFundsException(TargetItemId);

			target.Take(Amount);
			AssociatedItem.Give(1);
		}
	}
}
