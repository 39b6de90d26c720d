// Stand-in for the Unity engine: Instantiate's copy of an object, its children and components, references inside it pointed at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			GameObject root = original is Component oc ? oc.gameObject : original as GameObject;
			if (root == null)
			{
				Object copy = original.Copy();
				copy.name = original.name + "(Clone)";
				Lifetime.Register(copy);
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> originals = new List<Component>();
			GameObject clone;
			Lifetime.s_Suspended++;
			try
			{
				clone = CreateTree(root, map, originals);
				foreach (Component c in originals) CopyFields(c, (Component)map[c], map);
			}
			finally
			{
				Lifetime.s_Suspended--;
			}
			clone.name = root.name + "(Clone)";
			Transform t = clone.transform;
			if (worldPositionStays)
			{
				t.localPosition = root.transform.position;
				t.localRotation = root.transform.rotation;
				t.localScale = root.transform.lossyScale;
			}
			if (parent != null) t.SetParent(parent, worldPositionStays);
			if (Lifetime.s_Suspended == 0 && clone.activeInHierarchy) Lifetime.ActivateTree(clone);
			return map[original];
		}

		static GameObject CreateTree(GameObject go, Dictionary<Object, Object> map, List<Component> originals)
		{
			Transform from = go.transform;
			GameObject copy = new GameObject(go.name, from is RectTransform);
			copy.m_ActiveSelf = go.m_ActiveSelf;
			copy.tag = go.tag;
			copy.layer = go.layer;
			map[go] = copy;
			map[from] = copy.transform;
			copy.transform.localPosition = from.localPosition;
			copy.transform.localRotation = from.localRotation;
			copy.transform.localScale = from.localScale;
			if (from is RectTransform r)
			{
				// Of the RectTransform's own values, only pivot, anchorMax and sizeDelta are
				// copied here, along with the local position, rotation and scale set above;
				// anchorMin, for one, is not. Unity's copy keeps every RectTransform value of the
				// original.
				RectTransform cr = (RectTransform)copy.transform;
				cr.pivot = r.pivot;
				cr.anchorMax = r.anchorMax;
				cr.sizeDelta = r.sizeDelta;
			}
			foreach (Component c in go.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = (Component)Serialized.New(c.GetType());
				Lifetime.Attach(copy, nc);
				map[c] = nc;
				originals.Add(c);
			}
			foreach (Transform child in from.m_Children)
			{
				if (child.m_Destroyed) continue;
				GameObject childCopy = CreateTree(child.gameObject, map, originals);
				Lifetime.Reparent(childCopy.transform, copy.transform);
			}
			return copy;
		}

		/// <summary>Copies the component's state: all fields of the engine's own classes, the serialized fields of the project's.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				bool engine = Serialized.IsEngine(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engine ? f.IsInitOnly : Array.IndexOf(Serialized.Fields(t), f) < 0) continue;
					if (TryCopy(f.GetValue(from), f.FieldType, map, engine, out object v)) f.SetValue(to, v);
				}
			}
		}

		/// <summary>A copy of a value as the engine's serializer gives it; false for what it doesn't serialize.</summary>
		static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, bool engine, out object result)
		{
			result = value;
			if (value == null) return true;
			if (value is Object o)
			{
				if (map.TryGetValue(o, out Object mapped)) result = mapped;
				return true;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string) return true;
			Type element = Serialized.ElementType(t);
			if (element != null)
			{
				IList from = (IList)value;
				IList to = t.IsArray ? Array.CreateInstance(element, from.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < from.Count; i++)
				{
					TryCopy(from[i], element, map, engine, out object item);
					if (t.IsArray) to[i] = item;
					else to.Add(item);
				}
				result = to;
				return true;
			}
			if (Serialized.IsSerializableClass(t))
			{
				object copy = Serialized.New(t);
				foreach (FieldInfo f in Serialized.Fields(t))
					if (TryCopy(f.GetValue(value), f.FieldType, map, false, out object v)) f.SetValue(copy, v);
				result = copy;
				return true;
			}
			return engine || t.IsValueType;
		}
	}
}
