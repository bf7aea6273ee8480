/*
 * Resizes a segment marker when one of its four edge handles is dragged, and mirrors the new size
 * onto a linked object. Start caches the handle's name, its parent as the frame and its
 * grandparent as the marker. OnDrag routes by that name to one edge routine. Each routine scales
 * the pointer delta by mDataSpeed and rejects the step if the size would hit the floor. Otherwise
 * it resizes the marker, shifts it by half the scaled delta and copies the size to the frame. If
 * element.EleEdiotrMark holds the marker, it also updates the linked object's size and anchored
 * position.
 */
using EnumController;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
///片段调节控制类
/// </summary>


public class MarkStretch : MonoBehaviour, IDragHandler
{
    /// <summary>
    /// 名称储存
    /// </summary>
    string mName;

    /// <summary>
    /// 图片边框
    /// </summary>
    RectTransform mFrame = null;
    /// <summary>
    /// The grandparent RectTransform: the object actually resized and moved, and the key looked up
    /// in element.EleEdiotrMark.
    /// </summary>
    RectTransform mDragMark = null;
    /// <summary>
    /// 原拖动数据
    /// </summary>
    float mDataSpeed = 0.1f;
    /// <summary>
    /// Read only to get the story editor's width, which is the divisor of the linked object's
    /// position scale.
    /// </summary>
    ControllerManager controller;

    /// <summary>
    /// 成功是抓取对象的各等属性
    /// </summary>
    void Start()
    {
        controller = Singleton<ControllerManager>.Instance;

        // The handle's own name picks the routine in OnDrag; a name outside the four cases makes
        // dragging this handle do nothing.
        mName = transform.name;
        // Requires the hierarchy handle, then frame, then marker; a missing parent or grandparent
        // RectTransform leaves these null and the first drag throws.
        mFrame = transform.parent.GetComponent<RectTransform>();
        mDragMark = transform.parent.parent.GetComponent<RectTransform>();
    }

