/*
 * Lets a UI entry be dragged out into the 2D scene. On drag start it clears the current scene
 * selection, records an undo snapshot and takes a new object from the object pool. While dragging
 * it moves that object under the pointer, and on drag end it hands the object to the 2D UI control
 * as the selection. Each handler first checks the entry's UILock child, and while that child is
 * active it calls DredgeUpdateVip instead. Outside the TWO dimension the handlers return early and
 * skip their callbacks. Asset-bundle objects arrive through SetItemGo, which is passed to
 * AllocateAB as its callback.
 */
using MVCS;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
public class ItemTwoDimensionDrag : MonoBehaviour, UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IEndDragHandler
{
    /// <summary>
    /// Invoked with the new object only on the synchronous pool path in CreateObjectItem; the
    /// asset-bundle path does not call it.
    /// </summary>
    public Action<GameObject> _OnCreate
    {
        get { return onCreate; }
        set { onCreate = value; }
    }
    private Action<GameObject> onCreate;
    public Action _OnBeginDrag
    {
        get
        {
            return onBeginDrag;
        }
        set
        {
            onBeginDrag = value;
        }
    }
    private Action onBeginDrag;

    public Action _OnDrag
    {
        get
        {
            return onDrag;
        }
        set
        {
            onDrag = value;
        }
    }
    private Action onDrag;

    public Action _OnEndDrag
    {
        get
        {
            return onEndDrag;
        }
        set
        {
            onEndDrag = value;
        }
    }

    /// <summary>
    /// When true, which is the default, SetItemGo runs ResetData on every object it receives.
    /// </summary>
    public bool NeedReset
    {
        get { return needReset; }
        set { needReset = value; }
    }

    private Action onEndDrag;
    private ControllerManager controller;
    /// <summary>
    /// The ItemStatesControl, or CharacterItem, found on the spawned object. OnDrag does nothing
    /// until it is set, and it keeps the previous drag's value until SetItemGo replaces it.
    /// </summary>
    private ItemStatesControl baseItemObj;
    [HideInInspector]
    public string assetName;
    private ModeManager mode;
    [HideInInspector]
    public string resourcePath { get; set; }
    private GameObject itemObj;
    private bool needReset = true;

    [HideInInspector]
    public string urlPath { get; set; }

    void Awake()
    {
        controller = Singleton<ControllerManager>.Instance;
    }

    private void Start()
    {
        mode = MVCS.Singleton<ControllerManager>.Instance.mode;
    }

    #region IBeginDragHandler接口函数

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Transform.Find returns null when no child is named UILock, so all three handlers need
        // that child to exist.
        if (!this.transform.Find("UILock").gameObject.activeSelf)
        {
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
            {
                return;
            }
            // Clears the current scene selection and outlines, so only the dragged object becomes
            // selected at drag end.
            if (controller.allItemControl.SelectItemGo != null)
            {
                controller.allItemControl.EnabledOutline(false);

                if (controller.allItemControl.SelectItemGo.tag == "Charactor")
                {
                    controller.allItemControl.SelectItemGo.GetComponent<CharacterItem>().CanMove = false;
                    controller.allItemControl.SelectItemGo.GetComponent<CharacterItem>().CanDrag = false;
                    controller.allItemControl.SelectItemGo.GetComponent<CharacterItem>().IsSelect = false;
                }
                else
                {
                    controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().CanMove = false;
                    controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().CanDrag = false;
                    controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().IsSelect = false;
                    controller.allItemControl.SelectItemGo = null;
                }
                controller.allItemControl.ItemListOutline(false);
                controller.allItemControl.NewMomentCtrlSelectItems.Clear();
            }
            CreateObjectItem();
        }
        else
        {
            controller.personalCenter.DredgeUpdateVip("素材");
        }

