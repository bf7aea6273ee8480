/*
 * Implements pointer down and up handlers with empty bodies, so neither event changes anything.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EleCreatSet : IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
