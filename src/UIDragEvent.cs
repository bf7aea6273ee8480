/*
 * Forwards Unity's begin-drag, drag and end-drag callbacks on a UI object to three serializable
 * events, which can be wired in the Inspector or from code through the read-only properties.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A non-generic subclass, so the events can be serialized and edited in the Inspector.
/// </summary>
[System.Serializable]
public class DragEvent : UnityEvent<PointerEventData>{ };

/// <summary>
/// Implementing IDragHandler is what lets the EventSystem pick this object as the drag target, and
/// the begin and end callbacks depend on that.
/// </summary>
public class UIDragEvent: MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private DragEvent _onBeginDragEvent = new DragEvent();
    [SerializeField]
    private DragEvent _onDragEvent = new DragEvent();
    [SerializeField]
    private DragEvent _onEndDragEvent = new DragEvent();

    public DragEvent onBeginDragEvent { get { return _onBeginDragEvent; } }
    public DragEvent onDragEvent { get { return _onDragEvent; } }
    public DragEvent onEndDragEvent { get { return _onEndDragEvent; } }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (_onBeginDragEvent != null)
        {
            _onBeginDragEvent.Invoke(eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (_onDragEvent != null)
        {
            _onDragEvent.Invoke(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (_onEndDragEvent != null)
        {
            _onEndDragEvent.Invoke(eventData);
        }
    }
}