        // Runs on both the locked and unlocked paths, but not after the dimension early return.
        if (onBeginDrag != null)
            onBeginDrag();
    }
    #endregion

    #region IDragHandler接口函数

    /// <summary>
    /// 拖拽中事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        if (!this.transform.Find("UILock").gameObject.activeSelf)
        {
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
            {
                return;
            }
            // Without a spawned item there is nothing to move, and the drag callback is skipped as
            // well.
            if (!baseItemObj)
            {
                Debug.Log("没有");
                return;
            }
            else
            {
                Move();
            }
        }
        else
        {
            controller.personalCenter.DredgeUpdateVip("素材");
        }

        if (onDrag != null)
            onDrag();
    }

    /// <summary>
    /// 结束拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!this.transform.Find("UILock").gameObject.activeSelf)
        {
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
            {
                return;
            }
            
            controller.twoDUIControl.SetSelectItem(baseItemObj);
        }
        else
        {
            controller.personalCenter.DredgeUpdateVip("素材");
        }

        if (onEndDrag != null)
        {
            onEndDrag();
        }
    }
    #endregion

    void CreateObjectItem()
    {
        // A null or empty assetName stops here, before any undo snapshot is saved.
        if (string.IsNullOrEmpty(assetName))
        {
            Debug.Log("asset is null");
            return;
        }

        // Records the scene state before the new object exists.
        SaveData();

        if (resourcePath != null)
        {
            itemObj = null;
            // The bundle asset name is the last '/' segment of assetName, e.g. "props/chair" gives
            // "chair". itemObj is cleared first, and the object comes back through SetItemGo.
            controller.objectPool.AllocateAB(assetName.Split('/')[assetName.Split('/').Length - 1], resourcePath, urlPath, SetItemGo);
        }
        else
        {
            itemObj = controller.objectPool.Allocate(assetName);
            SetItemGo(itemObj);

            if (onCreate != null)
            {
                onCreate(itemObj);
            }
        }
    }

    private void SetItemGo(GameObject itemGo)
    {
        itemObj = itemGo;
        // ResetData checks needReset again itself.
        if (needReset)
        {
            ResetData();
        }
        if (itemObj)
        {
            baseItemObj = itemObj.GetComponentInChildren<ItemStatesControl>();
            if (!baseItemObj)
            {
                Debug.Log("baseItemObj is null");
                return;
            }

            // Projects the pointer into the world at the object's current screen depth, so the
            // object lands under the cursor. The z of the result is then replaced according to the
            // item's type.
            Vector3 _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(itemObj.transform.position);
            Vector3 _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
            Vector3 _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);
            // Background objects go to the top background layer; other items take z from
            // FirstPositionZ below.
            if (baseItemObj.GetType() == typeof(BGObject))
            {
                _vec3TargetWorldSpace.z = FloorManager.floorTopBG();
                itemObj.transform.position = _vec3TargetWorldSpace;
            }

            else if (baseItemObj.GetType() == typeof(CharacterItem))
            {
                // The GetType comparisons are exact, so subclasses fall to the last branch. In
                // this branch baseItemObj is read again from the root object instead of its
                // children.
                baseItemObj = itemObj.GetComponent<CharacterItem>();
                controller.allItemControl.CharacterType = itemObj.GetComponent<CharacterItem>();
                if (baseItemObj.GetComponent<CharacterItem>())
                {
                    // The camera's backward direction, flattened onto the ground plane, becomes
                    // the character's forward, so it stands upright facing the viewer.
                    Vector3 _forward = -UnityEngine.Camera.main.transform.forward;
                    _forward.y = 0;
                    itemObj.transform.rotation = Quaternion.LookRotation(_forward);
                }
                _vec3TargetWorldSpace.z = FloorManager.FirstPositionZ();
                itemObj.transform.position = _vec3TargetWorldSpace;

                
            }
            else
            {
                _vec3TargetWorldSpace.z = FloorManager.FirstPositionZ();
                itemObj.transform.position = _vec3TargetWorldSpace;
            }

        }
    }

    void Move()
    {
        try
        {
            // Keeps the item's world z and uses it as the pointer point's depth. Both itemObj and
            // the ItemStatesControl transform get the result.
            var z = baseItemObj.transform.position.z;
            itemObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, z));
            baseItemObj.transform.position = itemObj.transform.position;
        }
        catch (Exception)
        {
            // Any exception, such as one from a missing itemObj, is logged and swallowed, and the
            // drag carries on.
            UnityEngine.Debug.Log("异常");
        }
    }

    //拖动坐标协程
    System.Collections.IEnumerator moveCoroutine()
    {
        // Keeps the first frame's offset between object and pointer so the object doesn't jump to
        // the cursor, then moves it each fixed step while the left button is held.
        Vector3 _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(baseItemObj.transform.position);
        Vector3 _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
        Vector3 _vec3Offset = baseItemObj.transform.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);
        while (Input.GetMouseButton(0))
        {
            _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y,
                _vec3TargetScreenSpace.z);
            Vector3 _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace) +
                                            _vec3Offset;
            baseItemObj.transform.position = _vec3TargetWorldSpace;
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// 保存场景数据
    /// </summary>
    public void SaveData()
    {
        // Pushes a full scene snapshot onto the step record stack.
        RecordStepManager.AddLastStack(SaveManager.SaveSceneData(null, null));
    }

    void ResetData()
    {
        if (!needReset)
        {
            return;
        }
        // IK is reset only on objects that carry IKSolverFullBodyControl; other objects pass
        // through unchanged.
        if (itemObj.GetComponent<IKSolverFullBodyControl>())
        {
            itemObj.GetComponent<IKSolverFullBodyControl>().ResetIk();
        }
        if (itemObj.GetComponent<IKSolverFullBodyControl>())
        {
            controller.iKController.ResetFullIKNode(itemObj.GetComponent<IKSolverFullBodyControl>());
        }
    }
}
