// Stand-in for the Unity engine: Time, advanced by the player loop.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt;
			unscaledDeltaTime = dt;
			s_Time += dt;
		}
	}
}
