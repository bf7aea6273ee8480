/*
 * Base for draggable UI windows. Start caches the RectTransform and its size, and OnDrag moves the
 * window so its pivot follows the pointer. Subclasses that override Start must call base.Start, or
 * OnDrag has no RectTransform to use.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Manager
{
    /// <summary>
    /// 所有窗口（帮助窗口、设置窗口、账户窗口）的基类
    /// </summary>
    public abstract class BaseWindow : MonoBehaviour, IWindow, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        private RectTransform rectTransform;
        private float width;
        private float height;


        protected virtual void Start()
        {
            rectTransform = GetComponent<RectTransform>();
            width = rectTransform.rect.width;
            height = rectTransform.rect.height;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {

        }

        public void OnDrag(PointerEventData eventData)
        {
            //将当前鼠标位置的屏幕坐标转换成世界坐标
            Vector3 globalMousePos;
            // The pointer is projected onto the window's own plane using the press camera; if the
            // projection fails the window stays put, and z is kept so its depth does not change.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position,
                eventData.pressEventCamera, out globalMousePos))
            {
                rectTransform.position = new Vector3(globalMousePos.x, globalMousePos.y, rectTransform.position.z);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
