// Stand-in for the Unity engine: calls a script's engine messages (Awake, Update, ...) found by reflection, logging its exceptions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The script's method of that name without parameters, public or not, declared on it or a base script.</summary>
		internal static MethodInfo Find(Type type, string name) { return Find(type, name, Type.EmptyTypes); }

		/// <summary>The same with these parameter types.</summary>
		internal static MethodInfo Find(Type type, string name, Type[] parameters)
		{
			if (s_Methods.TryGetValue((type, name + parameters.Length), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
				if (found != null) break;
			}
			s_Methods[(type, name + parameters.Length)] = found;
			return found;
		}

		/// <summary>Calls the message if the script has it; a returned IEnumerator (Start as a coroutine) is started.</summary>
		internal static void Send(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return;
			object result = Invoke(mb, m);
			if (result is IEnumerator routine) mb.StartCoroutine(routine);
		}

		internal static object Invoke(object target, MethodInfo m, params object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return null;
		}
	}
}
