using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Button that tells single from double clicks: every click raises onClick, the first click also
/// raises OnSigleClick and a second click within doubleClickTime raises OnDoubleClick. Pointer
/// enter and exit are passed on with their event data.
/// </summary>
public class DoubleClikeButton : Button, IPointerEnterHandler, IPointerExitHandler
{
    [Serializable]
    public class PointerEvent : UnityEvent<PointerEventData> { }

    public const float doubleClickTime = 0.3f;

    public UnityEvent OnDoubleClick = new UnityEvent();
    public UnityEvent OnSigleClick = new UnityEvent();
    public PointerEvent onPointerEnterEvent = new PointerEvent();
    public PointerEvent onPointerExitEvent = new PointerEvent();

    private float lastClickTime = float.MinValue;

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
            return;
        base.OnPointerClick(eventData);
        int count = ClickCount(eventData, ref lastClickTime);
        if (count == 1)
            OnSigleClick.Invoke();
        else if (count == 2)
            OnDoubleClick.Invoke();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        onPointerEnterEvent.Invoke(eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        onPointerExitEvent.Invoke(eventData);
    }

    /// <summary>
    /// 1 for a single click, 2 for the second click of a double click, 0 for later clicks. Uses the
    /// event system's clickCount when it is set, otherwise the time since the last click.
    /// </summary>
    internal static int ClickCount(PointerEventData eventData, ref float lastClickTime)
    {
        if (eventData.clickCount > 0)
            return eventData.clickCount <= 2 ? eventData.clickCount : 0;
        if (Time.time - lastClickTime <= doubleClickTime)
        {
            lastClickTime = float.MinValue;
            return 2;
        }
        lastClickTime = Time.time;
        return 1;
    }
}
