/*
 * Runs the rewarded-video flow. AttemptToWatchVideo asks AdFrameworkManager to play a video for an
 * ad type, remembers the type, the game state to start on success and the page to hide, and
 * enables the component. Update then polls until the framework is idle, reads the last reward, and
 * either tries a fallback, gives the reward or treats the view as incomplete, then clears the
 * attempt and disables itself. m_ViewAttempted is the shared guard: while it is set, IsBusy is
 * true and new attempts are ignored. The static table supplies the location and currency strings
 * used for the framework and analytics.
 */
using UnityEngine;
using System.Collections.Generic;

public class cVideoAdsManager : MonoBehaviour
{
    public enum eAdType
    {
        NONE,
        DISABLE_ADS,
        LOOT_BAG_TIMER_REDUCE,
        CONTINUE_GAME,

        FIND_THE_ROBBER,
        IDENTITY_PARADE,

        LOOT_OPEN,
        LOOT_OPEN_COINS,
        RESULTS_DOUBLE_REWARD,

        INVALID_LOCATION,

        FALLBACK_VIDEO,
        TEST_VIDEO
    }

    private struct sAdsData
    {
        public string m_Location;
        public string m_Currency;

        public sAdsData( string location, string currency )
        {
            m_Location = location;
            m_Currency = currency;
        }
    }

    private bool m_ViewAttempted;
    private cGameManager.eState m_OnSuccessState;
    private eAdType m_CurrentAdType;
    private cPage.ePage m_ControllingPage;

    /// <summary>
    /// True while the current view runs as a fallback. It suppresses the watched and not-complete
    /// analytics and is recomputed on each attempt and on each fallback retry.
    /// </summary>
    private bool m_WasFallback;

    /// <summary>
    /// Every eAdType member has an entry, so a lookup by a declared member does not throw.
    /// TEST_VIDEO reuses the Continue location with its own Test currency.
    /// </summary>
    private static Dictionary<eAdType, sAdsData> m_AdsData = new Dictionary<eAdType,sAdsData>()
        {
            { eAdType.NONE, new sAdsData( "", "" ) },
            { eAdType.DISABLE_ADS, new sAdsData( "DisableVideoAdsPopUp", "DisableAds" ) },

            { eAdType.CONTINUE_GAME, new sAdsData( "Continue", "Continue" ) },
            { eAdType.LOOT_BAG_TIMER_REDUCE, new sAdsData( "LootBagTimerReduce", "LootBagReduceTime" ) },
            
            { eAdType.FIND_THE_ROBBER, new sAdsData( "FindTheRobber", "FindTheRobber" ) },
            { eAdType.IDENTITY_PARADE, new sAdsData( "IdentityParade", "IdentityParade" ) },
            { eAdType.LOOT_OPEN, new sAdsData( "LootOpen", "LootOpen" ) },
            { eAdType.LOOT_OPEN_COINS, new sAdsData( "LootOpenCoins", "LootOpenCoins" ) },
            { eAdType.RESULTS_DOUBLE_REWARD, new sAdsData( "ResultsDoubleReward", "ResultsDoubleReward" ) },
            
            { eAdType.INVALID_LOCATION, new sAdsData( "InvalidLoc", "InvalidLoc" ) },
            { eAdType.FALLBACK_VIDEO, new sAdsData( "FallbackTest", "FallbackTest" ) },
            { eAdType.TEST_VIDEO, new sAdsData( "Continue", "Test" ) }
        };

	private void Awake()
	{
        Main.VideoAdsManager = this;
        // Starts disabled so that Update only polls while an attempt is in progress.
        enabled = false;

        // AdvertsHaveAudio is a static event, so OnDestroy removes the handler to keep the event
        // from calling into a destroyed instance.
        AdFrameworkManager.AdvertsHaveAudio += AdvertsHaveAudio;
	}

    private void OnDestroy()
    {
        AdFrameworkManager.AdvertsHaveAudio -= AdvertsHaveAudio;
    }

    public bool IsBusy()
    {
        return Main.AdFrameworkManager.IsActive() || m_ViewAttempted;
    }

    public bool ViewAttempted( eAdType adType )
    {
        // True only for the ad type of the attempt in progress, whereas IsBusy also reports the
        // framework being active for any other reason.
        return m_ViewAttempted && m_CurrentAdType == adType;
    }

