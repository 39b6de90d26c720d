// Stand-in for the Unity engine: UnityEvent and UnityAction, events with the inspector's calls and the listeners added from code; and the editor's UnityEventTools that sets an inspector call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] internal readonly List<Delegate> m_Calls = new List<Delegate>();
		// The calls the inspector sets (an object and its method without parameters): serialized, so a copy made by
		// Instantiate calls the copy's object. They run before the listeners added from code.
		[SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		public void RemoveAllListeners() { m_Calls.Clear(); }

		/// <summary>The listeners as they are when the event fires: one added meanwhile runs from the next time.</summary>
		internal Delegate[] Calls() { return m_Calls.ToArray(); }

		internal void InvokePersistent()
		{
			foreach (PersistentCall call in m_PersistentCalls.ToArray())
				((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), call.m_Target, call.m_MethodName))();
		}
	}

	[Serializable]
	internal class PersistentCall
	{
		public Object m_Target;
		public string m_MethodName;
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }

		public void Invoke()
		{
			InvokePersistent();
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
			InvokePersistent();
			foreach (Delegate d in Calls()) ((UnityAction<T0>)d)(arg0);
		}
	}
}

namespace UnityEditor.Events
{
	public static class UnityEventTools
	{
		/// <summary>Adds an inspector call of a method without parameters on an object, as the editor saves it in the scene or prefab.</summary>
		public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call)
		{
			unityEvent.m_PersistentCalls.Add(new PersistentCall { m_Target = (UnityEngine.Object)call.Target, m_MethodName = call.Method.Name });
		}
	}
}
