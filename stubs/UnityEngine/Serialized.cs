// Stand-in for the Unity engine: which fields the engine serializes, and its rule that a serialized string, [Serializable] class, array or List field is never null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // the engine's [Serializable] and [NonSerialized] marks, read by reflection

namespace UnityEngine
{
	internal static class Serialized
	{
		const int MaxDepth = 7;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		/// <summary>Whether a type is the engine's own (a stand-in) rather than the project's.</summary>
		internal static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

		/// <summary>The serialized fields: public or [SerializeField], not static, readonly or [NonSerialized], down to the engine's bases.</summary>
		internal static FieldInfo[] Fields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
						list.Add(f);
			s_Fields[type] = found = list.ToArray();
			return found;
		}

		static bool IsPlain(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal); }

		/// <summary>A class or struct of the project or the engine marked [Serializable].</summary>
		internal static bool IsSerializableClass(Type t)
		{
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !IsPlain(t) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& !t.IsArray && !t.IsGenericType && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		internal static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null; }

		static bool IsSerializable(Type t)
		{
			Type e = ElementType(t);
			if (e != null) return ElementType(e) == null && IsSerializable(e);
			return IsPlain(t) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t) || (t.IsValueType && IsEngine(t));
		}

		internal static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		/// <summary>Gives every null serialized string, array, List or [Serializable] class field an empty value, as the engine does.</summary>
		internal static void FillNeverNull(object obj) { FillNeverNull(obj, 0); }

		static void FillNeverNull(object obj, int depth)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(obj);
				if (v == null)
				{
					if (t == typeof(string)) f.SetValue(obj, "");
					else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
					else if (IsList(t)) f.SetValue(obj, Activator.CreateInstance(t));
					else if (IsSerializableClass(t) && !t.IsValueType && depth < MaxDepth)
					{
						v = New(t);
						FillNeverNull(v, depth + 1);
						f.SetValue(obj, v);
					}
				}
				else if (IsSerializableClass(t) && depth < MaxDepth)
				{
					FillNeverNull(v, depth + 1);
					if (t.IsValueType) f.SetValue(obj, v);
				}
			}
		}
	}
}
