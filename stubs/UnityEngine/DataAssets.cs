// Stand-in for the Unity engine: the game's data assets (ScriptableObjects) loaded JsonUtility-style from data/*.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// data/&lt;TypeName&gt;.json holds one asset of that ScriptableObject type, data/&lt;TypeName&gt;/&lt;name&gt;.json several
	/// (named by file, sorted). A string given for a data-asset reference names the asset; other engine objects (art)
	/// get blank placeholders.
	/// </summary>
	public static class DataAssets
	{
		static readonly List<ScriptableObject> s_Assets = new List<ScriptableObject>();

		/// <summary>Loads every asset of the data folder, replacing those loaded before.</summary>
		public static void LoadAll(string dataDir)
		{
			s_Assets.Clear();
			Dictionary<string, Type> types = DataTypes();
			List<(ScriptableObject, string)> files = new List<(ScriptableObject, string)>();
			foreach (string file in Directory.GetFiles(dataDir, "*.json").OrderBy(f => f, StringComparer.Ordinal))
				Add(files, types, Path.GetFileNameWithoutExtension(file), file);
			foreach (string dir in Directory.GetDirectories(dataDir).OrderBy(d => d, StringComparer.Ordinal))
				foreach (string file in Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal))
					Add(files, types, Path.GetFileName(dir), file);
			foreach ((ScriptableObject asset, string file) in files)
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
					Populate(asset, doc.RootElement);
			Placeholders.Fill(s_Assets.ToArray(), null);
		}

		static void Add(List<(ScriptableObject, string)> files, Dictionary<string, Type> types, string typeName, string file)
		{
			if (!types.TryGetValue(typeName, out Type type))
			{
				Debug.LogWarning("No ScriptableObject type " + typeName + " for " + file);
				return;
			}
			ScriptableObject asset = ScriptableObject.CreateInstance(type);
			asset.name = Path.GetFileNameWithoutExtension(file);
			s_Assets.Add(asset);
			files.Add((asset, file));
		}

		/// <summary>The ScriptableObject types by name, from the assemblies built on the engine (loaded, or referred to by those loaded).</summary>
		static Dictionary<string, Type> DataTypes()
		{
			string engine = typeof(Object).Assembly.GetName().Name;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (AssemblyName r in a.GetReferencedAssemblies())
					try { Assembly.Load(r); } catch (Exception) { }
			Dictionary<string, Type> types = new Dictionary<string, Type>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic || !a.GetReferencedAssemblies().Any(r => r.Name == engine)) continue;
				foreach (Type t in a.GetTypes())
					if (typeof(ScriptableObject).IsAssignableFrom(t) && !t.IsAbstract) types.TryAdd(t.Name, t);
			}
			return types;
		}

		/// <summary>The asset of that type (or a subclass) and name, or null.</summary>
		public static ScriptableObject Get(Type type, string name)
		{
			return s_Assets.FirstOrDefault(a => type.IsInstanceOfType(a) && a.name == name);
		}

		/// <summary>The assets of that type (or a subclass), in load order.</summary>
		public static ScriptableObject[] GetAll(Type type)
		{
			return s_Assets.Where(a => type.IsInstanceOfType(a)).ToArray();
		}

		internal static ScriptableObject First(Type type) { return s_Assets.FirstOrDefault(a => type.IsInstanceOfType(a)); }

		/// <summary>Sets the serialized fields named in the JSON object, as JsonUtility.FromJsonOverwrite does.</summary>
		static void Populate(object target, JsonElement json)
		{
			foreach (FieldInfo f in Serialized.Fields(target.GetType()))
				if (json.TryGetProperty(f.Name, out JsonElement value))
					f.SetValue(target, Read(value, f.FieldType, f.GetValue(target)));
		}

		static object Read(JsonElement json, Type t, object current)
		{
			if (json.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
			if (t == typeof(bool)) return json.ValueKind == JsonValueKind.Number ? json.GetDouble() != 0 : json.GetBoolean();
			if (t.IsEnum)
				return json.ValueKind == JsonValueKind.String ? Enum.Parse(t, json.GetString(), true) : Enum.ToObject(t, json.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal))
				return Convert.ChangeType(json.ValueKind == JsonValueKind.String ? (object)json.GetString() : json.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
			Type element = Serialized.ElementType(t);
			if (element != null)
			{
				List<object> items = json.EnumerateArray().Select(e => Read(e, element, null)).ToList();
				IList list = t.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < items.Count; i++)
					if (t.IsArray) list[i] = items[i];
					else list.Add(items[i]);
				return list;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				string name = json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
				if (typeof(ScriptableObject).IsAssignableFrom(t) && !Serialized.IsEngine(t))
				{
					ScriptableObject asset = Get(t, name);
					if (asset == null) Debug.LogWarning("No data asset " + t.Name + " named " + name);
					return asset;
				}
				bool prefab = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
				return prefab ? null : Placeholders.Art(t, name); // a prefab gets its blank placeholder once all assets are read
			}
			object value = current ?? Serialized.New(t);
			if (json.ValueKind == JsonValueKind.Object)
			{
				if (Serialized.IsEngine(t) && t.IsValueType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
						if (json.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(value, Read(v, f.FieldType, null));
				}
				else Populate(value, json);
			}
			return value;
		}
	}
}
