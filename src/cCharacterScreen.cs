/*
 * Builds the scrolling character list. The template panel becomes the first row and clones fill
 * the rest, stacked downward and registered with the scroll element activator. Each panel is bound
 * to a character by order index. Store selection events then refresh the old and new selected
 * panels and the unlocked count, but only while the screen is open. OnEnable refreshes everything
 * and jumps the scroll to the selected character. The button handlers find their panel by
 * searching the pressed button's parents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElneRex.Store;
using TMPro;
using I2.Loc;

public class cCharacterScreen : MonoBehaviour, IAwake
{
	public cCharacterPanel m_CharacterTemplate;
	public Transform m_CharacterPanelParent;

	[SerializeField]
	private TextMeshProUGUI m_CountText;

	private List<cCharacterPanel> m_CharacterPanels;

	private cCharacterPanel m_SelectedPanel;

    public cScrollElementActivator m_ContentHandler;

    public void OnAwake()
    {
		int nNumOfCharacters = Main.CharacterManager.GetNumOfCharacters();
		m_CharacterPanels = new List<cCharacterPanel>(nNumOfCharacters);

        // Content height is count × template height; for example, 20 characters at 300 units make
        // 6000.
        m_ContentHandler.m_HolderList.Clear();
        m_ContentHandler.m_HolderList.Capacity = nNumOfCharacters;
        m_ContentHandler.m_fElementSize = m_CharacterTemplate.m_RectTransform.rect.height;
        m_ContentHandler.m_ScrollView.m_ContentRectTrans.sizeDelta = new Vector2(0.0f, nNumOfCharacters * m_ContentHandler.m_fElementSize);

        for (int i = 0; i < nNumOfCharacters; i++)
        {
            cCharacterPanel characterPanel = null;
            // Index 0 reuses the template itself, so the template becomes the first row.
            if (i > 0)
            {
                characterPanel = Instantiate(m_CharacterTemplate, m_CharacterPanelParent, false);
            }
            else
            {
                characterPanel = m_CharacterTemplate;
            }

            // Each row sits one panel height below the last: with a 300-unit panel, row 3 is at y
            // = -900.
            characterPanel.m_RectTransform.anchoredPosition = new Vector2(0.0f, -(i * characterPanel.m_RectTransform.rect.height));

            m_ContentHandler.m_HolderList.Add(characterPanel);

            m_CharacterPanels.Add(characterPanel);
		}

		// Characters are bound only after every panel exists. m_SelectedPanel is set to the panel
		// of the store's current selection.
		for (int i = 0; i < nNumOfCharacters; i++)
		{
            m_CharacterPanels[i].ChangeCharacter(i);

			if (Main.Characters.SelectedItem == m_CharacterPanels[i].m_Character.m_SoomlaID)
			{
				m_SelectedPanel = m_CharacterPanels[i];
			}
		}
		Main.Characters.Subscribe(OnCharacterStoreEvent);

		Main.CharacterScreen = this;
	}

	void OnEnable()
	{
		RefreshPanels();

        string currentCharacterSoomlaID = Main.Characters.SelectedItem;
        // m_Order is used as the scroll index, as it is as the panel index in
        // OnCharacterStoreEvent. Both line up with the panels only while m_Order matches the
        // character's position in m_OrderedCharacters.
        int currentCharacterIndex = Main.CharacterManager.GetCharacterWithSoomlaID(currentCharacterSoomlaID).m_Order;
        m_ContentHandler.m_ScrollView.ScrollToIndexInstantly(currentCharacterIndex);
    }

	private void OnCharacterStoreEvent(cSingleSelectionCategory.EventType eventType, string itemId)
	{
		int nIndex = Main.CharacterManager.GetCharacterWithSoomlaID(itemId).m_Order;
		cCharacterPanel characterPanel = m_CharacterPanels[nIndex];
		// While the screen is closed, refreshes are skipped; OnEnable refreshes all panels when it
		// opens.
		bool panelIsOpen = gameObject.activeInHierarchy;

		if (eventType == cSingleSelectionCategory.EventType.ALREADY_SELECTED || eventType == cSingleSelectionCategory.EventType.NEWLY_SELECTED)
		{
			// The previously selected panel is refreshed so it drops its selected state before the
			// new panel is recorded.
			if (m_SelectedPanel != null)
			{
				if (panelIsOpen)
				{
					m_SelectedPanel.Refresh();
				}
			}
			m_SelectedPanel = characterPanel;
		}

		if (panelIsOpen)
		{
			characterPanel.Refresh();

			UpdateCount();
		}
	}

	public void PurchaseCharacter(cButton button)
	{
		// A button with no cCharacterPanel above it is ignored.
		cCharacterPanel characterPanel = button.GetComponentInParent<cCharacterPanel>();
		if (characterPanel != null)
		{
			Main.CharacterManager.PurchaseCharacter(characterPanel.m_Character.m_SoomlaID, true);
		}
	}

	public void PickCharacter(cButton button)
	{
		cCharacterPanel characterPanel = button.GetComponentInParent<cCharacterPanel>();
		if (characterPanel != null)
		{
			Main.Characters.Select(characterPanel.m_Character.m_SoomlaID);
		}
	}

	public void BuyLootItem(cButton button)
	{
		cCharacterPanel characterPanel = button.GetComponentInParent<cCharacterPanel>();
		if (characterPanel != null)
		{
			characterPanel.BuyLootItem();
		}
	}

    public void RefreshPanels()
    {
		int nNumOfCharacterPanels = m_CharacterPanels.Count;
		for (int i = 0; i < nNumOfCharacterPanels; i++)
        {
            m_CharacterPanels[i].Refresh();
        }
		UpdateCount();
    }

	/// <summary>
	/// Counts unlocked characters across all panels and shows "unlocked/total".
	/// </summary>
	public void UpdateCount()
	{
		int nNumOfUnlocked = 0;
		int nNumOfCharacterPanels = m_CharacterPanels.Count;
		for (int i = 0; i < nNumOfCharacterPanels; i++)
		{
			if (m_CharacterPanels[i].IsUnlocked())
			{
				nNumOfUnlocked++;
			}
		}

		m_CountText.SetText("{0}/{1}", nNumOfUnlocked, nNumOfCharacterPanels);
	}
}
