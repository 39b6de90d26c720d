// Stand-in for the Unity engine: Screen size (and resolution), set by the host or a test.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		/// <summary>0: the density is unknown here, as the engine reports it then.</summary>
		public static float dpi { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}
}
