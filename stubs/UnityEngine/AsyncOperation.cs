// Stand-in for the Unity engine: AsyncOperation and Resources.UnloadUnusedAssets; every operation is done at once, a scene load waits at 0.9 while its activation is held.
namespace UnityEngine
{
	public class AsyncOperation
	{
		public bool allowSceneActivation { get; set; } = true;
		public bool isDone { get { return allowSceneActivation; } }
		public float progress { get { return isDone ? 1f : 0.9f; } }
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
