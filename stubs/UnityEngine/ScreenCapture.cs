// Stand-in for the Unity engine: ScreenCapture; nothing is drawn, so the picture is a blank texture of the screen's size.
namespace UnityEngine
{
	public static class ScreenCapture
	{
		public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D(Screen.width, Screen.height); }
	}
}
