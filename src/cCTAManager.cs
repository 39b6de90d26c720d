using UnityEngine;
using System.Collections.Generic;
using ElneRex;
using Soomla.Store;

/// <summary>
/// Class that handles notification updates throughout the game.
/// </summary>
public class cCTAManager : MonoBehaviour
{
	#region DATA

	/// <summary>
	/// The CTA type.
	/// </summary>
	public enum eCTAType : int
	{
		/// <summary>
		/// The order of these values is not used by the code here; COUNT means all types in
		/// UpdateNotifications.
		/// </summary>
		SHOP,
		LOOT_BAG_COMMON,
		LOOT_BAG_RARE,
		LOOT_BAG_EPIC,
		CHARACTERS,
		ENVIRONMENT,
		ACHIEVEMENTS,
		COUNT
	}

	#endregion

	#region ACCESSORS

	/// <summary>
	/// The active loot bag for displaying things.
	/// </summary>
	private eLootBagRarity m_TargetBlindLootBag;
	
	#endregion

	#region PRIVATE ATTRIBUTES

	/// <summary>
	/// The notifications to update.
	/// </summary>
	private List<cCTANotification> m_Notifications = new List<cCTANotification>();

	#endregion

	#region PUBLIC INTERFACE

	/// <summary>
	/// Initialise.
	/// </summary>
	private void Awake()
	{
		Main.CTAManager = this;
		// Any coin balance change refreshes every badge, since affordability decides the shop and
		// bag badges.
		Main.Coins.Subscribe(onBalanceChanged);
	}

	/// <summary>
	/// Update the notifications for given type.
	/// </summary>
	/// <param name="type">Type, default is COUNT, meaning all.</param>
	public void UpdateNotifications(eCTAType type = eCTAType.COUNT)
	{			
		int count = m_Notifications.Count;
		for(int i = 0; i < count; i++)
		{
			// COUNT is a wildcard that updates every registered notification.
			if(type == eCTAType.COUNT || type == m_Notifications[i].m_Type)
			{
				m_Notifications[i].UpdateCTA();
			}
		}
	}

	/// <summary>
	/// Register a notification.
	/// </summary>
	/// <param name="notification">Notification.</param>
	public void RegisterNotification(cCTANotification notification)
	{
		m_Notifications.Add(notification);
	}
	
	/// <summary>
	/// Deregisters a notification.
	/// </summary>
	/// <param name="notification">Notification.</param>
	public void DeRegisterNotification(cCTANotification notification)
	{
		// Badges that are destroyed must deregister, since the list keeps every one and UpdateCTA
		// would be called on it.
		m_Notifications.Remove(notification);
	}

