/*
 * Base behaviour for placed scene items that keeps a transform snapshot, step sizes for rotation
 * and scaling, and a selection flag. Selection runs through setStatus, which gathers the Outline
 * and TwoDObjectMove components under the object once and then switches all of them on or off
 * together; Awake starts every item deselected. keyboardCtrl polls keys to move and turn the
 * object smoothly each frame, or to step its layer and scale once per press. recordInitData has to
 * run before resetData for the restore to give back the recorded pose. Dragging with the mouse
 * slides the object across the screen at its current camera depth.
 */
using cakeslice;
using UnityEngine;

/// <summary>
/// 实例化的物体和背景类应该继承该类,所有 物体和背景均拥有基本的
/// </summary>
public abstract class BaseItemObject : MonoBehaviour, IItemObject
{
    /// <summary>
    /// Left at its default here; subclasses set it in Awake, and it is read back through
    /// publicType.
    /// </summary>
    protected EnumController.ObjectType type;

    /// <summary>
    /// 原始位置
    /// </summary>
    protected Vector3 sourcePosition;
    /// <summary>
    /// 原始 旋转
    /// </summary>
    protected Quaternion sourceRotate;
    /// <summary>
    /// 原始大小
    /// </summary>
    protected Vector3 sourceScale = Vector3.one;

    /// <summary>
    /// 物体移动步长
    /// </summary>
    protected float positionStepValue;
    /// <summary>
    /// 物体旋转步常
    /// </summary>
    protected float rotateStepValue;
    /// <summary>
    /// 物体大小步常
    /// </summary>
    protected float scaleStepValue;
    /// <summary>
    /// 记录当前选中状态
    /// </summary>
    private bool selectStatus;
    /// <summary>
    ///  是否初始化了数据
    /// </summary>
    private bool isInitData;
    #region ObjectCtrl Component
    /// <summary>
    /// 移动控制器
    /// </summary>
    protected TwoDObjectMove[] objMoves;
    /// <summary>
    /// 选中物体轮廓
    /// </summary>
    Outline[] outlines;
    #endregion
    /// <summary>
    /// 类型
    /// </summary>
    public EnumController.ObjectType publicType
    {
        get
        {
            return type;
        }
    }

    /// <summary>
    /// Deselecting here also runs initData, so the outline and move arrays are filled before any
    /// later select or unselect call uses them.
    /// </summary>
    protected virtual void Awake()
    {
        setStatus(false);
    }
    protected void Start()
    {
     
    }
    /// <summary>
    /// Runs at most once. GetComponentsInChildren also searches this object itself, and components
    /// added to children after the first call are not picked up.
    /// </summary>
    private void initData()
    {
        if (!isInitData)
        {
            objMoves = transform.GetComponentsInChildren<TwoDObjectMove>();
            outlines = transform.GetComponentsInChildren<Outline>();
            isInitData = true;
        }
    }

    /// <summary>
    /// 键盘控制移动方向
    /// </summary>
    protected void keyboardCtrl()
    {
        // GetKey fires on every frame the key is held, so A, D, Q, E, Z and C act continuously.
        // GetKeyDown fires once per press, so W, S, plus and minus take one step per press.
        if (Input.GetKey(KeyCode.A))
        {
            translate(Vector3.left);
        }
        if (Input.GetKey(KeyCode.D))
        {
            translate(Vector3.right);
        }
        if (Input.GetKey(KeyCode.Q))
        {
            translate(Vector3.down);
        }
        if (Input.GetKey(KeyCode.E))
        {
            translate(Vector3.up);
        }
        if (Input.GetKey(KeyCode.Z))
        {
            rotate(Vector3.up);
        }
        if (Input.GetKey(KeyCode.C))
        {
            rotate(-Vector3.up);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            Debug.Log("层级");
            setfloor(-1);
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            setfloor(1);
        }

        if (Input.GetKeyDown(KeyCode.Equals))
        {
            scaleUpdate(1);
        }
        if (Input.GetKeyDown(KeyCode.Minus))
        {
            scaleUpdate(-1);
        }
    }
    /// <summary>
    /// 方向 措施
    /// </summary>
    /// <param name="direction"></param>
    private void translate(Vector3 direction)
    {
        // Moves one world unit per second along the given world axis, whatever the object's own
        // rotation is.
        transform.Translate(direction * Time.deltaTime, Space.World);
    }
    private void rotate(Vector3 direction)
    {
        // Turns 10 degrees per second about the given world axis.
        transform.Rotate(direction * Time.deltaTime * 10, Space.World);
    }

