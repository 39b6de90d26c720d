/*
 * Extends the UI Button so each pointer, selection, move and submit callback also raises a
 * matching UnityEvent that can be wired in the inspector. Every override runs the base Button
 * handling first and then invokes its event, skipping it when the field is null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class cCustomButton : Button
{
    //---------
    // INSPECTOR VARIABLES
    //---------

    public UnityEvent m_OnDeselectEvent = null;
    public UnityEvent m_OnMoveEvent = null;
    public UnityEvent m_OnPointerClickEvent = null;
    public UnityEvent m_OnPointerDownEvent = null;
    public UnityEvent m_OnPointerEnterEvent = null;
    public UnityEvent m_OnPointerExitEvent = null;
    public UnityEvent m_OnPointerUpEvent = null;
    public UnityEvent m_OnSelectEvent = null;
    public UnityEvent m_OnSubmitEvent = null;

    //---------
    // OVERRIDDEN FUNCTIONS FROM PARENT
    //---------
    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);

        if (m_OnDeselectEvent != null)
        {
            m_OnDeselectEvent.Invoke();
        }
    }

    public override void OnMove(AxisEventData eventData)
    {
        // Base navigation has already run when this event fires, so the selection may have moved
        // to another object.
        base.OnMove(eventData);

        if (m_OnMoveEvent != null)
        {
            m_OnMoveEvent.Invoke();
        }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Button's own click handling, including onClick, runs before m_OnPointerClickEvent, so
        // listeners of both fire in that order.
        base.OnPointerClick(eventData);

        if (m_OnPointerClickEvent != null)
        {
            m_OnPointerClickEvent.Invoke();
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        if (m_OnPointerDownEvent != null)
        {
            m_OnPointerDownEvent.Invoke();
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);

        if (m_OnPointerEnterEvent != null)
        {
            m_OnPointerEnterEvent.Invoke();
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);

        if (m_OnPointerExitEvent != null)
        {
            m_OnPointerExitEvent.Invoke();
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);

        if (m_OnPointerUpEvent != null)
        {
            m_OnPointerUpEvent.Invoke();
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);

        if (m_OnSelectEvent != null)
        {
            m_OnSelectEvent.Invoke();
        }
    }

    public override void OnSubmit(BaseEventData eventData)
    {
        // As with clicks, onClick fires from the base call before m_OnSubmitEvent.
        base.OnSubmit(eventData);

        if (m_OnSubmitEvent != null)
        {
            m_OnSubmitEvent.Invoke();
        }
    }
}
