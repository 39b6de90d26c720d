// Stand-in for the native ad framework (the ad networks behind AdFrameworkInterface): no network is reached, so there is no ad unless a test's own call gives one.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Keeps what the game gives it, the ad configuration (SetNewData), block times, the payment
/// flag and per-location counters, and answers from them. No ad is ever cached or shown, except
/// one given by TestGivesAd: that one shows at the next request for its location, plays for a
/// frame and, for a rewarded video, sends the reward back as the native side does: a message by
/// method name to the game's object named CallbackObject (AdFrameworkManager's).
///
/// The configuration: {"ads":{"noadspaid":1,"locations":{"Continue":{"reward":1,
/// "fallback":{"time":30,"cost":50,"currency":"Coins"}},"Title_Return_Int":{"skip":1,"max":5}}}}
/// reward: the reward for a video there; fallback: the wait (or coin cost to skip) offered when
/// there is no video; skip: interstitial requests skipped before one shows; max: interstitials
/// shown at most (none given: no cap); noadspaid: a payment blocks interstitials and banners.
/// </summary>
public class AdFrameworkInterface : MonoBehaviour
{
	// The object the native side sends its callbacks to
	private const string CallbackObject = "AdFramework";

	private class cLocation
	{
		public int m_Reward;
		public string m_FallbackJson = string.Empty;
		public int m_InterstitialSkip;
		public int m_InterstitialMax = -1;
	}

	// Ads given by a test: location -> the reward, and the error its rewarded video answers with (0 for none)
	private static Dictionary<string, (int reward, int error)> s_TestAds = new Dictionary<string, (int reward, int error)>();

	private Dictionary<string, cLocation> m_Locations = new Dictionary<string, cLocation>();
	private Dictionary<string, int> m_InterstitialsShown = new Dictionary<string, int>();
	private Dictionary<string, int> m_InterstitialsSkipped = new Dictionary<string, int>();
	private bool m_bPaymentBlocksAds;
	private bool m_bPaymentMade;
	private DateTime m_InterstitialBlockEnd = DateTime.MinValue;
	private DateTime m_BannerBlockEnd = DateTime.MinValue;

	// The ad playing, if any
	private bool m_bShowing;
	private string m_ShowingCurrency;
	private int m_ShowingReward;
	private int m_ShowingError;
	private bool m_bBannerShowing;

	/// <summary>
	/// A test's own call: the next request for an ad at location (a rewarded video, an
	/// interstitial, a banner or the offer wall) gets one, and a rewarded video pays reward; a
	/// rewarded video given an error answers it with the reward (0 when the network served nothing).
	/// </summary>
	public static void TestGivesAd( string location, int reward, int error = 0 )
	{
		s_TestAds[location] = ( reward, error );
	}

	// The game closes: ads given and not yet requested go with it.
	void OnDestroy()
	{
		s_TestAds.Clear();
	}

	void Update()
	{
		// The ad has played: a rewarded video sends its reward back, then the framework closes.
		if ( m_bShowing )
		{
			m_bShowing = false;
			if ( m_ShowingCurrency != null )
			{
				Dictionary<string, int> answer = new Dictionary<string, int> { { m_ShowingCurrency, m_ShowingReward } };
				if ( m_ShowingError != 0 )
				{
					answer["error"] = m_ShowingError;
				}
				string message = JsonSerializer.Serialize( answer );
				GameObject.Find( CallbackObject ).SendMessage( "RewardGivenCallBack", message );
			}
		}
	}

	private bool HasTestAd( string location )
	{
		return !m_bShowing && s_TestAds.ContainsKey( location );
	}

	/// <summary>
	/// Starts the test ad given for location; currency is null for an ad without a reward.
	/// </summary>
	private bool ShowTestAd( string location, string currency )
	{
		if ( !HasTestAd( location ) )
		{
			Debug.Log( "Ad framework: no ad to show at " + location );
			return false;
		}

		( m_ShowingReward, m_ShowingError ) = s_TestAds[location];
		s_TestAds.Remove( location );
		m_ShowingCurrency = currency;
		m_bShowing = true;
		Debug.Log( "Ad framework: showing the ad given for " + location );
		return true;
	}

