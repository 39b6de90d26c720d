/*
 * Drives the game's top-level flow as one state machine. StartState sets the current eState and
 * shows or hides the matching pages, camera, music and ads. Update moves on from the states that
 * wait on outside work: the timed transition screen, the interstitial hand-off and the FFMessage
 * interstitial. The PageTransition callbacks react when pages start or finish appearing and
 * disappearing, and they trigger tutorials, popups, ads and the identity parade check once a page
 * has settled. Interstitials go through StartStateAfterAds, which stores a follow-on state and an
 * ad location, may offer the disable-ads page first, and then re-enters the follow-on state with
 * bAfterAds set. Awake caches shader IDs and publishes this instance as Main.GameManager, and
 * Start subscribes to events that OnDestroy removes.
 */
using System;
using ElneRex;
using ElneRex.UI;
using UnityEngine;

/////////////////////////////////////////////////////////////////////////////
//
// Main Game Manager
//
/////////////////////////////////////////////////////////////////////////////
#region cGameManager
public class cGameManager : MonoBehaviour, ITweakable
{
    /// <summary>
    /// Flow states. NONE is the initial value, so the first StartState call always runs.
    /// LEVEL_STARTING, ADS_FOLLOW_ON_STATE and TRANSITION_TO_GAME hand off to another state within
    /// the same StartState call. Update leaves TRANSITION, ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON and
    /// FFMESSAGE_SCREEN when their wait ends.
    /// </summary>
    public enum eState
    {
        LOADING,
        SHOWING_POPUP,
        CHARACTER_SELECT_DISPLAY,
        FFMESSAGE_SCREEN,
        SHOWING_ADS,
        ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON,
        ADS_FOLLOW_ON_STATE,
        TRANSITION,
        FREE_GIFT_ENTER,

        TITLE_SCREEN,
        LEVEL_STARTING,
        PLAYING,
        RESULTS_SCREEN,
        FIND_THE_ROBBER,
        CHARACTER_SCREEN,
        ENVIRONMENT_SCREEN,
        IDENTITY_PARADE,
        STORE_SCREEN,
        SETTINGS_SCREEN,
        TRANSITION_TO_GAME,
        HIT_THE_ROBBER,

        NONE
    };
    /// <summary>
    /// Steps of the resource cleanup run during TRANSITION. UNLOAD_RESOURCES waits on the async
    /// unload, GC_CLEANUP holds for one more frame after the collection, and DONE lets the
    /// transition finish.
    /// </summary>
    private enum eCleanup
    {
        DONE,
        UNLOAD_RESOURCES,
        GC_CLEANUP,
    }

    #region Shader Property IDs
    /// <summary>
    /// Shader property IDs, filled once in Awake and kept static so material code can set these
    /// properties by ID without looking up the name each time.
    /// </summary>
    public static int m_HairColourStringHash;
    public static int m_SkinColourStringHash;
    public static int m_GreyscaleStringHash;
    public static int m_EmissiveStringHash;
    public static int m_TintStringHash;
    #endregion

    /// <summary>
    /// Data objects
    /// </summary>
    #region Managers and Data
    [Header("Notifications")]
    public cUserNotificationManager.cLocalNotification.cLocalNotificationContents[] m_FreeGiftNotifications;
    [Header("Data")]
    public cDifficultyData m_DifficultyData;
    public cSuspectData m_SuspectData;
    public cEconomyData m_EconomyData;
    public cGameData m_GameData;
    public cFTUEData m_FTUEData;
    /// <summary>
    /// StartState assigns m_State before it runs the entry work for the new state, and Update reads
    /// it each frame to decide what to poll.
    /// </summary>
    [Header("State")]
    public eState m_State = eState.NONE;

    /// <summary>
    /// Ad location and follow-on state stored by StartStateAfterAds. The location stays null until
    /// the first call, which is why the disable-ads close handler checks it before showing an
    /// interstitial.
    /// </summary>
    string m_AdsLocation = null;
    eState m_AdsFollowOnState = eState.NONE;
    /// <summary>
    /// Set when any ad flow starts in StartStateAfterAds and reported by HasShownAds. Nothing in
    /// this class sets it back to false.
    /// </summary>
    bool m_bShowedAds;
    /// <summary>
    /// These two values are passed as the delay argument to the first and second free-gift
    /// notifications that ScheduleNotifications schedules.
    /// </summary>
    public int m_FirstFreeGiftNotification = 30;
    public int m_SecondFreeGiftNotification = 10800;
    /// <summary>
    /// Last time the disable-ads page was closed; Start loads it from PlayerPrefs and
    /// SetAdsPageClosedTime saves it. The 1970 default lies so far back that, before any save, the
    /// cool-down test in StartStateAfterAds passes for any ordinary cool-down length.
    /// </summary>
    DateTime m_BlockAdsPopupShownTime = new DateTime(1970, 1, 1);
    /// <summary>
    /// Pool of notification indices, refilled on each ScheduleNotifications call.
    /// </summary>
    cShuffleBag<int> m_NotificationsBag = new cShuffleBag<int>();
    /// <summary>
    /// Public so other code can mark a return from a game. The title page's arrival handler reads
    /// it to skip the idle interstitial and then clears it.
    /// </summary>
    [HideInInspector] public bool m_bReturnedFromGameplay = false;
    /// <summary>
    /// True until the first title arrival of the session. On that arrival it blocks the idle
    /// interstitial, and the boot interstitial is shown instead.
    /// </summary>
    private bool m_bTitleScreenfirstTimeThisSession = true;
    /// <summary>
    /// Deferred identity-parade request, run by Update once the title screen is idle.
    /// </summary>
    bool m_bQueueCheckIdentityParadeTrigger = false;
    /// <summary>
    /// Records whether the bottom bar was up when the loot bag results page opened, so the bar is
    /// restored only in that case.
    /// </summary>
    bool m_BottomBarWasShown = false;

    #endregion
    #region Transition
    /// <summary>
    /// Seconds the transition screen stays up. The count uses unscaled time and runs only after the
    /// UI has finished its own page transitions.
    /// </summary>
    public float m_TransitionTime = 1.0f;
    /// <summary>
    /// Target and source states recorded by TransitionToState. Update enters the target once both
    /// the timer and the cleanup are done.
    /// </summary>
    [HideInInspector]
    public eState m_TransitionToState = eState.NONE;
    [HideInInspector]
    public eState m_TransitionFromState = eState.NONE;
    
    /// <summary>
    /// Counts down from m_TransitionTime. IsTransitioning reports true while it is above zero.
    /// </summary>
    float m_TransitionTimer = 0.0f;

