// Stand-in for the native sign-in, leaderboard and achievement services (Game Center, Google Play Games, GameCircle): nobody is signed in, a log-in does not succeed, and scores and achievements handed over are logged.
using System.Collections.Generic;
using UnityEngine;

namespace ElneRex.ZendeNor
{
	/// <summary>
	/// What the game asks of a native social service.
	/// </summary>
	public abstract class cNativeSocialAgent : MonoBehaviour
	{
		public bool IsLoggedIn()
		{
			return false;
		}

		public void DoLogInButtonAction()
		{
			Debug.Log( GetType().Name + ": log-in failed, the service cannot be reached" );
		}

		public void DoLogOutButtonAction()
		{
			Debug.Log( GetType().Name + ": not logged in" );
		}

		public void ShowLeaderboard( string leaderboardName )
		{
			Debug.Log( GetType().Name + ": leaderboard " + leaderboardName + " cannot be shown, not logged in" );
		}

		public void ShowAchievements()
		{
			Debug.Log( GetType().Name + ": achievements cannot be shown, not logged in" );
		}

		public void SubmitScore( int score, string leaderboardName, int context )
		{
			Debug.Log( GetType().Name + ": score " + score + " for leaderboard " + leaderboardName + " (context " + context + ")" );
		}

		/// <summary>
		/// Progress by achievement id; bNormalised: a percentage, as the save keeps it (100 is complete), else 1 is complete.
		/// </summary>
		public void SubmitAchievements( Dictionary<string, double> achievements, bool bNormalised )
		{
			foreach ( KeyValuePair<string, double> achievement in achievements )
			{
				double percent = bNormalised ? achievement.Value : achievement.Value * 100.0;
				Debug.Log( GetType().Name + ": achievement " + achievement.Key + " at " + percent + "%" );
			}
		}
	}
}