	private void Update()
	{
        // Nothing happens while the framework is still active; the result is handled on the first
        // frame it is idle while an attempt is pending.
        if ( !Main.AdFrameworkManager.IsActive() && m_ViewAttempted )
        {
            Main.UIManager.HidePage( cPage.ePage.VIDEO_LOADING_SCREEN );

            int amount = 0;
            int error = 0;

            Main.AdFrameworkManager.GetLastReward(m_AdsData[m_CurrentAdType].m_Currency, out amount, out error);

            // A zero amount together with a non-zero error is taken to mean no ad was
            // served, and a fallback is tried.
            if ( amount == 0 && error != 0 )
            {
                Main.AdFrameworkManager.AttemptFallback(m_AdsData[m_CurrentAdType].m_Location, m_AdsData[m_CurrentAdType].m_Currency);

                // If a fallback starts, m_ViewAttempted and enabled stay set, so Update keeps
                // polling and evaluates the result again on a later frame, with m_WasFallback
                // suppressing analytics.
                m_WasFallback = Main.AdFrameworkManager.IsFallbackActive();
                if ( m_WasFallback )
                {
                    ShowFallback();
                }
                else
                {
                    if ( m_ControllingPage != cPage.ePage.NOT_SET )
                    {
                        Main.UIManager.ShowPage( m_ControllingPage );
                    }

                    // ShowNoAdAvailable disables the component and clearing the flag ends the
                    // attempt; the return skips the asset unload and collection below.
                    ShowNoAdAvailable();
                    m_ViewAttempted = false;
                }

                return;
            }

            if (amount > 0)
            {
                GiveVideoReward(m_CurrentAdType, amount);    
                
                if ( !m_WasFallback )
                {
                    Main.AnalyticsManager.LogVideoWatched( m_AdsData[m_CurrentAdType].m_Location );
                }

                // When the game is in HIT_THE_ROBBER, that state takes priority and
                // m_OnSuccessState is ignored. Unlike the failure paths, success does not show the
                // controlling page again.
                if (Main.GameManager.m_State == cGameManager.eState.HIT_THE_ROBBER)
                {
                    Main.LevelManager.GetRobber().SetRobberEscape(true);
                    Main.CharacterController.SetState(cCharacterController.eState.HIT_THE_ROBBER);
                }
                else if ( m_OnSuccessState != cGameManager.eState.NONE )
                {
                    Main.GameManager.StartState( m_OnSuccessState, false );
                }
            }
            else
            {
                if ( !m_WasFallback )
                {
                    if ( Main.UIManager.IsPageActive( cPage.ePage.CONTINUE_SCREEN ) )
                    {
                        // The continue screen's timer is resumed only when that page is still
                        // active, and only for non-fallback views.
                        Main.ContinueScreen.ResumeTimer();
                    }

                    Main.AnalyticsManager.LogVideoNotComplete( m_AdsData[m_CurrentAdType].m_Location );
                }

                if ( m_ControllingPage != cPage.ePage.NOT_SET )
                {
                    Main.UIManager.ShowPage( m_ControllingPage );
                }
            }
            
            m_ViewAttempted = false;
            enabled = false;

            // Runs at the end of every rewarded or incomplete attempt, but not on the no-ad path
            // above.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
	}

    public void GiveVideoReward( eAdType adType, int nReward )
    {
        switch( adType )
        {
            case eAdType.DISABLE_ADS:
                // The reward is multiplied by 60 before it reaches both block-time setters; a
                // reward of 30 passes 1800 to each.
                Main.AdFrameworkInterface.SetInterstitialBlockTime(nReward * 60);
                Main.AdFrameworkInterface.SetBannerBlockTime(nReward * 60);
                Main.AnalyticsManager.LogAdvertRemovalScreen(cAnalyticsManager.eAdvertRemoval.Video);
                break;

            case eAdType.RESULTS_DOUBLE_REWARD:
                Main.ResultsScreen.DoubleCoinsVideoWatched();
                break;

            case eAdType.FIND_THE_ROBBER:
                Main.FindTheRobberScreen.VideoWatched();
                break;

            case eAdType.IDENTITY_PARADE:
                {
                    Main.IdentityParadeScreen.VideoWatched();
                
                    if (Main.PopupManager.IsPopupShown(cPopupManager.ePopup.IDENTITY_FAIL))
                    {
                        Main.PopupManager.HidePopup(cPopupManager.ePopup.IDENTITY_FAIL, true);
                    }
                }
                break;

            case eAdType.LOOT_OPEN:
                Main.LootBagResultsPopup.VideoWatched();
                break;

            case eAdType.LOOT_OPEN_COINS:
                Main.LootBagResultsPopup.VideoWatched();
                break;

            case eAdType.LOOT_BAG_TIMER_REDUCE:
                Main.LootBagScreen.VideoWatched();
                break;

            // The continue is logged and prepared whenever this reward arrives, but the continue
            // screen is notified and its popup hidden only if that popup is still shown. Types
            // with no case here, such as NONE or TEST_VIDEO, give nothing.
            case eAdType.CONTINUE_GAME:
                Main.AnalyticsManager.LogContinue(true);
                Main.LevelManager.PrepareContinue();
                if (Main.PopupManager.IsPopupShown(cPopupManager.ePopup.CONTINUE))
                {
                    Main.ContinueScreen.VideoWatched();
                    Main.PopupManager.HidePopup(cPopupManager.ePopup.CONTINUE, true);
                }
                break;
        }
    }

    public void AttemptToWatchVideo( eAdType type, cGameManager.eState onSuccessState = cGameManager.eState.NONE, cPage.ePage controllingPage = cPage.ePage.NOT_SET )
    {
        // A request made while the framework is active or another attempt is pending returns
        // silently, with no popup and no analytics.
        if ( Main.AdFrameworkManager.IsActive() || m_ViewAttempted )
            return;

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Video:Requested:" + m_AdsData[type].m_Location);

        // The type is stored before ShowRewardedVideo, so that if the request fails,
        // ShowNoAdAvailable logs this type's location.
        m_CurrentAdType = type;
        m_OnSuccessState = onSuccessState;
        m_ControllingPage = controllingPage;

        m_ViewAttempted = Main.AdFrameworkManager.ShowRewardedVideo( m_AdsData[type].m_Location, m_AdsData[type].m_Currency );
        if ( m_ViewAttempted )
        {
            m_WasFallback = Main.AdFrameworkManager.IsFallbackActive();
            if ( m_WasFallback )
            {
                ShowFallback();
            }
            else
            {
                Main.UIManager.ShowPage( cPage.ePage.VIDEO_LOADING_SCREEN );
            }

            // The controlling page stays hidden during the video; Update shows it again on the
            // no-ad and incomplete paths.
            if ( m_ControllingPage != cPage.ePage.NOT_SET )
            {
                Main.UIManager.HidePage( m_ControllingPage );
            }

            enabled = true;
        }
        else
        {
            ShowNoAdAvailable();
        }
    }

    private void ShowNoAdAvailable()
    {
        Main.PopupManager.TryShowPopup( cPopupManager.ePopup.NO_AD_POPUP, true, true, true);
        // Passing NONE here, unlike ShowFallback which passes the current type, sets the popup up
        // for the no-ad case. The unavailable log gets an empty second argument and 0.
        Main.NoAdScreen.SetupPopup( eAdType.NONE );
        Main.AnalyticsManager.LogVideoUnavailable(m_AdsData[m_CurrentAdType].m_Location, string.Empty, 0);

        enabled = false;
    }

    private void ShowFallback()
    {
        Main.PopupManager.TryShowPopup(cPopupManager.ePopup.NO_AD_POPUP, true, true, true);
        Main.NoAdScreen.SetupPopup(m_CurrentAdType);
    }

    private void AdvertsHaveAudio( bool bHaveAudio )
    {
        // Only true hides the loading page; false leaves the UI as it is.
        if ( bHaveAudio )
        {
            Main.UIManager.HidePage( cPage.ePage.VIDEO_LOADING_SCREEN );
        }
    }

    public static string GetLocation( eAdType type )
    {
        return m_AdsData[type].m_Location;
    }

    public static string GetCurrency( eAdType type )
    {
        return m_AdsData[type].m_Currency;
    }

    public string GetCurrentLocation()
    {
        return m_AdsData[m_CurrentAdType].m_Location;
    }

    public string GetCurrentCurrency()
    {
        return m_AdsData[m_CurrentAdType].m_Currency;
    }
}
