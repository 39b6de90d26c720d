/*
 * Routes each click on the attached Unity Button to a game action. Awake hooks the Button's
 * onClick to ButtonPressed, and BackButtonPressed gives the back-button manager the same entry
 * point while the object is enabled. ButtonPressed first drops the press during game, UI,
 * environment-screen or tutorial transitions, then applies the current FTUE stage's list of
 * allowed buttons. A press that gets through triggers haptics, an optional click sound and an
 * input reset. The m_Button value then picks one switch branch, which starts a game state, shows
 * or hides pages and popups, flips saved settings, or hands off to ad, analytics, social or screen
 * managers. Most collaborators are reached through static Main accessors, and the class keeps no
 * state beyond its inspector fields.
 */
using UnityEngine;
using UnityEngine.UI;
using ElneRex;
using ElneRex.UI;
using ElneRex.SaveData;
using ElneRex.ZendeNor;

/// <summary>
/// One instance sits on each clickable UI object, and its m_Button value decides what a press does.
/// The IUIBackButtonListener interface lets a back-button manager send the platform back action to
/// it.
/// </summary>
public class cButton : MonoBehaviour, IUIBackButtonListener
{
	/// <summary>
	/// Unity serializes the chosen member as its integer value, so inserting or reordering members
	/// changes what existing scene buttons hold. Add new members just above COUNT.
	/// </summary>
	public enum eButton
	{
		NOT_SET = 0,
		GAME_RESULT_SHARE,
		SHARE_CHARACTER_SHARE,
		FB_INVITE,
		FF_MESSAGE_SHOW,
		FF_MESSAGE_OK,
		FF_MESSAGE_CLOSE,
		RATE_ME_SCREEN_OK,
		RATE_ME_SCREEN_LATER,
		ALLOW_NOTIFICATIONS_OK,
		ALLOW_NOTIFICATIONS_LATER,
		TOGGLE_REPLAY_KIT,
		TOGGLE_MUSIC,
		TOGGLE_SFX,
		SETTINGS_SCREEN_ENTER,
		SETTINGS_SCREEN_LEAVE,
		CREDITS_SCREEN_ENTER,
		CREDITS_SCREEN_LEAVE,
		NATIVE_SERVICE_LOGIN,
		SHOW_LEADERBOARDS,
		SHARE_CHARACTER_LEAVE,
		VIEW_ACHIEVEMENTS,
		QUALITY_SETTINGS_ENTER,
		QUALITY_SETTINGS_LEAVE,
		ADS_NO_THANKS,
		ADS_WATCH_AD,
		ADS_REMOVE,
		REMOVE_ADS_BACK,
		NO_ADS_OK,
		NO_ADS_SKIP,
		TITLE_SCREEN_PLAY,
		FREE_GIFT_ENTER,
		FREE_GIFT_LEAVE,
		CHARACTER_SELECT_ENTER,
		CHARACTER_SELECT_LEAVE,
		GAMEPLAY_PAUSE,
		LANGUAGE_SELECT_ENTER,
		LANGUAGE_SELECT_LEAVE,
		TEST_ADS_SCREEN_ENTER,
		TEST_ADS_SCREEN_LEAVE,
		TEST_ADS_SHOW_INTERSTITIAL,
		TEST_ADS_SHOW_VIDEO_UNAVAILABLE,
		TEST_ADS_SHOW_VIDEO_UNAVAILABLE_FALLBACK,
		TEST_ADS_RESET_INTERSTITIAL,
		TEST_ADS_SHOW_VIDEO,
		TEST_ADS_TOGGLE_BANNER_TOP,
		TEST_ADS_TOGGLE_BANNER_BOTTOM,
		TEST_ADS_SHOW_FFMESSAGE,
		TEST_ADS_SHOW_OFFERWALL,
		TEST_ADS_RESET_BANNERS,
		TEST_ADS_TOGGLE_PAYMENT,
		TEST_ADS_RESET_FFMESSAGE,
		SHOW_DEBUG_INFO,
		SHOW_DEBUG_MENU,
		FIND_THE_ROBBER_WATCH_VIDEO,
		FIND_THE_ROBBER_CONTINUE,
		FIND_THE_ROBBER_SELECT,
		OPEN_LOOT_BAG_1,
		OPEN_LOOT_BAG_2,
		OPEN_LOOT_BAG_3,
		OPEN_LOOT_BAG_4,
		ENTER_CHARACTER_SCREEN,
		EXIT_CHARACTER_SCREEN,
		PICK_CHARACTER,
		ENTER_ENVIRONMENT_SCREEN,
		EXIT_ENVIRONENT_SCREEN,
		PICK_ENVIRONMENT,
		IDENTITY_PARADE_WATCH_VIDEO,
		ENTER_IDENTITY_PARADE,
		EXIT_IDENTITY_PARADE,
		PICK_IDENTITY_PARADE,
		RESULTS_TITLESCREEN,
		CONTINUE_LOOT_BAG_RESULTS,
		ARREST_CARD_BUTTON,
		RESULTS_DOUBLE_COINS,
		ENTER_STORE_SCREEN,
		EXIT_STORE_SCREEN,
		LOOT_BAG_WATCH_VIDEO,
		PURCHASE_CHARACTER,
		NOT_ENOUGH_COINS_DISMISS,
		TITLE_SCREEN_ENTER,
		CHARACTER_BUY_ITEM_1,
		CHARACTER_BUY_ITEM_2,
		CHARACTER_BUY_ITEM_3,
		IDENTITY_PARADE_SHARE,
		ACHIEVEMENTS_LEAVE,
		TOGGLE_HAPTIC,
		CONTINUE_POPUP_DISMISS,
		CONTINUE_POP_VIDEO,
		ENVIRONMENT_SELECT_LEFT,
		ENVIRONMENT_SELECT_RIGHT,
		FIND_THE_ROBBER_SELECT_1,
		FIND_THE_ROBBER_SELECT_2,
		FIND_THE_ROBBER_SELECT_3,
		RESULTS_STORE,
		CHARACTER_BUY_ITEM,
		TUTORIAL_CONTINUE,
		RESTORE_PURCHASES,
		PICK_ENVIRONMENT_LOCKED,
		CLUES_BUTTON,
		SHOW_AD_STATUS,
		SHOW_NATIVE_ACHIEVEMENTS,
		EMPTY_LOOT_BAG,
		CRIME_LORD_CELL_1,
		CRIME_LORD_CELL_2,
		CRIME_LORD_CELL_3,
		CRIME_LORD_CELL_4,
		CRIME_LORD_CELL_5,
		CRIME_LORD_CELL_6,
		ACCEPT_PRIVACY,
		DENY_PRIVACY,
		SHOW_PRIVACY_OPTIONS,
		SHOW_PRIVACY_POLICY,
		SHOW_FLURRY_DASHBOARD,
		LEAVE_PRIVACY_OPTIONS,
		HIT_THE_ROBBER_CONTINUE,
		HIT_THE_ROBBER_FINISH,
		HIT_THE_ROBBER_VIDEO,

