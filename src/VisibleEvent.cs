/*
 * Raises its serialized UnityEvent<bool> with true when the component is enabled and false when it
 * is disabled, so listeners set in the Inspector can follow the object's active state.
 */
using UnityEngine;
using UnityEngine.Events;

public class VisibleEvent : MonoBehaviour
{
    [SerializeField]
    private OnVisibleEvent onVisibleEvent = new OnVisibleEvent();
    public OnVisibleEvent OnVisibleEvent
    {
        get { return onVisibleEvent; }
    }
    private void OnEnable()
    {
        if (onVisibleEvent != null)
        {
            onVisibleEvent.Invoke(true);
        }
    }
    private void OnDisable()
    {
        if (onVisibleEvent != null)
        {
            onVisibleEvent.Invoke(false);
        }
    }
}
[System.Serializable]
public class OnVisibleEvent : UnityEvent<bool> { }
