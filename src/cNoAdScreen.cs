using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static cPopupManager;
using static cVideoAdsManager;

/// <summary>
/// Fallback shown when no video ad is available: the player either waits out m_FallbackTime or pays
/// m_FallbackSkipCost coins.
/// </summary>
public class cNoAdScreen : MonoBehaviour, IAwake
{
	public TextMeshProUGUI m_TimerText;
	public TextMeshProUGUI m_SkipCost;
	public RectTransform m_TimerBarBackground;
	public RectTransform m_TimerBarSprite;

	public GameObject m_TimerPanel;
	public GameObject m_NoTimerPanel;


	eAdType m_AdType = eAdType.NONE;
	bool m_bRewardGiven = false;
	bool m_bContinueRun = false;
	float m_fSecondTimer = 0.0f;
	float m_fTimer = 0.0f;
	float m_fTime = 0.0f;

	bool m_PauseTimer = false;

	public void OnAwake()
	{
		Main.NoAdScreen = this;
		// Stays disabled until SetupPopup starts a countdown, so Update does nothing before then.
		enabled = false;
	}

	public bool ContinueRewarded()
	{
		return m_bRewardGiven;
	}

	void Update()
	{
		if (!m_PauseTimer)
		{
			float dt = Time.deltaTime;

			if (m_fTimer > 0.0f)
			{
				// decrement the timers
				m_fSecondTimer -= dt;
				m_fTimer -= dt;

				// The text refreshes once a second, and one last time when the timer runs out so
				// it ends at zero.
				if (m_fSecondTimer <= 0.0f || m_fTimer <= 0.0f)
				{
					m_TimerText.SetFormattedTime(m_fTimer, false);
					m_fSecondTimer += 1.0f;
				}

				float percentage = Mathf.Clamp01(m_fTimer / m_fTime);
				Vector2 barSize = m_TimerBarSprite.sizeDelta;
				Vector2 backgroundSize = m_TimerBarBackground.sizeDelta;
				// Width is relative to the background: a full bar is 0 and an empty one is
				// -background width; at 25% left, a 400 background gives -300.
				barSize.x = -backgroundSize.x + (m_TimerBarBackground.sizeDelta.x * percentage);
				m_TimerBarSprite.sizeDelta = barSize;

				if (m_fTimer <= 0.0f)
				{
					Main.AnalyticsManager.LogVideoUnavailable(GetLocation(m_AdType), "Waited", 0);
					GiveReward();
				}
			}
		}
	}

	public void SetupPopup(eAdType adType)
	{
		// NONE shows the panel with no timer and leaves the screen disabled, so no countdown
		// runs.
		if (adType == eAdType.NONE)
		{
			m_TimerPanel.SetActive(false);
			m_NoTimerPanel.SetActive(true);

			m_bRewardGiven = false;
			m_fSecondTimer = 0.0f;
			m_fTimer = 0.0f;
			enabled = false;

		}
		else
		{
			m_TimerPanel.SetActive(true);
			m_NoTimerPanel.SetActive(false);

			m_SkipCost.SetText("{0}", Main.AdFrameworkManager.m_FallbackSkipCost);
			m_fTime = Main.AdFrameworkManager.m_FallbackTime;
			m_AdType = adType;

			Vector2 barSize = m_TimerBarSprite.sizeDelta;
			barSize.x = 0.0f;
			m_TimerBarSprite.sizeDelta = barSize;

			m_bRewardGiven = false;
			m_fSecondTimer = 0.0f;
			m_fTimer = m_fTime;

			m_PauseTimer = false;

			enabled = true;
		}
	}

	public void AttemptToGiveReward()
	{
		// not already given
		if (!m_bRewardGiven)
		{
			// check our balance
			int iCost = Main.AdFrameworkManager.m_FallbackSkipCost;
			int iPlayerBalance = Main.Coins.PersistedBalance;
			// Having coins equal to the cost is enough.
			if (iPlayerBalance >= iCost)
			{
				// log usage
				Main.AnalyticsManager.LogVideoUnavailable(GetLocation(m_AdType), "Skipped", iCost);

				// award the coins
				GiveReward();

				// Remove the coins
				Main.Coins.Draw(iCost, "No Ad Popup");
				Main.AnalyticsManager.VirtualPurchase("Coins", iCost, "SkippedAdvert", GetLocation(m_AdType));
			}
			else
			{
				// not enough coins
				Main.PopupManager.TryShowPopup(ePopup.NOT_ENOUGH_COINS, true, true);

				// Pause this until the player returns
				m_PauseTimer = true;
			}
		}
	}

	public void GiveReward()
	{
		// not already given
		if (!m_bRewardGiven)
		{
			// Close this
			Main.PopupManager.HidePopup(ePopup.NO_AD_POPUP);

			// reset the character animation to prevent a pop when coming back
			if (Main.GameManager.m_State == cGameManager.eState.HIT_THE_ROBBER)
			{
				Main.CharacterController.SetState(cCharacterController.eState.HIT_THE_ROBBER);
			}

			// let everything know that we're done here
			Main.AdFrameworkManager.CompleteFallback(true);

			// Reset timer state
			m_bRewardGiven = true;
			m_fTimer = 0.0f;
			// Pausing and disabling keep Update from logging or rewarding again until SetupPopup
			// resets the screen.
			m_PauseTimer = true;

			// no need to keep checking
			enabled = false;
		}
	}

	public void ResumeTimer()
	{
		m_PauseTimer = false;
	}
}
