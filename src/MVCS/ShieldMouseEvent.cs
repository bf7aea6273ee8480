/*
 * Stops camera rotation while a drag is on this UI element. Rotation is turned off at drag start
 * and on every drag event, and turned back on when the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MVCS;

namespace MVCS
{
    public class ShieldMouseEvent : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler {

    public void OnBeginDrag(PointerEventData eventData)
    {
        Singleton<AllCameraControl>.Instance.SetCameraIsCanRotate(false);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Singleton<AllCameraControl>.Instance.SetCameraIsCanRotate(false);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Singleton<AllCameraControl>.Instance.SetCameraIsCanRotate(true);
    }
    
} 
}