    /// <summary>
    /// 更新等
    /// </summary>
    void Update()
    {

    }
    /// <summary>
    /// 按下的判定，按照挂着左右上下进行区分
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        switch (mName)
        {
            case "LeftStretch":
                LeftStretch(eventData);
                break;
            case "RightStretch":
                RightStretch(eventData);
                break;
            case "DownStretch":
                DownStretch(eventData);
                break;
            case "UpStretch":
                UpStretch(eventData);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// 左拉伸
    /// </summary>
    /// <param name="eventData"></param>
    private void LeftStretch(PointerEventData eventData)
    {
        // The left handle uses sign -1, so dragging left grows the width: width 100 and delta.x
        // -30 gives 100 + (-30 × 0.1 × -1) = 103. A step that would leave the width at 50 or less
        // is dropped whole.
        if (mDragMark.rect.width + eventData.delta.x * mDataSpeed * -1 <= 50)
        {//对于片段大小的限制
            return;
        }
        // The move that follows shifts the centre by delta × 0.1 / 2, here -1.5, which equals half
        // the width change, so the right edge stays put while the left edge moves.
        mDragMark.sizeDelta = new Vector2(mDragMark.rect.width + eventData.delta.x * mDataSpeed * -1, mDragMark.rect.height);
        //片段抓手放到中心位置

        mDragMark.localPosition = new Vector2(mDragMark.localPosition.x + eventData.delta.x * mDataSpeed / 2, mDragMark.localPosition.y);
        // Keeps the border image the same size as the marker.
        mFrame.sizeDelta = mDragMark.sizeDelta;

        #region 扩展乡
        // Only markers paired by element.callback have a linked object; for any other marker only
        // the marker and frame change.
        if (element.EleEdiotrMark.ContainsKey(mDragMark.gameObject))
        {
            element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().sizeDelta = mDragMark.sizeDelta;

            //按照大小来计算片段元素的坐标
            float scale = element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().rect.width / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
            // Example: linked width 132 over editor width 660 gives 0.2, so a marker at anchored
            // (200, 100) puts the linked object at (40, 20).
            Vector2 newPos = mDragMark.GetComponent<RectTransform>().anchoredPosition * scale;
            element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().anchoredPosition = newPos;
        }
        #endregion


    }
    /// <summary>
    /// 右拉伸
    /// </summary>
    /// <param name="eventData"></param>
    private void RightStretch(PointerEventData eventData)
    {
        // The right handle uses sign +1: delta.x 20 adds 2 to the width, and the centre moves
        // right by 1, keeping the left edge fixed.
        if (mDragMark.rect.width + eventData.delta.x * mDataSpeed * 1 <= 50)
        {
            return;
        }
        mDragMark.sizeDelta = new Vector2(mDragMark.rect.width + eventData.delta.x * mDataSpeed * 1, mDragMark.rect.height);
        mDragMark.localPosition = new Vector2(mDragMark.localPosition.x + eventData.delta.x * mDataSpeed / 2, mDragMark.localPosition.y);
        // Writes the marker's z rotation to the console on every right-handle drag step.
        Debug.Log("markZ:" + mDragMark.localEulerAngles.z);
        mFrame.sizeDelta = mDragMark.sizeDelta;


        #region 扩展乡
        if (element.EleEdiotrMark.ContainsKey(mDragMark.gameObject))
        {
            element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().sizeDelta = mDragMark.sizeDelta;

            //按照大小来计算片段元素的坐标
            float scale = element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().rect.width / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
            Vector2 newPos = mDragMark.GetComponent<RectTransform>().anchoredPosition * scale;
            element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().anchoredPosition = newPos;
        }
        #endregion
    }
    /// <summary>
    /// 上拉伸
    /// </summary>
    /// <param name="eventData"></param>
    private void UpStretch(PointerEventData eventData)
    {
        // The vertical handles use a floor of 40 instead of 50; dragging up (positive delta.y)
        // grows the height and lifts the centre by half the change, keeping the bottom edge fixed.
        if (mDragMark.rect.height + eventData.delta.y * mDataSpeed * 1 <= 40)
        {//对于片段大小的限制
            return;
        }
        mDragMark.sizeDelta = new Vector2(mDragMark.rect.width, mDragMark.rect.height + eventData.delta.y * mDataSpeed * 1);
        mDragMark.localPosition = new Vector2(mDragMark.localPosition.x, mDragMark.localPosition.y + eventData.delta.y * mDataSpeed / 2);
        mFrame.sizeDelta = mDragMark.sizeDelta;


        #region 扩展乡
        // Same linked-object update as the horizontal handles; it runs after the height change, so
        // the scale uses the already updated linked width.
        if (element.EleEdiotrMark.ContainsKey(mDragMark.gameObject))
        {
            element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().sizeDelta = mDragMark.sizeDelta;

            //按照大小来计算片段元素的坐标
            float scale = element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().rect.width / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
            Vector2 newPos = mDragMark.GetComponent<RectTransform>().anchoredPosition * scale;
            element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().anchoredPosition = newPos;
        }
        #endregion
    }
    /// <summary>
    ///下拉伸 
    /// </summary>
    /// <param name="eventData"></param>
    private void DownStretch(PointerEventData eventData)
    {
        // Sign -1: dragging down (negative delta.y) grows the height while the centre moves down
        // by half, so the top edge stays fixed.
        if (mDragMark.rect.height + eventData.delta.y * mDataSpeed * -1 <= 40)
        {
            return;
        }
        mDragMark.sizeDelta = new Vector2(mDragMark.rect.width, mDragMark.rect.height + eventData.delta.y * mDataSpeed * -1);
        mDragMark.localPosition = new Vector2(mDragMark.localPosition.x, mDragMark.localPosition.y + eventData.delta.y * mDataSpeed / 2);
        mFrame.sizeDelta = mDragMark.sizeDelta;


        #region 扩展乡
        if (element.EleEdiotrMark.ContainsKey(mDragMark.gameObject))
        {
            element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().sizeDelta = mDragMark.sizeDelta;

            //按照大小来计算片段元素的坐标
            float scale = element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().rect.width / controller.view.mStoryEdior.GetComponent<RectTransform>().rect.width;
            Vector2 newPos = mDragMark.GetComponent<RectTransform>().anchoredPosition * scale;
            element.EleEdiotrMark[mDragMark.gameObject].GetComponent<RectTransform>().anchoredPosition = newPos;
        }
        #endregion
    }
}
