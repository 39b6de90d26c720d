/*
 * Shows one character in the selection list: rarity, location, speech or loot slots, lock state,
 * purchase and select buttons, and a live model. ChangeCharacter must run first. It binds a
 * cCharacterData by order index, replaces template materials with environment or achievement ones,
 * sets loot icons, and instantiates the model, caching its Animation and cCharacter. Refresh then
 * reads save data and the store's selected ID to set visibility, emissive and greyscale, and calls
 * DoAnimation. DoAnimation compares against m_LastSelected so the confirm clip plays only when the
 * character has just become selected. The BuyLootItem overloads spend coins to unlock loot slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ElneRex.Store;
using I2.Loc;

public class cCharacterPanel : MonoBehaviour
{
    [Serializable]
    public struct sCharacterLootItem
    {
        public Image m_UnlockedImage;
        /// <summary>
        /// Shown while the slot's item is still locked; its sprite is set to the same icon as the
        /// unlocked image.
        /// </summary>
        public cNormalisedImage m_LockedImage;
    }

	[HideInInspector]
	public cCharacterData m_Character = null;

    [Header("Selection Panels")]
    [SerializeField]
    private GameObject m_UnselectedHolder;
    [SerializeField]
    private GameObject m_SelectedHolder;
	public RectTransform m_RectTransform;

	[Header("Location")]
	[SerializeField]
	private TextMeshProUGUI m_LocationText;

	[Header("Speech")]
	[SerializeField]
	private GameObject m_SpeechHolder;
	[SerializeField]
	private TextMeshProUGUI m_SpeechText;

	[Header("Loot")]
	[SerializeField]
	private GameObject m_LootHolder;
    [SerializeField]
    private sCharacterLootItem[] m_LootItems;
    
    [Header("Character")]
	[SerializeField]
	private TextMeshProUGUI m_NameText;
    [SerializeField]
    private GameObject m_LockHolder;
    [SerializeField]
    private Transform m_CharacterHolder;

    [Header("Rarity Holders")]
    [SerializeField]
    private GameObject[] m_RarityHolders;

	[Header("Buttons")]
	[SerializeField]
	private cStoreItemIAP m_PurchaseButton;
    [SerializeField]
    private GameObject m_PurchaseItemButton;
	[SerializeField]
	private TextMeshProUGUI m_PurchaseItemText;
	[SerializeField]
	private GameObject m_SelectButton;
	[SerializeField]
	private GameObject m_SelectedImage;

	[Header("Materials to swap")]
	[SerializeField]
	private Material m_UIPanelMaterial;
	[SerializeField]
	private Material m_UIInsetMaterial;
	[SerializeField]
	private Material m_UISpaceUnmaskedMaterial;

	[Header("Achievement Materials")]
	[SerializeField]
	private Material m_UIAchievementPanelMaterial;
	[SerializeField]
	private Material m_UIAchievementInsetMaterial;
	[SerializeField]
	private Material m_UIAchievementSpaceUnmaskedMaterial;

	[Header("Animations")]
	[SerializeField]
	private AnimationClip m_SelectConfirmAnimClip;
	[SerializeField]
	private AnimationClip m_ResetAnimClip;
	[SerializeField]
	private AnimationClip m_IdleAnimClip;

	[SerializeField]
	private TextMeshProUGUI[] m_TextsToUpdate;

    private GameObject m_CharacterObject = null;
    private Animation m_CharacterAnimation = null;
	private cCharacter m_CharacterScript;
	/// <summary>
	/// Whether this character was the store's selected item at the last ChangeCharacter or
	/// DoAnimation; it is used to detect a new selection.
	/// </summary>
	private bool m_LastSelected;

	public void Refresh()
    {
        if (m_Character == null)
        {
            return;
        }

        int nNumOfLootItems = m_Character.m_CharacterLootItems.Length;
		// Selection is decided by comparing the store's selected item ID with this character's
		// m_SoomlaID.
		bool isCurrentlySelectedCharacter = string.Compare(Main.Characters.SelectedItem, m_Character.m_SoomlaID) == 0;
        bool isCharacterUnlocked = m_Character.m_Unlocked;

        m_SelectedHolder.SetActive(isCurrentlySelectedCharacter);
        m_UnselectedHolder.SetActive(!isCurrentlySelectedCharacter);

        // Hidden by default and shown if any slot can be bought. The price comes from the
        // character's rarity, so every slot shows the same cost.
        m_PurchaseItemButton.SetActive(false);
        // Slot states are shown only for locked characters. For unlocked characters every existing
        // slot shows its unlocked image, and slots at or past the character's item count show
        // neither image.
        for (int i = 0; i < cGlobalData.NUM_LOOT_ITEMS; i++)
        {
            if (i < nNumOfLootItems && !isCharacterUnlocked)
            {
                bool isLootItemUnlocked = Main.SaveDataPlayer.IsCharacterLootItemUnlocked(m_Character.m_Index, i);
                bool canBuyLootItem = CanBuyLootItem(i);
                if (canBuyLootItem)
                {
                    cEconomyData.cLootItemData lootItemData = Main.GameManager.m_EconomyData.GetLootItemData(m_Character.m_Rarity);
                    m_PurchaseItemButton.SetActive(true);
                    m_PurchaseItemText.SetText("{0}", lootItemData.m_BuyCost);
                }
                m_LootItems[i].m_LockedImage.gameObject.SetActive(!isLootItemUnlocked);
                m_LootItems[i].m_UnlockedImage.gameObject.SetActive(isLootItemUnlocked);
            }
            else
            {
                m_LootItems[i].m_LockedImage.gameObject.SetActive(false);
                m_LootItems[i].m_UnlockedImage.gameObject.SetActive(i < nNumOfLootItems);
            }
        }

        m_LockHolder.SetActive(!isCharacterUnlocked);
		// Locked characters get the locked emissive colour and greyscale 0; unlocked ones get the
		// unlocked colour and 1.
		m_CharacterScript.SetEmissive(!isCharacterUnlocked ? m_Character.m_EmissiveLockedColour : m_Character.m_EmissiveUnlockedColour);
		m_CharacterScript.SetGreyscale(!isCharacterUnlocked ? 0.0f : 1.0f);

		UpdateTexts();

        // The purchase button appears only for locked characters that are neither default-unlocked
        // nor achievement-unlocked. Unlocked characters show Select, or the Selected image if they
        // are the current choice.
        if (!isCharacterUnlocked)
        {
			bool isPurchasable = !m_Character.m_DefaultUnlocked;
			if (m_Character.m_AchievementUnlocked)
			{
				isPurchasable = false;
			}
			m_PurchaseButton.gameObject.SetActive(isPurchasable);
			m_SelectButton.SetActive(false);
			m_SelectedImage.SetActive(false);
		}
		else
		{
			m_PurchaseButton.gameObject.SetActive(false);
			m_SelectButton.SetActive(!isCurrentlySelectedCharacter);
			m_SelectedImage.SetActive(isCurrentlySelectedCharacter);
		}
		// The purchase button's ID is set whether or not the button is visible.
		m_PurchaseButton.SetSoomlaID(m_Character.m_SoomlaID);

		DoAnimation();
	}

	public void ChangeCharacter(int nIndex)
	{
		// Index into the ordered character list; cCharacterScreen passes each panel's position in
		// that list.
		m_Character = Main.CharacterManager.m_OrderedCharacters[nIndex];

		// Materials are matched by reference against the three template materials. An image that
		// has already been swapped no longer matches, so a later call leaves it as it is.
		List<cNormalisedImage> allNormalisedImages = new List<cNormalisedImage>();
		GetComponentsInChildren<cNormalisedImage>(true, allNormalisedImages);
		int nNumOfImages = allNormalisedImages.Count;
		for (int i = 0; i < nNumOfImages; i++)
        {
			if (allNormalisedImages[i].material == m_UIPanelMaterial)
			{
				if (m_Character.m_AchievementUnlocked)
				{
					allNormalisedImages[i].material = m_UIAchievementPanelMaterial;
				}
				else
				{
					allNormalisedImages[i].material = m_Character.m_Environment.m_UIPanelMaterial;
				}
			}
			else if (allNormalisedImages[i].material == m_UIInsetMaterial)
			{
				if (m_Character.m_AchievementUnlocked)
				{
					allNormalisedImages[i].material = m_UIAchievementInsetMaterial;
				}
				else
				{
					allNormalisedImages[i].material = m_Character.m_Environment.m_UIInsetMaterial;
				}
			}
			else if (allNormalisedImages[i].material == m_UISpaceUnmaskedMaterial)
			{
				if (m_Character.m_AchievementUnlocked)
				{
					allNormalisedImages[i].material = m_UIAchievementSpaceUnmaskedMaterial;
				}
				else
				{
					allNormalisedImages[i].material = m_Character.m_Environment.m_UISpaceUnmaskedMaterial;
				}
			}
        }

        // Holder i is active only when the rarity's int value equals i.
        for (int i = 0; i < m_RarityHolders.Length; i++)
        {
            m_RarityHolders[i].SetActive(m_Character.m_Rarity == (eCharacterRarity)i);
        }

		// Characters with no loot items show the speech bubble; others show the loot row.
		m_SpeechHolder.SetActive(m_Character.m_CharacterLootItems.Length <= 0);
		m_LootHolder.SetActive(m_Character.m_CharacterLootItems.Length > 0);
		for (int i = 0; i < cGlobalData.NUM_LOOT_ITEMS; i++)
		{
			int nNumOfLootItemsToBuy = m_Character.m_CharacterLootItems.Length;
			if (i < nNumOfLootItemsToBuy)
			{
				m_LootItems[i].m_LockedImage.sprite = m_Character.m_CharacterLootItems[i].m_Icon;
				m_LootItems[i].m_UnlockedImage.sprite = m_Character.m_CharacterLootItems[i].m_Icon;
			}
		}

		// The previous model is destroyed before the new one is made, so each panel holds only one
		// model.
		if (m_CharacterObject != null)
		{
			Destroy(m_CharacterObject);
		}
        UpdateTexts();

		m_CharacterObject = Instantiate(m_Character.m_CharacterPrefab, m_CharacterHolder);
		// The model takes the holder's layer throughout, so it renders with the rest of the panel.
		cGlobalData.SetLayerRecursively(m_CharacterObject.transform, m_CharacterHolder.gameObject.layer);
		m_CharacterAnimation = m_CharacterObject.GetComponentInChildren<Animation>(true);
		m_CharacterScript = m_CharacterObject.GetComponentInChildren<cCharacter>(true);
        m_CharacterScript.Init();
        m_CharacterScript.DisableLighting();
		// Seeding this stops the first DoAnimation from treating an already-selected character as
		// newly selected.
		m_LastSelected = string.Compare(Main.Characters.SelectedItem, m_Character.m_SoomlaID) == 0;
    }

	public void DoAnimation()
	{
		bool isCurrentlySelectedCharacter = string.Compare(Main.Characters.SelectedItem, m_Character.m_SoomlaID) == 0;
		bool isNewlySelectedCharacter = !m_LastSelected && isCurrentlySelectedCharacter;
		bool isCharacterUnlocked = m_Character.m_Unlocked;
        // Not newly selected: unlocked characters loop the idle clip; locked ones are posed at
        // frame 0 of the reset clip and stopped.
        if (!isNewlySelectedCharacter)
		{
			if (isCharacterUnlocked)
			{
				m_CharacterAnimation.Stop();
				m_CharacterAnimation.clip = m_IdleAnimClip;
				m_CharacterAnimation.Play();
				m_CharacterAnimation.enabled = false;
				m_CharacterAnimation.enabled = true;
			}
			else
			{
				m_ResetAnimClip.SampleAnimation(m_CharacterAnimation.gameObject, 0.0f);
				m_CharacterAnimation.Stop();
			}
		}
		else
		{
			// Newly selected: the confirm clip plays once, with idle queued to follow it.
			m_CharacterAnimation.clip = m_SelectConfirmAnimClip;
			m_CharacterAnimation.Play();
			m_CharacterAnimation.PlayQueued(m_IdleAnimClip.name);
			m_CharacterAnimation.enabled = false;
			m_CharacterAnimation.enabled = true;
		}
		// Remembered so the confirm clip does not replay on the next Refresh.
		m_LastSelected = isCurrentlySelectedCharacter;
	}

	/// <summary>
	/// Already-unlocked slots are never buyable. LAST_ONLY allows a slot only when every other slot
	/// up to NUM_LOOT_ITEMS is unlocked: with slots 0 and 1 unlocked, slot 2 qualifies, but with
	/// only slot 0 unlocked, none do. ALL allows any locked slot, and any other buy type allows
	/// none.
	/// </summary>
	private bool CanBuyLootItem(int nIndex)
	{
		bool isLootItemUnlocked = Main.SaveDataPlayer.IsCharacterLootItemUnlocked(m_Character.m_Index, nIndex);
		if (isLootItemUnlocked)
		{
			return false;
		}

		bool canBuyLootItem = false;
		switch (Main.GameManager.m_EconomyData.m_LootItemBuyType)
        {
			case eLootItemBuyType.LAST_ONLY:
                for (int j = 0; j < cGlobalData.NUM_LOOT_ITEMS; j++)
                {
                    if ((nIndex != j) && !Main.SaveDataPlayer.IsCharacterLootItemUnlocked(m_Character.m_Index, j))
                    {
                        return false;
                    }
                }
                canBuyLootItem = true;
                break;
			case eLootItemBuyType.ALL:
				canBuyLootItem = true;
				break;
        }
		return canBuyLootItem;
	}

	/// <summary>
	/// Unlocks the slot the caller gives, without checking CanBuyLootItem. The save is written
	/// before the coins are drawn, then Refresh updates the buttons and images.
	/// </summary>
	public void BuyLootItem(int nIndex)
	{
        cEconomyData.cLootItemData lootItemData = Main.GameManager.m_EconomyData.GetLootItemData(m_Character.m_Rarity);
		// A balance equal to the cost is enough.
		if (Main.Coins.PersistedBalance >= lootItemData.m_BuyCost)
		{
			Main.SaveDataPlayer.SetCharacterLootItemUnlocked(m_Character.m_Index, nIndex, true);
			Main.CharacterManager.CharacterItemUnlocked(m_Character.m_Index);

			Main.Coins.Draw(lootItemData.m_BuyCost, "CharacterLootItem");

			Refresh();

			//Game Analytics
			GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "FreeItem", 1.0f, "Purchase", Main.CharacterManager.GetCharacterItemName(m_Character.m_Index, nIndex), null);
			Main.AnalyticsManager.VirtualPurchase("Coins", lootItemData.m_BuyCost, "LootItem", m_Character.name + " - " + nIndex.ToString(), null, null);
		}
		else
		{
			// Too few coins leaves the state unchanged and only asks the popup manager for the
			// not-enough-coins popup.
			Main.PopupManager.TryShowPopup(cPopupManager.ePopup.NOT_ENOUGH_COINS, false, false, false);
		}
	}

	/// <summary>
	/// Like the indexed overload, but takes the first slot in m_LootItems order that CanBuyLootItem
	/// allows. This is what the screen's buy button calls.
	/// </summary>
	public void BuyLootItem()
	{
		cEconomyData.cLootItemData lootItemData = Main.GameManager.m_EconomyData.GetLootItemData(m_Character.m_Rarity);
		if(Main.Coins.PersistedBalance >= lootItemData.m_BuyCost)
		{
			int nItemToUnlock = 0;
			for (int i = 0; i < m_LootItems.Length; i++)
			{
				if (CanBuyLootItem(i))
				{
					nItemToUnlock = i;
					break;
				}
			}

			Main.SaveDataPlayer.SetCharacterLootItemUnlocked(m_Character.m_Index, nItemToUnlock, true);
			Main.CharacterManager.CharacterItemUnlocked(m_Character.m_Index);

			Main.Coins.Draw(lootItemData.m_BuyCost, "CharacterLootItem");

			Refresh();

			//Game Analytics
			GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "FreeItem", 1.0f, "Purchase", Main.CharacterManager.GetCharacterItemName(m_Character.m_Index, nItemToUnlock), null);
			Main.AnalyticsManager.VirtualPurchase("Coins", lootItemData.m_BuyCost, "LootItem", m_Character.name + " - " + nItemToUnlock.ToString(), null, null);
		}
		else
		{
			Main.PopupManager.TryShowPopup(cPopupManager.ePopup.NOT_ENOUGH_COINS, false, false, false);
		}
	}

	public bool IsUnlocked()
	{
		return m_Character.m_Unlocked;
	}

	/// <summary>
	/// Location shows the achievement label or the environment name. Speech is chosen by unlocked
	/// state and then by default or achievement unlock. If neither flag is set, the speech text
	/// keeps its previous content.
	/// </summary>
	private void UpdateTexts()
    {
		m_NameText.gameObject.SetActive(false);
		m_SpeechText.gameObject.SetActive(false);
		m_LocationText.gameObject.SetActive(false);

		m_NameText.SetText(m_Character.GetCharacterName());

		if (m_Character.m_AchievementUnlocked)
		{
			m_LocationText.SetText(ScriptLocalization.UI_CharacterSelect.AchievementLocation);
		}
		else
		{
			m_LocationText.SetText(m_Character.m_Environment.GetName());
		}

		if (m_Character.m_Unlocked)
		{
			if (m_Character.m_DefaultUnlocked)
			{
				m_SpeechText.SetText(m_Character.m_Environment.GetDefaultCharacterUnlockedText());
			}
			else if (m_Character.m_AchievementUnlocked)
			{
				m_SpeechText.SetText(ScriptLocalization.UI_CharacterSelect.UnlockedViaAchievements);
			}
		}
		else
		{
			if (m_Character.m_DefaultUnlocked)
			{
				m_SpeechText.SetText(m_Character.m_Environment.GetDefaultCharacterLockedText());
			}
			else if (m_Character.m_AchievementUnlocked)
			{
				m_SpeechText.SetText(ScriptLocalization.UI_CharacterSelect.LockedViaAchievements);
			}
		}
		m_SpeechText.gameObject.SetActive(true);
		m_NameText.gameObject.SetActive(true);
		m_LocationText.gameObject.SetActive(true);
	}
}
