using System;
using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// Turns the game's events into GameAnalytics design and resource events. Event names are
/// colon-separated parts, most general first, e.g. "LootBag:Open:RARE".
/// </summary>
public class cAnalyticsManager : MonoBehaviour
{
    public enum eAdvertRemoval
    {
        Enable,
        Video,
        IAP
    }

    private DateTime m_AppStartTime;

    private void Awake()
    {
        Main.AnalyticsManager = this;
        m_AppStartTime = DateTime.UtcNow;
    }

    public void NewDesignEvent( string eventName )
    {
        GameAnalytics.NewDesignEvent( eventName );
    }

    /// <summary>
    /// Coins (or another currency) spent on an item, as a resource sink. The last two arguments
    /// are passed as null by every caller and are not sent.
    /// </summary>
    public void VirtualPurchase( string currency, int amount, string itemType, string itemId, string extraA = null, string extraB = null )
    {
        GameAnalytics.NewResourceEvent( GAResourceFlowType.Sink, currency, amount, itemType, itemId );
    }

    public string GetOnlineStatusString( ElneRex.FatApp.eOnlineStatus status )
    {
        switch ( status )
        {
            case ElneRex.FatApp.eOnlineStatus.WIFI:
                return "WiFi";
            case ElneRex.FatApp.eOnlineStatus.CARRIER_DATA:
                return "Carrier";
            default:
                return "Offline";
        }
    }

    //=============================================================================================
    // App
    //=============================================================================================
    /// <summary>
    /// Whole seconds from this manager's Awake, at the start of the app, to the end of loading.
    /// </summary>
    public void LogAppLoadTime( bool bFirstSession )
    {
        int seconds = (int)( DateTime.UtcNow - m_AppStartTime ).TotalSeconds;
        NewDesignEvent( ( bFirstSession ? "App:LoadTime:FirstSession:" : "App:LoadTime:Session:" ) + seconds.ToString( "00" ) );
    }

    public void LogSetLanguageChange()
    {
        NewDesignEvent( "Settings:Language:" + I2.Loc.LocalizationManager.CurrentLanguageCode );
    }

    //=============================================================================================
    // Gameplay
    //=============================================================================================
    public void LogPlayCount()
    {
        NewDesignEvent( "Game:Played" );
    }

    public void LogDeath()
    {
        NewDesignEvent( "Game:Death" );
    }

    public void LogStageComplete()
    {
        NewDesignEvent( "Game:StageComplete" );
    }

    /// <summary>
    /// bVideo: the continue was paid for with a video; false when it was declined or ran out.
    /// </summary>
    public void LogContinue( bool bVideo )
    {
        NewDesignEvent( bVideo ? "Continue:Video" : "Continue:Declined" );
    }

    public void LogClueGiven()
    {
        NewDesignEvent( "Clue:Given" );
    }

    public void LogParadeEntered()
    {
        NewDesignEvent( "IdentityParade:Entered" );
    }

    /// <summary>
    /// timeTaken: seconds spent choosing, sent rounded down.
    /// </summary>
    public void LogParadeResult( bool bSuccess, bool bTimedOut, float timeTaken )
    {
        string result = bSuccess ? "Success" : ( bTimedOut ? "TimedOut" : "Fail" );
        NewDesignEvent( "IdentityParade:" + result + ":" + ( (int)timeTaken ).ToString( "00" ) );
    }

    public void LogCharacterUnlocked( cCharacterData character )
    {
        NewDesignEvent( "Character:Unlocked:" + character.m_CharacterName );
    }

    public void LogEnvironmentUnlocked( eEnvironment environment )
    {
        NewDesignEvent( "Environment:Unlocked:" + environment );
    }

    //=============================================================================================
    // Loot bags and gifts
    //=============================================================================================
    /// <summary>
    /// bGot is false when every slot was full and the bag was lost.
    /// </summary>
    public void LogGetLootBag( bool bGot, eLootBagRarity rarity )
    {
        NewDesignEvent( bGot ? "LootBag:Get:" + rarity : "LootBag:Get:NoSlot" );
    }

    public void LogOpenLootBag( eLootBagRarity rarity )
    {
        NewDesignEvent( "LootBag:Open:" + rarity );
    }

    /// <summary>
    /// How many bags are ready to open as a run starts.
    /// </summary>
    public void LogLootBagStatus()
    {
        NewDesignEvent( "LootBag:Status:ReadyToOpen:" + Main.LootBagManager.GetLootBagToOpenCount() );
    }

    /// <summary>
    /// bOpened: the gift was opened; false when it is waiting as a run starts.
    /// </summary>
    public void LogFreeGift( bool bOpened )
    {
        NewDesignEvent( bOpened ? "FreeGift:Opened" : "FreeGift:Waiting" );
    }

    //=============================================================================================
    // FTUE
    //=============================================================================================
    /// <summary>
    /// The event name is given whole; a value of -1 means none, else it ends the name.
    /// </summary>
    public void LogFTUE( string eventName, int value = -1 )
    {
        NewDesignEvent( value >= 0 ? eventName + ":" + value : eventName );
    }

    public void LogFTUEChoice( string choice, bool bChosen )
    {
        NewDesignEvent( "FTUE:Choice:" + choice + ( bChosen ? ":Yes" : ":No" ) );
    }

    public void LogFTUEClue( int clues, int completedRuns )
    {
        NewDesignEvent( "FTUE:Clue:" + clues.ToString( "00" ) + ":Run" + completedRuns.ToString( "00" ) );
    }

    public void LogFTUEDeathContinue( string stage, bool bVideo )
    {
        NewDesignEvent( "FTUE:DeathContinue:" + stage + ( bVideo ? ":Video" : ":Dismissed" ) );
    }

    //=============================================================================================
    // Adverts
    //=============================================================================================
    public void LogAdvertRemovalScreen( eAdvertRemoval choice )
    {
        NewDesignEvent( "Ads:RemovalScreen:" + choice );
    }

    public void LogInterstitialRequested( string location, bool bShown )
    {
        NewDesignEvent( "Ads:Interstitial:" + ( bShown ? "Shown:" : "NotShown:" ) + location );
    }

    public void LogRewardedVideoRequested( string location, bool bShown )
    {
        NewDesignEvent( "Ads:RewardedVideo:" + ( bShown ? "Shown:" : "NotShown:" ) + location );
    }

    public void LogVideoWatched( string location )
    {
        NewDesignEvent( "Video:Watched:" + location );
    }

    public void LogVideoNotComplete( string location )
    {
        NewDesignEvent( "Video:NotComplete:" + location );
    }

    /// <summary>
    /// action is empty when the no-ad popup opens, "Waited" or "Skipped" when it ends. The coins
    /// paid to skip (cost) are logged by the caller through VirtualPurchase.
    /// </summary>
    public void LogVideoUnavailable( string location, string action, int cost )
    {
        if ( string.IsNullOrEmpty( action ) )
        {
            NewDesignEvent( "Video:Unavailable:" + location + ":" + GetOnlineStatusString( Main.FatApp.GetOnlineStatus() ) );
        }
        else
        {
            NewDesignEvent( "Video:Unavailable:" + location + ":" + action );
        }
    }

    public void LogCrossPromoShown()
    {
        NewDesignEvent( "CrossPromo:Shown" );
    }

    public void LogCrossPromoTimedOut()
    {
        NewDesignEvent( "CrossPromo:TimedOut" );
    }

    public void LogCrossPromoNoFill()
    {
        NewDesignEvent( "CrossPromo:NoFill" );
    }

    public void LogFFMessagePressed( string what )
    {
        NewDesignEvent( "FFMessage:" + what );
    }
}
