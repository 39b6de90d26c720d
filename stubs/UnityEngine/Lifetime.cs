// Stand-in for the Unity engine: the object registry, activation (Awake, OnEnable, OnDisable) and destruction (OnDestroy).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Lifetime
	{
		/// <summary>Every live object in creation order (destroyed ones are dropped at the end of each frame).</summary>
		internal static readonly List<Object> s_Objects = new List<Object>();
		/// <summary>While above zero, added components wait for their Awake (scene building, cloning).</summary>
		internal static int s_Suspended;

		internal static void Register(Object o) { s_Objects.Add(o); }

		/// <summary>The live objects of a type; components and GameObjects only when active unless includeInactive. Assets are left out.</summary>
		internal static IEnumerable<Object> LiveObjects(Type type, bool includeInactive)
		{
			foreach (Object o in s_Objects.ToArray())
			{
				if (o.m_Destroyed || !type.IsInstanceOfType(o)) continue;
				GameObject go = o is Component c ? c.gameObject : o as GameObject;
				if (go != null && (IsAsset(go) || (!includeInactive && !go.activeInHierarchy))) continue;
				yield return o;
			}
		}

		internal static bool IsAsset(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.m_Parent)
				if (t.gameObject.m_IsAsset) return true;
			return false;
		}

		/// <summary>Whether the scripts of this object take part in the loop now.</summary>
		static bool Live(GameObject go) { return s_Suspended == 0 && go.activeInHierarchy && !IsAsset(go); }

		internal static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
			Register(c);
			PlayerLoop.Added(c);
			if (c is MonoBehaviour mb && Live(go)) Activate(mb);
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Messages.Send(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_OnEnabled = true;
				Messages.Send(mb, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			Coroutines.StopAll(mb);
			if (!mb.m_OnEnabled) return;
			mb.m_OnEnabled = false;
			Messages.Send(mb, "OnDisable");
		}

		/// <summary>Awake and OnEnable for the scripts of the object and its active children, parents first.</summary>
		internal static void ActivateTree(GameObject go)
		{
			if (!Live(go)) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy) Activate(mb);
			foreach (Transform child in go.transform.m_Children.ToArray())
				ActivateTree(child.gameObject);
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb) Deactivate(mb);
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf) DeactivateTree(child.gameObject);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.m_ActiveSelf == value) return;
			bool was = go.activeInHierarchy;
			go.m_ActiveSelf = value;
			Changed(go, was);
		}

		internal static void Reparent(Transform t, Transform parent)
		{
			bool was = t.gameObject.activeInHierarchy;
			if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
			t.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(t);
			Changed(t.gameObject, was);
		}

		static void Changed(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || IsAsset(go)) return;
			if (now) ActivateTree(go);
			else DeactivateTree(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.m_Awoken || !Live(mb.gameObject)) return;
			if (mb.m_Enabled) Activate(mb);
			else if (mb.m_OnEnabled)
			{
				mb.m_OnEnabled = false;
				Messages.Send(mb, "OnDisable");
			}
		}

		/// <summary>Destroys now: OnDisable and OnDestroy of the scripts, children with their parent.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) DeactivateTree(go);
				DestroyTree(go);
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
			}
			else if (obj is Transform)
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.m_Components.Remove(c);
			}
			else
				obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (!(c is Transform)) DestroyComponent(c);
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyTree(child.gameObject);
			go.transform.m_Destroyed = true;
			go.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Deactivate(mb);
				PlayerLoop.CancelInvokes(mb);
				if (mb.m_Awoken) Messages.Send(mb, "OnDestroy");
			}
			c.m_Destroyed = true;
		}
	}
}
