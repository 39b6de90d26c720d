// Stand-in for the Unity engine: Animator (parameters and triggers kept, a trigger moves it to the state of that name), its controller and StateMachineBehaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A trigger (or Play) moves it to the state of that name; the StateMachineBehaviours that the controller lists
	/// for that state get OnStateUpdate on every update while it is there.
	/// </summary>
	public class Animator : Behaviour, IAnimated
	{
		static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();

		readonly Dictionary<int, int> m_Integers = new Dictionary<int, int>();
		readonly List<int> m_Triggers = new List<int>();
		readonly Dictionary<string, StateMachineBehaviour[]> m_Behaviours = new Dictionary<string, StateMachineBehaviour[]>();
		RuntimeAnimatorController m_Controller;
		string m_State;

		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set { m_Controller = value; m_Behaviours.Clear(); }
		}

		/// <summary>A stable id for a name (FNV-1a); the name is remembered to find the state of that id.</summary>
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			lock (s_Names) s_Names[(int)h] = name;
			return (int)h;
		}

		static string NameOf(int id)
		{
			lock (s_Names) return s_Names.TryGetValue(id, out string n) ? n : id.ToString();
		}

		public void Play(int stateNameHash) { m_State = NameOf(stateNameHash); }
		public void SetTrigger(int id) { if (!m_Triggers.Contains(id)) m_Triggers.Add(id); }
		public void ResetTrigger(int id) { m_Triggers.Remove(id); }
		public void SetInteger(int id, int value) { m_Integers[id] = value; }

		void IAnimated.Animate()
		{
			foreach (int trigger in m_Triggers) m_State = NameOf(trigger);
			m_Triggers.Clear();
			if (m_State == null || m_Controller == null) return;
			if (!m_Behaviours.TryGetValue(m_State, out StateMachineBehaviour[] behaviours))
			{
				List<Type> types = m_Controller.BehavioursOf(m_State);
				behaviours = types.ConvertAll(t => (StateMachineBehaviour)ScriptableObject.CreateInstance(t)).ToArray();
				m_Behaviours[m_State] = behaviours;
			}
			foreach (StateMachineBehaviour b in behaviours)
			{
				try { b.OnStateUpdate(this, new AnimatorStateInfo(), 0); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}

	/// <summary>The animator's states; the host lists which StateMachineBehaviours each state has.</summary>
	public class RuntimeAnimatorController : Object
	{
		readonly Dictionary<string, List<Type>> m_States = new Dictionary<string, List<Type>>();

		/// <summary>Gives the state of that name a StateMachineBehaviour of that type (each Animator gets its own instance).</summary>
		public void AddStateBehaviour(string stateName, Type behaviourType)
		{
			if (!m_States.TryGetValue(stateName, out List<Type> list)) m_States[stateName] = list = new List<Type>();
			list.Add(behaviourType);
		}

		internal List<Type> BehavioursOf(string stateName)
		{
			return m_States.TryGetValue(stateName, out List<Type> list) ? list : new List<Type>();
		}
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo
	{
	}

	public enum AnimatorUpdateMode
	{
		Normal,
		AnimatePhysics,
		UnscaledTime
	}
}