		/// <summary>
		/// COUNT comes after the last real member, so its value equals the number of members before
		/// it.
		/// </summary>
		COUNT
	}

	/// <summary>
	/// Awake overwrites this from the Button on the same GameObject, so it is hidden from the
	/// inspector.
	/// </summary>
	[HideInInspector] public Button	m_ButtonComponent;
	/// <summary>
	/// This value selects the switch branch in ButtonPressed. It is also read by the screens and
	/// managers that receive this instance, such as the loot bag and character screens.
	/// </summary>
	public eButton					m_Button;
	/// <summary>
	/// When false, the button never registers with the back-button manager, and BackButtonPressed
	/// always returns false.
	/// </summary>
	public bool						m_RespondToBackButton;
	public bool						m_bAccessButtonGlobally;
	[Header("TvOS only")]
	public bool						m_bSelectedOnScreenEnter;

	/// <summary>
	/// Defaults to on. When cleared, a press skips only the BUTTON_PRESS sound, not the haptic
	/// pulse.
	/// </summary>
	public bool						m_bPlaySound = true;
	public bool						m_EnableAutomaticNavigation;

	void Awake()
	{
		// GetComponent returns null when no Button is on this GameObject, so AddListener would
		// then throw. The listener is added once and lives as long as the component.
		m_ButtonComponent = GetComponent<Button>();
		m_ButtonComponent.onClick.AddListener( ButtonPressed );
	}

	void OnEnable()
	{
		// Registration follows the object's active state, so only buttons on visible screens can
		// answer the back action.
		RegisterBackButton();
	}

	void OnDisable()
	{
		DeregisterBackButton();
	}

	public void RegisterBackButton()
	{
		// Needs both the flag and an existing manager. If Main.BackButtonManager is still null
		// when the object is enabled, nothing registers; this public method can be called again
		// later.
		if( m_RespondToBackButton == true && Main.BackButtonManager != null )
		{
			Main.BackButtonManager.RegisterBackButton( this );
		}
	}

	public void DeregisterBackButton()
	{
		// Uses the same guard as registration, so enable and disable stay paired as long as the
		// flag is not changed while the object is enabled.
		if( m_RespondToBackButton == true && Main.BackButtonManager != null )
		{
			Main.BackButtonManager.DeRegisterBackButton( this );
		}
	}

	public bool BackButtonPressed()
	{
		// All four conditions must hold: the flag is set, the object is active in the hierarchy,
		// the Button is interactable, and no UI transition is running. For example, a
		// non-interactable Close button returns false and nothing runs.
		if( m_RespondToBackButton == true && this.gameObject.activeInHierarchy == true && m_ButtonComponent.IsInteractable() == true && Main.UIManager.IsTransitioning() == false )
		{
			ButtonPressed();

			// True only means ButtonPressed was entered. That method can still return early on its
			// game-transition, environment or FTUE checks.
			return true;
		}
		return false;
	}

