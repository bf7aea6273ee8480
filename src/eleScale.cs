/*
 * Resizes the handle's grandparent by dragging one of six scale handles, measuring from where the
 * drag began. Init records a minimum of one third of the starting size, a maximum equal to the
 * story editor's size, and the height-to-width ratio. OnBeginDrag snapshots the grandparent's
 * sizeDelta and the pointer in its local space. OnDrag turns the pointer's offset from that
 * snapshot into a new size, clamps it, and writes it to the grandparent, the handle's parent and
 * any linked object in element.EleEdiotrMark. OnDrag therefore relies on OnBeginDrag having run
 * for the same drag.
 */
using EnumController;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class eleScale : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    /// <summary>
    /// 最小尺寸
    /// </summary>
    [HideInInspector]
    public Vector2 minSize;
    /// <summary>
    /// 初始宽度
    /// </summary>
    private float mStartWidth;
    /// <summary>
    /// 初始高度
    /// </summary>
    private float mStartHeight;
    /// <summary>
    /// 最大尺寸
    /// </summary>
    [HideInInspector]
    public Vector2 maxSize;
    /// <summary>
    /// 结束最大限制宽度
    /// </summary>
    private float mEndMaxWidth;
    /// <summary>
    /// 结束最大限制高度
    /// </summary>
    private float mEndMaxHeight;

    private Vector2 originalLocalPointerPostion;
    /// <summary>
    /// Each OnDrag adds the total offset since drag start to this snapshot instead of summing
    /// per-frame deltas, so the size depends only on where the pointer is now.
    /// </summary>
    private Vector2 originalSizeDelta;//拖拉的过程中的物体的sizeDelta，这个不规范，应该是size,应该是rect.size大小
    /// <summary>
    /// Chooses the axis and sign in OnDrag; if it matches none of the six cases, result stays zero
    /// and the clamp raises it to the minimum.
    /// </summary>
    public ScaleMarkDelta m_ScaleMarkDelta;

    /// <summary>
    /// Height divided by width at Start; corner handles multiply the x offset by it so the aspect
    /// holds in geometric mode.
    /// </summary>
    [HideInInspector]
    public float scale;
    /// <summary>
    /// These fixed bounds of 40 to 500 per axis apply only when the grandparent is not in geometric
    /// zoom mode.
    /// </summary>
    protected Vector2 sameMinSize = new Vector2(40, 40);//对所有的素材统一设置的最小范围区域
    protected Vector2 sameMaxSize = new Vector2(500, 500);//对所有的素材统一设置的最大范围区域

    private bool isFisrt = true;

    void OnEnable()
    {
        if (isFisrt)
        {
            isFisrt = false;
        }
    }

    void OnDisable()
    {
    }

    void Awake()
    {
    }

    void Start()
    {
        Init();
    }

    private void Init()
    {

        // One third of the starting size: a 132 × 80 item gets a minimum of 44 × about 26.7.
        mStartWidth = transform.parent.parent.transform.GetComponent<RectTransform>().rect.width / 3;
        mStartHeight = transform.parent.parent.transform.GetComponent<RectTransform>().rect.height / 3;
        minSize = new Vector2(mStartWidth, mStartHeight);
        // The upper bound is the story editor's rect, read once here; OnDrag reads the same rect
        // again when clamping.
        mEndMaxWidth = MVCS.Singleton<ControllerManager>.Instance.view.mStoryEdior.transform.GetComponent<RectTransform>().rect.width;
        mEndMaxHeight = MVCS.Singleton<ControllerManager>.Instance.view.mStoryEdior.transform.GetComponent<RectTransform>().rect.height;

        maxSize = new Vector2(mEndMaxWidth,
                             mEndMaxHeight);
        // Example: 80 / 132 ≈ 0.606.
        scale = transform.parent.parent.GetComponent<RectTransform>().rect.height / transform.parent.parent.GetComponent<RectTransform>().rect.width;
    }

    void Update()
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        originalSizeDelta = transform.parent.parent.transform.GetComponent<RectTransform>().sizeDelta;

        // The pointer is converted into the grandparent's local space with a null camera, as for
        // an overlay canvas.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.parent.transform.GetComponent<RectTransform>(), eventData.position, null, out originalLocalPointerPostion);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 localPointerPostion;
        Vector2 result = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.parent.GetComponent<RectTransform>(), eventData.position, null, out localPointerPostion);
        Vector3 offsetToOriginal = localPointerPostion - originalLocalPointerPostion;
        if (m_ScaleMarkDelta == ScaleMarkDelta.Left)
        {
            // Left corner: dragging left grows the size. From 132 × 80 with scale 0.606, an x
            // offset of -20 gives 152 × about 92.1, keeping the shape.
            if (transform.parent.parent.GetComponent<MarkInitEnum>().markZoomProportion == EnumController.MarkZoomProportion.GeometricZoom)
            {
                result = originalSizeDelta + new Vector2(-offsetToOriginal.x, -offsetToOriginal.x * scale);
            }
            else
            {
                // Outside geometric mode both axes grow by the same amount, so the aspect ratio is
                // not kept.
                result = originalSizeDelta + new Vector2(-offsetToOriginal.x, -offsetToOriginal.x);
            }
        }
        else if (m_ScaleMarkDelta == ScaleMarkDelta.Right)
        {
            if (transform.parent.parent.GetComponent<MarkInitEnum>().markZoomProportion == EnumController.MarkZoomProportion.GeometricZoom)
            {
                result = originalSizeDelta + new Vector2(offsetToOriginal.x, offsetToOriginal.x * scale);
            }
            else
            {
                result = originalSizeDelta + new Vector2(offsetToOriginal.x, offsetToOriginal.x);
            }
        }
        else if (m_ScaleMarkDelta == ScaleMarkDelta.LeftCenter)
        {
            if (transform.parent.parent.GetComponent<MarkInitEnum>().markZoomProportion == EnumController.MarkZoomProportion.GeometricZoom)
            {
                // Edge handles change a single axis, and both branches compute the same value, so
                // the zoom mode only matters later in the clamp.
                result = originalSizeDelta + new Vector2(-offsetToOriginal.x, 0);
            }
            else
            {
                result = originalSizeDelta + new Vector2(-offsetToOriginal.x, 0);
            }
        }
        else if (m_ScaleMarkDelta == ScaleMarkDelta.RightCenter)
        {
            if (transform.parent.parent.GetComponent<MarkInitEnum>().markZoomProportion == EnumController.MarkZoomProportion.GeometricZoom)
            {
                result = originalSizeDelta + new Vector2(offsetToOriginal.x, 0);
            }
            else
            {
                result = originalSizeDelta + new Vector2(offsetToOriginal.x, 0);
            }
        }
        else if (m_ScaleMarkDelta == ScaleMarkDelta.UpCenter)
        {
            if (transform.parent.parent.GetComponent<MarkInitEnum>().markZoomProportion == EnumController.MarkZoomProportion.GeometricZoom)
            {
                result = originalSizeDelta + new Vector2(0, offsetToOriginal.y);
            }
            else
            {
                result = originalSizeDelta + new Vector2(0, offsetToOriginal.y);
            }
        }
        else if (m_ScaleMarkDelta == ScaleMarkDelta.DownCenter)
        {
            if (transform.parent.parent.GetComponent<MarkInitEnum>().markZoomProportion == EnumController.MarkZoomProportion.GeometricZoom)
            {
                // Down handle: dragging down (negative y offset) grows the height.
                result = originalSizeDelta + new Vector2(0, -offsetToOriginal.y);
            }
            else
            {
                result = originalSizeDelta + new Vector2(0, -offsetToOriginal.y);
            }
        }

        // Each axis is clamped on its own, so a limit on one axis can break the aspect ratio.
        // Example outside geometric mode: (30, 600) becomes (40, 500).
        if (transform.parent.parent.GetComponent<MarkInitEnum>().markZoomProportion == EnumController.MarkZoomProportion.GeometricZoom)
        {
            string[] actionTrackName = this.transform.parent.parent.name.Split('_');
            result = new Vector2(Mathf.Clamp(result.x, minSize.x, MVCS.Singleton<ControllerManager>.Instance.view.mStoryEdior.transform.GetComponent<RectTransform>().rect.width), Mathf.Clamp(result.y, minSize.y,
        MVCS.Singleton<ControllerManager>.Instance.view.mStoryEdior.transform.GetComponent<RectTransform>().rect.height));
        }
        else
        {
            result = new Vector2(Mathf.Clamp(result.x, sameMinSize.x, sameMaxSize.x), Mathf.Clamp(result.y, sameMinSize.y, sameMaxSize.y));
        }
        // The parent is the frame, resized with the item so the border follows.
        transform.parent.parent.GetComponent<RectTransform>().sizeDelta = result;
        transform.parent.GetComponent<RectTransform>().sizeDelta = result;
        if (element.EleEdiotrMark.ContainsKey(transform.parent.parent.gameObject))
        {
            // A copy made by element.callback has a localScale of one fifth, so it shows at a
            // fifth of this sizeDelta.
            element.EleEdiotrMark[transform.parent.parent.gameObject].GetComponent<RectTransform>().sizeDelta = result;
        }
    }
}
