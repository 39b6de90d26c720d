// Stand-in for the Soomla store: the catalogue items (currencies, packs, goods, lifetime and equippable goods, categories).
using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>
	/// Anything with a balance in the inventory. Give and Take return the balance after the change.
	/// </summary>
	public abstract class VirtualItem : SoomlaEntity
	{
		protected VirtualItem(string name, string description, string itemId) : base(name, description, itemId)
		{
		}

		public string ItemId
		{
			get { return ID; }
		}

		public abstract int Give(int amount);
		public abstract int Take(int amount);
		public abstract int GetBalance();
	}

	/// <summary>
	/// An item with a price: in money at the market, or in another virtual item.
	/// </summary>
	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId)
		{
			PurchaseType = purchaseType;
			PurchaseType.AssociatedItem = this;
		}

		/// <summary>
		/// Buys one through the item's purchase type, unless the item says it can't be bought now.
		/// </summary>
		public void Buy(string payload)
		{
			if (!CanBuy())
				return;

			PurchaseType.Buy(payload);
		}

		protected abstract bool CanBuy();
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
		{
		}

		public override int Give(int amount)
		{
			int balance = VirtualItemStorage.Add(this, amount);
			StoreEvents.OnCurrencyBalanceChanged(this, balance, amount);
			return balance;
		}

		public override int Take(int amount)
		{
			int taken;
			int balance = VirtualItemStorage.Remove(this, amount, out taken);
			StoreEvents.OnCurrencyBalanceChanged(this, balance, -taken);
			return balance;
		}

		public override int GetBalance()
		{
			return VirtualItemStorage.GetBalance(this);
		}
	}

	/// <summary>
	/// A pack of CurrencyAmount of one currency: giving a pack gives the currency. The pack keeps
	/// no balance of its own.
	/// </summary>
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		public override int Give(int amount)
		{
			return StoreInfo.GetItemByItemId(CurrencyItemId).Give(CurrencyAmount * amount);
		}

		public override int Take(int amount)
		{
			return StoreInfo.GetItemByItemId(CurrencyItemId).Take(CurrencyAmount * amount);
		}

		public override int GetBalance()
		{
			return 0;
		}

		protected override bool CanBuy()
		{
			return true;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}

		public override int Give(int amount)
		{
			int balance = VirtualItemStorage.Add(this, amount);
			StoreEvents.OnGoodBalanceChanged(this, balance, amount);
			return balance;
		}

		public override int Take(int amount)
		{
			int taken;
			int balance = VirtualItemStorage.Remove(this, amount, out taken);
			StoreEvents.OnGoodBalanceChanged(this, balance, -taken);
			return balance;
		}

		public override int GetBalance()
		{
			return VirtualItemStorage.GetBalance(this);
		}
	}

	/// <summary>
	/// Owned once and kept: the balance is 0 or 1, and an owned one can't be bought again.
	/// </summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}

		public override int Give(int amount)
		{
			if (GetBalance() > 0)
				return 1;

			return base.Give(amount > 1 ? 1 : amount);
		}

		public override int Take(int amount)
		{
			if (GetBalance() == 0)
				return 0;

			return base.Take(amount > 1 ? 1 : amount);
		}

		protected override bool CanBuy()
		{
			return GetBalance() < 1;
		}
	}

	/// <summary>
	/// A lifetime good that can be equipped, if owned. With the CATEGORY model, equipping it
	/// unequips the other goods of its category.
	/// </summary>
	public class EquippableVG : LifetimeVG
	{
		public enum EquippingModel
		{
			CATEGORY
		}

		public EquippingModel Equipping;

		public EquippableVG(EquippingModel equippingModel, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			Equipping = equippingModel;
		}

		public void Equip()
		{
			if (GetBalance() == 0)
				throw new NotEnoughGoodsException(ItemId);

			if (Equipping == EquippingModel.CATEGORY)
			{
				foreach (string goodItemId in StoreInfo.GetCategoryForVirtualGood(ItemId).GoodItemIds)
				{
					EquippableVG other = StoreInfo.GetItemByItemId(goodItemId) as EquippableVG;
					if (other != null && other != this)
						other.Unequip();
				}
			}

			if (VirtualItemStorage.SetEquipped(this, true))
				StoreEvents.OnGoodEquipped(this);
		}

		public void Unequip()
		{
			if (VirtualItemStorage.SetEquipped(this, false))
				StoreEvents.OnGoodUnEquipped(this);
		}
	}

	/// <summary>
	/// A named group of goods, listed by item id.
	/// </summary>
	public class VirtualCategory
	{
		public string Name;
		public List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> goodItemIds)
		{
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}
}
