// Stand-in for the Unity engine: the physics step's trigger messages (OnTriggerEnter/Stay/Exit), from the overlap of the colliders' boxes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// No physics engine: once a frame, at the physics point of the loop, the live colliders' world boxes are tested
	/// pair by pair (two colliders of one object never touch). A pair that starts to overlap sends OnTriggerEnter,
	/// one that goes on OnTriggerStay, one that parts OnTriggerExit, to the scripts on both objects, each with the
	/// other's collider. A pair whose collider is switched off, deactivated or destroyed just ends, without Exit.
	/// </summary>
	internal static class Triggers
	{
		static readonly List<Collider> s_Colliders = new List<Collider>();
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		internal static void Added(Collider c) { s_Colliders.Add(c); }

		internal static void Clear()
		{
			s_Colliders.Clear();
			s_Touching.Clear();
		}

		internal static void Step()
		{
			s_Colliders.RemoveAll(c => c.m_Destroyed);
			List<(Collider, Vector3, Vector3)> boxes = new List<(Collider, Vector3, Vector3)>();
			foreach (Collider c in s_Colliders)
				if (c.Live && c.WorldBox(out Vector3 min, out Vector3 max)) boxes.Add((c, min, max));

			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					(Collider a, Vector3 aMin, Vector3 aMax) = boxes[i];
					(Collider b, Vector3 bMin, Vector3 bMax) = boxes[j];
					if (a.gameObject == b.gameObject) continue;
					if (aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z)
						touching.Add((a, b));
				}

			HashSet<(Collider, Collider)> before = s_Touching;
			s_Touching = touching;
			foreach ((Collider a, Collider b) in before)
				if (!touching.Contains((a, b)) && a.Live && b.Live) Send(a, b, "OnTriggerExit");
			foreach ((Collider a, Collider b) in touching)
				if (a.Live && b.Live) Send(a, b, before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
		}

		static void Send(Collider a, Collider b, string message)
		{
			SendTo(a.gameObject, message, b);
			SendTo(b.gameObject, message, a);
		}

		/// <summary>To every script of the object, enabled or not, as the engine sends physics messages.</summary>
		static void SendTo(GameObject go, string message, Collider other)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_Destroyed || !mb.m_Awoken) continue;
				MethodInfo m = Messages.Find(mb.GetType(), message, new[] { typeof(Collider) });
				if (m != null) Messages.Invoke(mb, m, other);
			}
		}
	}
}
