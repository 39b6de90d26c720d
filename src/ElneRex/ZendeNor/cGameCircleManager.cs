// Stand-in for Amazon GameCircle (sign-in, leaderboards, achievements on Amazon devices), not the native social service of this Android build: see cNativeSocialAgent.
namespace ElneRex.ZendeNor
{
	public class cGameCircleManager : cNativeSocialAgent
	{
		void Awake()
		{
			Main.GameCircleManager = this;
		}
	}
}
