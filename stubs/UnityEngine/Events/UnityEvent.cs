// Stand-in for the Unity engine: UnityEvent and UnityAction, events whose listeners are added from code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] internal readonly List<Delegate> m_Calls = new List<Delegate>();

		public void RemoveAllListeners() { m_Calls.Clear(); }

		/// <summary>The listeners as they are when the event fires: one added meanwhile runs from the next time.</summary>
		internal Delegate[] Calls() { return m_Calls.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }

		public void Invoke()
		{
			foreach (Delegate d in Calls()) ((UnityAction)d)();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in Calls()) ((UnityAction<T0>)d)(arg0);
		}
	}
}
