// Stand-in for the Unity engine: the UI event system, its event data, input module and handler interfaces (no renderer here: raycasts hit nothing).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }

		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

		/// <summary>The first enabled event system; null while none is enabled.</summary>
		public static EventSystem current { get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; } }

		protected override void OnEnable() { base.OnEnable(); s_EventSystems.Add(this); }
		protected override void OnDisable() { s_EventSystems.Remove(this); base.OnDisable(); }

		/// <summary>Nothing is drawn, so nothing is under any point: the list stays empty.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { raycastResults.Clear(); }
	}

	public abstract class BaseInputModule : UIBehaviour { }

	public class StandaloneInputModule : BaseInputModule
	{
		public bool forceModuleActive { get; set; }
	}

	public class BaseEventData
	{
		/// <summary>
		/// The argument is dropped here; Unity's event data keeps the event system and reaches the
		/// selected object through it.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
		/// <summary>The pointer's move since the last event.</summary>
		public Vector2 delta { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
