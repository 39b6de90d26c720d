/*
 * Decides when the game asks for notification permission by setting a one-shot flag when loot bags
 * are opened or free gifts are given. Opening a loot bag sets it at most once per calendar day,
 * and never in the session of the loot bag tutorial. Free gifts set it after a count read from
 * game data, moving along that list of counts. The first check for a first or repeat request uses
 * up the flag, and scheduling is passed on to the loot bag and game managers.
 */
using UnityEngine;
using ElneRex;
using ElneRex.Store;
using System;

/// <summary>
/// Rules pertaining to this game for when and why to ask for notifications.
/// </summary>
public sealed class cLocalNotificationRules : cLocalNotificationManagerRules
{
    const string m_FreeGiftIndexKey = "pref_notif_Index";
    const string m_FreeGiftCounterKey = "pref_free_gift_counter";
    const string m_LootBagOpenedDay = "pref_loot_bag_day";
    private bool m_QueuePopup = false;

    void Awake()
    {
        // Registers this object as the game's notification rules in Awake.
        Main.UserNotificationRules = this;
    }

    public override void SetupRules()
    {
        // Both values are reset only when the index key is missing, so an existing counter is
        // kept.
        if (PlayerPrefs.HasKey(m_FreeGiftIndexKey) == false)
        {
            PlayerPrefs.SetInt(m_FreeGiftIndexKey, 0);
            PlayerPrefs.SetInt(m_FreeGiftCounterKey, 0);
        }
    }

    public override bool PassRulesForFirstRequest()
    {
        if (m_QueuePopup)
        {
            // Used up on read, so each queued request passes exactly one check.
            m_QueuePopup = false;
            return true;
        }

        return false;
    }

    public override bool PassRulesForReRequest()
    {
        return PassRulesForFirstRequest();
    }

    public void SetLootBagOpened()
    {
        if (Main.SaveDataPlayer.IsSameSessionAsLootBagTutorial())
        {
            return;
        }

        string day = Main.SaveDataPlayer.GetTimeStampLootBag();
        bool newDay = false;

        // With no stored stamp, the opening counts as a new day.
        if (day == null)
        {
            newDay = true;
        }
        else
        {
            // Compares local calendar dates, so bags opened at 23:59 and at 00:01 count as
            // different days.
            DateTime lastOpened = DateTime.Parse(day);
            DateTime now = DateTime.Now;
            if (lastOpened.Date != now.Date)
            {
                newDay = true;
            }
        }

        if (newDay)
        {
            Main.SaveDataPlayer.CreateTimeStampLootBag();
            m_QueuePopup = true;
        }
    }

    public void SetFreeGiftGiven()
    {
        int index = PlayerPrefs.GetInt(m_FreeGiftIndexKey, 0);
        int counter = PlayerPrefs.GetInt(m_FreeGiftCounterKey, 0);

        counter++;
        // The index stops at the last entry, so the last count repeats; for example, with counts
        // {3, 5} the request is queued after the 3rd gift, then after every 5 more.
        if (index >= Main.GameManager.m_GameData.m_GiftsBetweenNotificationRequests.Length)
        {
            index = Main.GameManager.m_GameData.m_GiftsBetweenNotificationRequests.Length - 1;
        }

        int request = Main.GameManager.m_GameData.m_GiftsBetweenNotificationRequests[index];

        if (counter >= request)
        {
            m_QueuePopup = true;
            counter = 0;
            index++;
        }
        else
        {
            // A gift that does not reach the count also clears a flag set earlier, including one
            // set by a loot bag.
            m_QueuePopup = false;
        }
        
        PlayerPrefs.SetInt(m_FreeGiftCounterKey, counter);
        PlayerPrefs.SetInt(m_FreeGiftIndexKey, index);
        // The counter and index are saved after each gift.
        PlayerPrefs.Save();
    }

    public override void ScheduleNotifications()
    {
        if (Main.LootBagManager != null)
        {
            Main.LootBagManager.ScheduleNotifications();
        }

        if (Main.GameManager != null)
        {
            Main.GameManager.ScheduleNotifications();
        }
    }
}
