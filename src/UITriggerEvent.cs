/*
 * Raises parameterless events when the pointer enters or leaves this UI object; the pointer event
 * data is not passed on, so listeners learn only that the pointer entered or left.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UITriggerEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private UnityEvent _onEnter = new UnityEvent();
    [SerializeField]
    private UnityEvent _onExit = new UnityEvent();

    public UnityEvent onEnter { get { return _onEnter; } }
    public UnityEvent onExit { get { return _onExit;} }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (_onEnter != null)
        {
            _onEnter.Invoke();
        }
    }


    public void OnPointerExit(PointerEventData eventData)
    {
        if (_onExit != null)
        {
            _onExit.Invoke();
        }
    }
}
