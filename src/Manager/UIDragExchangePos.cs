/*
 * Forwards the begin, drag and end-drag events of this element to the QuickPicturePanel on its
 * parent, passing this element's RectTransform when a drag begins.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace Manager
{
    public class UIDragExchangePos : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        QuickPicturePanel mQuickPicturePanel;

        void Start()
        {
            // Looked up once in Start; a parent without QuickPicturePanel leaves this null.
            mQuickPicturePanel = transform.parent.GetComponent<QuickPicturePanel>();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            mQuickPicturePanel.BeginDrag(transform as RectTransform);
        }

        public void OnDrag(PointerEventData eventData)
        {
            mQuickPicturePanel.OnDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            mQuickPicturePanel.EndDrag();
        }
    }
}
