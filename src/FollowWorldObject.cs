/*
 * Keeps a screen-space UI controller pinned over a scene object. Each frame, Update runs
 * MoveToTarget, which projects the target to screen coordinates, adds an offset scaled by camera
 * distance, and clamps the result inside a rectangle set by named corner anchors.
 * SetWorldPosAndOffset supplies the target and offset. The ShowOrHide overloads switch visibility
 * through the CanvasGroup, gated by the global operating mode and dimension. Start must run first,
 * since it finds the anchors, caches the half size and wires the custom-action button.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowWorldObject : MonoBehaviour {
    //左下角锚点
    public RectTransform leftBottomRectTrans;
    //右下角锚点
    public RectTransform rightBottomRectTrans;
    //左上角锚点
    public RectTransform leftTopRectTrans;
    //右上角锚点
    public RectTransform rightTopRectTrans;

    private RectTransform mRectTrans;
    //场景目标对象
    public GameObject mWorldGo;

    /// <summary>
    /// Screen-space offset from the target's projected point, rescaled by xScale and yScale before
    /// it is used.
    /// </summary>
    private Vector2 offset;

    //矩形框长宽的一半
    private float halfWidth;
    private float halfHeight;

    [HideInInspector]
    //3D缩放
    public float xScale;
    [HideInInspector]
    public float yScale;
    [HideInInspector]
    public float xValue;
    [HideInInspector]
    public float yValue;


    private ITransformCtrl[] mTransCtrl;
    private CanvasGroup mCanvasGroup;
    private Image Img_CustomAction;
    private static UnityEngine.Events.UnityAction act;

    void Start() {
        // Corner anchors are looked up by child name under AreaTrans, overwriting any values set
        // in the Inspector.
        var wayPoints = GameObject.Find("AreaTrans").transform;
        leftBottomRectTrans = wayPoints.Find("LeftBottom") as RectTransform;
        rightBottomRectTrans = wayPoints.Find("RightBottom") as RectTransform;
        leftTopRectTrans = wayPoints.Find("LeftTop") as RectTransform;
        rightTopRectTrans = wayPoints.Find("RightTop") as RectTransform;

        mRectTrans = GetComponent<RectTransform>();
        // Half sizes are cached once here, so later resizes of this rect do not change the
        // clamping.
        halfHeight = mRectTrans.rect.height / 2;
        halfWidth = mRectTrans.rect.width / 2;
        mCanvasGroup = GetComponent<CanvasGroup>();
        //三维操作模式下的第一层UI
        Img_CustomAction = transform.Find("CustomAction").GetComponent<Image>();
        var btn = Img_CustomAction.GetComponent<Button>();
        btn.onClick.AddListener(() => {
            MonoSingleton<Manager.GameManager>.Instance.EnterCustomModel();
        });
        SetCustomActionEnable(false);
        ShowOrHide(false);
    }

    void Update() {
        MoveToTarget();
    }
    /// <summary>
    /// 位置坐标移动
    /// </summary>
    public void MoveToTarget() {
        //当场景对象为空，或者操作模式为CAMERA的时候， 控制器均不可见
        if (!mWorldGo || PublicAttribute.mOperatingType == EnumController.OperatingType.Camera) {
            ShowOrHide(false);
            return;
        }

        //摄像机视口与物体的距离
        float distance = Vector3.Distance(Camera.main.transform.position, mWorldGo.transform.position);
        // The ratio uses the xValue and yValue left by the previous frame: with distance 3 and a
        // stored xValue of 2.5, xScale is 1.2 and an offset.x of 100 becomes 120.
        xScale = distance / xValue;
        yScale = distance / yValue;

        // Between 5 and 12 the stored values stay equal to distance, so the next frame's scale is
        // near 1 while the camera holds still.
        xValue = distance;
        yValue = distance;

        if (distance >= 0 && distance < 2.8f) {
            xValue = 0.7f; 
            yValue = 0.5f; 
        } else if (distance >= 2.8f && distance < 5f) {
            xValue = 2.5f;
            yValue = 2.8f;
        }
        if (distance >= 12) {
            xValue = 20f;
            yValue = 35f;
        }

        var off = new Vector2(offset.x * xScale, offset.y * yScale);
        //根据物体世界坐标转换屏幕坐标
        Vector2 v = Camera.main.WorldToScreenPoint(mWorldGo.transform.position);

        //加上物体的偏移
        var newV = v + off;

        //以下计算为固定在屏幕  ---  下边框： 左下和右下脚锚点
        if (newV.x < leftBottomRectTrans.position.x + halfWidth)
            newV.x = leftBottomRectTrans.position.x + halfWidth;
        if (newV.x > rightBottomRectTrans.position.x - halfWidth)
            newV.x = rightBottomRectTrans.position.x - halfWidth;

        // Clamping keeps the rect's center at least half its size inside the anchors; with the
        // bottom anchor at y 40 and halfHeight 30, any y below 70 becomes 70.
        if (newV.y < leftBottomRectTrans.position.y + halfHeight)
            newV.y = leftBottomRectTrans.position.y + halfHeight;
        if (newV.y > leftTopRectTrans.position.y - halfHeight)  //上边框： 左上和右上脚锚点
            newV.y = leftTopRectTrans.position.y - halfHeight;

        //改变位置
        mRectTrans.position = newV;
    }
    /// <summary>
    /// 设置世界对象及偏移
    /// </summary>
    /// <param name="obj">场景对象</param>
    /// <param name="offset">偏移坐标</param>
    public void SetWorldPosAndOffset(GameObject obj, Vector2 offset) {
        mWorldGo = obj;
        this.offset = offset;
    }

    /// <summary>
    /// 是否隐藏
    /// </summary>
    public void ShowOrHide(bool isShow) {
        // When CheckIsSafe fails, the CanvasGroup is left unchanged rather than hidden.
        if (CheckIsSafe()) {
            mCanvasGroup.alpha = isShow ? 1 : 0;
            mCanvasGroup.blocksRaycasts = isShow;
            mCanvasGroup.interactable = isShow;
        }
    }

    /// <summary>
    /// 是否可见，以及是否可编辑自定义模型
    /// </summary>
    /// <param name="isShowTransCtrl"></param>
    /// <param name="isEnable"></param>
    public void ShowOrHide(bool isShowTransCtrl, bool isEnable) {
        ShowOrHide(isShowTransCtrl);
        SetCustomActionEnable(isEnable);
    }

    private bool CheckIsSafe() {
        //三维操作模式为编辑自定义模型/目前状态为二维状态 是不可见状态
        if (PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction ||
            PublicAttribute.mDimension != EnumController.Dimension.THREE)
            return false;
        return true;
    }
    //设置图片是否可见
    private void SetCustomActionEnable(bool isEnable) {
        Img_CustomAction.gameObject.SetActive(isEnable);
    }
}
