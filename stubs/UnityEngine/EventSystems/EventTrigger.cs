// Stand-in for the Unity engine: EventTrigger, whose inspector entries call their events when the event system sends it a drag.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		Drag = 5,
		BeginDrag = 13,
		EndDrag = 14,
	}

	public class EventTrigger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.Drag;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates = new List<Entry>();

		public List<Entry> triggers { get { return m_Delegates; } set { m_Delegates = value; } }

		/// <summary>Calls the event of every entry for that type, in the inspector's order.</summary>
		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in m_Delegates.ToArray())
				if (entry.eventID == id) entry.callback.Invoke(eventData);
		}

		public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
		public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
		public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
	}
}
