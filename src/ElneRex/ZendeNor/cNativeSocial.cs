namespace ElneRex.ZendeNor
{
	/// <summary>
	/// The native social service of the device (Game Center, Google Play Games or GameCircle),
	/// set by its manager as it wakes.
	/// </summary>
	public static class cNativeSocial
	{
		public static cNativeSocialAgent Agent { get; private set; }

		public static bool AgentSet
		{
			get { return Agent != null; }
		}

		public static void SetAgent( cNativeSocialAgent agent )
		{
			Agent = agent;
		}
	}
}
