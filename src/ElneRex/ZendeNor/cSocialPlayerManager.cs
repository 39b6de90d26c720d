using UnityEngine;

namespace ElneRex.ZendeNor
{
	/// <summary>
	/// The players on the leaderboards; here only the local player, "me", whose scores are kept
	/// and handed on to the native social service when there is one.
	/// </summary>
	public class cSocialPlayerManager : MonoBehaviour
	{
		private cSocialPlayer m_Me = new cSocialPlayer();

		void Awake()
		{
			Main.SocialPlayerManager = this;
		}

		public cSocialPlayer GetMe()
		{
			return m_Me;
		}

		/// <summary>
		/// Records my score on the leaderboard and submits it. context goes with the score to the
		/// service; rank is where the score places me, 0 when not known.
		/// </summary>
		public void UpdateMyScore( int score, string leaderboardName, int context, int rank )
		{
			m_Me.AddScore( leaderboardName, score );

			if ( cNativeSocial.AgentSet )
			{
				cNativeSocial.Agent.SubmitScore( score, leaderboardName, context );
			}
		}
	}
}
