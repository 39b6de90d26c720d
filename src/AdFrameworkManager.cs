using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Bridges game code and the ad network interface. It passes remote settings on, records rewards
/// until the game reads them, and runs a timed fallback when no rewarded video can be shown.
/// </summary>
public class AdFrameworkManager : MonoBehaviour
{
	private ElneRex.RemoteData.cRemoteData m_RemoteData = null;

	// Data
	private struct sRewardData
	{
		public int m_Amount;
		public int m_Error;
	}

	// Received callbacks are queued here
	private string m_QueuedString = null;
	private bool m_AdHasAudio = false;
	private bool m_BannerAdShowing = false;
	private bool m_FallbackActive = false;
	private string m_FallbackCurrency = string.Empty;
	private int m_FallbackReward = 1;
	[HideInInspector] public int m_FallbackTime = 30;
	[HideInInspector] public int m_FallbackSkipCost = 0;
	[HideInInspector] public string m_FallbackSkipCurrency = string.Empty;

	public static Action<bool> AdvertsHaveAudio = ( a ) => { };
	public static Action<bool, bool, int> BannerAdvertOpened = ( a, b, c ) => { };

	// Used for storing remote data settings
	public string m_RemoteDataName = string.Empty;
	private IDictionary<string, sRewardData> m_Rewards = new Dictionary<string, sRewardData>();

	// Framework specific backend link for actual ads framework
	public AdFrameworkInterface m_AdNetworkInterface;

	// *****************************
	// Basic init unity functions

	void Awake()
	{
		// Registered in Awake so other components can reach it from their Start.
		Main.AdFrameworkManager = this;
		Main.AdFrameworkInterface = m_AdNetworkInterface;
	}

	void Start()
	{
		// Hook into remote data
		LinkRemoteData();
	}

	void TestFakeData()
	{
		//sample json
		m_AdNetworkInterface.SetNewData("{\"ads\":{\"locations\":[\"Startup\",\"Results\"],\"networks\":[\"fyber\",\"chartboost\"], \"premium\":[\"currency_coins\", \"currency_microfilms\"],\"nonpremium\":{\"exact_coins\":1234,\"exact_microfilms\":2}, \"adsstart\":0,\"adstimer\":10,\"noadspaid\":1}}");
	}


	void SetupReward(string currency, int amount, int error)
	{
		sRewardData newReward = new sRewardData();
		newReward.m_Amount = amount;
		newReward.m_Error = error;
		// This overwrites any earlier reward for the same currency that has not been read yet.
		// Only the latest reward is kept.
		m_Rewards[currency] = newReward;

		// Special case - need to actually reward the player with gems here too
		if (currency == "offerwall_gems")
		{
			// Gems reach the save only when save data exists. Otherwise only the entry in
			// m_Rewards records this reward.
			if (Main.SaveDataComponentPlayer != null && Main.SaveDataComponentPlayer.GetSaveData() != null)
			{
				Main.SaveDataComponentPlayer.GetSaveData().AddOfferWallGems(amount);
				Main.SaveDataManager.SaveGame(Main.SaveDataComponentPlayer);
			}
			else
			{
				Debug.Log("Offer wall gem reward received before save data is ready.  Will be collected later.");
			}
		}
	}
	/// <summary>
	/// Each reward can be read once, because it is removed on read. A missing currency returns 0
	/// and 0, the same as a recorded zero reward with no error.
	/// </summary>
	public void GetLastReward(string currency, out int amount, out int error)
	{
		sRewardData rewardData;
		if(m_Rewards.TryGetValue(currency, out rewardData))
		{
			amount = rewardData.m_Amount;
			error = rewardData.m_Error;

			// Remove once we've looked at it
			m_Rewards.Remove(currency);
		}
		else
		{
			amount = 0;
			error = 0;
		}
	}

	// Set the remote data instance to track.  this will just call back after initial setup
	private void LinkRemoteData()
	{
		// Find the remote data
		if(m_RemoteDataName.Length > 0 && Main.RemoteDataManager)
		{
			// Lookup needs both a name and a remote data manager. Otherwise m_RemoteData stays
			// null and no settings are ever sent.
			m_RemoteData = Main.RemoteDataManager.GetRemoteDataSetWithName(m_RemoteDataName);
		}

		// Hook if found
		if(m_RemoteData != null)
		{
			Debug.Log("Registering for remote data callback");	
			ElneRex.RemoteData.cRemoteDataManager.RegisterComponent(OnRemoteDataProcessed, m_RemoteDataName);

			// Must also call update here too
			UpdateAdFrameworkWithNewData();
		} 
	}

	// Called when new remote data has been processed
	public void OnRemoteDataProcessed(ElneRex.RemoteData.cRemoteData remoteData, string crcName)
	{
		// Is this for us?
		if (string.Compare(crcName, m_RemoteDataName) == 0)
		{					
			Debug.Log("Received callback as remote data has been processed - update the adFramework!");
			UpdateAdFrameworkWithNewData();
		}
	}

