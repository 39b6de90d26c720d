// Stand-in for the Unity engine: Input (touches and keys), fed by the host or a test for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly List<Touch> s_Touches = new List<Touch>();
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

		/// <summary>The touches seen during the next frame (PlayerLoop.Step); they are gone after it.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			s_Touches.Clear();
			s_Touches.AddRange(touches);
		}

		/// <summary>A key pressed down during the next frame.</summary>
		public static void PressKey(KeyCode key) { s_KeysDown.Add(key); }

		internal static void EndFrame()
		{
			s_Touches.Clear();
			s_KeysDown.Clear();
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}
}
