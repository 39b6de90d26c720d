// Stand-in for the Soomla store: StoreInventory (buy, give, take, balances, equipping), kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		/// <summary>
		/// Buys one of the item through its purchase type: an item priced in a virtual currency is
		/// paid for at once (or InsufficientFundsException), a market item goes to the app store.
		/// </summary>
		public static void BuyItem(string itemId, string payload = "")
		{
			((PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId)).Buy(payload);
		}

		public static int GetItemBalance(string itemId)
		{
			return StoreInfo.GetItemByItemId(itemId).GetBalance();
		}

		public static void GiveItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Give(amount);
		}

		public static void TakeItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Take(amount);
		}

		/// <summary>
		/// Equips an owned good (unequipping the others of its category), or throws
		/// NotEnoughGoodsException when it is not owned.
		/// </summary>
		public static void EquipVirtualGood(string goodItemId)
		{
			((EquippableVG)StoreInfo.GetItemByItemId(goodItemId)).Equip();
		}

		public static void UnEquipVirtualGood(string goodItemId)
		{
			((EquippableVG)StoreInfo.GetItemByItemId(goodItemId)).Unequip();
		}

		public static bool IsVirtualGoodEquipped(string goodItemId)
		{
			return VirtualItemStorage.IsEquipped((EquippableVG)StoreInfo.GetItemByItemId(goodItemId));
		}
	}

	/// <summary>
	/// The balances and the equipped goods, written to soomla_inventory.json under
	/// Application.persistentDataPath on every change and read back when the store initialises.
	/// </summary>
	internal static class VirtualItemStorage
	{
		class Saved
		{
			public Dictionary<string, int> Balances { get; set; } = new Dictionary<string, int>();
			public List<string> Equipped { get; set; } = new List<string>();
		}

		static Saved s_Saved = new Saved();

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "soomla_inventory.json"); }
		}

		internal static void Load()
		{
			s_Saved = File.Exists(FilePath) ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(FilePath)) : new Saved();
		}

		static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Saved));
		}

		internal static int GetBalance(VirtualItem item)
		{
			int balance;
			s_Saved.Balances.TryGetValue(item.ItemId, out balance);
			return balance;
		}

		internal static int Add(VirtualItem item, int amount)
		{
			int balance = GetBalance(item) + amount;
			s_Saved.Balances[item.ItemId] = balance;
			Save();
			return balance;
		}

		/// <summary>
		/// A balance never goes below 0: taking more than there is takes what there is, and taken
		/// says how much that was.
		/// </summary>
		internal static int Remove(VirtualItem item, int amount, out int taken)
		{
			int before = GetBalance(item);
			taken = amount > before ? before : amount;
			int balance = before - taken;
			s_Saved.Balances[item.ItemId] = balance;
			Save();
			return balance;
		}

		internal static bool IsEquipped(EquippableVG good)
		{
			return s_Saved.Equipped.Contains(good.ItemId);
		}

		/// <summary>
		/// Returns whether anything changed.
		/// </summary>
		internal static bool SetEquipped(EquippableVG good, bool equip)
		{
			if (IsEquipped(good) == equip)
				return false;

			if (equip)
				s_Saved.Equipped.Add(good.ItemId);
			else
				s_Saved.Equipped.Remove(good.ItemId);
			Save();
			return true;
		}
	}
}
