using UnityEngine;

/// <summary>
/// The graphics quality the player chose on the quality slider, kept across restarts in
/// PlayerPrefs. Objects read it when they wake, so a change shows fully after a restart. Also
/// keeps the screen resolution found at start for the camera and UI layout.
/// </summary>
public class cQualityManager : MonoBehaviour
{
	/// <summary>
	/// Ordered from lowest to highest: cDisableBasedOnQuality compares levels with &lt; and the
	/// quality slider and the engine's quality levels use the numbers.
	/// </summary>
	public enum eQuality
	{
		LOW,
		MEDIUM,
		HIGH
	}

	private const string msc_QualityLevelKey = cGlobalData.PREF_KEY_QUALITY_LEVEL;

	/// <summary>
	/// The level until the player picks one.
	/// </summary>
	public eQuality m_DefaultQuality = eQuality.HIGH;

	/// <summary>
	/// Seconds the loading screen waits at most, per quality level, unless remote data gives
	/// another value.
	/// </summary>
	public float[] m_QualityDefaultTimers = new float[] { 8f, 6f, 4f };

	[HideInInspector]
	public Resolution m_NativeResolution;

	[HideInInspector]
	public cQualityScreen m_QualitySlider;

	private eQuality m_Quality;

	void Awake()
	{
		m_NativeResolution = Screen.currentResolution;

		m_Quality = (eQuality)PlayerPrefs.GetInt(msc_QualityLevelKey, (int)m_DefaultQuality);
		QualitySettings.SetQualityLevel((int)m_Quality);

		Main.QualityManager = this;
	}

	public eQuality GetQualityLevel()
	{
		return m_Quality;
	}

	public void SetQualityLevel(eQuality quality)
	{
		m_Quality = quality;
		QualitySettings.SetQualityLevel((int)m_Quality);

		PlayerPrefs.SetInt(msc_QualityLevelKey, (int)m_Quality);
		PlayerPrefs.Save();
	}

	public float GetQualityDefaultTimer(eQuality quality)
	{
		return m_QualityDefaultTimers[(int)quality];
	}
}
