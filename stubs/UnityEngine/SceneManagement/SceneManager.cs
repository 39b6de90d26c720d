// Stand-in for the Unity engine: SceneManagement. The game has one scene, built by the host; additive loads complete at once.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return new AsyncOperation(); }

		public static AsyncOperation UnloadSceneAsync(string sceneName) { return new AsyncOperation(); }

		public static Scene GetSceneByName(string name) { return new Scene { name = name }; }

		public static bool SetActiveScene(Scene scene) { return true; }
	}
}
