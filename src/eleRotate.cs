/*
 * Rotates the handle's grandparent as the pointer is dragged around its screen-space centre, and
 * gives any linked object in element.EleEdiotrMark the same rotation step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening.Core.Easing;

public class eleRotate : MonoBehaviour, IDragHandler
{
    public void OnDrag(PointerEventData eventData)
    {
        // The null camera makes the world-to-screen conversion assume a screen-space overlay
        // canvas.
        Vector2 dragCenterPos = RectTransformUtility.WorldToScreenPoint(null, transform.parent.parent.position);//物体的屏幕坐标
        Vector2 initRotaVector = dragCenterPos - eventData.position;//物体的其实方向向量

        Vector2 endRotaVector = initRotaVector - eventData.delta;//物体的终点方向向量
        transform.parent.parent.rotation *= Quaternion.FromToRotation(initRotaVector, endRotaVector);


        if (element.EleEdiotrMark.ContainsKey(transform.parent.parent.gameObject))
        {
            element.EleEdiotrMark[transform.parent.parent.gameObject].transform.rotation *= Quaternion.FromToRotation(initRotaVector, endRotaVector);
        }
    }
}
