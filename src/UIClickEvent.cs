/*
 * Turns pointer clicks on a UI object into one serializable event that carries the mouse button
 * used and the raw event data; nothing is raised while IsEnable is false.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIClickEvent : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// A concrete subclass of the generic UnityEvent, so Unity can serialize it and show its
    /// listeners in the Inspector.
    /// </summary>
    [Serializable]
    public class MouseClickEvent : UnityEvent<MouseType, PointerEventData> { }

    public bool IsEnable { get { return isEnable; } set { isEnable = value; } }
    private bool isEnable = true;

    [SerializeField]
    private MouseClickEvent _onClick = new MouseClickEvent();
    public MouseClickEvent onClick { get { return _onClick; } }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isEnable) return;
        // Only the first click of a series is forwarded: the second click of a double-click
        // arrives with clickCount 2 and is ignored.
        if (eventData.clickCount == 1)
        {
            switch (eventData.button)
            {
                case PointerEventData.InputButton.Left:
                    _onClick.Invoke(MouseType.Left, eventData);
                    break;
                case PointerEventData.InputButton.Right:
                    _onClick.Invoke(MouseType.Right, eventData);
                    break;
                case PointerEventData.InputButton.Middle:
                    _onClick.Invoke(MouseType.Middel, eventData);
                    break;
                default:
                    break;
            }

        }
    }
}
