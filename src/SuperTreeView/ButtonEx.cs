using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tree row button: onClick on every click and OnDoubleClick on the second click of a double
/// click (same timing as DoubleClikeButton).
/// </summary>
public class ButtonEx : Button
{
    public UnityEvent OnDoubleClick = new UnityEvent();

    private float lastClickTime = float.MinValue;

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
            return;
        base.OnPointerClick(eventData);
        if (DoubleClikeButton.ClickCount(eventData, ref lastClickTime) == 2)
            OnDoubleClick.Invoke();
    }
}
