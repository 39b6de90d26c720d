// Stand-in for the Unity engine: Object, the base of every engine object (name, lifetime, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_Name;
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_Destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>A copy of an asset (not a GameObject or component) for Instantiate.</summary>
		internal Object Copy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_Destroyed = false;
			return copy;
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (!IsNull(obj)) PlayerLoop.QueueDestroy(obj); }

		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Lifetime.DestroyNow(obj); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, true); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false); }

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, worldPositionStays); }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Object o in Lifetime.LiveObjects(typeof(T), false)) return (T)o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Lifetime.LiveObjects(typeof(T), false)) list.Add((T)o);
			return list.ToArray();
		}

		/// <summary>The game has one scene and never unloads it: nothing to keep.</summary>
		public static void DontDestroyOnLoad(Object target) { }
	}
}
