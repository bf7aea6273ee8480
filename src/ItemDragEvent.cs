/*
 * Turns a drag that starts on an asset button into a new scene item. OnBeginDrag clears the
 * current selection and calls CreateItem, which gets an instance from controller.objectPool,
 * through AllocateAB when resourcePath is set. CreateItem hands that instance to SetItemGo and
 * GetItem for placement and setup. OnDrag and OnEndDrag then raycast from the mouse against the
 * ItemModule layer to rest the item on a wall or floor, and OnEndDrag selects it and adds a
 * TransformCommand to controller.commandManager. The three drag handlers share mItemGo and
 * mBaseItem, so they rely on OnBeginDrag running first in each drag; hovering the button shows a
 * preview panel.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MVCS;

public class ItemDragEvent : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, ISaveData, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// When true, SetItemGo resets a new item's IK, and GetItem calls ResetData to restore its IK
    /// nodes and wall picture; it defaults to true.
    /// </summary>
    [HideInInspector]
    public bool needReset = true;
    /// <summary>
    /// CreateItem invokes this with whatever is in mItemGo once allocation returns, which is null
    /// if AllocateAB has not called SetItemGo by then.
    /// </summary>
    public Action<GameObject> onCreated;
    /// <summary>
    /// Each of these fires first in its drag handler, before the UILock and dimension checks, so
    /// listeners hear every drag even when no item is created.
    /// </summary>
    public Action onBeginDrag;
    public Action onDrag;
    public Action onEndDrag;
    /// <summary>
    /// Pool key for Allocate; on the AllocateAB path only the part after the last '/' is passed,
    /// e.g. "props/chair" gives "chair".
    /// </summary>
    public string mItemAssetName;
    /// <summary>
    /// Chooses the category label SetItemGo sends to controller.userBehavior; any type other than
    /// the three handled there sends nothing.
    /// </summary>
    public EnumController.AssetType type;
    /// <summary>
    /// Logged with userBehavior and shown as the preview panel text.
    /// </summary>
    public string Name;
    /// <summary>
    /// Picture path ResetData loads into a Wall component; null leaves the wall as it is.
    /// </summary>
    public string loadPath;
    /// <summary>
    /// A non-null value sends CreateItem down the AllocateAB path, which also uses urlPath.
    /// </summary>
    public string resourcePath;
    public string urlPath;

    /// <summary>
    /// Item made by the current drag; OnDrag and OnEndDrag return early while it is null.
    /// </summary>
    private GameObject mItemGo;
    /// <summary>
    /// Reassigned by GetItem, ShowSelectItemOutline and SetSelectItem, so after SetSelectItem it
    /// refers to the selected item's ItemStatesControl.
    /// </summary>
    private ItemStatesControl mBaseItem;                                    //物体状态脚本
    private int layerMask;
    private ControllerManager controller;

    void Awake()
    {
        // Fetched in Awake so it is available before any pointer event arrives.
        controller = Singleton<ControllerManager>.Instance;
    }
    void Start()
    {
        // Single-bit mask for the ItemModule layer; if that layer is not defined, NameToLayer
        // returns -1 and the shift gives bit 31.
        layerMask = 1 << LayerMask.NameToLayer("ItemModule");
    }
    #region UI拖拽创建物体

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null)
        {
            onBeginDrag();
        }
        // An active child named UILock marks the asset as locked, and locked assets go to
        // DredgeUpdateVip instead of creating an item; a missing UILock child throws.
        if (!transform.Find("UILock").gameObject.activeSelf)
        {
            if (PublicAttribute.mDimension != EnumController.Dimension.THREE) //如果不是在电影模式不可以点素材
            {
                return;
            }
            // Deselects the current item before making the new one: floors are simply dropped,
            // characters are switched off through CharacterItem, and other items through the
            // ItemStatesControl in their children, with the effect popup closed for Effect items.
            if (controller.allItemControl.SelectItemGo != null)
            {
                if (controller.allItemControl.SelectItemGo.tag == "Floor")
                {
                    controller.allItemControl.SelectItemGo = null;
                }
                else if (controller.allItemControl.SelectItemGo.tag == "Charactor")
                {
                    controller.allItemControl.SelectItemGo.GetComponent<CharacterItem>().CanMove = false;
                    controller.allItemControl.SelectItemGo.GetComponent<CharacterItem>().CanDrag = false;
                    controller.allItemControl.SelectItemGo.GetComponent<CharacterItem>().IsSelect = false;
                    controller.view.popupWindow.IsCustomAction(false);
                }
                else
                {
                    if (controller.allItemControl.SelectItemGo.tag == "Effect")
                    {
                        controller.view.popupWindow.isEffect(false);
                    }
                    controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>().CanMove = false;
                    controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>().CanDrag = false;
                    controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>().IsSelect = false;
                }
                // Clears outlines and the multi-selection list after the per-type flags, so no old
                // highlight carries over to the new item.
                controller.allItemControl.EnabledOutline(false);
                controller.allItemControl.SelectItemGo = null;
                controller.allItemControl.ItemListOutline(false);
                controller.allItemControl.NewMomentCtrlSelectItems.Clear();
            }
            // EnabledOutline(false) runs after CreateItem, so it follows the outline request
            // GetItem makes for the new item.
            CreateItem();
            controller.allItemControl.EnabledOutline(false);
        }
        else
        {
            controller.personalCenter.DredgeUpdateVip("素材");
        }
    }

    /// <summary>
    /// 拖拽中
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag();
        }
        if (!transform.Find("UILock").gameObject.activeSelf)
        {
            if (PublicAttribute.mDimension != EnumController.Dimension.THREE) //如果不是在电影模式不可以点素材
            {
                return;
            }
            // There is nothing to move until CreateItem has stored an item.
            if (!mItemGo)
                return;
            // Keeps the outline on while dragging: characters use CharacterItem, others the
            // ItemStatesControl in their children, and an item with neither gets no outline.
            if (mItemGo.tag == "Charactor")
            {
                mItemGo.GetComponent<CharacterItem>().EnabledOutline(true);
            }
            else if (mItemGo.GetComponentInChildren<MVCS.ItemStatesControl>())
            {
                mItemGo.GetComponentInChildren<ItemStatesControl>().ShowOrHideOutline(true);
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Casts up to 500 units against the ItemModule layer only; on a miss the item keeps
            // its last position for this frame.
            if (Physics.Raycast(ray, out hit, 500f, layerMask))     //如果在拖拽中碰到地面或者墙壁
            {
                GameObject hitObj = hit.transform.gameObject;
                Vector3 hitPos = hit.point;
                // A wall hit is flattened to y 0 and then stepped back along the camera's forward
                // vector: a hit at (3, 1.5, 10) with forward (0, -0.6, 0.8) gives (3, 0.6, 9.2).
                if (hitObj.tag == "Wall")         //碰到墙
                {
                    Vector3 forwardVe = Camera.main.transform.forward;
                    hitPos.y = 0.0f;
                    mItemGo.transform.position = hitPos - forwardVe;
                }
                else if (hitObj.tag == "Floor")//碰到地板
                {
                    mItemGo.transform.position = hitPos;
                    // Items tagged uiselect are raised by half their RectTransform height; with
                    // the 5 by 5 size from GetItem, a floor hit at y 0 puts them at y 2.5. A
                    // uiselect item without a RectTransform throws here.
                    if (mItemGo.transform.tag == "uiselect")             //碰到地面
                    {
                        RectTransform sizeChange = mItemGo.transform as RectTransform;
                        float posYfloat = sizeChange.sizeDelta.y / 2f;
                        hitPos.y += posYfloat;
                        mItemGo.transform.position = hitPos;
                    }
                }
            }
            // Runs on every drag event, hit or miss, handing the item's transform to
            // floatingWindow before PositionLimit.
            controller.floatingWindow.mTrans = mItemGo.transform;
            controller.floatingWindow.PositionLimit();
        }
        else
        {
            controller.personalCenter.DredgeUpdateVip("素材");
        }
    }

    /// <summary>
    /// 结束拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null)
        {
            onEndDrag();
        }
        if (!transform.Find("UILock").gameObject.activeSelf)
        {
            if (PublicAttribute.mDimension != EnumController.Dimension.THREE) //如果不是在电影模式不可以点素材
            {
                return;
            }
            if (!mItemGo)
                return;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Placement matches OnDrag, so the drop point equals the last drag frame; unlike
            // OnDrag, a miss keeps x and z and sets y to 0.
            if (Physics.Raycast(ray, out hit, 500f, layerMask))     //如果在拖拽中碰到地面或者墙壁
            {
                GameObject hitObj = hit.transform.gameObject;
                if (hitObj.tag == "Wall")         //碰到墙
                {
                    Vector3 hitPos = hit.point;
                    hitPos.y = 0.0f;
                    Vector3 forwardVe = Camera.main.transform.forward;
                    mItemGo.transform.position = hitPos - forwardVe;
                }
                else if (hitObj.tag == "Floor")//碰到地板
                {
                    Vector3 hitPos = hit.point;
                    mItemGo.transform.position = hitPos;
                    if (mItemGo.transform.tag == "uiselect")             //碰到地面
                    {
                        RectTransform sizeChange = mItemGo.transform as RectTransform;
                        float posYfloat = sizeChange.sizeDelta.y / 2f;
                        hitPos.y += posYfloat;
                        mItemGo.transform.position = hitPos;
                    }
                }
            }
            else        //鼠标碰不到任何东西，按照默认0点
            {
                mItemGo.transform.position = new Vector3(mItemGo.transform.position.x, 0, mItemGo.transform.position.z);
            }
            // Turns NeedRecord and CanMove back on after GetItem cleared them; this has to happen
            // before SetSelectItem reassigns mBaseItem.
            if (mBaseItem)
            {
                mBaseItem.NeedRecord = true;
                mBaseItem.CanMove = true;
            }
            Debug.Log("拖拽完" + mItemGo.name + "位置" + mItemGo.transform.position);

            // Makes the dropped item the selection; for Effect items SelectItemGo becomes their
            // ItemStatesControl child, and that is the transform the command below reads.
            SetSelectItem(mItemGo);
            controller.allItemControl.EnabledOutline(true);
            // A child named Trigger is switched on only once the item has been dropped.
            if (mItemGo.transform.Find("Trigger"))
            {
                mItemGo.transform.Find("Trigger").gameObject.SetActive(true);
            }
            // Records the selection's current position, local rotation and scale as a command;
            // GetNowTransform is called once for each value, on the same selected transform.
            TransformCommand tf = new TransformCommand(controller.controllerCommon.GetNowTransform (controller.allItemControl.SelectItemGo.transform), controller.controllerCommon.GetNowTransform ( controller.allItemControl.SelectItemGo.transform).position,
                controller.controllerCommon.GetNowTransform(controller.allItemControl.SelectItemGo.transform).localRotation, controller.controllerCommon.GetNowTransform(controller.allItemControl.SelectItemGo.transform).localScale, null);
            tf.DestoryTras();
            controller.commandManager.AddCommand(tf);
            controller.view.skyBox.ItemDragAdd(mItemGo);
        }
        else
        {
            controller.personalCenter.DredgeUpdateVip("素材"); ;
        }
    }

    /// <summary>
    /// 创建物体
    /// </summary>
    void CreateItem()
    {
        #region 用AssetBundle时候用的
        // mItemGo is cleared first, so on this path it stays null until the AllocateAB callback
        // SetItemGo stores the instance.
        if (resourcePath != null)
        {
            mItemGo = null;
            // The short name is the last '/' segment, e.g. "chars/hero" gives "hero".
            controller.objectPool.AllocateAB(mItemAssetName.Split('/')[mItemAssetName.Split('/').Length - 1], resourcePath, urlPath, SetItemGo);
        }
        else
        {
            // The plain pool path calls SetItemGo directly, so mItemGo is set before onCreated
            // runs.
            mItemGo = controller.objectPool.Allocate(mItemAssetName);
            SetItemGo(mItemGo);
        }
        #endregion
        if (onCreated != null)
        {
            onCreated(mItemGo);
        }
    }

    /// <summary>
    /// Shared end point of both allocation paths: it stores and places the item, logs the asset
    /// category, and passes popup mode 0 for characters, 2 for uiselect items and 1 for everything
    /// else.
    /// </summary>
    void SetItemGo(GameObject itemGo)
    {
        mItemGo = itemGo;
        // Only items with IKSolverFullBodyControl get their IK reset, and only while needReset is
        // true.
        if (needReset && itemGo.GetComponent<IKSolverFullBodyControl>())
        {
            itemGo.GetComponent<IKSolverFullBodyControl>().ResetIk();
        }
        GetItem(itemGo);
        //收集用户行为数据
        if (type == EnumController.AssetType.Charactor)
        {
            controller.userBehavior.SceneMaterial("人物素材", Name, "-");
        }
        else if (type == EnumController.AssetType.OutsideView)
        {
            controller.userBehavior.SceneMaterial("道具素材", Name, "-");
        }
        else if (type == EnumController.AssetType.InsideView)
        {
            controller.userBehavior.SceneMaterial("场景素材", Name, "-");
        }
        //弹出特效界面.
        if (itemGo.tag == "Charactor")
        {
            controller.view.popupWindow.IsCustomAction(0);
        }
        else if (itemGo.tag == "uiselect")
        {
            controller.view.popupWindow.IsCustomAction(2);
        }
        else
        {
            controller.view.popupWindow.IsCustomAction(1);
        }
    }

    /// <summary>
    /// 获得物体
    /// </summary>
    /// <param name="mItemGo">Mi item go.</param>
    void GetItem(GameObject mItemGo)
    {
        //控制物体创建位置
        mItemGo.transform.position = Camera.main.transform.position + Camera.main.transform.right * 5f;
        // Spawns 5 units to the camera's right, then drops to y 0: a camera at (0, 3, -10) facing
        // +z gives (5, 0, -10).
        Vector3 vPos = mItemGo.transform.position;
        vPos.y = 0f;
        Vector3 vRot = mItemGo.transform.eulerAngles;
        // Characters and ordinary items get the camera's yaw minus 180. uiselect items take the
        // camera's yaw with x and z zeroed, lose their texture and are sized 5 by 5.
        if (mItemGo.transform.tag == "Charactor")
        {
            vRot.y = Camera.main.transform.eulerAngles.y - 180f;
        }
        else if (mItemGo.transform.tag == "uiselect")
        {
            vRot.x = 0;
            vRot.y = Camera.main.transform.eulerAngles.y;
            vRot.z = 0;
            mItemGo.GetComponent<RawImage>().texture = null;
            mItemGo.GetComponent<RectTransform>().sizeDelta = new Vector2(5f, 5f);
        }
        else
        {
            vRot.y = Camera.main.transform.eulerAngles.y - 180f;
        }
        mItemGo.transform.eulerAngles = vRot;
        mItemGo.transform.position = vPos;
        Debug.Log("物体生成位置" + mItemGo.transform.position);

        //默认不能移动
        mBaseItem = mItemGo.GetComponentInChildren<ItemStatesControl>();
        // ResetData reads the field mItemGo, which SetItemGo set to this same object before
        // calling GetItem.
        if (needReset)
        {
            ResetData();
        }
        // A new item can't move or be recorded until OnEndDrag turns both flags back on.
        if (mBaseItem)
        {
            mBaseItem.NeedRecord = false;
            mBaseItem.CanMove = false;
        }

        //物体状态设置
        if (!mItemGo)
            return;
        // Here mItemGo is the parameter, which hides the field of the same name.
        ShowSelectItemOutline(mItemGo);
    }

    /// <summary>
    /// ISaveData member: pushes the result of SaveManager.SaveSceneData onto RecordStepManager's
    /// last stack.
    /// </summary>
    public void SaveData()
    {
        RecordStepManager.AddLastStack(SaveManager.SaveSceneData(null, null));
    }

    /// <summary>
    /// 重置初始化数据
    /// </summary>
    private void ResetData()
    {
        // Each reset is skipped for items without the matching component, and a null loadPath
        // leaves a wall's picture unchanged.
        if (mItemGo.GetComponent<IKSolverFullBodyControl>())
        {
            controller.iKController.ResetFullIKNode(mItemGo.GetComponent<IKSolverFullBodyControl>());
        }
        //墙壁设置成上次贴图
        if (mItemGo.GetComponent<Wall>() && loadPath != null)
        {
            mItemGo.GetComponent<Wall>().LoadPicture(loadPath);
        }
    }
    #endregion

    #region 点击物体
    /// <summary>
    /// 显示物体高亮并设为选中
    /// </summary>
    /// <param name="item"></param>
    public void ShowSelectItemOutline(GameObject item)
    {
        // Marks the item selected and draggable and outlines it; an item with no ItemStatesControl
        // in its children is left untouched.
        if (item && item.GetComponentInChildren<ItemStatesControl>() != null)
        {
            mBaseItem = item.GetComponentInChildren<ItemStatesControl>();
            mBaseItem.IsSelect = true;
            mBaseItem.CanDrag = true;
            controller.allItemControl.EnabledOutline(mBaseItem.gameObject, true, true);
        }
    }


    /// <summary>
    /// 设置选择物体
    /// </summary>
    /// <param name="item"></param>
    public void SetSelectItem(GameObject item)
    {
        // Selecting the item that is already selected skips this reset, so its flags stay as they
        // are.
        if (controller.allItemControl.SelectItemGo != null && controller.allItemControl.SelectItemGo != item)//如果之前选择过物体且选择的物体不是自己
        {
            if (controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>())//,就把状态归零
            {
                mBaseItem = controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>();
                if (mBaseItem.GetComponentInChildren<cakeslice.Outline>() != null)         //有高亮
                {
                    controller.allItemControl.EnabledOutline(mBaseItem.gameObject, false, true);
                }
                mBaseItem.IsSelect = false;                         //状态归零
                mBaseItem.CanDrag = false;
                mBaseItem.CanMove = false;
            }
            Debug.Log("拖拽结束,上一个物体高亮取下");
        }
        controller.allItemControl.SelectItemGo = item;

        // An Effect item must have an ItemStatesControl child, which then replaces it as
        // SelectItemGo; without one, the .gameObject access throws.
        if (item.tag == "Effect")
        {
            controller.allItemControl.SelectItemGo = item.GetComponentInChildren<ItemStatesControl>().gameObject;
            controller.view.popupWindow.isEffect(true);
        }
        else
        {
            controller.view.popupWindow.isEffect(false);
        }
        // Switches both allitemControl and the global PublicAttribute to item mode; for characters
        // it also points CharacterType and the IK controller at this item.
        controller.allItemControl.isEnterCtrl = true;
        if (item.GetComponent<CharacterItem>())
        {
            controller.allItemControl.CharacterType = item.GetComponent<CharacterItem>();
            controller.iKController.ikSolver = item.GetComponent<IKSolverFullBodyControl>();
        }
        controller.allItemControl.nowOperatingType = EnumController.OperatingType.Item;
        PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
        // From here on mBaseItem refers to the newly selected item, so later changes to it affect
        // that item, not the one selected before.
        mBaseItem = controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>();
        if (mBaseItem)
        {
            if (mBaseItem.GetComponentInChildren<cakeslice.Outline>() != null)         //控权高亮进行新的高亮
            {
                controller.allItemControl.EnabledOutline(mBaseItem.gameObject, true, true);
            }
            mBaseItem.CanDrag = true;
        }
    }
    #endregion

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The preview panel is optional: without ShowItemMiniImagePanel under rightPanelCanvas
        // hovering does nothing, and with it the button's own Image sprite and Name are copied in.
        if (controller.view.rightPanelCanvas.transform.Find("ShowItemMiniImagePanel"))
        {
            controller.view.rightPanelCanvas.transform.Find("ShowItemMiniImagePanel").gameObject.SetActive(true);
            Sprite img = this.gameObject.transform.GetComponent<Image>().sprite;
            controller.view.rightPanelCanvas.transform.Find("ShowItemMiniImagePanel/Image").GetComponent<Image>().sprite = img;
            controller.view.rightPanelCanvas.transform.Find("ShowItemMiniImagePanel/Description/Text").GetComponent<Text>().text = Name;
        }
    }
    void Update()
    {
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Hides the same panel on exit and leaves its sprite and text for the next hover.
        if (controller.view.rightPanelCanvas.transform.Find("ShowItemMiniImagePanel"))
        {
            controller.view.rightPanelCanvas.transform.Find("ShowItemMiniImagePanel").gameObject.SetActive(false);
        }
    }
}
