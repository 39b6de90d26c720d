/*
 * On click, switches the localization language to m_LanguageCode, logging analytics only when the
 * language actually changes. It raises the static OnButtonPressed every time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

[RequireComponent(typeof(Button))]
public class cChangeLanguageButton : MonoBehaviour
{
	/// <summary>
	/// The empty delegate lets OnButtonPressed() be called safely with no subscribers.
	/// </summary>
	public static Action OnButtonPressed = delegate {};

	private Button m_ButtonComponent = null;

	public string m_LanguageCode = "en";

	void Awake()
	{
		m_ButtonComponent = GetComponent<Button>();
		m_ButtonComponent.onClick.AddListener(ButtonPress);
	}

	private void ButtonPress()
	{
		if (!IsCurrentLanguage())
		{	
			LocalizationManager.CurrentLanguageCode = m_LanguageCode;

			//Game Analytics
			Main.AnalyticsManager.LogSetLanguageChange();
		}
		OnButtonPressed();
	}

	public bool IsCurrentLanguage()
	{
		return LocalizationManager.CurrentLanguageCode == m_LanguageCode;
	}
}
