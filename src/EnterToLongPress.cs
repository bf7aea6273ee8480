/*
 * Runs a hold-to-repeat from pointer events. OnPointerDown fires at once and schedules nextTime,
 * and Update fires again each time Time.time reaches it. Pointer up, pointer exit or disabling the
 * component clears isDown to stop.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Repeat button: pressing raises m_OnLongpress once, and holding raises it again every
/// repeatInterval after repeatDelay, until the pointer is released or leaves.
/// </summary>
public class EnterToLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public float repeatDelay = 0.5f;
    public float repeatInterval = 0.1f;
    public UnityEvent m_OnLongpress = new UnityEvent();

    private bool isDown;
    private float nextTime;

    void Update()
    {
        if (isDown && Time.time >= nextTime)
        {
            // Rescheduled from the current time, so a slow frame fires once rather than catching
            // up on missed repeats.
            nextTime = Time.time + repeatInterval;
            m_OnLongpress.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Selectable selectable = GetComponent<Selectable>();
        // Only the left button starts it. A Selectable that is not interactable blocks it, and
        // with no Selectable on the object any left press counts.
        if (eventData.button != PointerEventData.InputButton.Left || (selectable != null && !selectable.IsInteractable()))
            return;
        isDown = true;
        nextTime = Time.time + repeatDelay;
        m_OnLongpress.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isDown = false;
    }

    void OnDisable()
    {
        isDown = false;
    }
}