	// Update the ad framework with new remote data
	private void UpdateAdFrameworkWithNewData()
	{
		if(m_RemoteData != null)
		{
			m_AdNetworkInterface.SetNewData(m_RemoteData.GetJsonString());
		}
	}

	// Reward queue
	public void RewardQueuedCallBack(string message)
	{
		m_QueuedString = message;
	}

	// Received reward
	public void RewardGivenCallBack(string message)
	{
		Debug.Log("AdFramework - reward given callback - message: " + message);

		// Parse the message
		var jsonData = Facebook.MiniJSON.Json.Deserialize(message) as Dictionary<string, object>;
		if (jsonData == null)
		{
			Debug.LogWarning("AdFramework - failed to parse reward message.");
			return;
		}

		// Extract the params from it
		double amount = 0;
		int error = 0;
		string resourceString = string.Empty;
		// Keys other than "extra" and "error" are taken as the currency name. If the message has
		// more than one such key, the last key enumerated wins for both name and amount.
		foreach (string key in jsonData.Keys)
		{
			// A little bit hacky - but for now we break out any special params
			if (string.Equals(key, "extra"))
			{

			}
			else if (string.Equals(key, "error"))
			{
				error = Convert.ToInt32(jsonData [key]);
			}
			else
			{
				// SHOULD BE THE RESOURCE QUANTITY
				resourceString = key;

				// Amount should be known at this point
				object amountObj = jsonData[key];
				// The amount is parsed as a double, and the cast when it is stored truncates
				// toward zero. For example, 2.9 becomes 2 and -1.5 becomes -1.
				amount = Convert.ToDouble(amountObj);
			}
		}
		Debug.Log("AdFramework - reward - currency = " + resourceString + " amount = " + amount + " - error = " + error);

		// Each currency can be rewarded once - mark it here
		SetupReward(resourceString, (int)amount, error);

		// Ok we've got the correct message - clear the queue and continue
		m_QueuedString = null;

		// Reset the flag
		m_AdHasAudio = false;
	}

	// Received advert has audio callback
	public void AdvertHasAudioCallBack( string message )
	{
		// Only the exact string "1" means the ad has audio. Any other value, including null, means
		// no audio.
		m_AdHasAudio = string.Compare( message, "1" ) == 0;
		AdvertsHaveAudio( m_AdHasAudio );
	}

	public bool DoesAdvertHaveAudio()
	{
		return m_AdHasAudio;
	}

	// Received has been opened callback for banner adverts
	public void BannerAdvertOpenedCallback( string message )
	{
		// Default values
		m_BannerAdShowing = false;
		bool bTop = false;
		int buttonHeight = 0;

		// Process json data
		Dictionary<string, object> jsonData = Facebook.MiniJSON.Json.Deserialize( message ) as Dictionary<string, object>;
		if (jsonData != null && jsonData.ContainsKey("banners"))
		{
			// Extract the params from it
			var bannerInfo	 = jsonData["banners"] as Dictionary<string, object>;
			if (bannerInfo != null)
			{
				if (bannerInfo.ContainsKey("showing"))
				{
					m_BannerAdShowing = Convert.ToInt32(bannerInfo["showing"]) != 0;
				}

				if (bannerInfo.ContainsKey("top"))
				{
					bTop = Convert.ToInt32(bannerInfo["top"]) != 0;
				}

				if (bannerInfo.ContainsKey("height"))
				{
					buttonHeight = Convert.ToInt32(bannerInfo["height"]);
				}
			}
		}

		BannerAdvertOpened( m_BannerAdShowing, bTop, buttonHeight );
	}

	public bool IsBannerAdvertShowing()
	{
		return m_BannerAdShowing;
	}

	public string GetQueuedString()
	{
		return m_QueuedString;
	}

	public bool CanShowInterstitial(string location)
	{
		return m_AdNetworkInterface.CanShowInterstitial(location);
	}

