/*
 * Sells one kind of blind loot bag for coins through a button. The bag kind picks its cost from
 * the game's economy data, and the same fields feed both the price text and the charge, so the
 * displayed price matches what is taken. A purchase first checks the persisted coin balance. With
 * enough coins it opens and sets up the loot bag results popup, draws the coins, and records the
 * sale in analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace ElneRex.Store {
public class cStoreItemNormal : MonoBehaviour
{
    [Header("UI")]
    public eStoreItem m_StoreItem;
    public TextMeshProUGUI m_ItemPrice;

    void Awake()
    {
        Button iapButton = GetComponent<Button>();
        if (iapButton)
        {
            // The click listener and ButtonPressed both lead to PurchaseItem.
            iapButton.onClick.AddListener(PurchaseItem);
        }
        else
        {
            Debug.LogError("Missing button component on " + gameObject.name, gameObject);
        }
    }

    void Start()
    {
        Refresh();
    }

    public virtual void PurchaseItem()
    {
        switch (m_StoreItem)
        {
            case eStoreItem.COMMON_BAG: BuyBag(eLootBagRarity.COMMON, Main.GameManager.m_EconomyData.m_CommonBlindBagCost, "Common Blind Bag"); break;
            case eStoreItem.RARE_BAG: BuyBag(eLootBagRarity.RARE, Main.GameManager.m_EconomyData.m_RareBlindBagCost, "Rare Blind Bag"); break;
            case eStoreItem.EPIC_BAG: BuyBag(eLootBagRarity.EPIC, Main.GameManager.m_EconomyData.m_EpicBlindBagCost, "Epic Blind Bag"); break;
        }
    }

    private void UpdateTextFields()
    {
		switch (m_StoreItem)
        {
			// "{0}" is a TextMeshPro format slot that is filled with the cost.
			case eStoreItem.COMMON_BAG: m_ItemPrice.SetText("{0}", Main.GameManager.m_EconomyData.m_CommonBlindBagCost); break;
			case eStoreItem.RARE_BAG: m_ItemPrice.SetText("{0}", Main.GameManager.m_EconomyData.m_RareBlindBagCost); break;
			case eStoreItem.EPIC_BAG: m_ItemPrice.SetText("{0}", Main.GameManager.m_EconomyData.m_EpicBlindBagCost); break;
        }
    }

    /// <summary>
    /// With the coins in the balance, opens the results popup, takes the coins and reports
    /// analytics; without them, shows the not-enough-coins popup.
    /// </summary>
    private void BuyBag(eLootBagRarity rarity, int nCost, string why)
    {
        // Checks against the persisted balance; for example, with 90 coins and a cost of 100 the
        // popup appears and nothing is taken.
        if (Main.Coins.PersistedBalance < nCost)
        {
            Main.PopupManager.TryShowPopup(cPopupManager.ePopup.NOT_ENOUGH_COINS, false, false, false);
            return;
        }

        // The popup is shown and set up with the bag's rarity and the economy data's reward and
        // clue settings before any coins are drawn.
        Main.PopupManager.TryShowPopup(cPopupManager.ePopup.LOOT_BAG_RESULTS, true, false, true);
        Main.LootBagResultsPopup.SetupLootBag(eLootBagType.BLIND_BAG, eEnvironment.NOT_SET, rarity, Main.GameManager.m_EconomyData.m_BlindBagForceReward, Main.GameManager.m_EconomyData.m_BlindBagCanGiveClue, false);

        // The bag label passed in as why, for example "Common Blind Bag", goes with the draw as
        // its reason.
        Main.Coins.Draw(nCost, why);
        Main.AnalyticsManager.VirtualPurchase("Coins", nCost, "LootBag", rarity.ToString());
        // Records one loot bag gained as a source resource event, tagged with the rarity.
        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "LootBag", 1f, "Purchase", rarity.ToString());
    }

    /// <summary>
    /// Used by the unity event trigger on the item button
    /// </summary>
    public void ButtonPressed()
    {
        PurchaseItem();
    }

    public void Refresh()
    {
        UpdateTextFields();
    }

    public enum eStoreItem
    {
        NOT_SET,
        COMMON_BAG,
        RARE_BAG,
        EPIC_BAG
    }
}
}
