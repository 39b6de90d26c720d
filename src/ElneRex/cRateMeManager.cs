using UnityEngine;

namespace ElneRex
{
	/// <summary>
	/// Decides when to ask the player to rate the game. The popup may show once the player has
	/// started enough sessions, played enough runs this session and passed the game's own
	/// conditions (a high score, a new character...); after "later" it waits some sessions before
	/// asking again, and after a rating it never asks again. Everything is kept in PlayerPrefs, so
	/// the rules hold across restarts.
	/// </summary>
	public class cRateMeManager : MonoBehaviour
	{
		// PlayerPrefs keys. The sessions counter is also read by the player's save data.
		private const string m_SessionsStartedKey = "RateMe_SessionsStarted";
		private const string m_RatingGivenKey = "RateMe_RatingGiven";
		private const string m_PassedConditionsKey = "RateMe_PassedConditions";
		private const string m_DeclinedSessionKey = "RateMe_DeclinedSession";

		[Tooltip( "Sessions the player must have started before the first request" )]
		public int m_SessionsBeforeFirstRequest = 2;
		[Tooltip( "Sessions to wait after the player says later" )]
		public int m_SessionsBetweenRequests = 3;

		void Awake()
		{
			Main.RateMeManager = this;

			// Each start of the app is a new session.
			PlayerPrefs.SetInt( m_SessionsStartedKey, PlayerPrefs.GetInt( m_SessionsStartedKey ) + 1 );
			PlayerPrefs.Save();
		}

		public bool HasRatingBeenGiven()
		{
			return PlayerPrefs.GetInt( m_RatingGivenKey ) != 0;
		}

		/// <summary>
		/// Set by the game when something good has happened; cleared when the popup is shown.
		/// </summary>
		public void SetHasPassedAdditionalConditions( bool bPassed )
		{
			PlayerPrefs.SetInt( m_PassedConditionsKey, bPassed ? 1 : 0 );
			PlayerPrefs.Save();
		}

		public bool CanShowRateMePopup()
		{
			if ( HasRatingBeenGiven() || PlayerPrefs.GetInt( m_PassedConditionsKey ) == 0 )
			{
				return false;
			}

			int sessions = PlayerPrefs.GetInt( m_SessionsStartedKey );
			if ( sessions < m_SessionsBeforeFirstRequest )
			{
				return false;
			}

			// 0: the player has never said later.
			int declinedSession = PlayerPrefs.GetInt( m_DeclinedSessionKey );
			if ( declinedSession > 0 && sessions - declinedSession < m_SessionsBetweenRequests )
			{
				return false;
			}

			return PlayerPrefs.GetInt( cGlobalData.PREFS_KEY_RUNS_PER_SESSION ) >= Main.TweakablesManager.m_NumberOfRunsForRateMe;
		}

		/// <summary>
		/// True when the popup should show now. The game's conditions are then cleared, so it
		/// shows again only after they are passed again.
		/// </summary>
		public bool TryShowRateMePopupAndClearConditions()
		{
			if ( CanShowRateMePopup() )
			{
				SetHasPassedAdditionalConditions( false );
				return true;
			}
			return false;
		}

		/// <summary>
		/// The player agreed: the game's store page opens, and the player is not asked again.
		/// </summary>
		public void PlayerResponse_DoRateMe()
		{
			PlayerPrefs.SetInt( m_RatingGivenKey, 1 );
			PlayerPrefs.Save();

			Application.OpenURL( URLBuilder.GetAppInStoreURL( Main.FatApp ) );
		}

		/// <summary>
		/// The player said later: the wait between requests starts from this session.
		/// </summary>
		public void PlayerResponse_DontRateMe()
		{
			PlayerPrefs.SetInt( m_DeclinedSessionKey, PlayerPrefs.GetInt( m_SessionsStartedKey ) );
			PlayerPrefs.Save();
		}
	}
}
