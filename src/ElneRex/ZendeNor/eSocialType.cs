namespace ElneRex.ZendeNor
{
	/// <summary>
	/// The social service a player's details come from.
	/// </summary>
	public enum eSocialType
	{
		SOCIAL_INVALID
	}
}
