// Stand-in for the Unity engine: Transform (hierarchy, local and world placement) and RectTransform (size around a pivot, anchored position from the parent's rectangle).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }

		/// <summary>
		/// A root transform gives 0 in this stub, while Unity gives its place among the scene's
		/// root objects. For a root, SetSiblingIndex below does nothing here, where Unity reorders
		/// the roots.
		/// </summary>
		public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null) return;
			List<Transform> list = m_Parent.m_Children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			Lifetime.Reparent(this, parent);
			if (worldPositionStays)
			{
				Vector3 ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				rotation = rot;
				position = pos;
			}
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		internal Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>A point in this transform's space to world space.</summary>
		internal Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = localRotation * Vector3.Scale(localScale, position) + localPosition;
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		/// <summary>A world point to this transform's space.</summary>
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		/// <summary>The pivot's place from its anchor point in the parent's rectangle (the anchors taken as the one point anchorMax).</summary>
		public Vector2 anchoredPosition
		{
			get { return (Vector2)localPosition - AnchorPoint(); }
			set { Vector2 p = value + AnchorPoint(); localPosition = new Vector3(p.x, p.y, localPosition.z); }
		}

		Vector2 AnchorPoint()
		{
			Rect r = m_Parent is RectTransform parent ? parent.rect : new Rect(0f, 0f, 0f, 0f);
			return new Vector2(r.xMin + anchorMax.x * r.width, r.yMin + anchorMax.y * r.height);
		}

		/// <summary>The rectangle in local space: the size kept in sizeDelta around the pivot.</summary>
		public Rect rect
		{
			get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
		}
	}
}