    /// <summary>
    /// Current cleanup step. It stays DONE unless Cleanup is called; after that call, a transition
    /// also waits for the unload and the collection.
    /// </summary>
    eCleanup m_Cleanup = eCleanup.DONE;
    AsyncOperation m_AsyncUnloadResources;
    #endregion

    #region Ads
    /// <summary>
    /// Set after the idle title interstitial is requested. On the next title arrival the rate-me,
    /// FFMessage and idle-ad attempts are skipped, and the flag is cleared.
    /// </summary>
    bool m_bShownAdFromTitleScreen = false;
    /// <summary>
    /// Set by StartState on entering the title screen. It is true only when the previous state lies
    /// outside the ad and FFMessage flows and the entry does not follow ads.
    /// </summary>
    bool m_bCanShowTitleScreenAd = false;
    #endregion

    #region MonoBehaviour Methods

    /// <summary>
    /// Caches the shader IDs, resets the per-session run counter in PlayerPrefs and initialises the
    /// suspect and FTUE data. It also publishes this instance as Main.GameManager before any Start
    /// method runs.
    /// </summary>
    void Awake()
    {
        m_HairColourStringHash = Shader.PropertyToID("_HairColour");
        m_SkinColourStringHash = Shader.PropertyToID("_SkinColour");
        m_GreyscaleStringHash = Shader.PropertyToID("_Greyscale");
        m_EmissiveStringHash = Shader.PropertyToID("_Emissive");
        m_TintStringHash = Shader.PropertyToID("_Tint");

        PlayerPrefs.SetInt(cGlobalData.PREFS_KEY_RUNS_PER_SESSION, 0);
        m_SuspectData.Init();
        m_FTUEData.Init();

        // Published here so code that reaches the manager through Main finds this instance,
        // including the calls in this class that go through Main.GameManager.
        Main.GameManager = this;
        RegisterForTweakablesUpdate();
    }

    /// <summary>
    /// Runs after Awake. It starts the clock, applies tweakables and then picks the first state.
    /// When consent is needed the privacy page is shown first, but the state machine still starts
    /// underneath it.
    /// </summary>
    void Start()
    {
        Main.TimeManager.StartGame();
        UpdateTweakables();

        if (cPrivacyHelper.GetConsentRequired())
        {
            Main.UIManager.ShowPage(cPage.ePage.PRIVACY_SCREEN);
        }

        // Handle deep link, and if not prepapre for intro
        var strDeepLink = Main.DeepLinkManager.GetDeepLinkTag(true);

        // A FreeGift deep link replaces the title screen with the free-gift flow; any other tag,
        // or none, falls through to the title state. Example: the tag "FreeGift" hides the title
        // page, starts FREE_GIFT_ENTER and returns true, so TITLE_SCREEN is not entered here.
        if (!HandleDeepLink(strDeepLink))
        {
            StartState(eState.TITLE_SCREEN);
        }

        // Event subscriptions are made after the first state is started. OnDestroy removes the
        // same handlers.
        cUIBackButtonManager.OnBackButtonPressed += OnBackButtonPressed;

        cDeepLinkManager.OnDeepLinkReceived += OnHandleDeepLink;
        // Entitlements
        if (Main.NoAds != null)
        {
            Main.NoAds.Subscribe(OnRemoveAdsStoreEvent);
        }

        Main.SocialPlayerManager.UpdateMyScore(Main.SaveDataPlayer.GetHighScore(), "Main", 0, 0);

        // Real-money spending counts as removing ads only when the economy data does not tie ad
        // removal to the no-ads purchase. Otherwise the entitlement handler OnRemoveAdsStoreEvent
        // sets the payment flag.
        bool bPaymentMade = Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY);
        // Set Payment made if Ad remove not based on NoAds purchase
        if (bPaymentMade && Main.AdFrameworkManager != null && !Main.GameManager.m_EconomyData.m_bAdRemovalRequiresNoAdsPurchase)
        {
            Main.AdFrameworkManager.SetPaymentMade();
        }