	private cLocation GetLocation( string location )
	{
		cLocation data;
		return m_Locations.TryGetValue( location, out data ) ? data : new cLocation();
	}

	private static int SecondsUntil( DateTime end )
	{
		return Math.Max( 0, (int)Math.Ceiling( ( end - DateTime.UtcNow ).TotalSeconds ) );
	}

	private static int GetCount( Dictionary<string, int> counts, string location )
	{
		int count;
		return counts.TryGetValue( location, out count ) ? count : 0;
	}

	//=============================================================================================
	// Configuration and state
	//=============================================================================================
	/// <summary>
	/// Empty until the remote data has been downloaded.
	/// </summary>
	public void SetNewData( string json )
	{
		m_Locations.Clear();
		m_bPaymentBlocksAds = false;
		if ( string.IsNullOrEmpty( json ) )
		{
			return;
		}

		using ( JsonDocument document = JsonDocument.Parse( json ) )
		{
			JsonElement ads = document.RootElement.GetProperty( "ads" );
			JsonElement value;
			if ( ads.TryGetProperty( "noadspaid", out value ) )
			{
				m_bPaymentBlocksAds = value.GetInt32() != 0;
			}

			if ( ads.TryGetProperty( "locations", out value ) )
			{
				foreach ( JsonProperty location in value.EnumerateObject() )
				{
					cLocation data = new cLocation();
					JsonElement field;
					if ( location.Value.TryGetProperty( "reward", out field ) ) { data.m_Reward = field.GetInt32(); }
					if ( location.Value.TryGetProperty( "fallback", out field ) ) { data.m_FallbackJson = field.GetRawText(); }
					if ( location.Value.TryGetProperty( "skip", out field ) ) { data.m_InterstitialSkip = field.GetInt32(); }
					if ( location.Value.TryGetProperty( "max", out field ) ) { data.m_InterstitialMax = field.GetInt32(); }
					m_Locations[location.Name] = data;
				}
			}
		}
	}

	public void SetPaymentMade( int paid )
	{
		m_bPaymentMade = paid != 0;
	}

	public bool IsActive()
	{
		return m_bShowing;
	}

	public void ShowNetworkStatus()
	{
		Debug.Log( "Ad framework: no ad network; locations configured " + m_Locations.Count
			+ ", interstitial block " + GetInterstitialBlockTime() + "s, banner block " + GetBannerBlockTime()
			+ "s, payment made " + m_bPaymentMade + ", test ads waiting " + s_TestAds.Count );
	}

	//=============================================================================================
	// Rewarded videos
	//=============================================================================================
	public bool CanShowRewardedVideo( string location )
	{
		return HasTestAd( location );
	}

	public bool ShowRewardedVideo( string location, string currency )
	{
		return ShowTestAd( location, currency );
	}

	public bool HasRewardedVideoCache()
	{
		return s_TestAds.Count > 0;
	}

	public int GetRewardedVideoAvailableTime( string location )
	{
		return 0;
	}

	public int GetRewardedVideosRemaining( string location )
	{
		return HasTestAd( location ) ? 1 : 0;
	}

	public int GetRewardValueForLocation( string location )
	{
		return GetLocation( location ).m_Reward;
	}

	/// <summary>
	/// The fallback's JSON (time, cost, currency), or empty when the location has none.
	/// </summary>
	public string GetRewardFallbackForLocation( string location )
	{
		return GetLocation( location ).m_FallbackJson;
	}

	//=============================================================================================
	// Interstitials
	//=============================================================================================
	public void SetInterstitialBlockTime( int seconds )
	{
		m_InterstitialBlockEnd = DateTime.UtcNow.AddSeconds( seconds );
	}

	public int GetInterstitialBlockTime()
	{
		return SecondsUntil( m_InterstitialBlockEnd );
	}

	public int GetInterstitialAvailableTime( string location )
	{
		return GetInterstitialBlockTime();
	}

	public bool GetInterstitialPaymentBlock()
	{
		return m_bPaymentMade && m_bPaymentBlocksAds;
	}

