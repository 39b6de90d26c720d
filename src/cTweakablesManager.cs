/*
 * Holds tunable game values whose inspector defaults are overwritten from the remote "tweakables"
 * data, and pushes each update to components that registered as ITweakable. Start registers
 * onRemoteDataProcessed with cRemoteDataManager under that name, and OnDestroy removes it. When
 * the callback arrives it rebuilds the sale table and the quality timers and reads each value. It
 * then sets HasRemoteDataBeenProcessed and calls UpdateTweakables on every registered component.
 * Other code reads the public fields directly or through the lookup methods, which return 0 or
 * false for unknown keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using ElneRex.RemoteData;

public class cTweakablesManager : MonoBehaviour 
{
    public enum eFreeGiftType { COINS = 0, LOCKER_KEYS }
    [System.Serializable]
    public struct sFreeGiftItem
    {
        public eFreeGiftType eFreeGiftType;
        public int m_nQuantity;
        [Range(0.0f, 100.0f)]
        public float m_fChance;
    }

    [ Header( "Rate Me" ) ]
    public float m_ScoreForRateMePopup;
    public int m_NumberOfRunsForRateMe;

    [ Header( "FF Message" ) ]
    public int m_NumberOfRunsBeforeFFMessage;
    public int m_NumberOfSessionsBeforeFFMessage;
    public int m_NumberOfPostUpdateSessionsBeforeFFMessage;

    [ Header( "Ads" ) ]
    public int m_DisableAdsPopupTime;
    public int m_nNumberOfRunsBeforeFirstInterstitial;
    public int m_nStagesCompletedForInterstitial;
    public float m_fLoadingScreenAdsTimeout;

    [ Header( "Free Coins" ) ]
    public int m_FreeCoinsFirstThreshold;
    public int m_FreeCoinsWatchedOneVideoThreshold;
    public int m_FreeCoinsContinuingThreshold;

    [ Header( "Coins Store" ) ]
    public int m_nInitialCoins;

    [ Header( "Quality Settings" ) ]
    public float m_fAndroidLowDeviceScore;
    public float m_fAndroidHighDeviceScore;

    [ Header( "FF Button" ) ]
    public bool m_ShowFFButton;

    public List<string> m_CoinPacksOnSale = new List<string>();

    /// <summary>
    /// Components are updated in registration order; registering the same component twice makes it
    /// update twice per pass.
    /// </summary>
    private List<ITweakable> m_TweakablesToUpdate = new List<ITweakable>();
    private bool m_bRemoteDataProcessed;
    private Dictionary<string, int> m_ItemsOnSale = new Dictionary<string, int>();
    private Dictionary<string, bool> m_BestValueItems = new Dictionary<string, bool>();
    private Dictionary<string, bool> m_BestSellerItems = new Dictionary<string, bool>();
    private Dictionary<cQualityManager.eQuality, float> m_QualityTimer = new Dictionary<cQualityManager.eQuality, float>();

    /// <summary>
    /// Maps the remote variable names read in the sales section to the store IDs used as keys in
    /// m_ItemsOnSale; looking up any other name throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, string> m_RemoteVariableToSoomlaID
        = new Dictionary<string, string>() 
        { 
            { "RemovedAds", "remove_adverts_01" },
            { "VIP_Pass", "vip_pass_01" },
            { "CoinDoubler", "coin_doubler_01" },
        };

    public bool HasRemoteDataBeenProcessed { get { return m_bRemoteDataProcessed; } }

	private void Awake()
	{
        Main.TweakablesManager = this;
	}

    private void Start()
    {
        m_bRemoteDataProcessed = false;
        // The registration names "tweakables", but onRemoteDataProcessed still compares crcName
        // and ignores calls for any other name.
        cRemoteDataManager.RegisterComponent( onRemoteDataProcessed, "tweakables" );
    }

    private void OnDestroy()
    {
        cRemoteDataManager.UnregisterComponent( onRemoteDataProcessed );
    }

    public void RegisterForTweakablesUpdate( ITweakable usingTweakable )
    {
        // The new component gets an UpdateTweakables call at once, so it sees the inspector
        // defaults if remote data has not arrived yet and the remote values if it has. It is then
        // included in every later pass.
        m_TweakablesToUpdate.Add( usingTweakable );
        usingTweakable.UpdateTweakables();
    }

    private void UpdateTweakables()
    {
        // The count is taken once, so a component registered from inside an UpdateTweakables call
        // is not visited in this pass; it already received its own update when it registered.
        int numTweakableComponents = m_TweakablesToUpdate.Count;
        for ( int i = 0; i < numTweakableComponents; ++i )
        {
            m_TweakablesToUpdate[i].UpdateTweakables();
        }
    }

    /// <summary>
    /// Returns the number stored for the ID rather than a bool: 0 means not on sale, and any other
    /// value came from the remote data. For example, RemovedAds = 25 makes
    /// IsItemOnSale("remove_adverts_01") return 25.
    /// </summary>
    public int IsItemOnSale( string soomlaID )
    {
        if ( m_ItemsOnSale.ContainsKey( soomlaID ) )
        {
            return m_ItemsOnSale[soomlaID];
        }
        return 0;
    }

    public bool IsBestValueItem( string soomlaID )
    {
        // Returns false both for unknown IDs and for IDs stored as false; the ContainsKey check
        // avoids KeyNotFoundException.
        return m_BestValueItems.ContainsKey( soomlaID ) && m_BestValueItems[soomlaID];
    }

    public bool IsBestSellerItem(string soomlaID)
    {
        return m_BestSellerItems.ContainsKey(soomlaID) && m_BestSellerItems[soomlaID];
    }

    public float GetQualityRemoteTimer(cQualityManager.eQuality settings)
    {
        // Returns 0 until remote data has been processed, because the dictionary starts empty and
        // only the callback fills it.
        if ( m_QualityTimer.ContainsKey(settings))
        {
            return m_QualityTimer[settings];
        }
        return 0;
    }

    public void onRemoteDataProcessed( cRemoteData remoteData, string crcName )
    {
        if ( string.Compare( crcName, "tweakables" ) == 0 )
        {
            XmlNode node = remoteData.GetNodeFromXML( crcName, null );

            // Sales
            m_ItemsOnSale.Clear();

            // The sale table is cleared first, so a repeated callback rebuilds it instead of
            // failing on Add with a duplicate key, and an item missing from the new data is no
            // longer on sale.
            remoteData.AddTweakableHeader( "-----Tweakable Values-----" );
            {
                remoteData.AddTweakableHeader( "<<Sales>>" );

                int num = remoteData.GetIntFromXml( "RemovedAds", node, 0 );
                // Only positive counts are stored, so 0, a negative value or a key read with its
                // fallback of 0 leaves the item off sale.
                if ( num > 0 )
                {
                    m_ItemsOnSale.Add( m_RemoteVariableToSoomlaID["RemovedAds"], num );
                }

                num = remoteData.GetIntFromXml("VIP_Pass", node, 0);
                if (num > 0)
                {
                    m_ItemsOnSale.Add(m_RemoteVariableToSoomlaID["VIP_Pass"], num);
                }

                num = remoteData.GetIntFromXml( "CoinDoubler" , node, 0 );
                if ( num > 0 )
                {
                    m_ItemsOnSale.Add( m_RemoteVariableToSoomlaID["CoinDoubler"] , num );
                }

                m_BestValueItems.Clear();
                m_BestSellerItems.Clear();
            }

            remoteData.AddTweakableHeader( "<<Rate Me>>" );
            // From here on the current field value is the fallback argument, so a value set in the
            // inspector or by an earlier callback carries over wherever the reader falls back. The
            // sales counts and the loading timers use 0 instead.
            m_ScoreForRateMePopup = remoteData.GetFloatFromXml( "scoreForRateMePopup", node, m_ScoreForRateMePopup );
            m_NumberOfRunsForRateMe = remoteData.GetIntFromXml( "numberOfRunsForRateMe", node, m_NumberOfRunsForRateMe );

            remoteData.AddTweakableHeader( "<<FF Message>>" );
            m_NumberOfRunsBeforeFFMessage =  remoteData.GetIntFromXml( "FFMessageAfterRuns", node, m_NumberOfRunsBeforeFFMessage );
            m_NumberOfSessionsBeforeFFMessage =  remoteData.GetIntFromXml( "FFMessageAfterSessions", node, m_NumberOfSessionsBeforeFFMessage );
            m_NumberOfPostUpdateSessionsBeforeFFMessage =  remoteData.GetIntFromXml( "FFMessageAfterUpdateSessions", node, m_NumberOfPostUpdateSessionsBeforeFFMessage );

            remoteData.AddTweakableHeader("<<Free Coins>>");
            m_FreeCoinsFirstThreshold = remoteData.GetIntFromXml("FreeCoinsFirstThreshold", node, m_FreeCoinsFirstThreshold);
            m_FreeCoinsWatchedOneVideoThreshold = remoteData.GetIntFromXml( "FreeCoinsWatchedOneVideoThreshold", node, m_FreeCoinsWatchedOneVideoThreshold );
            m_FreeCoinsContinuingThreshold = remoteData.GetIntFromXml( "FreeCoinsContinuingThreshold", node, m_FreeCoinsContinuingThreshold );

            m_nInitialCoins = remoteData.GetIntFromXml( "initialCoins", node, m_nInitialCoins );

            remoteData.AddTweakableHeader( "<<Ads>>" );
            m_DisableAdsPopupTime = remoteData.GetIntFromXml( "disableAdsPopupTime", node, m_DisableAdsPopupTime );
            m_nNumberOfRunsBeforeFirstInterstitial = remoteData.GetIntFromXml( "numberOfRunsBeforeFirstInterstitial", node, m_nNumberOfRunsBeforeFirstInterstitial );
            m_nStagesCompletedForInterstitial = remoteData.GetIntFromXml( "StagesCompletedForInterstitial", node, m_nStagesCompletedForInterstitial );

            m_fAndroidLowDeviceScore = remoteData.GetFloatFromXml("androidLowDeviceScore", node, m_fAndroidLowDeviceScore);
            m_fAndroidHighDeviceScore = remoteData.GetFloatFromXml("androidHighDeviceScore", node, m_fAndroidHighDeviceScore);

            remoteData.AddTweakableHeader("<<Show FF Button>>");
            m_ShowFFButton = remoteData.GetBoolFromXml("showFFButton", node, m_ShowFFButton);

            // These timers fall back to 0 rather than to an earlier value, and all three entries
            // are rewritten on each callback.
            float fLow = remoteData.GetFloatFromXml("loadingLowTimer", node, 0f);
            float fMedium = remoteData.GetFloatFromXml("loadingMediumTimer", node, 0f);
            float fHigh = remoteData.GetFloatFromXml("loadingHighTimer", node, 0f);

            // Clear must come before Add, since Add throws on keys left from a previous callback.
            m_QualityTimer.Clear();
            m_QualityTimer.Add( cQualityManager.eQuality.LOW, fLow );
            m_QualityTimer.Add( cQualityManager.eQuality.MEDIUM, fMedium );
            m_QualityTimer.Add( cQualityManager.eQuality.HIGH, fHigh );

            // Set before the components are notified, so any component that checks
            // HasRemoteDataBeenProcessed during UpdateTweakables sees true.
            m_bRemoteDataProcessed = true;

            UpdateTweakables();
        }
    }
}
