using System;
using UnityEngine;
using I2.Loc;
using TMPro;

/// <summary>
/// Pops up a short line of text at a button that can't do anything yet, e.g. a locked crime lord
/// cell or an empty loot bag slot. The text is one of the terms listed for the feedback type,
/// picked at random, and stays up for m_DisplayTime seconds.
/// </summary>
public class cFeedbackTextManager : MonoBehaviour
{
	public enum eFeedbackType
	{
		FREEGIFT,
		CLUES,
		EMPTYLOOT,
		CRIMELORD
	}

	[Serializable]
	public class cFeedbackText
	{
		public eFeedbackType m_FeedbackType;
		[TermsPopup]
		public string[] m_Terms;
	}

	public cFeedbackText[] m_FeedbackTexts;

	public RectTransform m_TextHolder;
	public TextMeshProUGUI m_Text;
	public Animation m_Animation;
	public float m_DisplayTime = 2f;

	private float m_fTimer;
	private eFeedbackType m_ShownType;
	private cButton.eButton m_ShownButton;

	void Awake()
	{
		m_TextHolder.gameObject.SetActive(false);

		Main.FeedbackManager = this;
	}

	void Update()
	{
		if (m_fTimer > 0f)
		{
			m_fTimer -= Time.unscaledDeltaTime;
			if (m_fTimer <= 0f)
			{
				m_TextHolder.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows the feedback at position. Pressing the same button again while its feedback is up
	/// leaves it as it is, so repeated presses don't restart it.
	/// </summary>
	public void ShowFeedBack(eFeedbackType feedbackType, Vector3 position, cButton.eButton button)
	{
		if (m_fTimer > 0f && m_ShownType == feedbackType && m_ShownButton == button)
		{
			return;
		}

		cFeedbackText feedbackText = null;
		for (int i = 0; i < m_FeedbackTexts.Length; i++)
		{
			if (m_FeedbackTexts[i].m_FeedbackType == feedbackType)
			{
				feedbackText = m_FeedbackTexts[i];
				break;
			}
		}

		if (feedbackText == null || feedbackText.m_Terms.Length == 0)
		{
			return;
		}

		m_Text.SetText(ScriptLocalization.Get(feedbackText.m_Terms[UnityEngine.Random.Range(0, feedbackText.m_Terms.Length)]));

		m_TextHolder.gameObject.SetActive(true);
		m_TextHolder.position = position;

		if (m_Animation != null)
		{
			m_Animation.Play();
			// Restarts the pop from its first frame when it was still playing.
			m_Animation.enabled = false;
			m_Animation.enabled = true;
		}

		m_ShownType = feedbackType;
		m_ShownButton = button;
		m_fTimer = m_DisplayTime;
	}
}
