// Stand-in for Google Play Games (sign-in, leaderboards, achievements), the native social service of this Android build: see cNativeSocialAgent.
namespace ElneRex.ZendeNor
{
	public class cGoogleServicesManager : cNativeSocialAgent
	{
		void Awake()
		{
			Main.GoogleServicesManager = this;
			cNativeSocial.SetAgent( this );
		}
	}
}
