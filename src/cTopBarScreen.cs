using UnityEngine;

/// <summary>
/// The bar along the top of the screen, on the TOP_BAR_SCREEN page: the arrest card progress,
/// the clues and the coins, each on its own panel that the game states switch on and off.
/// </summary>
public class cTopBarScreen : MonoBehaviour, IAwake
{
	public GameObject m_ArrestCardPanel;
	public GameObject m_CluesPanel;
	public GameObject m_CoinsPanel;

	public void OnAwake()
	{
		Main.TopBarScreen = this;
	}

	/// <summary>
	/// Brings the bar in with the panels last set; showing it again while it is up does nothing.
	/// </summary>
	public void Show()
	{
		Main.UIManager.ShowPage(cPage.ePage.TOP_BAR_SCREEN);
	}

	public void Hide()
	{
		Main.UIManager.HidePage(cPage.ePage.TOP_BAR_SCREEN);
	}

	/// <summary>
	/// Chooses the panels; it doesn't show or hide the bar itself.
	/// </summary>
	public void SetPanelsVisible(bool bArrestCard, bool bClues, bool bCoins)
	{
		SetPanelVisible(m_ArrestCardPanel, bArrestCard);
		SetPanelVisible(m_CluesPanel, bClues);
		SetPanelVisible(m_CoinsPanel, bCoins);
	}

	private void SetPanelVisible(GameObject panel, bool bVisible)
	{
		if (panel.activeSelf != bVisible)
		{
			panel.SetActive(bVisible);
		}
	}
}
