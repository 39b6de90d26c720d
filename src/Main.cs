/*
 * Holds a process-wide static registry of the game's manager and screen components, and seeds
 * Unity's random generator the first time the class is touched. Components assign themselves to
 * these fields, as the Awake methods of cTweakablesManager and cVideoAdsManager do, and other code
 * reaches them through Main. The save-data properties forward to their components on every read.
 * The debug helpers record which classes initialised and in which frame, and exist only in editor
 * and development builds.
 */
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;

public static class Main
{
    /// <summary>
    /// The static constructor runs before the first access to any static member of Main, so the
    /// seed is set when the first component registers or reads a field. Millisecond ranges from 0
    /// to 999, so the seed is always one of those values.
    /// </summary>
    static Main() { UnityEngine.Random.InitState( System.DateTime.Now.Millisecond ); }

    //=============================================================================================
    // MAJOR MANAGERS
    //=============================================================================================
    public static ElneRex.FatApp FatApp;
    /// <summary>
    /// Each field stays null until its component assigns itself, so reading one before that
    /// component's Awake has run yields null.
    /// </summary>
    public static cHUDFPS HUDFPS;
    public static cRobber Robber;

    public static cUIManager UIManager;
    public static cCurrencyDealer Coins;
    public static cSimpleStoreItem NoAds;
    public static cNoAdScreen NoAdScreen;
    public static cCTAManager CTAManager;
    public static cFTUEScreen FTUEScreen;

    public static cGameManager GameManager;
    public static cTimeManager TimeManager;
    public static cFTUEManager FTUEManager;
    public static cAudioManager AudioManager;
    public static cInputManager InputManager;
    public static cPopupManager PopupManager;
    public static cLevelManager LevelManager;
    public static cLevelSpawner LevelSpawner;
    public static cTopBarScreen TopBarScreen;
    public static cPrivacyScreen PrivacyScreen;
    public static cResultsScreen ResultsScreen;

    public static cCameraManager CameraManager;
    public static ElneRex.cRateMeManager RateMeManager;
    public static cSimpleStoreItem CoinDoubler;
    public static cPickupManager PickupManager;
    public static cRewardManager RewardManager;
    public static cLootBagManager LootBagManager;
    public static cQualityManager QualityManager;
    public static cGameplayScreen GameplayScreen;
    public static cContinueScreen ContinueScreen;
    public static cObstacleSpawner ObstacleSpawner;
    public static cBottomBarScreen BottomBarScreen;
    public static cDeepLinkManager DeepLinkManager;
    public static ElneRex.Store.cFatStoreManager FatStoreManager;

    public static cVideoAdsManager VideoAdsManager;
    public static ElneRex.ZendeNor.cFacebookManager FacebookManager;
    public static ElneRex.SaveData.cSaveDataManager SaveDataManager;
    public static cCharacterScreen CharacterScreen;
    public static ElneRex.FFMessageManager FFMessageManager;
    public static cSimpleStoreItem RareCharacterPack;
    public static cSimpleStoreItem EpicCharacterPack;
    public static cCharacterManager CharacterManager;
    public static cAnalyticsManager AnalyticsManager;
    public static cFreeCoinsManager FreeCoinsManager;
    public static cMenuMusicManager MenuMusicManager;
    public static cTransitionScreen TransitionScreen;
    public static cSingleSelectionCategory Characters;
    public static cSimpleStoreItem CommonCharacterPack;
    public static cTweakablesManager TweakablesManager;
    public static ElneRex.ZendeNor.cGameCircleManager GameCircleManager;
    public static ElneRex.ZendeNor.cGameCenterManager GameCenterManager;
    public static ElneRex.RemoteData.cRemoteDataManager RemoteDataManager;
    public static cEnvironmentScreen EnvironmentScreen;
    public static AdFrameworkManager AdFrameworkManager;
    public static cEnvironmentManager EnvironmentManager;
    public static cLootBagResultsPopup LootBagResultsPopup;
    public static ElneRex.RemoteData.cGameAnalyticsHelper GameAnalyticsHelper;
    public static cCharacterController CharacterController;
    public static ElneRex.ZendeNor.cSocialPlayerManager SocialPlayerManager;
    public static cFindTheRobberScreen FindTheRobberScreen;
    public static cRobberNameGenerator RobberNameGenerator;
    public static cFeedbackTextManager FeedbackManager;
    public static ElneRex.UI.cUIBackButtonManager BackButtonManager;
    public static cInAppPurchaseMonitor InAppPurchasing;
    public static AdFrameworkInterface AdFrameworkInterface;
    public static cCrimeLordFoundScreen CrimeLordFoundScreen;
    public static cIdentityParadeScreen IdentityParadeScreen;
    public static ElneRex.ZendeNor.cGoogleServicesManager GoogleServicesManager;
    public static cLocalNotificationRules UserNotificationRules;
    public static cSaveDataComponent_Stats SaveDataComponentStats;
    public static ElneRex.cUserNotificationManager UserNotificationManager;
    public static cSaveDataComponent_Player SaveDataComponentPlayer;
    public static cIdentityParadeFailScreen IdentityParadeFailScreen;
    public static cLootBagInteractableScreen LootBagScreen;
    public static cEnvironmentLightingManager EnvironmentLightingManager;
    public static ElneRex.SaveData.cSaveDataComponent_Achievements SaveDataComponentAchievements;
    public static cAddCoinsIcon AddCoinsIcon;