	public void ButtonPressed()
	{
		// Presses during any game or UI transition are dropped before the haptic pulse or sound,
		// so a tap during a page change has no effect and gives no feedback.
		if( Main.GameManager.IsTransitioning() == true || Main.UIManager.IsTransitioning() == true )
		{
			return;
		}

		// While the environment screen reports blocking, it blocks every button, not only its own.
		if( Main.EnvironmentScreen.IsBlockingInput() == true )
		{
			return;
		}

		// Are we in FTUE
		if( Main.FTUEManager.IsFTUEActive() == true )
		{
			// TryGetPage can return null when there is no tutorial page. In that case only the
			// FTUE manager's own transition is checked.
			cPage tPage = Main.UIManager.TryGetPage( cPage.ePage.TUTORIAL_SCREEN );
			if( tPage != null )
			{
				if( tPage.IsInTransition() == true )
				{
					// Block input whilst transitioning
					return;
				}
			}

			// Are we transitioning inside FTUE
			if( Main.FTUEManager.IsTransitioning() == true )
			{
				// Block input whilst incrementing FTUE stage
				return;
			}

			// Get FTUE stage info
			cFTUEStageData tFTUEStageData = Main.FTUEManager.GetCurrentStageData();
			// A null or empty list places no limit on buttons. Otherwise a listed button advances
			// the stage and then still runs its own action below. An unlisted button is dropped
			// only when m_EnabledButtonsBlockInput is set, and runs normally when it is not.
			// Example: with the list {TUTORIAL_CONTINUE} and blocking on, a GAMEPLAY_PAUSE press
			// is dropped and TUTORIAL_CONTINUE goes through.
			if( tFTUEStageData.m_EnabledButtons != null && tFTUEStageData.m_EnabledButtons.Count > 0 )
			{
				if( tFTUEStageData.m_EnabledButtons.Contains(this.m_Button) == false )
				{
					// Does this forcefully block input from non-enabled buttons?
					if( tFTUEStageData.m_EnabledButtonsBlockInput == true )
					{
						return;
					}
				}
				else
				{
					// Stage progress is requested before the button's own action in the switch
					// runs.
					Main.FTUEManager.ProgressCurrentStage();
				}
			}
		}

		// The haptic pulse, sound and input reset run for every press that reaches this point.
		// That includes branches that do nothing more or return early, such as
		// CHARACTER_SELECT_LEAVE during a purchase.
		iOSHapticFeedback.Instance.Trigger( iOSHapticFeedback.iOSFeedbackType.SelectionChange );

		if( m_bPlaySound == true )
		{
			Main.AudioManager.TryPlaySound( cAudioManager.eSound.BUTTON_PRESS );
		}

		// Input is cleared before the switch, so any state a branch starts begins without leftover
		// input.
		Main.InputManager.ResetInput();

		// Members with no case here, such as NOT_SET, leave the switch after only the shared
		// feedback above.
		switch( m_Button )
		{
			case eButton.TITLE_SCREEN_PLAY:
			{
				// Loot bag status is logged before the state change is requested.
				Main.AnalyticsManager.LogLootBagStatus();
				Main.GameManager.StartState( cGameManager.eState.LEVEL_STARTING );
				break;
			}
			case eButton.GAMEPLAY_PAUSE:
			{
				// Reads the runs-per-session counter from PlayerPrefs. A missing key reads as 0,
				// so the first press stores 1, and a stored 2 becomes 3. The pre-increment makes
				// the stored value the new count.
				int runs = PlayerPrefs.GetInt( cGlobalData.PREFS_KEY_RUNS_PER_SESSION, 0 );
				PlayerPrefs.SetInt( cGlobalData.PREFS_KEY_RUNS_PER_SESSION, ++runs );

				Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				break;
			}
			case eButton.FREE_GIFT_ENTER:
			{
				Main.GameManager.StartState( cGameManager.eState.FREE_GIFT_ENTER );
				Main.UIManager.HidePage( cPage.ePage.TITLE_SCREEN );
				break;
			}
			case eButton.FREE_GIFT_LEAVE:
			{
				Main.UIManager.HidePage( cPage.ePage.FREE_GIFT_SCREEN );
				Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				break;
			}
			case eButton.CHARACTER_SELECT_ENTER:
			{
				Main.GameManager.StartState( cGameManager.eState.CHARACTER_SELECT_DISPLAY );
				Main.UIManager.HidePage( cPage.ePage.TITLE_SCREEN );
				break;
			}
			case eButton.CHARACTER_SELECT_LEAVE:
			{
				// Don't leave whilst doing an in app purchase
				if( Main.InAppPurchasing.KnownToBeInProgress.Count > 0 )
				{
					// Returning here skips both the page hide and the state change, so the player
					// stays on character select while any known purchase is in progress.
					return;
				}

				Main.UIManager.HidePage( cPage.ePage.CHARACTER_SELECT_SCREEN );
				Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				break;
			}
			case eButton.SETTINGS_SCREEN_ENTER:
			{
				Main.GameManager.StartState( cGameManager.eState.SETTINGS_SCREEN );
				break;
			}
			case eButton.SETTINGS_SCREEN_LEAVE:
			{
				Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				Main.UIManager.HidePage( cPage.ePage.SETTINGS_SCREEN );
				break;
			}
			case eButton.QUALITY_SETTINGS_ENTER:
			{
				break;
			}
			case eButton.QUALITY_SETTINGS_LEAVE:
			{
				break;
			}
			case eButton.TOGGLE_REPLAY_KIT:
			{
				// When ReplayKit is not available, nothing is saved, so the setting cannot flip on
				// devices without it.
				if( Main.FatApp.IsReplayKitAvailable() )
				{
					bool hasEnabled = Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT );
					// Recording is stopped only when the setting was on, meaning it is being
					// turned off, and a recording is actually running.
					if( hasEnabled == true && Main.FatApp.IsReplayKitRecording() )
					{
						Main.FatApp.ReplayKitStopRecording();
					}

					Main.SaveDataPlayer.SetPlayerSetting( cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT, !hasEnabled );
				}
				break;
			}
			case eButton.TOGGLE_MUSIC:
			{
				// The stored flag means disabled. The value read before the flip is passed on, so
				// ToggleMusicGlobal receives true when music goes from disabled to enabled.
				bool musicDisabled = Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_AUDIO );
				Main.SaveDataPlayer.SetPlayerSetting( cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_AUDIO, !musicDisabled );
				Main.AudioManager.ToggleMusicGlobal( musicDisabled );
				break;
			}
			case eButton.TOGGLE_SFX:
			{
				// Same pattern as music, using the SFX flag and ToggleSoundsGlobal.
				bool soundDisabled = Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_SFX );
				Main.SaveDataPlayer.SetPlayerSetting( cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_SFX, !soundDisabled );
				Main.AudioManager.ToggleSoundsGlobal( soundDisabled );
				break;
			}
			case eButton.TOGGLE_HAPTIC:
			{
				// Only the saved flag changes here. Haptic playback is not touched in this branch.
				bool hapticDisabled = Main.SaveDataPlayer.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_HAPTIC );
				Main.SaveDataPlayer.SetPlayerSetting( cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_HAPTIC, !hapticDisabled );
				break;
			}
			case eButton.CREDITS_SCREEN_ENTER:
			{
				// Entering credits hides the bottom bar and top bar, and CREDITS_SCREEN_LEAVE
				// restores both, so the two branches must stay mirrored.
				Main.UIManager.HidePage( cPage.ePage.BOTTOM_BAR_SCREEN );
				Main.TopBarScreen.Hide();
				Main.UIManager.ShowPage( cPage.ePage.CREDITS_SCREEN );
				break;
			}
			case eButton.CREDITS_SCREEN_LEAVE:
			{
				Main.UIManager.ShowPage( cPage.ePage.BOTTOM_BAR_SCREEN );
				Main.TopBarScreen.Show();
				Main.UIManager.HidePage( cPage.ePage.CREDITS_SCREEN );
				break;
			}
			case eButton.NATIVE_SERVICE_LOGIN:
			{
				// One button serves as both log in and log out, decided by the current login
				// state.
				if ( cNativeSocial.Agent.IsLoggedIn() )
				{
					cNativeSocial.Agent.DoLogOutButtonAction();
				}
				else
				{
					cNativeSocial.Agent.DoLogInButtonAction();
				}
				break;
			}
			case eButton.VIEW_ACHIEVEMENTS:
			{
				Main.UIManager.ShowPage( cPage.ePage.ACHIEVEMENT_SCREEN );
				// The top bar panels are set to (false, false, true) while achievements show.
				// ACHIEVEMENTS_LEAVE calls Show to bring the full bar back.
				Main.TopBarScreen.SetPanelsVisible( false, false, true );

				// Update notifications
				Main.CTAManager.UpdateNotifications( cCTAManager.eCTAType.ACHIEVEMENTS );
				break;
			}
			case eButton.ACHIEVEMENTS_LEAVE:
			{
				Main.UIManager.HidePage( cPage.ePage.ACHIEVEMENT_SCREEN );
				Main.TopBarScreen.Show();
				break;
			}
			case eButton.SHOW_LEADERBOARDS:
			{
				// Open leaderboard UI
				cNativeSocial.Agent.ShowLeaderboard( "Main" );
				break;
			}
			case eButton.ALLOW_NOTIFICATIONS_LATER:
			{
				Main.UserNotificationManager.PlayerResponse_DenyNotifications();
				Main.PopupManager.HidePopup( cPopupManager.ePopup.ALLOW_NOTIFICATIONS_SCREEN );
				break;
			}
			case eButton.ALLOW_NOTIFICATIONS_OK:
			{
				Main.UserNotificationManager.PlayerResponse_AllowNotifications();
				Main.PopupManager.HidePopup( cPopupManager.ePopup.ALLOW_NOTIFICATIONS_SCREEN );
				break;
			}
			case eButton.RATE_ME_SCREEN_OK:
			case eButton.RATE_ME_SCREEN_LATER:
			{
				// Both rate-me buttons share this block and branch on m_Button. Only OK records
				// RATE_THE_GAME_JUDGE at progress 1f, and both hide the popup.
				if( m_Button == eButton.RATE_ME_SCREEN_OK )
				{
					Main.RateMeManager.PlayerResponse_DoRateMe();

					// Update achievements
					Main.SaveDataComponentAchievements.SetAchievementProgress(cSaveDataComponent_Achievements.cAchievements.eAchievements.RATE_THE_GAME_JUDGE, 1f);
				}
				else
				{
					Main.RateMeManager.PlayerResponse_DontRateMe();
				}
				Main.PopupManager.HidePopup( cPopupManager.ePopup.RATE_ME_SCREEN_TITLE );
				break;
			}
			case eButton.FF_MESSAGE_CLOSE:
			{
				Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				Main.UIManager.HidePage( cPage.ePage.ELNEREX_MESSAGE_SCREEN );
				break;
			}
			case eButton.FF_MESSAGE_OK:
			{
				// The message contents arrive through out parameters; only the link is used. It
				// opens only when non-empty, and either way the flow returns to the title, the
				// same as FF_MESSAGE_CLOSE.
				string newsTitle = string.Empty;
				string newsMessage = string.Empty;
				string newsLink = string.Empty;
				Main.RemoteDataManager.GetFFMessageContents( out newsTitle, out newsMessage, out newsLink );

				if( string.IsNullOrEmpty( newsLink ) == false )
				{
					Application.OpenURL( newsLink );
				}

				Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				Main.UIManager.HidePage( cPage.ePage.ELNEREX_MESSAGE_SCREEN );
				break;
			}
			case eButton.FF_MESSAGE_SHOW:
			{
				// When ShowInterstitial(true) returns false, the store page opens instead.
				if( Main.FFMessageManager.ShowInterstitial( true ) == false )
				{
					FatApp.OpenElneRexOnAppStore();
				}
				break;
			}
			case eButton.GAME_RESULT_SHARE:
			case eButton.SHARE_CHARACTER_SHARE:
			case eButton.IDENTITY_PARADE_SHARE:
			{
				// The screenshot helper on the UI camera receives the button kind, so all three
				// share buttons go through one call.
				Main.UIManager.m_UICamera.GetComponent<cScreenShotHelper>().TakeScreenshot( this.m_Button );
				break;
			}
			case eButton.SHARE_CHARACTER_LEAVE:
			{
				Main.PopupManager.HidePopup( cPopupManager.ePopup.CHARACTER_WON );
				break;
			}
			case eButton.ADS_WATCH_AD:
			{
				// The second argument is the state to move to after the video. Video calls
				// elsewhere in this switch that omit it leave the outcome to the video manager.
				Main.VideoAdsManager.AttemptToWatchVideo( cVideoAdsManager.eAdType.DISABLE_ADS, cGameManager.eState.ADS_FOLLOW_ON_STATE );
				break;
			}
			case eButton.ADS_NO_THANKS:
			{
				// Declining moves to the interstitial-then-continue state, and the choice is
				// logged as eAdvertRemoval.Enable.
				Main.GameManager.StartState( cGameManager.eState.ADS_SHOW_INTERSTITIAL_THEN_CARRY_ON );

				// Analytics
				Main.AnalyticsManager.LogAdvertRemovalScreen( cAnalyticsManager.eAdvertRemoval.Enable );
				break;
			}
			case eButton.LANGUAGE_SELECT_ENTER:
			{
				Main.UIManager.ShowPage( cPage.ePage.LANGUAGE_SELECT_SCREEN );
				break;
			}
			case eButton.LANGUAGE_SELECT_LEAVE:
			{
				Main.UIManager.HidePage( cPage.ePage.LANGUAGE_SELECT_SCREEN );
				break;
			}
			case eButton.NO_ADS_OK:
			{
				// Cancel reward
				Main.PopupManager.HidePopup( cPopupManager.ePopup.NO_AD_POPUP );
				// CompleteFallback(false) ends the fallback with no reward, after the popup is
				// hidden.
				Main.AdFrameworkManager.CompleteFallback( false );
				break;
			}
			case eButton.NO_ADS_SKIP:
			{
				// Are we in FTUE
				if( Main.FTUEManager.IsFTUEActive() == true )
				{
					// This is analytics only. The reward attempt below runs whether or not FTUE is
					// active.
					Main.AnalyticsManager.LogFTUEChoice("Death_Coin_Continue", true);
				}
				Main.NoAdScreen.AttemptToGiveReward();
				break;
			}
			case eButton.TEST_ADS_SCREEN_ENTER:
			{
				Main.UIManager.HidePage( cPage.ePage.TITLE_SCREEN );
				Main.UIManager.ShowPage( cPage.ePage.ADVERTS_TEST_SCREEN );
				break;
			}
			case eButton.TEST_ADS_SCREEN_LEAVE:
			{
				Main.UIManager.ShowPage( cPage.ePage.TITLE_SCREEN );
				Main.UIManager.HidePage( cPage.ePage.ADVERTS_TEST_SCREEN );
				break;
			}
			case eButton.TEST_ADS_SHOW_INTERSTITIAL:
			{
				// "TestAd" is the same placement name that TEST_ADS_RESET_INTERSTITIAL resets.
				Main.AdFrameworkInterface.ShowInterstitial( "TestAd" );
				break;
			}
			case eButton.TEST_ADS_SHOW_VIDEO_UNAVAILABLE:
			{
				// Use a video type that isn't valid, will cause an error to appear
				Main.VideoAdsManager.AttemptToWatchVideo( cVideoAdsManager.eAdType.INVALID_LOCATION );
				break;
			}
			case eButton.TEST_ADS_SHOW_VIDEO_UNAVAILABLE_FALLBACK:
			{
				// Use an invalid location (no ad type provided) with a fallback video... this should succeed
				Main.VideoAdsManager.AttemptToWatchVideo( cVideoAdsManager.eAdType.FALLBACK_VIDEO );
				break;
			}
			case eButton.TEST_ADS_RESET_INTERSTITIAL:
			{
				// Resert interstitial time state
				Main.AdFrameworkInterface.ResetInterstitialShownCounter( "TestAd", true );

				// Reset interstitial block
				Main.AdFrameworkInterface.SetInterstitialBlockTime( 0 );
				break;
			}
			case eButton.TEST_ADS_SHOW_VIDEO:
			{
				Main.VideoAdsManager.AttemptToWatchVideo( cVideoAdsManager.eAdType.TEST_VIDEO );
				break;
			}
			case eButton.TEST_ADS_TOGGLE_BANNER_TOP:
			{
				// Hides the banner only when one is open at the top. Otherwise it shows the top
				// test banner, even when a bottom banner is open. Example: with a banner open and
				// m_AdBannerTop false, this calls ShowBanner("TopBannerTest").
				if ( Main.UIManager.m_AdBannerOpen == true && Main.UIManager.m_AdBannerTop == true )
				{
					Main.AdFrameworkInterface.HideBanner();
				}
				else
				{
					Main.AdFrameworkInterface.ShowBanner( "TopBannerTest" );
				}
				break;
			}
			case eButton.TEST_ADS_TOGGLE_BANNER_BOTTOM:
			{
				// Mirror of the top toggle: it hides only an open bottom banner, and otherwise
				// shows the bottom test banner.
				if ( Main.UIManager.m_AdBannerOpen == true && Main.UIManager.m_AdBannerTop == false )
				{
					Main.AdFrameworkInterface.HideBanner();
				}
				else
				{
					Main.AdFrameworkInterface.ShowBanner( "BottomBannerTest" );
				}
				break;
			}
			case eButton.TEST_ADS_SHOW_FFMESSAGE:
			{
				// Show video FFMessage vid
				if( Main.FFMessageManager.ShowInterstitial( true ) == false )
				{
					// Unable to show FF message ad (not cached?!)... redirect to the app store page
					FatApp.OpenElneRexOnAppStore();
				}
				break;
			}
			case eButton.TEST_ADS_SHOW_OFFERWALL:
			{
				// Show offer wall
				Main.AdFrameworkInterface.ShowOfferWall( "ingame" );
				break;
			}
			case eButton.TEST_ADS_RESET_BANNERS:
			{
				// Reset time lock on in game banners
				Main.AdFrameworkInterface.SetBannerBlockTime(0);
				break;
			}
			// Flips the payment flag. When GetInterstitialPaymentBlock reports true, 0 is written;
			// otherwise 1 is written.
			case eButton.TEST_ADS_TOGGLE_PAYMENT:
			{
				// Toggle payment made
				Main.AdFrameworkInterface.SetPaymentMade( Main.AdFrameworkInterface.GetInterstitialPaymentBlock() ? 0 : 1 );
				break;
			}
			case eButton.TEST_ADS_RESET_FFMESSAGE:
			{
				break;
			}
			case eButton.FIND_THE_ROBBER_WATCH_VIDEO:
			{
				// Uses the same ad type and follow-on state as HIT_THE_ROBBER_VIDEO.
				Main.VideoAdsManager.AttemptToWatchVideo( cVideoAdsManager.eAdType.FIND_THE_ROBBER, cGameManager.eState.HIT_THE_ROBBER );
				break;
			}
			case eButton.FIND_THE_ROBBER_CONTINUE:
			{
				// Outside FTUE, and with no dynamic tutorial coming, a placement name built from
				// the stage number is passed to StartStateAfterAds. Stage 3 gives "Stage_03_Int"
				// and stage 12 gives "Stage_12_Int". In the tutorial cases the state starts
				// directly.
				if ( Main.FTUEManager.IsFTUEActive() == false && Main.GameManager.WillStartDynamicTutorial() == false )
				{
					Main.GameManager.StartStateAfterAds( "Stage_" + Main.GameplayScreen.GetStageNumber().ToString( "00" ) + "_Int", cGameManager.eState.TRANSITION_TO_GAME );
				}
				else
				{
					Main.GameManager.StartState( cGameManager.eState.TRANSITION_TO_GAME );
				}
				break;
			}
			case eButton.FIND_THE_ROBBER_SELECT:
			case eButton.FIND_THE_ROBBER_SELECT_1:
			case eButton.FIND_THE_ROBBER_SELECT_2:
			case eButton.FIND_THE_ROBBER_SELECT_3:
			{
				break;
			}
			case eButton.OPEN_LOOT_BAG_1:
			case eButton.OPEN_LOOT_BAG_2:
			case eButton.OPEN_LOOT_BAG_3:
			case eButton.OPEN_LOOT_BAG_4:
			{
				// The four bag buttons differ here only by m_Button, and the loot bag screen
				// receives this instance.
				Main.LootBagScreen.OpenLootBag( this );
				break;
			}
			case eButton.ENTER_CHARACTER_SCREEN:
			{
				Main.GameManager.StartState( cGameManager.eState.CHARACTER_SCREEN );
				break;
			}
			case eButton.EXIT_CHARACTER_SCREEN:
			{
				Main.UIManager.HidePage( cPage.ePage.CHARACTER_SCREEN );
				Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				break;
			}
			case eButton.PURCHASE_CHARACTER:
			{
				// The character screen receives this button instance rather than an id.
				Main.CharacterScreen.PurchaseCharacter( this );
				break;
			}
			case eButton.PICK_CHARACTER:
			{
				Main.CharacterScreen.PickCharacter( this );
				break;
			}
			case eButton.ENTER_ENVIRONMENT_SCREEN:
			{
				Main.GameManager.StartState( cGameManager.eState.ENVIRONMENT_SCREEN );
				break;
			}
			case eButton.EXIT_ENVIRONENT_SCREEN:
			{
				Main.UIManager.HidePage( cPage.ePage.ENVIRONMENT_SCREEN );
				Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				break;
			}
			case eButton.PICK_ENVIRONMENT:
			{
				Main.EnvironmentScreen.PickEnvironment();
				break;
			}
			case eButton.ENVIRONMENT_SELECT_LEFT:
			{
				// false steps left and true steps right.
				Main.EnvironmentScreen.NextEnvironment( false );
				break;
			}
			case eButton.ENVIRONMENT_SELECT_RIGHT:
			{
				Main.EnvironmentScreen.NextEnvironment( true );
				break;
			}
			case eButton.IDENTITY_PARADE_WATCH_VIDEO:
			{
				Main.VideoAdsManager.AttemptToWatchVideo( cVideoAdsManager.eAdType.IDENTITY_PARADE );
				break;
			}
			case eButton.ENTER_IDENTITY_PARADE:
			{
				Main.GameManager.StartState( cGameManager.eState.IDENTITY_PARADE );
				break;
			}
			case eButton.EXIT_IDENTITY_PARADE:
			{
				// These three checks are independent, not else-branches. With neither popup
				// showing, only the page hide and the banner call run. The banner is requested on
				// every exit.
				if( Main.PopupManager.IsPopupShown( cPopupManager.ePopup.IDENTITY_SUCCESS ) == true )
				{
					// Player was correct
					Main.PopupManager.HidePopup( cPopupManager.ePopup.IDENTITY_SUCCESS );
					Main.UIManager.ShowPage( cPage.ePage.BOTTOM_BAR_SCREEN );
					Main.TopBarScreen.Show();
					Main.GameManager.StartState( cGameManager.eState.ENVIRONMENT_SCREEN );
				}
				if( Main.PopupManager.IsPopupShown( cPopupManager.ePopup.IDENTITY_FAIL ) == true )
				{
					// Player was incorrect
					Main.PopupManager.HidePopup( cPopupManager.ePopup.IDENTITY_FAIL );
					Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				}
				if( Main.UIManager.IsPageActive( cPage.ePage.IDENTITY_PARADE_SCREEN ) == true )
				{
					Main.UIManager.HidePage(cPage.ePage.IDENTITY_PARADE_SCREEN );
				}

				Main.GameManager.ShowBannerAd("Menus");
				break;
			}
			case eButton.PICK_IDENTITY_PARADE:
			{
				// Analytics
				// Are we in FTUE
				if( Main.FTUEManager.IsFTUEActive() == true )
				{
					Main.AnalyticsManager.LogFTUEChoice("LineUp_Identify", true);
				}
				// The identity parade screen receives this button to identify the chosen suspect.
				Main.IdentityParadeScreen.PickSuspect(this);
				break;
			}
			case eButton.RESULTS_TITLESCREEN:
			{
				// Analytics
				// Are we in FTUE
				if( Main.FTUEManager.IsFTUEActive() == true )
				{
					Main.AnalyticsManager.LogFTUEChoice("Returned_To_Title_Screen", true);
				}

				Main.UIManager.HidePage( cPage.ePage.RESULTS_SCREEN );
				Main.GameManager.m_bReturnedFromGameplay = true;
				// An ad is tried before the title only outside FTUE, with no dynamic tutorial
				// coming, and when the rate-me popup cannot show. If rate-me can show, the title
				// starts directly.
				if ( Main.FTUEManager.IsFTUEActive() == false && Main.GameManager.WillStartDynamicTutorial() == false )
				{
					if( Main.RateMeManager.CanShowRateMePopup() )
					{
						Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
					}
					else
					{
						Main.GameManager.StartStateAfterAds( "Title_Return_Int", cGameManager.eState.TITLE_SCREEN );
					}
				}
				else
				{
					Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				}
				// Results are reset after the state change is requested, in every branch.
				Main.ResultsScreen.ResetResults();
				break;
			}
			case eButton.RESULTS_STORE:
			{
				Main.UIManager.HidePage( cPage.ePage.RESULTS_SCREEN );
				Main.GameManager.StartState( cGameManager.eState.STORE_SCREEN );
				Main.ResultsScreen.ResetResults();
				break;
			}
			case eButton.CONTINUE_LOOT_BAG_RESULTS:
			{
				// Analytics
				// Are we in FTUE
				if( Main.FTUEManager.IsFTUEActive() == true )
				{
					Main.AnalyticsManager.LogFTUEChoice("Closed_Item_Page", true);
				}
				Main.LootBagResultsPopup.Continue();
				break;
			}
			case eButton.ARREST_CARD_BUTTON:
			{
				// Open/use arrest card / free gift
				int numRobbersCaughtRequired = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();
				int numRobbersCaught = Main.SaveDataPlayer.GetRobbersCaught();
				// The gift opens once the caught count reaches the requirement. For example, 7
				// caught against 5 required opens it, while 4 against 5 shows feedback instead.
				if( numRobbersCaught >= numRobbersCaughtRequired )
				{
					// Track first bag
					if( Main.SaveDataPlayer.GetFreeGiftsReceived() == 0 )
					{
						Main.AnalyticsManager.LogFTUE( "FTUE:OpenFreeGift:Start" );
					}

					Main.AnalyticsManager.LogFreeGift( true );
					Main.PopupManager.TryShowPopup( cPopupManager.ePopup.LOOT_BAG_RESULTS, true );
					Main.LootBagResultsPopup.SetupLootBag( eLootBagType.ARREST_CARD, eEnvironment.NOT_SET, Main.GameManager.m_EconomyData.m_ArrestCardLootBagRarity, Main.GameManager.m_EconomyData.m_ArrestCardForceReward, Main.GameManager.m_EconomyData.m_ArrestCardCanGiveClue, false );

					// Update state data
					int tNewRobberCount = Main.GameManager.m_EconomyData.GetCaughtRobbersForLootBag();
					Main.SaveDataPlayer.IncrementFreeGiftsReceived();
					Main.SaveDataPlayer.SpendRobbersCaught( tNewRobberCount );
				}
				else
				{
					// The feedback text appears at the button's world position.
					Main.FeedbackManager.ShowFeedBack( cFeedbackTextManager.eFeedbackType.FREEGIFT, this.m_ButtonComponent.transform.position, this.m_Button );
				}
				break;
			}
			case eButton.RESULTS_DOUBLE_COINS:
			{
				// Analytics
				// Are we in FTUE
				if( Main.FTUEManager.IsFTUEActive() == true )
				{
					Main.AnalyticsManager.LogFTUEChoice("Results_Double_Coins", true);
				}
				Main.VideoAdsManager.AttemptToWatchVideo( cVideoAdsManager.eAdType.RESULTS_DOUBLE_REWARD );
				break;
			}
			case eButton.ENTER_STORE_SCREEN:
			{
				Main.GameManager.StartState( cGameManager.eState.STORE_SCREEN );
				break;
			}
			case eButton.EXIT_STORE_SCREEN:
			{
				Main.UIManager.HidePage( cPage.ePage.STORE_SCREEN );
				Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				break;
			}
			case eButton.LOOT_BAG_WATCH_VIDEO:
			{
				Main.LootBagResultsPopup.WatchVideo();
				break;
			}
			case eButton.CHARACTER_BUY_ITEM:
			{
				// Both this case and the numbered item cases pass this instance, so m_Button is
				// what tells the items apart.
				Main.CharacterScreen.BuyLootItem(this);
				break;
			}
			case eButton.CHARACTER_BUY_ITEM_1:
			case eButton.CHARACTER_BUY_ITEM_2:
			case eButton.CHARACTER_BUY_ITEM_3:
			{
				Main.CharacterScreen.BuyLootItem( this );
				break;
			}
			case eButton.NOT_ENOUGH_COINS_DISMISS:
			{
				Main.PopupManager.HidePopup( cPopupManager.ePopup.NOT_ENOUGH_COINS );
				break;
			}
			case eButton.TITLE_SCREEN_ENTER:
			{
				// From the title this press starts a level; from any other state it returns to the
				// title.
				if( Main.GameManager.m_State == cGameManager.eState.TITLE_SCREEN )
				{
					// Analytics
					Main.AnalyticsManager.LogLootBagStatus();
					Main.GameManager.StartState( cGameManager.eState.LEVEL_STARTING );
				}
				else
				{
					Main.GameManager.StartState( cGameManager.eState.TITLE_SCREEN );
				}
				break;
			}
			case eButton.CONTINUE_POPUP_DISMISS:
			{
				// Analytics
				Main.AnalyticsManager.LogContinue( false );
				// Are we in FTUE
				if( Main.FTUEManager.IsFTUEActive() == true )
				{
					Main.AnalyticsManager.LogFTUEDeathContinue( Main.FTUEManager.GetCurrentStage().ToString(), false );
				}
				// The timer is paused before the popup is hidden. The video case also pauses it
				// before trying the video.
				Main.ContinueScreen.PauseTimer();
				Main.PopupManager.HidePopup( cPopupManager.ePopup.CONTINUE );
				break;
			}
			case eButton.CONTINUE_POP_VIDEO:
			{
				// Analytics
				// Are we in FTUE
				if( Main.FTUEManager.IsFTUEActive() == true )
				{
					Main.AnalyticsManager.LogFTUEDeathContinue( Main.FTUEManager.GetCurrentStage().ToString(), true );
				}
				Main.ContinueScreen.PauseTimer();
				Main.VideoAdsManager.AttemptToWatchVideo( cVideoAdsManager.eAdType.CONTINUE_GAME );
				break;
			}
			case eButton.TUTORIAL_CONTINUE:
			{
				// If TUTORIAL_CONTINUE is in the current stage's allowed list, the FTUE gate above
				// has already requested progress once before this call.
				Main.FTUEManager.ProgressCurrentStage();
				break;
			}
			case eButton.RESTORE_PURCHASES:
			{
				break;
			}
			case eButton.PICK_ENVIRONMENT_LOCKED:
			{
				break;
			}
			case eButton.CLUES_BUTTON:
			{
				Main.FeedbackManager.ShowFeedBack( cFeedbackTextManager.eFeedbackType.CLUES, this.m_ButtonComponent.transform.position, this.m_Button );
				break;
			}
			case eButton.EMPTY_LOOT_BAG:
			{
				Main.FeedbackManager.ShowFeedBack( cFeedbackTextManager.eFeedbackType.EMPTYLOOT, this.m_ButtonComponent.transform.position, this.m_Button );
				break;
			}
			case eButton.CRIME_LORD_CELL_1:
			case eButton.CRIME_LORD_CELL_2:
			case eButton.CRIME_LORD_CELL_3:
			case eButton.CRIME_LORD_CELL_4:
			case eButton.CRIME_LORD_CELL_5:
			case eButton.CRIME_LORD_CELL_6:
			{
				// All six cells share one feedback type, and m_Button tells them apart.
				Main.FeedbackManager.ShowFeedBack( cFeedbackTextManager.eFeedbackType.CRIMELORD, this.m_ButtonComponent.transform.position, this.m_Button );
				break;
			}
			case eButton.SHOW_AD_STATUS:
			{
				Main.AdFrameworkInterface.ShowNetworkStatus();
				break;
			}
			case eButton.SHOW_NATIVE_ACHIEVEMENTS:
			{
                cNativeSocial.Agent.ShowAchievements();
				break;
			}
			case eButton.ACCEPT_PRIVACY:
			{
				// Consent is stored through cPrivacyHelper before the privacy page closes. The
				// deny case mirrors this with false.
				cPrivacyHelper.SetConsentGiven( true );
				Main.UIManager.HidePage( cPage.ePage.PRIVACY_SCREEN );
				break;
			}
			case eButton.DENY_PRIVACY:
			{
				cPrivacyHelper.SetConsentGiven( false );
				Main.UIManager.HidePage( cPage.ePage.PRIVACY_SCREEN );
				break;
			}
			case eButton.SHOW_PRIVACY_OPTIONS:
			{
				Main.UIManager.ShowPage( cPage.ePage.PRIVACY_SCREEN );
				break;
			}
			case eButton.LEAVE_PRIVACY_OPTIONS:
			{
				Main.UIManager.HidePage(cPage.ePage.PRIVACY_SCREEN);
				break;
			}
			case eButton.SHOW_PRIVACY_POLICY:
			{
				// Opens the fixed policy address in the system browser.
				Application.OpenURL( "https://www.studio.example/privacy-policy/" );
				break;
			}
			case eButton.SHOW_FLURRY_DASHBOARD:
			{
				break;
			}
			case eButton.HIT_THE_ROBBER_CONTINUE:
			{
				// Continuing throws the baton; HIT_THE_ROBBER_FINISH returns to gameplay instead.
				Main.CharacterController.ThrowBaton();
				break;
			}
			case eButton.HIT_THE_ROBBER_FINISH:
			{
				Main.GameManager.StartState( cGameManager.eState.TRANSITION_TO_GAME );
				break;
			}
			case eButton.HIT_THE_ROBBER_VIDEO:
			{
				Main.VideoAdsManager.AttemptToWatchVideo( cVideoAdsManager.eAdType.FIND_THE_ROBBER, cGameManager.eState.HIT_THE_ROBBER );
				break;
			}
		}
	}
}
