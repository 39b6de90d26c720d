using UnityEngine;
using I2.Loc;
using TMPro;

/// <summary>
/// The newspaper shown on the TRANSITION_SCREEN page between a chase and the menus. Its headline
/// tells whether the robber was found, picked at random from the winning or losing headlines of
/// the current environment, or from this screen's own when the environment has none.
/// </summary>
public class cTransitionScreen : MonoBehaviour, IAwake
{
	public TextMeshProUGUI m_HeadlineText;

	[TermsPopup]
	public string[] m_WinningHeadlines;
	[TermsPopup]
	public string[] m_LosingHeadlines;

	private string[] m_CurrentWinningHeadlines;
	private string[] m_CurrentLosingHeadlines;

	public void OnAwake()
	{
		Main.TransitionScreen = this;
	}

	/// <summary>
	/// Takes the headlines of the current environment; called when the environment changes.
	/// </summary>
	public void SetUpHeadlines()
	{
		cEnvironmentData environmentData = Main.EnvironmentManager.GetCurrentEnvironmentData();

		m_CurrentWinningHeadlines = environmentData.m_AlternateWinningHeadlines.Length > 0 ? environmentData.m_AlternateWinningHeadlines : m_WinningHeadlines;
		m_CurrentLosingHeadlines = environmentData.m_AlternateLosingHeadlines.Length > 0 ? environmentData.m_AlternateLosingHeadlines : m_LosingHeadlines;
	}

	/// <summary>
	/// Sets the headline for the chase that just ended.
	/// </summary>
	public void SetRobberFound(bool bRobberFound)
	{
		// No environment change has set the headlines up yet in this session.
		if (m_CurrentWinningHeadlines == null)
		{
			SetUpHeadlines();
		}

		string[] headlines = bRobberFound ? m_CurrentWinningHeadlines : m_CurrentLosingHeadlines;
		if (headlines.Length > 0)
		{
			m_HeadlineText.SetText(ScriptLocalization.Get(headlines[Random.Range(0, headlines.Length)]));
		}
	}
}
