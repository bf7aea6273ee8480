/*
 * Pointer down records the time in shared state; each Update checks it, and once pressDelay has
 * passed marks a long press, after which the release raises nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Press-and-hold button: a release before pressDelay raises onClick; holding longer raises
/// onPress every frame until the pointer is released or leaves.
/// </summary>
public class ButtonLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public float pressDelay = 0.4f;
    public UnityEvent onClick = new UnityEvent();
    public UnityEvent onPress = new UnityEvent();

    private bool isDown;
    private bool isLongPress;
    private float downTime;

    void Update()
    {
        if (!isDown)
            return;
        // Pressed at 2.0 s with the 0.4 s delay: from the frame at 2.4 s on, onPress fires,
        // starting in that same frame.
        if (!isLongPress && Time.time - downTime >= pressDelay)
            isLongPress = true;
        if (isLongPress)
            onPress.Invoke();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        isLongPress = false;
        downTime = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isDown && !isLongPress)
            onClick.Invoke();
        isDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving cancels the press, so a later release raises no click.
        isDown = false;
    }

    void OnDisable()
    {
        isDown = false;
    }
}