    public static cSaveDataComponent_Stats.cSaveDataStats SaveDataStats
    {
        // Forwards to the component on every read instead of caching, so it returns whatever
        // GetSaveData gives now, and throws NullReferenceException if SaveDataComponentStats has
        // not been assigned yet. The two properties below behave the same way for their own
        // components.
        get { return SaveDataComponentStats.GetSaveData(); }
    }

    public static cSaveDataComponent_Player.cSaveDataPlayer SaveDataPlayer
    {
        get { return SaveDataComponentPlayer.GetSaveData(); }
    }

    public static ElneRex.SaveData.cSaveDataComponent_Achievements.cSaveDataAchievements SaveDataAchievements
    {
        get { return SaveDataComponentAchievements.GetSaveData(); }
    }

    //============================================================================================
    // DEBUG
    //============================================================================================
    private static Dictionary<System.Type, object> m_InitialisedClasses = new Dictionary<System.Type, object>();
    /// <summary>
    /// Accumulates one line per ClassInitialised call for the whole session and is read only by
    /// ShowScriptExecutionDebugMessage.
    /// </summary>
    private static string m_ScriptExecutionDebugMessage = string.Empty;

    /// <summary>
    /// With these Conditional attributes, calls to this method, including the evaluation of their
    /// arguments, are dropped from builds where neither UNITY_EDITOR nor DEVELOPMENT_BUILD is
    /// defined.
    /// </summary>
    [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
    public static void ClassInitialised( object script )
    {
        // Entries are keyed by runtime type, so a second instance of the same class is reported as
        // an error and the first instance stays recorded. The execution message below still gets a
        // line for both instances.
        if ( !m_InitialisedClasses.ContainsKey( script.GetType() ) )
        {
            m_InitialisedClasses.Add( script.GetType(), script );
        }
        else
        {
            UnityEngine.Debug.LogError( "Class " + script + " already initialised -> " + m_InitialisedClasses[ script.GetType() ] );
        }

        // Appends one line per call: at frame 42 it adds "[42] " followed by the object's ToString
        // and a newline, so the log shows the order and frame in which components initialised,
        // duplicates included.
        m_ScriptExecutionDebugMessage += "[" + UnityEngine.Time.frameCount + "] " + script + "\n";
    }

    [Conditional( "UNITY_EDITOR" ), Conditional( "DEVELOPMENT_BUILD" )]
    public static void ShowScriptExecutionDebugMessage()
    {
        // Logs the whole accumulated list as a single warning; calling it again logs it again with
        // any later additions.
        UnityEngine.Debug.LogWarning( m_ScriptExecutionDebugMessage );
    }

    [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
    public static void Debug( object obj, bool all = false )
    {
        // Hands the object and its runtime type to cDebugMenu, passing all through unchanged,
        // which defaults to false.
        cDebugMenu.AddDebugClass( obj.GetType(), obj, all );
    }
}