        // Restores the close time that SetAdsPageClosedTime saved as a DateTime binary value
        // written in decimal text. Without the key, the 1970 default stays.
        if (PlayerPrefs.HasKey("LastBlockAdsTime"))
        {
            Int64 d1_ticks = Convert.ToInt64(PlayerPrefs.GetString("LastBlockAdsTime"));
            DateTime loadTime = DateTime.FromBinary(d1_ticks);
            m_BlockAdsPopupShownTime = loadTime;
        }
    }

    /// <summary>
    /// Unhooks the static events so they no longer refer to this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        cUIBackButtonManager.OnBackButtonPressed -= OnBackButtonPressed;
        cDeepLinkManager.OnDeepLinkReceived -= OnHandleDeepLink;
        // Entitlements
        if (Main.NoAds != null)
        {
            Main.NoAds.Unsubscribe(OnRemoveAdsStoreEvent);
        }
    }

    /// <summary>
    /// Deep links that arrive at run time act only on a title screen with no UI transition running.
    /// In any other state, or during a page transition, the link is dropped rather than queued.
    /// </summary>
    public void OnHandleDeepLink(string strDeepLink)
    {
        if (m_State == eState.TITLE_SCREEN && !Main.UIManager.IsTransitioning())
        {
            HandleDeepLink(strDeepLink);
        }
    }

    /// <summary>
    /// Returns true only when the link changed the state. Example: "FreeGift" starts
    /// FREE_GIFT_ENTER and returns true; any other non-empty tag shows a native alert and returns
    /// false; an empty string returns false at once.
    /// </summary>
    private bool HandleDeepLink(string strDeepLink)
    {
        if (strDeepLink != string.Empty)
        {
            if (strDeepLink == "FreeGift")
            {
                Main.UIManager.HidePage(cPage.ePage.TITLE_SCREEN);
                StartState(eState.FREE_GIFT_ENTER);
                return true;
            }
            else
            {
                //Throw dialog box with what has been acquired
                Debug.Log("Deep Link: " + strDeepLink);
                Main.FatApp.ShowNativeAlert(FatApp.eNativeMessageType.NATIVE_MESSAGE_STANDARD, "Deep Link", strDeepLink, "OK");
            }
        }
        return false;
    }
    
    /// <summary>
    /// Handles the hardware back button. Each guard returns quietly, so the press has no effect
    /// during a transition, an input-blocking environment screen, a tutorial that is moving or
    /// restricts which buttons work, an open popup, or when the press was already handled
    /// elsewhere.
    /// </summary>
    void OnBackButtonPressed(bool bButtonHandled)
    {
        if (Main.GameManager.IsTransitioning()) return;
        if (Main.EnvironmentScreen.IsBlockingInput()) return;

        cPage tutorialScreen;
        cFTUEStageData data;
        if (Main.FTUEManager.IsFTUEActive())
        {
            tutorialScreen = Main.UIManager.TryGetPage(cPage.ePage.TUTORIAL_SCREEN);
            if (tutorialScreen != null && tutorialScreen.IsInTransition())
            {
                return;
            }
            if(Main.FTUEManager.IsTransitioning())
            {
                return;
            }
            data = Main.FTUEManager.GetCurrentStageData();
            // A tutorial stage with a non-empty list of enabled buttons owns input, so back is
            // ignored during it.
            if (data.m_EnabledButtons != null &&
                data.m_EnabledButtons.Count > 0)
            {
                return;
            }
        }
        if (Main.PopupManager.IsAnyPopupShown()) return;
        if (bButtonHandled) return;

        // Haptics, the button sound and the input reset happen for every press that passes the
        // guards, even in states the switch below leaves alone, such as PLAYING.
        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.SelectionChange);
        Main.AudioManager.TryPlaySound(cAudioManager.eSound.BUTTON_PRESS);
        Main.InputManager.ResetInput();

        // Menu screens go back to the title, and back on the title quits the application.
        switch (m_State)
        {
            case eState.CHARACTER_SCREEN:
            case eState.ENVIRONMENT_SCREEN:
            case eState.STORE_SCREEN:
            case eState.SETTINGS_SCREEN:
                {
                    StartState(eState.TITLE_SCREEN);
                }
                break;

            case eState.TITLE_SCREEN:
                Application.Quit();
                break;
        }
    }

    /// <summary>
    /// Called when remove ads store event triggers
    /// </summary>
    /// <param name="eventType">What happened?</param>
    void OnRemoveAdsStoreEvent(cSimpleStoreItem.EventType eventType, string itemID)
    {
        // Both an entitlement already held and a new purchase remove ads; other event types are
        // ignored.
        if (eventType == cSimpleStoreItem.EventType.ALREADY_GAINED ||
            eventType == cSimpleStoreItem.EventType.NEWLY_GAINED)
        {
            // Only a new purchase made while the disable-ads page is open is logged. In that case
            // the page is then closed and the title state started.
            bool iapPurchase = eventType == cSimpleStoreItem.EventType.NEWLY_GAINED;

            bool bAdsScreenShown = Main.UIManager.IsPageActive(cPage.ePage.DISABLE_ADS_SCREEN);
            if (bAdsScreenShown)
            {
                if (iapPurchase)
                {
                    Main.AnalyticsManager.LogAdvertRemovalScreen(cAnalyticsManager.eAdvertRemoval.IAP);
                }
                Main.UIManager.HidePage(cPage.ePage.DISABLE_ADS_SCREEN);
                Main.GameManager.StartState(cGameManager.eState.TITLE_SCREEN);
            }

            // For both event types the banner is hidden and the payment flag set, so an
            // entitlement already held turns ads off just as a new purchase does.
            Main.AdFrameworkInterface.HideBanner();

            if (Main.AdFrameworkManager != null)
            {
                Main.AdFrameworkManager.SetPaymentMade();
            }

        }
    }

    /// <summary>
    /// Central state switch. Entering the current state again does nothing. Otherwise m_State is
    /// set before the case runs, so nested StartState or TransitionToState calls from a case see
    /// the new state as the previous one. bAfterAds marks entries that follow an ad flow and
    /// affects only the title screen's idle-ad flag.
    /// </summary>
    public void StartState(eState newState, bool bAfterAds = false)
    {
        if (m_State == newState) return;
        
        eState previousState = m_State;
        m_State = newState;

        switch (m_State)
        {
            // Sub state of Menus, shown by default
            case eState.TITLE_SCREEN:
                {
                    Main.GameAnalyticsHelper.RefreshABStatus();

                    // Example: arriving from RESULTS_SCREEN with bAfterAds false sets the flag,
                    // which allows one idle interstitial later. Arriving from ADS_FOLLOW_ON_STATE,
                    // or through StartStateAfterAds, clears it, so returning from an ad does not
                    // set up another idle ad.
                    if (previousState != eState.TITLE_SCREEN &&
                        previousState != eState.FFMESSAGE_SCREEN &&
                        previousState != eState.ADS_FOLLOW_ON_STATE &&
                        previousState != eState.ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON &&
                        !bAfterAds)
                    {
                        m_bCanShowTitleScreenAd = true;
                    }
                    else
                    {
                        m_bCanShowTitleScreenAd = false;
                    }

                    // Stop "swipe down to disable option panel when in game" from enabling
                    Main.FatApp.EnableScreenEdgeProtection(false);

                    Main.UIManager.ShowPage(cPage.ePage.TOP_BAR_SCREEN);
                    Main.UIManager.ShowPage(cPage.ePage.BOTTOM_BAR_SCREEN);
                    Main.TopBarScreen.Show();

                    Main.UIManager.ShowPage(cPage.ePage.TITLE_SCREEN);
                    Main.TopBarScreen.SetPanelsVisible(false, true, true);
                    Main.UIManager.HidePage(cPage.ePage.ENVIRONMENT_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.CHARACTER_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.STORE_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.SETTINGS_SCREEN);

                    Main.CameraManager.SetState(cCameraManager.eState.INTRO);

                    Main.CharacterController.Show();

                    // end previous game in case of disconnect
                    Main.UIManager.HidePage(cPage.ePage.GAMEPLAY_SCREEN);
                    Main.UIManager.ShowPage(cPage.ePage.PICKUP_SCREEN);

                    Main.UIManager.ShowPage(cPage.ePage.HELPER_TEXT_SCREEN);

                    // Clears any level left over from a previous game before the menu music
                    // starts.
                    Main.LevelManager.CleanGame();

                    Main.AudioManager.PlayMusic(cAudioManager.eMusic.MAIN_MENU);

                    Main.BottomBarScreen.PageChanged(cPage.ePage.TITLE_SCREEN);
                }
                break;
            case eState.LEVEL_STARTING:
                {
                    // Only a difficulty of 0 counts as a new game for play statistics, play
                    // analytics and the free-gift analytics event.
                    int ilevel = Main.GameManager.m_DifficultyData.GetCurrentDifficulty();
                    int ncaughtForLootBag = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();
                    if (ilevel == 0)
                    {
                        Main.SaveDataStats.IncreaseSaveStat(cSaveDataComponent_Stats.eStats.GAMES_PLAYED, 1);
                        Main.SaveDataPlayer.IncreaseGamesPlayedToday();
                        Main.AnalyticsManager.LogPlayCount();

                        if (Main.SaveDataPlayer.GetRobbersCaught() >= ncaughtForLootBag)
                        {
                            Main.AnalyticsManager.LogFreeGift(false);
                        }
                    }

                    ShowBannerAd("InGame");

                    iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Warning);
                    Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.MAIN_GAMEPLAY);
                    // LEVEL_STARTING hands straight to PLAYING within this call, so m_State does
                    // not rest at LEVEL_STARTING.
                    StartState(eState.PLAYING);
                }
                break;
            case eState.PLAYING:
                {
                    // The following means the user can enable the
                    // options panel by swiping down from the top of
                    // the screen (which will also pause the game)
                    Main.FatApp.EnableScreenEdgeProtection(true);

                    // CleanGame runs before the gameplay page is shown. The level is then
                    // prepared, and its intro started, from PageTransitionInStarted when that page
                    // begins to appear.
                    Main.LevelManager.CleanGame();

                    Main.UIManager.HidePage(cPage.ePage.BOTTOM_BAR_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.TITLE_SCREEN);
                    Main.UIManager.ShowPage(cPage.ePage.GAMEPLAY_SCREEN);

                    Main.TopBarScreen.SetPanelsVisible(false, false, true);

                    Main.MenuMusicManager.SetMusicState(cMenuMusicManager.eMusicState.INGAME);

                    Main.EnvironmentManager.PlayAmbientSound();
                }
                break;

            case eState.IDENTITY_PARADE:
                {
                    Main.UIManager.HidePage(cPage.ePage.BOTTOM_BAR_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.ENVIRONMENT_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.CHARACTER_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.STORE_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.SETTINGS_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.TITLE_SCREEN);
                    Main.TopBarScreen.Show();

                    Main.TopBarScreen.SetPanelsVisible(false, true, false);

                    // The banner is hidden and the identity-parade tutorial started by the page
                    // transition callbacks for this page.
                    Main.UIManager.ShowPage(cPage.ePage.IDENTITY_PARADE_SCREEN);
                }
                break;
            case eState.HIT_THE_ROBBER:
                {
                    // Stop "swipe down to disable option panel when in game" from enabling
                    Main.FatApp.EnableScreenEdgeProtection(false);
                    // Swaps the gameplay page for the find-the-robber page with no top or bottom
                    // bar. The find-the-robber page is hidden later, when the transition screen
                    // finishes appearing.
                    Main.UIManager.HidePage(cPage.ePage.GAMEPLAY_SCREEN);
                    Main.TopBarScreen.Hide();
                    Main.UIManager.ShowPage(cPage.ePage.FIND_THE_ROBBER_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.BOTTOM_BAR_SCREEN);
                }
                break;
            // Entering this state does no work; only m_State changes.
            case eState.FIND_THE_ROBBER:
                {
                }
                break;
            case eState.CHARACTER_SCREEN:
                {
                    Main.CameraManager.SetState(cCameraManager.eState.INTRO);
                    Main.CharacterController.Show();

                    Main.UIManager.HidePage(cPage.ePage.ENVIRONMENT_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.STORE_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.SETTINGS_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.TITLE_SCREEN);

                    Main.UIManager.ShowPage(cPage.ePage.CHARACTER_SCREEN);
                    Main.UIManager.ShowPage(cPage.ePage.BOTTOM_BAR_SCREEN);

                    Main.TopBarScreen.Show();
                    Main.TopBarScreen.SetPanelsVisible(false, false, true);

                    Main.CTAManager.UpdateNotifications(cCTAManager.eCTAType.COUNT);

                    Main.LevelManager.CleanGame();

                    Main.BottomBarScreen.PageChanged(cPage.ePage.CHARACTER_SCREEN);
                }
                break;
            case eState.ENVIRONMENT_SCREEN:
                {
                    // Unlike the other menu screens, the environment screen uses the jail camera
                    // and hides the character.
                    Main.CameraManager.SetState(cCameraManager.eState.JAIL);
                    Main.CharacterController.Hide();

                    Main.UIManager.HidePage(cPage.ePage.CHARACTER_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.STORE_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.SETTINGS_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.TITLE_SCREEN);

                    Main.TopBarScreen.SetPanelsVisible(false, false, false);

                    Main.UIManager.ShowPage(cPage.ePage.ENVIRONMENT_SCREEN);
                    Main.UIManager.ShowPage(cPage.ePage.BOTTOM_BAR_SCREEN);

                    Main.TopBarScreen.Show();

                    Main.CTAManager.UpdateNotifications(cCTAManager.eCTAType.COUNT);

                    Main.LevelManager.CleanGame();

                    Main.BottomBarScreen.PageChanged(cPage.ePage.ENVIRONMENT_SCREEN);
                }
                break;
            case eState.STORE_SCREEN:
                {
                    Main.CameraManager.SetState(cCameraManager.eState.INTRO);

                    Main.CharacterController.Show();
                    Main.TopBarScreen.SetPanelsVisible(false, false, true);

                    Main.UIManager.ShowPage(cPage.ePage.BOTTOM_BAR_SCREEN);
                    Main.TopBarScreen.Show();

                    Main.UIManager.HidePage(cPage.ePage.ENVIRONMENT_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.CHARACTER_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.SETTINGS_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.TITLE_SCREEN);
                    Main.UIManager.ShowPage(cPage.ePage.STORE_SCREEN);

                    Main.CTAManager.UpdateNotifications(cCTAManager.eCTAType.COUNT);
                    Main.LevelManager.CleanGame();

                    Main.BottomBarScreen.PageChanged(cPage.ePage.STORE_SCREEN);
                }
                break;
            case eState.SETTINGS_SCREEN:
                {
                    Main.CameraManager.SetState(cCameraManager.eState.INTRO);
                    Main.CharacterController.Show();

                    Main.TopBarScreen.SetPanelsVisible(false, false, false);

                    Main.UIManager.HidePage(cPage.ePage.ENVIRONMENT_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.CHARACTER_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.STORE_SCREEN);
                    Main.UIManager.HidePage(cPage.ePage.TITLE_SCREEN);
                    Main.UIManager.ShowPage(cPage.ePage.SETTINGS_SCREEN);
                    Main.UIManager.ShowPage(cPage.ePage.BOTTOM_BAR_SCREEN);

                    Main.TopBarScreen.Hide();
                    Main.LevelManager.CleanGame();

                    Main.BottomBarScreen.PageChanged(cPage.ePage.SETTINGS_SCREEN);
                }
                break;
            case eState.RESULTS_SCREEN:
                {
                    // Stop "swipe down to disable option panel when in game" from enabling
                    Main.FatApp.EnableScreenEdgeProtection(false);
                    
                    ShowBannerAd("Menus");

                    Main.TopBarScreen.SetPanelsVisible(true, true, true);

                    Main.UIManager.HidePage(cPage.ePage.GAMEPLAY_SCREEN);
                    Main.UIManager.ShowPage(cPage.ePage.RESULTS_SCREEN);

                    Main.MenuMusicManager.SetMusicState(cMenuMusicManager.eMusicState.MENU_FROM_RESULTS);

                    Main.AudioManager.StopAmbient(0.5f);
                    Main.CTAManager.UpdateNotifications(cCTAManager.eCTAType.COUNT);
                }
                break;
            case eState.FREE_GIFT_ENTER:
                {
                    Main.UIManager.ShowPage(cPage.ePage.FREE_GIFT_SCREEN);
                }
                break;
            case eState.CHARACTER_SELECT_DISPLAY:
                {
                    Main.UIManager.ShowPage(cPage.ePage.CHARACTER_SELECT_SCREEN);
                }
                break;
            case eState.FFMESSAGE_SCREEN:
                {
                    // The interstitial is shown on entry. Update returns to the title once the
                    // message manager and the ad framework are both idle.
                    Main.FFMessageManager.ShowInterstitial(false);
                }
                break;
            // SHOWING_ADS only opens the disable-ads page. Moving on through
            // ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON closes the page, and PageTransitionOutEnded then
            // plays the stored interstitial. ADS_FOLLOW_ON_STATE closes it and goes straight to
            // the stored follow-on state.
            case eState.SHOWING_ADS:
                {
                    Main.UIManager.ShowPage(cPage.ePage.DISABLE_ADS_SCREEN);
                }
                break;
            case eState.ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON:
                {
                    Main.UIManager.HidePage(cPage.ePage.DISABLE_ADS_SCREEN);
                }
                break;
            case eState.ADS_FOLLOW_ON_STATE:
                {
                    Main.UIManager.HidePage(cPage.ePage.DISABLE_ADS_SCREEN);
                    // Passes bAfterAds so a follow-on title entry does not set up another idle ad.
                    StartState(m_AdsFollowOnState, true);
                }
                break;
            
            case eState.TRANSITION:
                {
                }
                break;
            // Short-lived state. TransitionToState records TRANSITION_TO_GAME as the from-state
            // and switches to TRANSITION. When the transition finishes, the game lands in
            // LEVEL_STARTING and from there in PLAYING.
            case eState.TRANSITION_TO_GAME:
                {
                    TransitionToState(cGameManager.eState.LEVEL_STARTING);
                }
                break;
        }
        // Runs at the end of each StartState call that changed state, so nested entries refresh
        // the coin icon more than once.
        if (Main.AddCoinsIcon != null)
        {
            Main.AddCoinsIcon.Refresh();
        }
    }

    /// <summary>
    /// Polls the states that wait on outside work, then runs the queued identity-parade check.
    /// </summary>
    void Update()
    {
        switch (m_State)
        {
            case eState.ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON:
                {
                    // Waits for the interstitial to finish and any page transition to settle, then
                    // enters the stored follow-on state with bAfterAds set.
                    if (!Main.AdFrameworkManager.IsActive() && 
                        !Main.UIManager.IsTransitioning())
                    {
                        StartState(m_AdsFollowOnState, true);
                    }
                }
                break;
            case eState.TRANSITION:
                {
                    // Cleanup advances one step per frame. When the async unload completes, a full
                    // collection runs and the step becomes GC_CLEANUP; the following frame marks
                    // it DONE. Example: the unload finishes on frame 1 and the collection runs
                    // then, frame 2 sets DONE, and the timer check below can finish the transition
                    // on frame 2.
                    if (m_Cleanup == eCleanup.UNLOAD_RESOURCES)
                    {
                        if (m_AsyncUnloadResources.isDone)
                        {
                            System.GC.Collect();
                            m_Cleanup = eCleanup.GC_CLEANUP;
                        }
                    }
                    else if(m_Cleanup == eCleanup.GC_CLEANUP)
                    {
                        m_Cleanup = eCleanup.DONE;
                    }

                    // The timer runs only while no page is animating, and it uses unscaled time so
                    // a zero time scale does not stall it. Example: with m_TransitionTime at 1.0
                    // and 60 frames a second, it ends about 60 idle frames later, and the target
                    // state starts only if cleanup is also done.
                    if (!Main.UIManager.IsTransitioning())
                    {
                        m_TransitionTimer = Mathf.Max(0.0f, m_TransitionTimer - Time.unscaledDeltaTime);
                        if (m_TransitionTimer <= 0 && m_Cleanup == eCleanup.DONE)
                        {
                            Main.UIManager.HidePage(cPage.ePage.TRANSITION_SCREEN);
                            StartState(m_TransitionToState);
                        }
                    }
                }
                break;
            case eState.FFMESSAGE_SCREEN:
                {
                    // Returns to the title only when both the message manager and the ad framework
                    // are idle.
                    if(!Main.FFMessageManager.IsBusy() && 
                        !Main.AdFrameworkManager.IsActive())
                    {
                        StartState(eState.TITLE_SCREEN);
                    }
                }
                break;
        }
        // The identity-parade check waits until the title screen is free of transitions, popups
        // and tutorials. The flag is cleared before the check, so each request runs it only once.
        if (m_bQueueCheckIdentityParadeTrigger &&
             m_State == eState.TITLE_SCREEN &&
             !Main.UIManager.IsTransitioning() &&
             !Main.PopupManager.IsAnyPopupShown() &&
             !Main.FTUEManager.IsFTUEActive() &&
             !Main.FTUEManager.IsTransitioning())
        {
            m_bQueueCheckIdentityParadeTrigger = false;
            CheckIdentityParadeTrigger();
        }
    }

    /// <summary>
    /// Records a request instead of running the check, so callers can ask at any time and the check
    /// happens once the title is idle.
    /// </summary>
    public void QueueCheckIdentityParadeTrigger()
    {
        m_bQueueCheckIdentityParadeTrigger = true;
    }

    /// <summary>
    /// Example: with 5 clues needed and 5 held, the identity parade starts; with 4 held nothing
    /// happens and the request is used up.
    /// </summary>
    void CheckIdentityParadeTrigger()
    {
        if (Main.SaveDataPlayer.GetClues() >= m_EconomyData.m_CluesNeededForIdentityParade)
        {
            StartState(eState.IDENTITY_PARADE);
        }
    }

    /// <summary>
    /// Only the transition-screen timer counts here. UI page transitions are tracked separately
    /// through Main.UIManager.IsTransitioning.
    /// </summary>
    public bool IsTransitioning()
    {
        return m_TransitionTimer > 0.0f;
    }

    public void PageTransitionInStarted(cPage.ePage page)
    {
        switch (page)
        {
            // While open, the loot bag results page hides the bottom bar and the coin icon. The
            // out-transition handlers restore both, the bar only if it was shown before.
            case cPage.ePage.LOOT_BAG_RESULTS_SCREEN:
                {
                    // Record previous bottom bar pre-popup
                    m_BottomBarWasShown = Main.UIManager.IsPageActive(cPage.ePage.BOTTOM_BAR_SCREEN);

                    if(m_BottomBarWasShown)
                    {
                        Main.UIManager.HidePage(cPage.ePage.BOTTOM_BAR_SCREEN);
                    }

                    Main.AddCoinsIcon.gameObject.SetActive(false);
                }
                break;
            case cPage.ePage.IDENTITY_PARADE_SCREEN:
                {
                    Main.AdFrameworkInterface.HideBanner();
                }
                break;
            case cPage.ePage.GAMEPLAY_SCREEN:
                {
                    // The level is built and its intro started as the gameplay page appears, after
                    // PLAYING has already cleaned the previous game.
                    Main.LevelManager.PrepareGame();
                    Main.LevelManager.StartIntro();
                }
                break;
        }
    }

    public void PageTransitionInEnded(cPage.ePage page)
    {
        switch (page)
        {
            case cPage.ePage.TITLE_SCREEN:
                {
                    // Title arrivals skip the rate-me, FFMessage and idle-ad chain while a
                    // tutorial is running, or when WillStartDynamicTutorial predicts that one of
                    // the tutorials started further down will begin.
                    if (!Main.FTUEManager.IsFTUEActive() && !WillStartDynamicTutorial())
                    {
                        // bHasShown stays true when something was shown, or when the title ad ran
                        // on the previous arrival; either way the idle ad is blocked. Example: no
                        // rate-me popup, no FFMessage available and no ad last time leave it
                        // false, so the idle ad may run.
                        bool bHasShown = true;
                        if (!m_bShownAdFromTitleScreen)
                        {
                            if (Main.RateMeManager.TryShowRateMePopupAndClearConditions())
                            {
                                Main.PopupManager.TryShowPopup(cPopupManager.ePopup.RATE_ME_SCREEN_TITLE, false, false, false);
                            }
                            else if(Main.FFMessageManager.CanShowInterstitial(false))
                            {
                                StartState(eState.FFMESSAGE_SCREEN);
                            }
                            else
                            {
                                bHasShown = false;
                            }
                            
                        }
                        m_bShownAdFromTitleScreen = false;

                        // The idle ad needs the entry flag from StartState, nothing else shown,
                        // not the session's first title and not a return from gameplay. Its
                        // follow-on state is the title itself, which is re-entered with bAfterAds
                        // set.
                        if (m_bCanShowTitleScreenAd &&
                            !bHasShown &&
                            !m_bTitleScreenfirstTimeThisSession &&
                            !m_bReturnedFromGameplay )//We do not want to show an ad when we come back from gameplay
                        {
                            StartStateAfterAds("Title_Idle_Int", eState.TITLE_SCREEN);
                            m_bShownAdFromTitleScreen = true;
                        }
                        m_bReturnedFromGameplay = false;
                    }
                    // Queued on every title arrival, including arrivals where the branch above is
                    // skipped for a tutorial.
                    QueueCheckIdentityParadeTrigger();

                    if(!Main.FTUEManager.IsFTUEActive() &&
                        Main.LootBagManager.HasLootBagToOpen())
                    {
                        Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.LOOT_BAGS);
                    }

                    if(!Main.FTUEManager.IsFTUEActive())
                    {
                        int ncaughtForLootBag = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();
                        if (Main.SaveDataPlayer.GetRobbersCaught() >= ncaughtForLootBag)
                        {
                            Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.FREE_GIFT);
                        }
                    }

                    // On the first title arrival of the session the boot interstitial is shown
                    // instead. The flag is cleared only after the idle-ad test above has read it.
                    if(m_bTitleScreenfirstTimeThisSession)
                    {
                        m_bTitleScreenfirstTimeThisSession = false;
                        Main.AdFrameworkManager.ShowInterstitial("On_Boot_Int", true);
                    }

                    ShowBannerAd("Menus");
                }
                break;
            case cPage.ePage.LOOT_BAG_RESULTS_SCREEN:
                {
                    Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.CLUES);
                }
                break;
            case cPage.ePage.IDENTITY_PARADE_SCREEN:
                {
                    Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.IDENTITY_PARADE);
                    Main.IdentityParadeScreen.StartIntro();
                }
                break;
			// The find-the-robber page is hidden only once the transition screen has fully
			// appeared.
			case cPage.ePage.TRANSITION_SCREEN:
				{
					Main.UIManager.HidePage(cPage.ePage.FIND_THE_ROBBER_SCREEN);
				}
				break;
            case cPage.ePage.CRIME_LORD_FOUND_SCREEN:
                {
                    Main.CrimeLordFoundScreen.PlayJailCoseAnimation();
                }
                break;
            case cPage.ePage.CHARACTER_WON_SCREEN:
                {
                    Main.CharacterManager.ProcessCharacterWon();
                }
                break;
        }
    }

    /// <summary>
    /// The bottom bar comes back as the loot bag page starts closing, which matches the hide in
    /// PageTransitionInStarted.
    /// </summary>
    public void PageTransitionOutStarted(cPage.ePage page)
    {
        switch (page)
        {
            case cPage.ePage.LOOT_BAG_RESULTS_SCREEN:
                {
                    if(m_BottomBarWasShown)
                    {
                        Main.UIManager.ShowPage(cPage.ePage.BOTTOM_BAR_SCREEN);
                    }
                }
                break;
        }
    }

    public void PageTransitionOutEnded(cPage.ePage page)
    {
        switch (page)
        {
            case cPage.ePage.PURCHASE_IN_PROGRESS_SCREEN:
                {
                    Main.CharacterManager.StopExpectingPurchase();
                }
                break;
            case cPage.ePage.LOOT_BAG_RESULTS_SCREEN:
                {
                    // Runs the same loot-bag and free-gift tutorial checks as a title arrival,
                    // because another bag may still be waiting to open once this one closes.
                    if (!Main.FTUEManager.IsFTUEActive() &&
                        Main.LootBagManager.HasLootBagToOpen())
                    {
                        Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.LOOT_BAGS);
                    }
                    if (!Main.FTUEManager.IsFTUEActive())
                    {
                        int ncaughtForLootBag = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();
                        if (Main.SaveDataPlayer.GetRobbersCaught() >= ncaughtForLootBag)
                        {
                            Main.FTUEManager.AttemptToStartType(cFTUEManager.eFTUEType.FREE_GIFT);
                        }
                    }

                    Main.AddCoinsIcon.gameObject.SetActive(true);
                }
                break;
            case cPage.ePage.STORE_SCREEN:
                {
                    Main.CTAManager.WorkOutNextLootBag();
                }
                break;
            case cPage.ePage.RATE_ME_SCREEN:
                {
                    // When a rating was given, the loot bag results popup opens and is set up with
                    // a common blind bag using the economy data's reward and clue settings. The
                    // top bar is shown again in both cases.
                    if (Main.RateMeManager.HasRatingBeenGiven())
                    {
                        Main.PopupManager.TryShowPopup(cPopupManager.ePopup.LOOT_BAG_RESULTS, true, false, true);
                        Main.LootBagResultsPopup.SetupLootBag(eLootBagType.BLIND_BAG, eEnvironment.NOT_SET, eLootBagRarity.COMMON, Main.GameManager.m_EconomyData.m_BlindBagForceReward, Main.GameManager.m_EconomyData.m_BlindBagCanGiveClue, true);
                    }
                    Main.TopBarScreen.Show();
                }
                break;
            case cPage.ePage.DISABLE_ADS_SCREEN:
                {
                    // When the disable-ads page closes with no ad running, the interstitial plays
                    // only in ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON with a stored location. Either
                    // way, the close time is saved to start the popup cool-down.
                    if (!Main.AdFrameworkManager.IsActive())
                    {
                        if (m_State == eState.ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON && m_AdsLocation != null)
                        {
                            Main.AdFrameworkManager.ShowInterstitial(m_AdsLocation, false);
                        }
                        SetAdsPageClosedTime();
                        Main.TopBarScreen.Show();
                    }
                }
                break;
            case cPage.ePage.CONTINUE_SCREEN:
                {
                    // If no video was watched, the character dies and the break leaves the switch
                    // before the continue can start.
                    if (!Main.ContinueScreen.WasVideoWatched())
                    {
                        Main.CharacterController.DoDeath();
                        break;
                    }
                    Main.LevelManager.StartContinue();
                }
                break;
            case cPage.ePage.NOT_ENOUGH_COINS_SCREEN:
                {
                    // Closing one overlay resumes the countdown of the page beneath it: the
                    // no-adverts page under not-enough-coins, and the continue page under
                    // no-adverts.
                    if(Main.UIManager.IsPageActive(cPage.ePage.NO_ADVERTS_SCREEN))
                    {
                        Main.NoAdScreen.ResumeTimer();
                    }
                }
                break;
            case cPage.ePage.NO_ADVERTS_SCREEN:
                {
                    if(Main.UIManager.IsPageActive(cPage.ePage.CONTINUE_SCREEN))
                    {
                        Main.ContinueScreen.ResumeTimer();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Show the ads (or the disable ads popup), then go to the follow on state
    /// </summary>
    /// <param name="adsLocation">Ad location</param>
    /// <param name="followOnState">Which state to go to after ads</param>
    public void StartStateAfterAds(string adsLocation, eState followOnState)
    {
        // Both values are stored first, so every path uses them, including the no-ads path and the
        // later hand-off in Update.
        m_AdsFollowOnState = followOnState;
        m_AdsLocation = adsLocation;
        if (Main.GameManager.ShouldShowAdverts())
        {
            DateTime currentTime = System.DateTime.Now;
            int nTimer = Main.TweakablesManager.m_DisableAdsPopupTime;
            m_bShowedAds = true;
            // The disable-ads page is offered first when it was never shown or its last close is
            // older than m_DisableAdsPopupTime seconds, and only if the location's skip count is 0
            // and its remaining count is not 0. Example: with a timer of 300 and a last close 600
            // seconds ago, the close time is earlier than now minus 300, so the page is offered.
            if (Main.UIManager.GetPageShownCount(cPage.ePage.DISABLE_ADS_SCREEN) == 0 ||
                 m_BlockAdsPopupShownTime < currentTime.AddSeconds(-nTimer))
            {
                if(Main.AdFrameworkInterface.GetInterstitialSkipCount(m_AdsLocation) == 0 &&
                    Main.AdFrameworkInterface.GetInterstitialsRemaining(m_AdsLocation) != 0)
                {
                    StartState(eState.SHOWING_ADS);
                    return;
                }
            }
            
            // Otherwise the interstitial is requested at once, and Update waits for it before
            // entering the follow-on state.
            Main.AdFrameworkManager.ShowInterstitial(m_AdsLocation, false);
            StartState(eState.ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON);
        }
        else
        {
            // Ads are off for this player, so only the follow-on state starts. If it matches the
            // current state, as with the title idle ad, StartState does nothing.
            StartState(followOnState, true);
        }

    }

    /// <summary>
    /// Skips the ad: closes the disable-ads page and enters the stored follow-on state as an
    /// after-ads entry, the same as ADS_FOLLOW_ON_STATE.
    /// </summary>
    public void FollowOnState()
    {
        Main.UIManager.HidePage(cPage.ePage.DISABLE_ADS_SCREEN);
        StartState(m_AdsFollowOnState, true);
    }

    /// <summary>
    /// Stores the close time in memory and in PlayerPrefs as the DateTime binary value in decimal
    /// text, the form that Start reads back.
    /// </summary>
    public void SetAdsPageClosedTime()
    {
        m_BlockAdsPopupShownTime = System.DateTime.Now;
        PlayerPrefs.SetString("LastBlockAdsTime", m_BlockAdsPopupShownTime.ToBinary().ToString());
    }

    /// <summary>
    /// Toggle record or not (called on app pause event)
    /// </summary>
    /// <param name="bEnabled"></param>
    private void TryToggleReplayKitRecording(bool bEnabled)
    {
        // Check player wants to enable this feature
        bool bShouldRecord = Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT);
        // Acts only when the player setting allows it, the feature is available and the recording
        // state differs from the request. Repeated calls with the same value therefore do nothing.
        if (bShouldRecord)
        {
            FatApp app = Main.FatApp;
            if (app.IsReplayKitAvailable() &&
                app.IsReplayKitRecording() != bEnabled)
            {
                // Start recording with voice
                if (bEnabled)
                {
                    app.ReplayKitStartRecording(true);
                }
                else
                {
                    app.ReplayKitStopRecording();
                }
            }
        }
    }

    /// <summary>
    /// Asynchronous Cleanup
    /// </summary>
    public void Cleanup()
    {
        // Only starts the unload; the TRANSITION case in Update polls it. If this is called
        // outside a transition, the steps wait until a transition begins.
        m_Cleanup = eCleanup.UNLOAD_RESOURCES;
        m_AsyncUnloadResources = Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Start Transition to State
    /// </summary>
    /// <param name="nextState"></param>
    public void TransitionToState(eState nextState)
    {
        // The from and to states are recorded before StartState changes m_State. The timer is set
        // after entering TRANSITION, so IsTransitioning reports true from here until Update counts
        // it down.
        m_TransitionFromState = m_State;
        m_TransitionToState = nextState;
        StartState(cGameManager.eState.TRANSITION);
        m_TransitionTimer = m_TransitionTime;
        Main.UIManager.ShowPage(cPage.ePage.TRANSITION_SCREEN);
    }

    /// <summary>
    /// Register for tweak command
    /// </summary>
    public void RegisterForTweakablesUpdate()
    {
        // Passes this instance, as an ITweakable, to the tweakables manager.
        Main.TweakablesManager.RegisterForTweakablesUpdate(this);
    }

    /// <summary>
    /// Update with latest tweakable command
    /// </summary>
    public void UpdateTweakables()
    {
        // Skipped when no coin store exists. Start also calls this once directly, after the
        // registration made in Awake.
        if (Main.Coins != null)
        {
            Main.Coins.StartingAmount = Main.TweakablesManager.m_nInitialCoins;
        }
    }

    /// <summary>
    /// See if ads have to be shown (run time> max to show, etc)
    /// </summary>
    public bool ShouldShowAdverts()
    {
        // Example: with 3 runs required before the first interstitial and 2 completed, this
        // returns false at once. Past that threshold, a player who still gets ads, judged by
        // entitlement or by payment according to the economy setting, gets true only when the
        // interstitial block time is 0 or less.
        int nRuns = Main.SaveDataStats.GetNumberOfCompletedRuns();
        int nFirstAdRun = Main.TweakablesManager.m_nNumberOfRunsBeforeFirstInterstitial;
        if (nRuns < nFirstAdRun)
        {
            return false;
        }
        bool bAdremovalEntitlementBased = Main.GameManager.m_EconomyData.m_bAdRemovalRequiresNoAdsPurchase;
        bool bPaymentMade = Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY);

        if ((bAdremovalEntitlementBased && !Main.NoAds.Owned) || (!bAdremovalEntitlementBased && !bPaymentMade))
        {
            int nSemiTimer = Main.AdFrameworkInterface.GetInterstitialBlockTime();
            if ( nSemiTimer <= 0 )
            {
                return true;
            }
        }
        return false;
    }

    public bool HasShownAds()
    {
        return m_bShowedAds;
    }

    public void ShowBannerAd(string location)
    {
        // Uses the same run threshold and ad-removal test as ShouldShowAdverts, but not the
        // interstitial block time, so banners can show while interstitials are blocked.
        if (Main.SaveDataStats.GetNumberOfCompletedRuns() >= Main.TweakablesManager.m_nNumberOfRunsBeforeFirstInterstitial)
        {
            bool bAdremovalEntitlementBased = Main.GameManager.m_EconomyData.m_bAdRemovalRequiresNoAdsPurchase;
            bool bPaymentMade = Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY);
            //Check with PaymentMade or entitlement depnding if ad removal is entitlement based
            if (bAdremovalEntitlementBased)
            {
                if (!Main.NoAds.Owned)
                {
                    Main.AdFrameworkInterface.ShowBanner(location);
                }
            }
            else
            {
                if (!bPaymentMade)
                {
                    Main.AdFrameworkInterface.ShowBanner(location);
                }
            }
        }
    }

    /// <summary>
    /// Mirrors the tutorial checks made later on title arrival. Returns true when the loot-bag
    /// tutorial is not done and a bag is waiting, or when the free-gift tutorial is not done and
    /// enough robbers have been caught.
    /// </summary>
    public bool WillStartDynamicTutorial()
    { 
        if (!Main.FTUEManager.HasFTUEBeenDone(cFTUEManager.eFTUEType.LOOT_BAGS) &&
            Main.LootBagManager.HasLootBagToOpen())
        {
            return true;
        }
        if (!Main.FTUEManager.HasFTUEBeenDone(cFTUEManager.eFTUEType.FREE_GIFT))
        {
            int ncaughtForLootBag = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();
            if (Main.SaveDataPlayer.GetRobbersCaught() >= ncaughtForLootBag)
            {
                return true;
            }
        }

        return false;
    }

    public void ScheduleNotifications()
    {
        // The index bag is refilled from scratch on each call, with one entry per configured
        // notification.
        int numberOfLines = m_FreeGiftNotifications.Length;

        m_NotificationsBag.Clear();

        for (int i = 0; i < numberOfLines; i++)
        {
            m_NotificationsBag.Add(i);
        }

        // Nothing is scheduled until the robbers-caught count reaches the free-gift threshold.
        int ncaughtForLootBag = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();

        // Schedule Notifications for free gift
        if (Main.SaveDataPlayer.GetRobbersCaught() >= ncaughtForLootBag)
        {
            // Two indices are drawn from the bag, one for each notification. Title and body are
            // looked up through the localization library before each is scheduled with the first
            // or second delay.
            int FirstIndex = m_NotificationsBag.GetNext();
            var notification1 = m_FreeGiftNotifications[FirstIndex];

            string localizedMessage = I2.Loc.ScriptLocalization.Get(notification1.m_NotificationBody);
            string localizedTitle = I2.Loc.ScriptLocalization.Get(notification1.m_NotificationTitle);

            Main.UserNotificationManager.ScheduleNotification(localizedTitle, localizedMessage, m_FirstFreeGiftNotification);

            int SecondIndex = m_NotificationsBag.GetNext();
            var notification2 = m_FreeGiftNotifications[SecondIndex];

            string localizedMessage2 = I2.Loc.ScriptLocalization.Get(notification2.m_NotificationBody);
            string localizedTitle2 = I2.Loc.ScriptLocalization.Get(notification2.m_NotificationTitle);

            Main.UserNotificationManager.ScheduleNotification(localizedTitle2, localizedMessage2, m_SecondFreeGiftNotification);
        }
    }

    #endregion
}
// class cGameManager
#endregion