	/// <summary>
	/// Requests at location still to be skipped before an interstitial shows.
	/// </summary>
	public int GetInterstitialSkipCount( string location )
	{
		return Math.Max( 0, GetLocation( location ).m_InterstitialSkip - GetCount( m_InterstitialsSkipped, location ) );
	}

	/// <summary>
	/// -1 when the location has no cap.
	/// </summary>
	public int GetInterstitialsRemaining( string location )
	{
		int max = GetLocation( location ).m_InterstitialMax;
		return ( max < 0 ) ? -1 : Math.Max( 0, max - GetCount( m_InterstitialsShown, location ) );
	}

	public bool HasInterstitialCache()
	{
		return s_TestAds.Count > 0;
	}

	public bool CanShowInterstitial( string location )
	{
		return GetInterstitialBlockTime() == 0 && !GetInterstitialPaymentBlock() && GetInterstitialSkipCount( location ) == 0
			&& GetInterstitialsRemaining( location ) != 0 && HasTestAd( location );
	}

	/// <summary>
	/// A request while skips remain uses one up; after a shown interstitial the skips start over.
	/// </summary>
	public bool ShowInterstitial( string location )
	{
		if ( GetInterstitialBlockTime() > 0 || GetInterstitialPaymentBlock() || GetInterstitialsRemaining( location ) == 0 )
		{
			return false;
		}

		if ( GetInterstitialSkipCount( location ) > 0 )
		{
			m_InterstitialsSkipped[location] = GetCount( m_InterstitialsSkipped, location ) + 1;
			return false;
		}

		if ( !ShowTestAd( location, null ) )
		{
			return false;
		}

		m_InterstitialsShown[location] = GetCount( m_InterstitialsShown, location ) + 1;
		m_InterstitialsSkipped.Remove( location );
		return true;
	}

	public void ResetInterstitialShownCounter( string location, bool bResetSkips = false )
	{
		m_InterstitialsShown.Remove( location );
		if ( bResetSkips )
		{
			m_InterstitialsSkipped.Remove( location );
		}
	}

	//=============================================================================================
	// Banners
	//=============================================================================================
	public void SetBannerBlockTime( int seconds )
	{
		m_BannerBlockEnd = DateTime.UtcNow.AddSeconds( seconds );
	}

	public int GetBannerBlockTime()
	{
		return SecondsUntil( m_BannerBlockEnd );
	}

	public bool GetBannerPaymentBlock()
	{
		return m_bPaymentMade && m_bPaymentBlocksAds;
	}

	/// <summary>
	/// A banner given by TestGivesAd for location opens, unless a block time or the payment blocks it,
	/// and the native side tells the game (bottom of the screen, 50 pixels high).
	/// </summary>
	public void ShowBanner( string location )
	{
		if ( GetBannerBlockTime() > 0 || GetBannerPaymentBlock() || !s_TestAds.ContainsKey( location ) )
		{
			Debug.Log( "Ad framework: no banner to show at " + location );
			return;
		}

		s_TestAds.Remove( location );
		m_bBannerShowing = true;
		SendBannerState();
	}

	public void HideBanner()
	{
		if ( m_bBannerShowing )
		{
			m_bBannerShowing = false;
			SendBannerState();
		}
	}

	private void SendBannerState()
	{
		GameObject.Find( CallbackObject ).SendMessage( "BannerAdvertOpenedCallback", "{\"banners\":{\"showing\":" + ( m_bBannerShowing ? 1 : 0 ) + ",\"top\":0,\"height\":50}}" );
	}

	//=============================================================================================
	// Offer wall, cross promotion and the publisher's message ad
	//=============================================================================================
	public bool CanShowOfferWall( string location )
	{
		return HasTestAd( location );
	}

	public bool ShowOfferWall( string location )
	{
		return ShowTestAd( location, null );
	}

	public bool CanShowCrossPromo()
	{
		return false;
	}

	public bool IsCrossPromoLoading()
	{
		return false;
	}

	public void ShowCrossPromo()
	{
		Debug.Log( "Ad framework: no cross promotion to show" );
	}

	public bool CanShowFFMessage( bool bForced )
	{
		return false;
	}

	public bool HasFFMessageCache()
	{
		return false;
	}

	public bool ShowFFMessage( bool bForced )
	{
		return false;
	}
}
