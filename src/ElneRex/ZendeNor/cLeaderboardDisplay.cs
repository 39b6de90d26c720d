namespace ElneRex.ZendeNor
{
	public class cLeaderboardDisplay
	{
		/// <summary>
		/// What a leaderboard entry shows of a player's scores.
		/// </summary>
		public enum eLeaderboardDisplayType
		{
			HIGHSCORES
		}
	}
}
