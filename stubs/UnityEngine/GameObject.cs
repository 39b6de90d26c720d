// Stand-in for the Unity engine: GameObject, the holder of components in the scene hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		/// <summary>A prefab or asset: not in the scene, its scripts never run; its clones do.</summary>
		internal bool m_IsAsset;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			Lifetime.Register(this);
			m_Transform = rect ? new RectTransform() : new Transform();
			Lifetime.Attach(this, m_Transform);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.gameObject.m_ActiveSelf || t.gameObject.m_Destroyed) return false;
				return true;
			}
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value) { Lifetime.SetActive(this, value); }

		/// <summary>The first active object of that name in the scene, or null.</summary>
		public static GameObject Find(string name)
		{
			foreach (Object o in Lifetime.LiveObjects(typeof(GameObject), false))
				if (o.name == name) return (GameObject)o;
			return null;
		}

		/// <summary>Calls the method of that name, taking the value, on every script of this object; an error is logged when none has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.m_Destroyed) continue;
				System.Reflection.MethodInfo m = Messages.Find(mb.GetType(), methodName, new[] { value.GetType() });
				if (m == null) continue;
				Messages.Invoke(mb, m, value);
				received = true;
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the component, after those its [RequireComponent] marks ask for; a RectTransform takes the Transform's place.</summary>
		public Component AddComponent(Type componentType)
		{
			if (typeof(RectTransform).IsAssignableFrom(componentType)) UseRectTransform();
			if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null && !r.m_Type0.IsAbstract) AddComponent(r.m_Type0);
			// There is no [DisallowMultipleComponent] check, so a second component of such a type
			// is added; Unity refuses it.
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Serialized.FillNeverNull(c);
			Lifetime.Attach(this, c);
			return c;
		}

		void UseRectTransform()
		{
			Transform old = m_Transform;
			if (old is RectTransform) return;
			RectTransform rt = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
			rt.m_GameObject = this;
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			foreach (Transform child in old.m_Children) { child.m_Parent = rt; rt.m_Children.Add(child); }
			old.m_Children.Clear();
			old.m_Parent = null;
			old.m_Destroyed = true;
			m_Components[m_Components.IndexOf(old)] = rt;
			m_Transform = rt;
			Lifetime.Register(rt);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() { List<T> r = new List<T>(); Collect(this, r); return r.ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			CollectInChildren(m_Transform, includeInactive, r, true);
			return r.Count > 0 ? r[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			GetComponentsInChildren(includeInactive, r);
			return r.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			result.Clear();
			CollectInChildren(m_Transform, includeInactive, result, false);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		static void Collect<T>(GameObject go, List<T> r)
		{
			foreach (Component c in go.m_Components)
				if (c is T t && !c.m_Destroyed) r.Add(t);
		}

		// The object called on is searched whatever includeInactive says; only inactive children are left out.
		static bool CollectInChildren<T>(Transform t, bool includeInactive, List<T> r, bool firstOnly, bool self = true)
		{
			if (!self && !includeInactive && !t.gameObject.activeInHierarchy) return false;
			Collect(t.gameObject, r);
			if (firstOnly && r.Count > 0) return true;
			foreach (Transform child in t.m_Children)
				if (CollectInChildren(child, includeInactive, r, firstOnly, false)) return true;
			return false;
		}
	}
}
