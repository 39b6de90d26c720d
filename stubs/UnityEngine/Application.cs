// Stand-in for the Unity engine: Application (the app's folder, names, opening links, quitting).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "persistentData");

		/// <summary>The folder for saves and prefs; the host or a test sets it.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; }
			set { s_PersistentDataPath = value; PlayerPrefs.Reload(); }
		}

		public static string identifier { get; set; } = "com.company.product";
		public static string productName { get; set; } = "Product";
		public static string version { get; set; } = "1.0";

		/// <summary>Headless on Linux; the host or a test may say otherwise.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		/// <summary>No network here unless the host or a test says so.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;

		/// <summary>Raised when the game quits (Application.Quit).</summary>
		public static event Action quitting;

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			quitting?.Invoke();
		}
	}

	public enum RuntimePlatform
	{
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}
}