	public bool ShowInterstitial(string location, bool bypassPopup = false)
	{
		if (Main.GameManager.ShouldShowAdverts())
		{
			// Shown only if the disable-ads screen has been shown at least once, the location has
			// a non-zero skip count, or the caller bypasses the popup.
			if (Main.UIManager.GetPageShownCount(cPage.ePage.DISABLE_ADS_SCREEN) > 0 || Main.AdFrameworkInterface.GetInterstitialSkipCount(location) != 0 || bypassPopup)
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Interstitial:Requested:" + location, null);
				
				// Let's show our new interstitial
				Debug.Log("AdFramework - Show Interstitial started");
				bool success = m_AdNetworkInterface.ShowInterstitial(location);
				
				Main.AnalyticsManager.LogInterstitialRequested(location, success);

				if (success)
				{
					GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Interstitial:Shown:" + location, null);
					// Input is blocked only when the network reports success. Something outside
					// this method must release it.
					Main.InputManager.SetInputBlockerActive(cInputManager.InputBlocker.AdFramework, true);
				}
				else
				{
					// Failures are split for analytics into blocked, where a cached ad existed,
					// and unavailable, which also records online status.
					if (Main.AdFrameworkInterface.HasInterstitialCache())
					{
						GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Interstitial:Blocked:" + location, null);
					}
					else
					{
						string onlineStatus = Main.AnalyticsManager.GetOnlineStatusString(Main.FatApp.GetOnlineStatus());
						GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Interstitial:Unavailable:" + location + ":" + onlineStatus, null);
					}
					
					Debug.Log("Skip location for " + location + " = " + Main.AdFrameworkInterface.GetInterstitialSkipCount(location));
					Debug.Log("Interstitial block time = " + Main.AdFrameworkInterface.GetInterstitialBlockTime());
				}
				return success;
			}
			else
			{
				Debug.Log("AdFramework - Show Interstitial failed - block ads popup not shown yet");
			}
		}
		else
		{
			Debug.Log("AdFramework - Show Interstitial failed - interstitials currently blocked");
		}

		return false;
	}

	public bool ShowRewardedVideo(string location, string strCurrency)
	{
		// Refused while a network ad or a fallback is running, so a second request cannot
		// overwrite the fallback state.
		if (IsActive())
		{
			return false;
		}
		
		bool success = m_AdNetworkInterface.ShowRewardedVideo(location, strCurrency);
		
		Main.AnalyticsManager.LogRewardedVideoRequested(location, success);
		
		if (success)
		{
			Main.InputManager.SetInputBlockerActive(cInputManager.InputBlocker.AdFramework, true);
		}
		else if (AttemptFallback(location, strCurrency))
		{
			return true;
		}

		return success;
	}

	public bool AttemptFallback(string location, string strCurrency)
	{
		// Check if we have fallback data for this location
		// Only use fallback data for an empty cache, no point if no network connection
		string strJson = m_AdNetworkInterface.GetRewardFallbackForLocation(location);
		if (!string.IsNullOrEmpty(strJson))
		{
			// A conversion error leaves the fallback inactive and returns false. Fields assigned
			// before the throw keep their new values.
			try
			{
				var jsonData = Facebook.MiniJSON.Json.Deserialize(strJson) as Dictionary<string, object>;
				if (jsonData != null)
				{
					// Defaults
					m_FallbackTime = 30;
					m_FallbackSkipCost = -1;
					m_FallbackSkipCurrency = string.Empty;
					m_FallbackReward = m_AdNetworkInterface.GetRewardValueForLocation(location);

					// Try and get the params we need
					if (jsonData.ContainsKey("time"))		{ m_FallbackTime = Convert.ToInt32(jsonData["time"]); }
					if (jsonData.ContainsKey("cost"))		{ m_FallbackSkipCost = Convert.ToInt32(jsonData["cost"]); }
					if (jsonData.ContainsKey("currency"))	{ m_FallbackSkipCurrency = jsonData["currency"] as string; }

					// Now we got the fallback enabled
					m_FallbackCurrency = strCurrency;
					m_FallbackActive = true;
					return true;
				}
			}
			catch (Exception)
			{
			}
		}

		return false;
	}

	public void CompleteFallback(bool bGiveReward)
	{
		// We've been asked to complete our ad
		// So we need to add our reward into the reward array
		// And the ad should appear as complete
		// And the main ad framework can remove us too
		sRewardData reward = new sRewardData();
		reward.m_Amount = bGiveReward ? m_FallbackReward : 0;
		reward.m_Error = 0;
		// The game reads this through GetLastReward, the same way as a network reward.
		m_Rewards[m_FallbackCurrency] = reward;

		// Close out our fallback
		m_FallbackActive = false;
	}

	public bool CanShowRewardedVideo(string location)
	{
		return m_AdNetworkInterface.CanShowRewardedVideo(location);
	}

	public bool ShowOfferWall(string location)
	{
		// Show the offerwall for resource offer wall
		bool success = m_AdNetworkInterface.ShowOfferWall(location);

		if (success)
		{
			Main.InputManager.SetInputBlockerActive(cInputManager.InputBlocker.AdFramework, true);
		}

		return success;
	}

	public bool CanShowOfferWall(string location)
	{
		return m_AdNetworkInterface.CanShowOfferWall(location);
	}

	public bool IsActive()
	{
		return m_AdNetworkInterface.IsActive() || m_FallbackActive;
	}

	public bool IsFallbackActive()
	{
		return m_FallbackActive;
	}

	// Notify the system that a payment has been made
	public void SetPaymentMade()
	{
		// 1 is the only value sent.
		m_AdNetworkInterface.SetPaymentMade(1);
	}
}
