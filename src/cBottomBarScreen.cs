/*
 * Highlights the bottom-bar button of the current page by swapping between a selected and a
 * deselected material. OnAwake caches every button's child images, builds a lookup from page value
 * to button, applies the starting page and registers the screen as Main.BottomBarScreen, where
 * tabs call it. PageChanged moves the selected material between buttons. PageSelected and
 * PageDeselected only change non-current buttons, as pressed feedback. A parent cPage override
 * switches raycast hits on or off for all cached images.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class cBottomBarScreen : MonoBehaviour, IAwake
{
	[Serializable]
	public class cBottomBarButton
	{
		/// <summary>
		/// Filled in OnAwake with every Image under the button, inactive ones included.
		/// </summary>
		[HideInInspector]
		public Image[] m_RaycastTargets;

		public cPage.ePage m_Page;

		public Button m_Button;
		public Image m_Image;
	}

	public cBottomBarButton[] m_AllBottomBarButtons;

	public cPage.ePage m_StartingPage;

    public Material m_DeselectedMaterial;
    public Material m_SelectedMaterial;

	/// <summary>
	/// Keyed by the page enum cast to int. Dictionary.Add throws if two buttons share a page.
	/// </summary>
	private Dictionary<int, cBottomBarButton> m_BottomBarButtons;
	private cPage.ePage m_CurrentPage;

	public void OnAwake()
	{
		cPage page = GetComponentInParent<cPage>();
		if (page != null)
		{
			page.SetButtonsInteractable(true);
			page.m_OnButtonInteractableOverride += ButtonInteractableOverrideMethod;
		}

		int nNumOfButtons = m_AllBottomBarButtons.Length;
		m_BottomBarButtons = new Dictionary<int, cBottomBarButton>(nNumOfButtons);
		for (int i = 0; i < nNumOfButtons; i++)
		{
			m_AllBottomBarButtons[i].m_RaycastTargets = m_AllBottomBarButtons[i].m_Button.GetComponentsInChildren<Image>(true);
			m_BottomBarButtons.Add((int)m_AllBottomBarButtons[i].m_Page, m_AllBottomBarButtons[i]);
		}

		// The enum's default value means "no starting page". Because m_CurrentPage also starts at
		// that default, PageChanged would return early for it anyway.
		if (m_StartingPage != default(cPage.ePage))
		{
			PageChanged(m_StartingPage);
		}

		Main.BottomBarScreen = this;
	}

	public void PageChanged(cPage.ePage page)
	{
		if (!m_BottomBarButtons.ContainsKey((int)page))
		{
			return;
		}

		if (m_CurrentPage == page)
		{
			return;
		}

		// On the first change m_CurrentPage may still be the default value, which may have no
		// button.
		if (m_BottomBarButtons.ContainsKey((int)m_CurrentPage))
		{
			m_BottomBarButtons[(int)m_CurrentPage].m_Image.material = m_DeselectedMaterial;
		}
		m_BottomBarButtons[(int)page].m_Image.material = m_SelectedMaterial;

		m_CurrentPage = page;
	}

	public void PageDeselected(cPage.ePage page)
	{
		// The current page keeps its selected material. The indexer throws for a page that has no
		// button.
		if (m_CurrentPage != page)
		{
			m_BottomBarButtons[(int)page].m_Image.material = m_DeselectedMaterial;
		}
	}

	public void PageSelected(cPage.ePage page)
	{
		if (m_CurrentPage != page)
		{
			m_BottomBarButtons[(int)page].m_Image.material = m_SelectedMaterial;
		}
	}

	/// <summary>
	/// Sets raycastTarget on every cached image, so pointer hits are blocked or allowed without
	/// touching the Button components.
	/// </summary>
	private void ButtonInteractableOverrideMethod(bool bInteractable)
	{
		int nNumOfBottomBarButtons = m_AllBottomBarButtons.Length;
		for (int i = 0; i < nNumOfBottomBarButtons; i++)
		{
			int nNumOfRaycastTargets = m_AllBottomBarButtons[i].m_RaycastTargets.Length;
			for (int j = 0; j < nNumOfRaycastTargets; j++)
			{
				m_AllBottomBarButtons[i].m_RaycastTargets[j].raycastTarget = bInteractable;
			}
		}
	}
}
