// Stand-in for the Unity engine UI: Graphic, Image, Text and the mesh helpers (values kept, nothing drawn).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color color;
		public Vector2 uv0;
		public Vector2 uv1;
	}
}

namespace UnityEngine.UI
{
	/// <summary>The vertices of a UI mesh while it is built.</summary>
	public class VertexHelper
	{
		readonly List<UIVertex> m_Vertices = new List<UIVertex>();
		readonly List<int> m_Indices = new List<int>();

		public int currentVertCount { get { return m_Vertices.Count; } }

		public void Clear() { m_Vertices.Clear(); m_Indices.Clear(); }
		public void AddVert(UIVertex v) { m_Vertices.Add(v); }
		public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Vertices[i]; }
		public void SetUIVertex(UIVertex vertex, int i) { m_Vertices[i] = vertex; }
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;

		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public virtual Material defaultMaterial
		{
			get { return s_DefaultMaterial ?? (s_DefaultMaterial = new Material((Shader)null) { name = "Default UI Material" }); }
		}

		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultMaterial; }
			set { m_Material = value; }
		}

		/// <summary>One quad over the rect, as the engine builds a plain graphic.</summary>
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			Rect r = rectTransform != null ? rectTransform.rect : new Rect(0f, 0f, 0f, 0f);
			vh.Clear();
			vh.AddVert(new UIVertex { position = new Vector3(r.xMin, r.yMin), color = color, uv0 = new Vector2(0f, 0f) });
			vh.AddVert(new UIVertex { position = new Vector3(r.xMin, r.yMax), color = color, uv0 = new Vector2(0f, 1f) });
			vh.AddVert(new UIVertex { position = new Vector3(r.xMax, r.yMax), color = color, uv0 = new Vector2(1f, 1f) });
			vh.AddVert(new UIVertex { position = new Vector3(r.xMax, r.yMin), color = color, uv0 = new Vector2(1f, 0f) });
			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(2, 3, 0);
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

		/// <summary>
		/// This stub draws the plain quad whatever the sprite, unlike Unity's Image, which builds
		/// its mesh from the sprite and its image type.
		/// </summary>
		protected override void OnPopulateMesh(VertexHelper toFill) { base.OnPopulateMesh(toFill); }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}
