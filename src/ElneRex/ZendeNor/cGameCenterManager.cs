// Stand-in for Game Center (sign-in, leaderboards, achievements on iOS), not the native social service of this Android build: see cNativeSocialAgent.
namespace ElneRex.ZendeNor
{
	public class cGameCenterManager : cNativeSocialAgent
	{
		void Awake()
		{
			Main.GameCenterManager = this;
		}
	}
}
