using UnityEngine;

/// <summary>
/// Whether the player has answered the privacy question. The answer is kept across restarts in
/// PlayerPrefs; until there is one, consent is required and the privacy page is shown at start.
/// </summary>
public static class cPrivacyHelper
{
	private const string msc_ConsentGivenKey = "PrivacyConsentGiven";

	public static bool GetConsentRequired()
	{
		return !PlayerPrefs.HasKey(msc_ConsentGivenKey);
	}

	public static void SetConsentGiven(bool bConsentGiven)
	{
		PlayerPrefs.SetInt(msc_ConsentGivenKey, bConsentGiven ? 1 : 0);
		PlayerPrefs.Save();
	}
}
