// Stand-in for the Unity engine: UnityEngine.Apple.ReplayKit, iOS screen recording; not available here.
namespace UnityEngine.Apple.ReplayKit
{
	public static class ReplayKit
	{
		public static bool APIAvailable { get { return false; } }
		public static bool isRecording { get { return false; } }
		public static bool StartRecording(bool enableMicrophone) { return false; }
		public static bool StopRecording() { return false; }
	}
}
