// Stand-in for the Unity engine UI: Selectable, Button and Slider, with the engine's pointer handlers and events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public class AnimationTriggers
	{
		[SerializeField] string m_NormalTrigger = "Normal";
		[SerializeField] string m_DisabledTrigger = "Disabled";

		public string normalTrigger { get { return m_NormalTrigger; } set { m_NormalTrigger = value; } }
		public string disabledTrigger { get { return m_DisabledTrigger; } set { m_DisabledTrigger = value; } }
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler, IMoveHandler
	{
		[SerializeField] AnimationTriggers m_AnimationTriggers = new AnimationTriggers();
		[SerializeField] bool m_Interactable = true;

		public AnimationTriggers animationTriggers { get { return m_AnimationTriggers; } set { m_AnimationTriggers = value; } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		/// <summary>
		/// Unity also requires every enclosing CanvasGroup to allow interaction. This stub looks
		/// only at the component's own flag.
		/// </summary>
		public virtual bool IsInteractable() { return m_Interactable; }

		// The engine moves the selection state here to tint or animate the graphic; nothing is drawn, so they do nothing.
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
		public virtual void OnMove(AxisEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		/// <summary>Fires onClick when the button is active and interactable.</summary>
		void Press()
		{
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}

		/// <summary>
		/// Unity's button ignores clicks of any button but the left one. This stub presses on any
		/// click.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	[RequireComponent(typeof(RectTransform))]
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue = 0f;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers = false;
		[SerializeField] protected float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value); } }

		public virtual float value
		{
			get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
			set { Set(value); }
		}

		float ClampValue(float input)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			return m_WholeNumbers ? Mathf.Round(v) : v;
		}

		/// <summary>Clamps to the range; a changed value fires onValueChanged.</summary>
		protected virtual void Set(float input, bool sendCallback = true)
		{
			float newValue = ClampValue(input);
			if (m_Value == newValue) return;
			m_Value = newValue;
			if (sendCallback) m_OnValueChanged.Invoke(newValue);
		}
	}
}
