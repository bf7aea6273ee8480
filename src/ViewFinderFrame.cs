/*
 * Implements the EventSystem drag and pointer-down interfaces so the object receives those events,
 * but Start and both handlers are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ViewFinderFrame : MonoBehaviour, IDragHandler, IPointerDownHandler
{

    void Start()
    {
    }
    #region IDragHandler implementation

    public void OnDrag (PointerEventData eventData)
    {

    }

    public void OnPointerDown (PointerEventData eventData)
    {

    }

    #endregion
}
