/*
 * Forwards drag begin, move and end on a thumbnail to the shared QuickPictureSelectController,
 * skipping any phase while that controller's isPressCtrl is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Manager
{
    public class DragPicture : MonoBehaviour,IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        private QuickPictureFlag mFlag;

        void Start()
        {
            mFlag = GetComponent<QuickPictureFlag>();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Each phase checks isPressCtrl on its own, so if it changes mid-drag the controller
            // can receive OnDrag or EndDrag without a matching BeginDrag.
            if (MonoSingleton<QuickPictureSelectController>.Instance.isPressCtrl)
            {
                return;
            }
            MonoSingleton<QuickPictureSelectController>.Instance.BeginDrag(gameObject);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (MonoSingleton<QuickPictureSelectController>.Instance.isPressCtrl)
            {
                return;
            }
            MonoSingleton<QuickPictureSelectController>.Instance.OnDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (MonoSingleton<QuickPictureSelectController>.Instance.isPressCtrl)
            {
                return;
            }
            MonoSingleton<QuickPictureSelectController>.Instance.EndDrag();
        }
    }
}