    /// <summary>
    /// 拖动大小
    /// </summary>
    public virtual void scaleUpdate(int offset)
    {
        Vector3 scale = transform.localScale;
        // Adds the same amount to every axis. For example, with scaleStepValue 0.15 and offset 1,
        // (1,1,1) becomes (1.15,1.15,1.15); repeated negative steps are not stopped at zero.
        scale += Vector3.one * scaleStepValue * offset;
        transform.localScale = scale;
    }
    /// <summary>
    /// 横向旋转   一定角度
    /// </summary>
    /// <param name="dir">1为顺时针 -1 位逆时钟</param>
    public virtual void horizontalRotation(int dir)
    {
        // The axis is the object's own right direction given in world space. With a step of 15 and
        // dir -1, the object turns -15 degrees about that axis.
        transform.Rotate(transform.right, rotateStepValue * dir, Space.World);
    }

    /// <summary>
    /// 垂直旋转   一定角度
    /// </summary>
    /// <param name="dir">1为顺时针 -1 位逆时钟</param>
    public virtual void verticalRotation(int dir)
    {
        // Turns about the world up axis, so the result does not depend on any tilt the object
        // already has.
        transform.Rotate(Vector3.up, rotateStepValue * dir, Space.World);
    }
    

    /// <summary>
    /// 前景图层
    /// </summary>
    public virtual void setfloor(int offset)
    {

    }

    /// <summary>
    /// 置顶层级
    /// </summary>
    public virtual void setTopOrBottomFloor(float posZ)
    {
        // Only z changes, so x and y stay where they are and z alone sets the depth order.
        Vector3 topPos = transform.position;
        topPos.z = posZ;
        transform.position = topPos;
    }

    /// <summary>
    /// 恢复初始化数据
    /// </summary>
    public virtual void resetData()
    {
        // Puts back the values captured by recordInitData.
        transform.position = sourcePosition;
        transform.rotation = sourceRotate;
        transform.localScale = sourceScale;
    }
    private void setStatus(bool status)
    {
        // initData comes first so the arrays exist even if this is the first call. The outlines
        // change first, then the move controllers, then the flag.
        initData();
        for (int i = 0; i < outlines.Length; i++)
        {
            outlines[i].enabled = status;
        }
        moveStatus(status);
        selectStatus = status;
    }
    /// <summary>
    /// 获取物体的zpos
    /// </summary>
    /// <returns></returns>
    public float getPositionZ()
    {
        return transform.position.z;
    }
    /// <summary>
    /// 当被选中的时候执行的
    /// </summary>
    public virtual void onSelect()
    {
        setStatus(true);
    }
    public virtual void unSelect()
    {
        setStatus(false);
    }

    public void moveStatus(bool status)
    {
        // Uses objMoves without calling initData, so it relies on Awake or a select call having
        // filled the array already.
        for (int i = 0; i < objMoves.Length; i++)
        {
            objMoves[i].setSelect(status);
        }
    }
    public void recordInitData()
    {
        // Takes the snapshot that resetData later restores.
        sourcePosition = transform.position;
        sourceScale = transform.localScale;
        sourceRotate = transform.rotation;
    }

    /// <summary>
    /// 移动平面
    /// </summary>
    private void OnMouseDrag()
    {
        Debug.Log("qqqqqqqqqqqqqqqq");
        Move();
    }

    void Move()
    {
        // The depth is the object's offset from the camera projected onto the camera's forward
        // axis. With the camera at z 0 facing +z and the object at z 779, the depth is 779, so
        // ScreenToWorldPoint keeps the object at z 779 while x and y follow the cursor.
        Vector3 diff = transform.position - Camera.main.transform.position;
        float scaleOffset = Vector3.Dot(diff, Camera.main.transform.forward);
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset));
    }
}
