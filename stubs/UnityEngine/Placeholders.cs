// Stand-in for the Unity engine: blank objects for the serialized references that scenes, prefabs and art would have set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		const int MaxDepth = 7;

		/// <summary>
		/// Gives every unassigned serialized reference of the project's scripts or data assets a placeholder: a blank
		/// engine object; for a project script the scene's one (or the prefab's own, inside a prefab), else a blank
		/// object carrying it (whose own fields are filled in turn); for a data asset the one loaded from data/.
		/// Components placed under a prefab (assetRoot) look only inside it.
		/// </summary>
		internal static void Fill(IEnumerable<Object> objects, GameObject assetRoot)
		{
			Queue<(Object, GameObject)> queue = new Queue<(Object, GameObject)>();
			foreach (Object o in objects) queue.Enqueue((o, assetRoot));
			while (queue.Count > 0)
			{
				(Object o, GameObject root) = queue.Dequeue();
				if (!o.m_Destroyed) FillFields(o, (o as Component)?.gameObject, root, queue, 0);
			}
		}

		static void FillFields(object target, GameObject owner, GameObject root, Queue<(Object, GameObject)> queue, int depth)
		{
			foreach (FieldInfo f in Serialized.Fields(target.GetType()))
			{
				if (Serialized.IsEngine(f.DeclaringType)) continue;
				Type t = f.FieldType;
				object v = f.GetValue(target);
				// A reference hidden from the inspector is never set in a scene or prefab: it stays as the code leaves it.
				if (v == null && typeof(Object).IsAssignableFrom(t) && !f.IsDefined(typeof(HideInInspector), true))
				{
					Object p = Make(t, f.Name, owner, root, queue);
					if (p != null) f.SetValue(target, p);
				}
				else if (v != null && !(v is Object) && Serialized.IsSerializableClass(t) && depth < MaxDepth)
				{
					FillFields(v, owner, root, queue, depth + 1);
					if (t.IsValueType) f.SetValue(target, v);
				}
				else if (v is IList list && depth < MaxDepth && !f.IsDefined(typeof(HideInInspector), true))
					FillElements(list, Serialized.ElementType(t), f.Name, owner, root, queue, depth);
			}
		}

		/// <summary>The elements of an array or List, as the fields: a reference left empty gets its placeholder, a [Serializable] class is filled in turn.</summary>
		static void FillElements(IList list, Type element, string name, GameObject owner, GameObject root, Queue<(Object, GameObject)> queue, int depth)
		{
			for (int i = 0; i < list.Count; i++)
			{
				object item = list[i];
				if (item == null && typeof(Object).IsAssignableFrom(element))
				{
					Object p = Make(element, name, owner, root, queue);
					if (p != null) list[i] = p;
				}
				else if (item != null && !(item is Object) && Serialized.IsSerializableClass(element))
				{
					FillFields(item, owner, root, queue, depth + 1);
					if (element.IsValueType) list[i] = item;
				}
			}
		}

		static Object Make(Type t, string name, GameObject owner, GameObject root, Queue<(Object, GameObject)> queue)
		{
			if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject))
				return null;
			if (typeof(ScriptableObject).IsAssignableFrom(t) && !Serialized.IsEngine(t))
				return DataAssets.First(t) ?? (t.IsAbstract ? null : ScriptableObject.CreateInstance(t));
			// A data asset holds no scene object: a Transform it names could only be a parent in some scene, left empty in the asset.
			if (owner == null && typeof(Transform).IsAssignableFrom(t)) return null;
			bool isComponent = typeof(Component).IsAssignableFrom(t);
			if (!isComponent && t != typeof(GameObject)) return Art(t, name);
			if (isComponent && !Serialized.IsEngine(t) && owner != null)
			{
				Object found = root != null ? FindIn(root.transform, t) : Lifetime.LiveObjects(t, true).FirstOrDefault();
				if (found != null) return found;
			}
			// A prefab that a data asset refers to is a blank asset of its own; otherwise a blank child of the owner.
			GameObject go = new GameObject(name, typeof(RectTransform).IsAssignableFrom(t) || (owner != null && owner.transform is RectTransform));
			if (owner != null) Lifetime.Reparent(go.transform, owner.transform);
			else { go.m_IsAsset = true; root = go; }
			if (t == typeof(GameObject)) return go;
			if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
			Type type = Concrete(t);
			if (type == null) return null;
			Component c = go.AddComponent(type);
			// The script and those its [RequireComponent] marks added with it.
			foreach (Component added in go.m_Components)
				if (!Serialized.IsEngine(added.GetType())) queue.Enqueue((added, root));
			return c;
		}

		/// <summary>A blank engine asset (a sprite, a material, a clip...) of that name.</summary>
		internal static Object Art(Type t, string name)
		{
			Type concrete = Concrete(t);
			if (concrete == null) return null;
			Object art = (Object)Serialized.New(concrete);
			art.name = name;
			return art;
		}

		static Component FindIn(Transform t, Type type)
		{
			foreach (Component c in t.gameObject.m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			foreach (Transform child in t.m_Children)
			{
				Component c = FindIn(child, type);
				if (c != null) return c;
			}
			return null;
		}

		/// <summary>The type itself, or for an abstract one its first concrete subclass (by name).</summary>
		static Type Concrete(Type t)
		{
			if (!t.IsAbstract) return t;
			return t.Assembly.GetTypes().Where(s => !s.IsAbstract && t.IsAssignableFrom(s)).OrderBy(s => s.FullName).FirstOrDefault();
		}
	}
}
