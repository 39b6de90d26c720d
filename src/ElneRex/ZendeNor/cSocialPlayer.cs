using System.Collections.Generic;
using UnityEngine;

namespace ElneRex.ZendeNor
{
	/// <summary>
	/// A player on the leaderboards: names and avatar as a social service gives them, and scores
	/// by leaderboard, the best and the history of those submitted (latest first). Nobody signs in
	/// to a service here, so no service has given names or an avatar.
	/// </summary>
	public class cSocialPlayer
	{
		private Dictionary<string, int> m_Highscores = new Dictionary<string, int>();
		private Dictionary<string, List<int>> m_ScoreHistory = new Dictionary<string, List<int>>();

		public string GetFirstName( eSocialType socialType )
		{
			return string.Empty;
		}

		public string GetLastName( eSocialType socialType )
		{
			return string.Empty;
		}

		public string GetFullName( eSocialType socialType )
		{
			return string.Empty;
		}

		/// <summary>
		/// Fills avatar and returns true when the service has given one.
		/// </summary>
		public bool GetAvatar( eSocialType socialType, ref Texture2D avatar )
		{
			return false;
		}

		public int GetHighscore( string leaderboardName )
		{
			int score;
			return m_Highscores.TryGetValue( leaderboardName, out score ) ? score : 0;
		}

		/// <summary>
		/// The score submitted historyIndex submissions ago (0: the latest), or 0.
		/// </summary>
		public int GetScore( string leaderboardName, int historyIndex )
		{
			List<int> history;
			if ( m_ScoreHistory.TryGetValue( leaderboardName, out history ) && historyIndex < history.Count )
			{
				return history[historyIndex];
			}
			return 0;
		}

		public void AddScore( string leaderboardName, int score )
		{
			List<int> history;
			if ( !m_ScoreHistory.TryGetValue( leaderboardName, out history ) )
			{
				history = new List<int>();
				m_ScoreHistory[leaderboardName] = history;
			}
			history.Insert( 0, score );

			if ( score > GetHighscore( leaderboardName ) )
			{
				m_Highscores[leaderboardName] = score;
			}
		}

		public void ResetAllData()
		{
			m_Highscores.Clear();
			m_ScoreHistory.Clear();
		}
	}
}
