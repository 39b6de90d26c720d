// Stand-in for the Unity engine: renderers, meshes, materials, shaders, textures and sprites; they keep their values and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public enum MotionVectorGenerationMode { Camera = 0, Object = 1, ForceNoMotion = 2 }

	public class Shader : Object
	{
		static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();

		Shader() { }

		/// <summary>The same id for the same name for the whole run.</summary>
		public static int PropertyToID(string name)
		{
			int id;
			if (!s_PropertyIds.TryGetValue(name, out id))
			{
				id = s_PropertyIds.Count + 1;
				s_PropertyIds.Add(name, id);
			}
			return id;
		}
	}

	public sealed class ShaderVariantCollection : Object
	{
		public ShaderVariantCollection() { }

		/// <summary>No GPU here: nothing to warm up.</summary>
		public void WarmUp() { }
	}

	/// <summary>Keeps the colours and floats set on it, by property id.</summary>
	public class Material : Object
	{
		readonly Dictionary<int, Color> m_Colors = new Dictionary<int, Color>();
		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		/// <summary>The renderer that made this copy through Renderer.material(s).</summary>
		internal Renderer m_Owner;

		Material() { name = ""; }

		public Material(Shader shader) : this() { this.shader = shader; }

		public Material(Material source) : this()
		{
			name = source.name;
			shader = source.shader;
			foreach (KeyValuePair<int, Color> kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
			foreach (KeyValuePair<int, float> kv in source.m_Floats) m_Floats[kv.Key] = kv.Value;
		}

		public Shader shader { get; set; }

		public void SetColor(int nameID, Color value) { m_Colors[nameID] = value; }
		public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
		public void SetFloat(int nameID, float value) { m_Floats[nameID] = value; }
		public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }

		public Color GetColor(int nameID) { Color c; return m_Colors.TryGetValue(nameID, out c) ? c : new Color(0f, 0f, 0f, 0f); }
		public float GetFloat(int nameID) { float f; return m_Floats.TryGetValue(nameID, out f) ? f : 0f; }
	}

	public class Renderer : Component
	{
		// One blank material, as a renderer in a scene has; copies are made on write, so a clone never shares this array.
		[SerializeField] Material[] m_Materials = { new Material((Shader)null) };
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_ReceiveShadows = true;
		[SerializeField] ShadowCastingMode m_CastShadows = ShadowCastingMode.On;
		[SerializeField] LightProbeUsage m_LightProbeUsage = LightProbeUsage.BlendProbes;
		[SerializeField] ReflectionProbeUsage m_ReflectionProbeUsage = ReflectionProbeUsage.BlendProbes;
		[SerializeField] MotionVectorGenerationMode m_MotionVectors = MotionVectorGenerationMode.Object;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool receiveShadows { get { return m_ReceiveShadows; } set { m_ReceiveShadows = value; } }
		public ShadowCastingMode shadowCastingMode { get { return m_CastShadows; } set { m_CastShadows = value; } }
		public LightProbeUsage lightProbeUsage { get { return m_LightProbeUsage; } set { m_LightProbeUsage = value; } }
		public ReflectionProbeUsage reflectionProbeUsage { get { return m_ReflectionProbeUsage; } set { m_ReflectionProbeUsage = value; } }
		public MotionVectorGenerationMode motionVectorGenerationMode { get { return m_MotionVectors; } set { m_MotionVectors = value; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				Material[] m = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
				m[0] = value;
				m_Materials = m;
			}
		}

		/// <summary>This renderer's own copy of its first material, made on first use as the engine does.</summary>
		public Material material
		{
			get { return materials.Length > 0 ? m_Materials[0] : null; }
			set { sharedMaterial = value; }
		}

		/// <summary>This renderer's own copies of its materials (a new array each time).</summary>
		public Material[] materials
		{
			get
			{
				Material[] m = (Material[])m_Materials.Clone();
				for (int i = 0; i < m.Length; i++)
				{
					if (m[i] != null && m[i].m_Owner != this)
					{
						Material copy = new Material(m[i]);
						copy.name = m[i].name + " (Instance)";
						copy.m_Owner = this;
						m[i] = copy;
					}
				}
				m_Materials = m;
				return (Material[])m.Clone();
			}
			set { m_Materials = (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class Mesh : Object
	{
		public Mesh() { name = ""; }
	}

	public sealed class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		bool m_Copied;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Copied = false; } }

		/// <summary>This filter's own copy of its mesh, made on first use.</summary>
		public Mesh mesh
		{
			get
			{
				if (!m_Copied)
				{
					m_Mesh = new Mesh { name = (m_Mesh != null ? m_Mesh.name : "") + " Instance" };
					m_Copied = true;
				}
				return m_Mesh;
			}
			set { sharedMesh = value; }
		}
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		internal Texture() { name = ""; }

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public sealed class Texture2D : Texture
	{
		Texture2D() { }

		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
	}

	public static class ImageConversion
	{
		/// <summary>Nothing is drawn here, so a texture holds no pixels to encode: the bytes are empty.</summary>
		public static byte[] EncodeToPNG(this Texture2D tex) { return new byte[0]; }
	}

	public sealed class Sprite : Object
	{
		Sprite() { name = ""; }

		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
		}
	}

	public class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5f;

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

		/// <summary>Where a world point falls in this (orthographic) camera's view: 0..1 across the screen, z the distance in front.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
			return new Vector3(local.x / (2f * m_OrthographicSize * aspect) + 0.5f, local.y / (2f * m_OrthographicSize) + 0.5f, local.z);
		}
	}

	public sealed class Canvas : Behaviour
	{
		[SerializeField] bool m_OverrideSorting;
		[SerializeField] int m_SortingLayerID;
		[SerializeField] int m_SortingOrder;

		public bool overrideSorting { get { return m_OverrideSorting; } set { m_OverrideSorting = value; } }
		public int sortingLayerID { get { return m_SortingLayerID; } set { m_SortingLayerID = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
	}

	public sealed class CanvasGroup : Behaviour { }
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
	public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2, CustomProvided = 4 }
	public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }

	public sealed class SortingGroup : Behaviour
	{
		[SerializeField] int m_SortingLayerID;
		[SerializeField] int m_SortingOrder;

		public int sortingLayerID { get { return m_SortingLayerID; } set { m_SortingLayerID = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
	}
}
