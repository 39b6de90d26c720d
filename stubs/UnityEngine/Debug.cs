// Stand-in for the Unity engine: Debug logging, to the console (messages to standard output, warnings and errors to standard error), and whether the build is a debug one.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>A store (release) build unless the host or a test says otherwise.</summary>
		public static bool isDebugBuild { get; set; }

		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}
}
