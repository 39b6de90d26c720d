/*
 * Shows ad framework state on a test screen, refreshed about once per second. Update adds unscaled
 * frame time, so refreshing continues while the time scale is zero, then queries
 * Main.AdFrameworkInterface for interstitial, rewarded video, banner and FF message status and
 * writes one block of lines into each text field. A single StringBuilder is cleared and reused for
 * every block.
 */
using UnityEngine;

using TMPro;
using System.Text;

//Std lib.
using Random = UnityEngine.Random;

public class cAdsTestScreen : MonoBehaviour
{
    public TextMeshProUGUI m_StatInfo_Interstitial;
    public TextMeshProUGUI m_StatInfo_Videos;
    public TextMeshProUGUI m_StatInfo_Banners;
    public TextMeshProUGUI m_StatInfo_FFMessage;
    public TextMeshProUGUI m_StatInfo_Misc;

    private StringBuilder m_StringBuilder = new StringBuilder(512);
    /// <summary>
    /// Seconds since the last refresh; reset to zero rather than reduced by one, so any overshoot
    /// past a second is dropped.
    /// </summary>
    private float m_UpdateTimer = 0.0f;

    // Every second update the info.
    void Update()
    {
        m_UpdateTimer += Time.unscaledDeltaTime;
        if(m_UpdateTimer < 1.0f) { return; }
        m_UpdateTimer = 0.0f;

        // When this check fails nothing is written, and the texts keep whatever they last showed.
        if (Main.AdFrameworkInterface)
        {
            // The string arguments are passed to the framework as given; interstitial queries use
            // one name and rewarded video queries another.
            int nInterstitialAvailableTime = Main.AdFrameworkInterface.GetInterstitialAvailableTime("TestAd");
            int nInterstitialBlockTime = Main.AdFrameworkInterface.GetInterstitialBlockTime();
            bool bInterstitialPaymentBlock = Main.AdFrameworkInterface.GetInterstitialPaymentBlock();
            int nInterstitialSkipCount = Main.AdFrameworkInterface.GetInterstitialSkipCount("TestAd");
            int nInterstitialsRemaining = Main.AdFrameworkInterface.GetInterstitialsRemaining("TestAd");
            bool bHasInterstitialCache = Main.AdFrameworkInterface.HasInterstitialCache();

            // Cleared before each block because the builder is shared; otherwise each text would
            // also contain the previous blocks.
            m_StringBuilder.Clear();
            // Booleans are written out as lowercase "true" or "false".
            m_StringBuilder.AppendFormat("Payment blocked: {0}\n", bInterstitialPaymentBlock ? "true" : "false");
            m_StringBuilder.AppendFormat("Skip count; {0}\n", nInterstitialSkipCount);
            m_StringBuilder.AppendFormat("Block time: {0}\n", nInterstitialBlockTime);
            m_StringBuilder.AppendFormat("Available time: {0}\n", nInterstitialAvailableTime);
            m_StringBuilder.AppendFormat("Remaining: {0} Cached: {1}", nInterstitialsRemaining, bHasInterstitialCache ? "true" : "false");
            m_StatInfo_Interstitial.text = m_StringBuilder.ToString();

            bool bCanShowRewardedVideo = Main.AdFrameworkInterface.CanShowRewardedVideo("Continue");
            int nRewardedVideoAvailableTime = Main.AdFrameworkInterface.GetRewardedVideoAvailableTime("Continue");
            int nVideosRemaining = Main.AdFrameworkInterface.GetRewardedVideosRemaining("Continue");
            bool bHasRewardedVideoCache = Main.AdFrameworkInterface.HasRewardedVideoCache();

            m_StringBuilder.Clear();
            m_StringBuilder.AppendFormat("Can show: {0}\n", bCanShowRewardedVideo ? "true" : "false");
            m_StringBuilder.AppendFormat("Available time: {0}\n", nRewardedVideoAvailableTime);
            m_StringBuilder.AppendFormat("Remaining: {0} Cached: {1}", nVideosRemaining, bHasRewardedVideoCache ? "true" : "false");
            m_StatInfo_Videos.text = m_StringBuilder.ToString();

            int nBannerBlockTime = Main.AdFrameworkInterface.GetBannerBlockTime();
            bool bBannerPaymentBlock = Main.AdFrameworkInterface.GetBannerPaymentBlock();

            m_StringBuilder.Clear();
            m_StringBuilder.AppendFormat("Payment blocked: {0}\n", bBannerPaymentBlock ? "true" : "false");
            m_StringBuilder.AppendFormat("Block time: {0}", nBannerBlockTime);
            m_StatInfo_Banners.text = m_StringBuilder.ToString();

            bool bCanShowFFMessage = Main.AdFrameworkInterface.CanShowFFMessage(false);
            bool bHasFFMessageCache = Main.AdFrameworkInterface.HasFFMessageCache();

            m_StringBuilder.Clear();
            m_StringBuilder.AppendFormat("Can show: {0}\n", bCanShowFFMessage ? "true" : "false");
            m_StringBuilder.AppendFormat("Cached: {0}", bHasFFMessageCache ? "true" : "false");
            m_StatInfo_FFMessage.text = m_StringBuilder.ToString();

            // The misc field is emptied on each refresh; no statistics are written to it.
            m_StatInfo_Misc.text = string.Empty;
        }
    }
}
