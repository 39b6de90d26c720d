/*
 * Handles the loot bag slot buttons. A bag whose timer has run out opens into the results popup,
 * bumps the reward counters, clears the slot and resets the screen timer. A bag still counting
 * down starts a rewarded video instead. VideoWatched then passes the remembered slot to the
 * manager. Registers itself as Main.LootBagScreen on awake.
 */
using UnityEngine;

public class cLootBagInteractableScreen : MonoBehaviour, IAwake
{
    public cLootBagScreen m_LootBagScreen;

    private int m_VideoWatchLootBagSlot;

    public void OnAwake()
    {
        Main.LootBagScreen = this;
    }

    public void OpenLootBag(cButton button)
    {
        // This assumes the slot buttons are consecutive enum values, with slot 0 at OPEN_LOOT_BAG_1.
        int lootBagSlot = button.m_Button - cButton.eButton.OPEN_LOOT_BAG_1;
        cLootBagManager.cLootBag lootBag = Main.LootBagManager.GetLootBag(lootBagSlot);
        // Slots with no bag do nothing.
        if(lootBag.m_Rarity != eLootBagRarity.NOT_SET)
        {
            if(lootBag.m_Timer <= 0)
            {
                // Only the player's first ever bag opening logs the FTUE start event.
                if(Main.SaveDataPlayer.GetLootBagRewardsReceived() == 0)
                {
				    Main.AnalyticsManager.LogFTUE("FTUE:OpenLootBag:Start", -1);
                }

                Main.PopupManager.TryShowPopup(cPopupManager.ePopup.LOOT_BAG_RESULTS, true, false, true);
                Main.LootBagResultsPopup.SetupLootBag(eLootBagType.FIND_THE_ROBBER, lootBag.m_Environment, lootBag.m_Rarity, Main.GameManager.m_EconomyData.m_FindTheRobberForceReward, Main.GameManager.m_EconomyData.m_FindTheRobberCanGiveClue, false);

                Main.SaveDataPlayer.IncrementLootBagRarityRewardsReceived(lootBag.m_Rarity);
                Main.SaveDataPlayer.IncrementLootBagRewardsReceived();

				Main.UserNotificationRules.SetLootBagOpened();

                Main.LootBagManager.LootBagOpened(lootBagSlot);

                m_LootBagScreen.ResetTimer();
            }
            else
            {
                // Remembered because VideoWatched takes no slot argument and uses this one when
                // the video completes.
                m_VideoWatchLootBagSlot = lootBagSlot;
                Main.VideoAdsManager.AttemptToWatchVideo(cVideoAdsManager.eAdType.LOOT_BAG_TIMER_REDUCE);
            }
        }
    }

    public void VideoWatched()
    {
        Main.LootBagManager.VideoWatched(m_VideoWatchLootBagSlot);
        m_LootBagScreen.ResetTimer();
    }
}
