/*
 * Lets the user drag a UI image with the pointer, moves the limit holder along with it, and gives
 * ImportPicturePanel scale and position controls. Scale lives in the image's localScale: SetSize
 * writes it, GetSize reads its x value, and ZoomOut moves the position when shrinking. SetSize,
 * ZoomOut and ResetPosition each restore anchored position (0, 2.5, 0) and a centred pivot.
 */
using System;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PictureDrag2Size : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    Image mImg;
    RectTransform rectTrans;
    RectTransform firstTrans;
    public RectTransform limitHolderTrans;
    RectTransform leftTopTrans;
    RectTransform rightBottomTrans;

    public RectTransform limitLeftTopTrans;
    public RectTransform limitRightBottomTrans;

    private Vector2 oldPos;
    private IDisposable stream;

    private void Awake()
    {
        firstTrans = gameObject.GetComponent<RectTransform>();
    }

    void Start()
    {
        rectTrans = GetComponent<RectTransform>();
        mImg = GetComponent<Image>();
        // limitHolderTrans must be assigned and must have LeftTopPoint and RightBottomPoint
        // children.
        leftTopTrans = limitHolderTrans.Find("LeftTopPoint").GetComponent<RectTransform>();
        rightBottomTrans = limitHolderTrans.Find("RightBottomPoint").GetComponent<RectTransform>();
    }

    // 一定要初始化进度条的位置不然会出现大小位置偏差
    public void ResetPosition(RectTransform tr)
    {
        // Works on any RectTransform passed in, not only this one.
        tr.anchoredPosition3D = new Vector3(0, 2.5f, 0);
        tr.pivot = new Vector2(0.5f, 0.5f);
    }

    private void mouseScroll(float value)
    {
        ImportPicturePanel panel = GetComponentInParent<ImportPicturePanel>();
        if (panel)
        {
            // Only the sign reaches SizeChange, so any scroll amount gives one 0.5 step.
            panel.SizeChange(value);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Records the press point so the first drag delta is measured from it.
        oldPos = eventData.position;
    }

    // 背景图片的拖动
    public void OnDrag(PointerEventData eventData)
    {
        // This is the delta since the previous event: a move from (100,100) to (110,95) gives
        // (10,-5). oldPos is then updated so deltas do not pile up.
        Vector2 tempOldPos = eventData.position - oldPos;
        oldPos = eventData.position;
        Vector3 position;
        // The conversion uses a null camera, the form for a screen space overlay canvas; the
        // holder is then placed at the image's new position.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTrans, tempOldPos, null, out position))
        {
            rectTrans.position += position;
            limitHolderTrans.position = rectTrans.position;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        oldPos = eventData.position;
    }

    public void ResetPosition()
    {
        rectTrans.localPosition = Vector3.zero;
        GetComponent<RectTransform>().transform.localScale = Vector3.one;
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2.5f, 0);
        GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);

    }

    //控件位置大小等范围
    private bool CheckLeftRange()
    {
        // Returns true while the left marker is at or left of the limit's x. The right check is
        // the mirror on x, and the top and bottom checks follow the same pattern on y.
        if (leftTopTrans.position.x > limitLeftTopTrans.position.x)
        {
            return false;
        }
        return true;
    }

    private bool CheckRightRange()
    {
        if (rightBottomTrans.position.x < limitRightBottomTrans.position.x)
        {
            return false;
        }
        return true;
    }

    private bool CheckTopRange()
    {
        if (leftTopTrans.position.y < limitLeftTopTrans.position.y)
        {
            return false;
        }
        return true;
    }

    private bool CheckBottomRange()
    {
        if (rightBottomTrans.position.y > limitRightBottomTrans.position.y)
        {
            return false;
        }
        return true;
    }

    // 设置大小
    public void SetSize(float size)
    {
        // The scale is uniform; GetSize reads its x component back.
        rectTrans.localScale = Vector3.one * size;
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2.5f, 0);
        GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
    }

    public void ZoomOut(float value)
    {
        Vector3 tempPosition = rectTrans.localPosition;
        // Each axis becomes x - x/value: an x of 100 at value 0.5 gives -100, and at value 2 gives
        // 50.
        tempPosition.x = tempPosition.x - tempPosition.x / value;
        tempPosition.y = tempPosition.y - tempPosition.y / value;
        rectTrans.localPosition = tempPosition;
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2.5f, 0);
        GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
    }
    //获得大小
    public float GetSize()
    {
        return transform.localScale.x;
    }

    private void OnDisable()
    {
        // Disposes any held stream when the object is disabled.
        CloseStream();
    }
    private void CloseStream()
    {
        if (stream != null)
        {
            stream.Dispose();
            stream = null;
        }
    }
}