	/// <summary>
	/// Determines whether should show the notification for given type.
	/// </summary>
	/// <returns><c>true</c> if should show notification the specified type; otherwise, <c>false</c>.</returns>
	/// <param name="type">Type.</param>
	public bool ShouldShowNotification(eCTAType type)
	{
		// Check.
		switch(type)
		{
			case eCTAType.ENVIRONMENT:
				// This feature hasn't been implemented.
				return false;

			case eCTAType.CHARACTERS:
				// This feature hasn't been implemented.
				return false;

			case eCTAType.ACHIEVEMENTS:
				// Active check, mark as seen.
				if (Main.UIManager.IsPageActive(cPage.ePage.ACHIEVEMENT_SCREEN))
				{
					// Opening the achievement screen counts as seeing all completed achievements,
					// so the badge clears while it is open.
					Main.SaveDataPlayer.SetAcheivementsSeen();
					return false;
				}

				// Get completed achievements.
				int completedCount = Main.SaveDataComponentAchievements.GetCompletedCount();

				// Get Number viewed.
				int viewedCount = Main.SaveDataPlayer.GetAchievementsSeen();

				// Has completed more than seen.
				if (completedCount > viewedCount)
				{
					// Badge shows while completed achievements outnumber those seen, for example 7
					// completed and 5 seen.
					return true;
				}

				break;

			// Uses the bag chosen by WorkOutNextLootBag; until that runs the default rarity value
			// is used.
			case eCTAType.SHOP:
				// Don't show notification when viewing the store in normal mode.
				if (Main.UIManager.IsPageActive(cPage.ePage.STORE_SCREEN))
				{
					return false;
				}

				// Get stats.
				int balance = Main.Coins.BalanceToReport;
				int bagCost = Main.GameManager.m_EconomyData.GetBlindBagCost(m_TargetBlindLootBag);

				// Active check, show if we can afford a blind bag.
				if (bagCost != 0 && balance >= bagCost)
				{
					return true;
				}

				break;

			case eCTAType.LOOT_BAG_COMMON:
				// Only show notification when viewing the store.
				if (!Main.UIManager.IsPageActive(cPage.ePage.STORE_SCREEN))
				{
					return false;
				}

				// Get stats.
				int commonBalance = Main.Coins.BalanceToReport;
				int commonBagCost = Main.GameManager.m_EconomyData.GetBlindBagCost(eLootBagRarity.COMMON);

				// Active check, show if we can afford a blind bag.
				if (commonBagCost != 0 && commonBalance >= commonBagCost)
				{
					return true;
				}

				break;

			case eCTAType.LOOT_BAG_RARE:
				// Only show notification when viewing the store.
				if (!Main.UIManager.IsPageActive(cPage.ePage.STORE_SCREEN))
				{
					return false;
				}

				// Get stats.
				int rareBalance = Main.Coins.BalanceToReport;
				int rareBagCost = Main.GameManager.m_EconomyData.GetBlindBagCost(eLootBagRarity.RARE);

				// Active check, show if we can afford a blind bag.
				if (rareBagCost != 0 && rareBalance >= rareBagCost)
				{
					return true;
				}

				break;

			case eCTAType.LOOT_BAG_EPIC:
				// Only show notification when viewing the store.
				if (!Main.UIManager.IsPageActive(cPage.ePage.STORE_SCREEN))
				{
					return false;
				}

				// Get stats.
				int epicBalance = Main.Coins.BalanceToReport;
				int epicBagCost = Main.GameManager.m_EconomyData.GetBlindBagCost(eLootBagRarity.EPIC);

				// Active check, show if we can afford a blind bag.
				if (epicBagCost != 0 && epicBalance >= epicBagCost)
				{
					return true;
				}

				break;
		}

		return false;
	}

	/// <summary>
	/// Gets the shop target amount.
	/// </summary>
	/// <returns>The shop target amount.</returns>
	private int GetShopTargetAmount()
	{
		return Main.GameManager.m_EconomyData.GetBlindBagCost(m_TargetBlindLootBag);
	}

	/// <summary>
	/// Calculate next loot bag, it resets it back to start of queue.
	/// </summary>
	public void WorkOutNextLootBag()
	{
		// NOT_SET stays only when every bag is affordable, which the shop badge then hides through
		// a zero cost.
		m_TargetBlindLootBag = eLootBagRarity.NOT_SET;
		int balance = Main.Coins.BalanceToReport;

		// Finds the cheapest rarity in order 0 to 2 the player cannot yet afford, so the badge
		// tracks the next goal; for example a balance of 150 with costs 100, 300 and 900 targets
		// rarity 1.
		for (int i = 0; i < 3; i++)
		{
			if (balance < Main.GameManager.m_EconomyData.GetBlindBagCost((eLootBagRarity)i))
			{
				m_TargetBlindLootBag = (eLootBagRarity)i;
				break;
			}
		}
	}

	#endregion

	#region DELEGATES

	/// <summary>
	/// Fires when balance changed.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="value">Value.</param>
	private void onBalanceChanged(cCurrencyDealer.EventType eventType, int value)
	{
		UpdateNotifications();
	}

	#endregion
}
