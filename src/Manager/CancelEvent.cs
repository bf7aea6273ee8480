/*
 * Receives pointer-down events on its object and does nothing with them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Manager
{
    public class CancelEvent : MonoBehaviour, IPointerDownHandler
    {
        public void OnPointerDown(PointerEventData eventData)
        {
        }
    }
}
