// Stand-in for the Unity engine: coroutines (yield null, nested IEnumerators, WaitForEndOfFrame, waiting on another Coroutine or an AsyncOperation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Resumes the coroutine at the end of the frame, after LateUpdate.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_WaitingOn;
		internal int m_Frame;
		internal bool m_Done;
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = mb };
			co.m_Stack.Push(routine);
			s_Running.Add(co);
			Run(co);
			return co;
		}

		internal static void Clear() { s_Running.Clear(); }

		internal static void StopAll(MonoBehaviour mb)
		{
			foreach (Coroutine co in s_Running)
				if (co.m_Owner == (object)mb) co.m_Done = true;
		}

		/// <summary>Resumes, once a frame after Update, the coroutines whose wait is over.</summary>
		internal static void Resume()
		{
			foreach (Coroutine co in s_Running.ToArray())
			{
				if (co.m_Done || co.m_Frame == Time.frameCount || co.m_WaitingOn is WaitForEndOfFrame) continue;
				if (co.m_WaitingOn is Coroutine c && !c.m_Done) continue;
				if (co.m_WaitingOn is AsyncOperation op && !op.isDone) continue;
				co.m_WaitingOn = null;
				Run(co);
			}
			s_Running.RemoveAll(co => co.m_Done);
		}

		internal static void EndOfFrame()
		{
			foreach (Coroutine co in s_Running.ToArray())
			{
				if (co.m_Done || !(co.m_WaitingOn is WaitForEndOfFrame)) continue;
				co.m_WaitingOn = null;
				Run(co);
			}
		}

		static void Run(Coroutine co)
		{
			co.m_Frame = Time.frameCount;
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
					co.m_Done = true;
					return;
				}
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) co.m_Done = true;
					continue;
				}
				if (top.Current is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
				co.m_WaitingOn = top.Current;
				return;
			}
		}
	}
}
