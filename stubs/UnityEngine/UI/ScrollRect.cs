// Stand-in for the Unity engine UI: ScrollRect (dragged as the finger moves, clamped, no inertia), CanvasScaler and VerticalLayoutGroup (no layout pass here).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Keeps the normalized scroll position itself in place of the content's place; onValueChanged fires in LateUpdate after it moved, as in the engine.</summary>
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
		// Starts at the top left, where content laid out from the top begins.
		[SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

		Vector2 m_Velocity;
		Vector2 m_PrevPosition;
		bool m_HasPrevPosition;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

		public Vector2 normalizedPosition { get { return m_NormalizedPosition; } set { m_NormalizedPosition = value; PlaceContent(); } }
		public float horizontalNormalizedPosition { get { return m_NormalizedPosition.x; } set { m_NormalizedPosition.x = value; PlaceContent(); } }
		public float verticalNormalizedPosition { get { return m_NormalizedPosition.y; } set { m_NormalizedPosition.y = value; PlaceContent(); } }

		/// <summary>
		/// Moves the content as the engine does for a normalized position: 0 puts its left (bottom) edge on the viewport's,
		/// 1 its right (top) edge, the part hidden outside the viewport shared out between.
		/// </summary>
		void PlaceContent()
		{
			if (m_Content == null || m_Viewport == null) return;
			Vector2 hidden = new Vector2(m_Content.rect.width - m_Viewport.rect.width, m_Content.rect.height - m_Viewport.rect.height);
			Vector3 p = m_Content.localPosition;
			p.x = m_Viewport.rect.xMin - m_Content.rect.xMin - hidden.x * m_NormalizedPosition.x;
			p.y = m_Viewport.rect.yMin - m_Content.rect.yMin - hidden.y * m_NormalizedPosition.y;
			m_Content.localPosition = p;
		}

		public virtual void StopMovement() { m_Velocity = Vector2.zero; }

		public virtual void OnBeginDrag(PointerEventData eventData) { m_Velocity = Vector2.zero; }

		/// <summary>The content follows the finger, kept within the content's ends: the move over the part hidden outside the viewport changes the normalized position.</summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (m_Content == null || m_Viewport == null) return;
			Vector2 hidden = new Vector2(m_Content.rect.width - m_Viewport.rect.width, m_Content.rect.height - m_Viewport.rect.height);
			if (hidden.x > 0f) m_NormalizedPosition.x = Mathf.Clamp01(m_NormalizedPosition.x - eventData.delta.x / hidden.x);
			if (hidden.y > 0f) m_NormalizedPosition.y = Mathf.Clamp01(m_NormalizedPosition.y - eventData.delta.y / hidden.y);
			PlaceContent();
		}

		/// <summary>The finger stopped before it lifted: the content stays where it was left.</summary>
		public virtual void OnEndDrag(PointerEventData eventData) { }

		protected override void OnEnable() { base.OnEnable(); m_HasPrevPosition = false; }
		protected override void OnDisable() { m_HasPrevPosition = false; m_Velocity = Vector2.zero; base.OnDisable(); }

		/// <summary>The first frame after enabling takes the position as laid out; a later move fires onValueChanged once.</summary>
		protected virtual void LateUpdate()
		{
			if (!m_HasPrevPosition)
			{
				m_PrevPosition = m_NormalizedPosition;
				m_HasPrevPosition = true;
				return;
			}
			if (m_NormalizedPosition == m_PrevPosition) return;
			m_PrevPosition = m_NormalizedPosition;
			m_OnValueChanged.Invoke(m_NormalizedPosition);
		}
	}

	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		[SerializeField] protected Vector2 m_ReferenceResolution = new Vector2(800f, 600f);

		public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
	}

	public class VerticalLayoutGroup : UIBehaviour { }
}
