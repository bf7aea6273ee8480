/*
 * Keeps PublicAttribute.isEndFlagEnter true while the pointer is over this object and false after
 * it leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Manager
{
    public class EndFlagEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {

        public void OnPointerEnter(PointerEventData eventData)
        {
            PublicAttribute.isEndFlagEnter = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            PublicAttribute.isEndFlagEnter = false;
        }

    }
}
