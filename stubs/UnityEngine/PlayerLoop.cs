// Stand-in for the Unity engine: the player loop (Start, trigger messages, Update, coroutines, Invoke, animation, LateUpdate, end-of-frame destruction).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Runs the frames. The host or a test calls Step once per frame.</summary>
	public static class PlayerLoop
	{
		class Invocation { public MonoBehaviour m_Target; public string m_Method; public float m_Due; }

		static readonly List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
		static readonly List<Behaviour> s_Animated = new List<Behaviour>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<Object> s_ToDestroy = new List<Object>();

		/// <summary>Runs one frame that lasted deltaTime seconds.</summary>
		public static void Step(float deltaTime)
		{
			Time.Advance(deltaTime);

			foreach (MonoBehaviour mb in s_Scripts.ToArray())
				if (Runs(mb) && !mb.m_Started) { mb.m_Started = true; Messages.Send(mb, "Start"); }
			Triggers.Step();
			foreach (MonoBehaviour mb in s_Scripts.ToArray())
				if (Runs(mb) && mb.m_Started) Messages.Send(mb, "Update");

			RunInvokes();
			Coroutines.Resume();

			foreach (Behaviour b in s_Animated.ToArray())
				if (!b.m_Destroyed && b.m_Enabled && b.gameObject.activeInHierarchy && !Lifetime.IsAsset(b.gameObject))
					((IAnimated)b).Animate();

			foreach (MonoBehaviour mb in s_Scripts.ToArray())
				if (Runs(mb) && mb.m_Started) Messages.Send(mb, "LateUpdate");
			Coroutines.EndOfFrame();

			foreach (Object o in s_ToDestroy.ToArray()) Lifetime.DestroyNow(o);
			s_ToDestroy.Clear();
			s_Scripts.RemoveAll(o => o.m_Destroyed);
			s_Animated.RemoveAll(o => o.m_Destroyed);
			Lifetime.s_Objects.RemoveAll(o => o.m_Destroyed);
			Input.EndFrame();
		}

		/// <summary>Sends OnApplicationPause(paused) to the scripts of the active objects, as the engine does when the app goes to (or comes back from) the background.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in s_Scripts.ToArray())
			{
				if (!mb.m_Awoken || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) continue;
				MethodInfo m = Messages.Find(mb.GetType(), "OnApplicationPause", new[] { typeof(bool) });
				if (m != null) Messages.Invoke(mb, m, paused);
			}
		}

		/// <summary>Sends OnApplicationQuit to the scripts of the active objects, as the engine does before the app closes.</summary>
		public static void ApplicationQuit()
		{
			foreach (MonoBehaviour mb in s_Scripts.ToArray())
				if (mb.m_Awoken && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Messages.Send(mb, "OnApplicationQuit");
		}

		/// <summary>Forgets every script, invoke, coroutine and pending destruction (the scene was unloaded).</summary>
		internal static void Clear()
		{
			s_Scripts.Clear();
			s_Animated.Clear();
			s_Invokes.Clear();
			s_ToDestroy.Clear();
			Coroutines.Clear();
			Triggers.Clear();
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour mb) { return mb.m_OnEnabled && !mb.m_Destroyed; }

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb) s_Scripts.Add(mb);
			if (c is IAnimated) s_Animated.Add((Behaviour)c);
			if (c is Collider collider) Triggers.Added(collider);
		}

		internal static void QueueDestroy(Object o) { if (!s_ToDestroy.Contains(o)) s_ToDestroy.Add(o); }

		internal static void AddInvoke(MonoBehaviour mb, string method, float time)
		{
			s_Invokes.Add(new Invocation { m_Target = mb, m_Method = method, m_Due = Time.s_Time + time });
		}

		internal static void CancelInvokes(MonoBehaviour mb) { s_Invokes.RemoveAll(i => i.m_Target == (object)mb); }

		static void RunInvokes()
		{
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (i.m_Due > Time.s_Time) continue;
				s_Invokes.Remove(i);
				if (i.m_Target.m_Destroyed) continue;
				MethodInfo m = Messages.Find(i.m_Target.GetType(), i.m_Method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.m_Target.GetType().Name + "." + i.m_Method + " couldn't be called.");
				else Messages.Invoke(i.m_Target, m);
			}
		}
	}

	/// <summary>An engine component that the loop advances every frame after Update (Animator, Animation).</summary>
	internal interface IAnimated
	{
		void Animate();
	}
}
