// Stand-in for the Unity engine: QualitySettings; the level is kept (nothing is drawn).
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int s_Level;

		public static void SetQualityLevel(int index) { s_Level = index; }
	}
}
