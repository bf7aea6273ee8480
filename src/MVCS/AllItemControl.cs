/*
 * Drives item selection in the scene once per frame: it shows a delayed hover tip over characters,
 * turns left clicks into single or Ctrl multi-selection, and locks or unlocks movement of the
 * selection by search state. Clicks are raycast against the Default and ItemModule layers, and
 * each hit is resolved to a character root or to an object carrying ItemStatesControl. The code
 * then updates outlines, drag/move/select flags, popup and panel UI, and the shared
 * PublicAttribute.mOperatingType. Objects grouped in rightClickCommon.bindDic are selected as
 * whole groups. Multi-selected objects are reparented under AmomentGamePartent, which is placed at
 * their average position. Esc, Delete and Ctrl release feed commandManager.
 */
namespace MVCS
{

    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>   场景控制器 -> 选中物体后 Item  模块 脚本.  </summary>
    public class AllItemControl
    {
        //控制器管理器
        private ControllerManager controller;

        /// <summary>
        /// Set by CheckItem to the CharacterItem of the last clicked character.
        /// UpdateActionFaceView and ClickPersonChange read it to pick the face category.
        /// </summary>
        private CharacterItem charactertype;
        /// <summary>
        /// Written at the end of ClickPersonChange, so the next call can compare the previously
        /// handled character type with charactertype.
        /// </summary>
        private CharacterItem selectCharacterType;

        //单选的物体
        [HideInInspector]
        private GameObject selectItemGo;

        /// <summary>
        /// Last character for which SelectType refreshed the action and face buttons. It is set to
        /// null whenever the selection is not a character, so selecting that same character again
        /// refreshes once more.
        /// </summary>
        private GameObject preSelectObj;
        /// <summary>
        /// Usually the ItemStatesControl of the current selection. The bind-group helpers and
        /// IsSearchItem also use it as a scratch variable, so after they run it can hold the last
        /// group member they touched.
        /// </summary>
        private ItemStatesControl mItem;
        public CharacterItem characterItem;
        public EnumController.OperatingType nowOperatingType;
        /// <summary>
        /// Collider object hit by the most recent single click that resolved to an item.
        /// </summary>
        private GameObject selectedItem;
        /// <summary>
        /// True from LeftControl key-down until key-up. While set, SelectType sends clicks to
        /// MultipleChoice instead of RadioItem, and Delete is ignored.
        /// </summary>
        private bool isPressCtrl;
        /// <summary>
        /// Shift binds tighter than bitwise or, so this is the union of both layer bits. For
        /// example, if Default were layer 0 and ItemModule layer 8, the mask would be 1 | 256 =
        /// 257.
        /// </summary>
        int layerMask = 1 << LayerMask.NameToLayer("Default") | (1 << LayerMask.NameToLayer("ItemModule"));
        /// <summary>
        /// When false, both the single and the Ctrl click paths skip their raycast selection, while
        /// focus-depth picking still runs.
        /// </summary>
        [HideInInspector]
        public bool CanSelect = true;
        //多选的物体集合
        [HideInInspector]
        public List<GameObject> CtrlSelectItems = new List<GameObject>();
        //新的一帧物体数量集合
        [HideInInspector]
        public List<GameObject> NewMomentCtrlSelectItems = new List<GameObject>();
        //新的一帧物体集合
        [HideInInspector]
        public List<GameObject> AMonentGameList = new List<GameObject>();
        //新建一个集合
        [HideInInspector]
        public Dictionary<int, Transform> MultiSelectIndex = new Dictionary<int, Transform>();
        /// <summary>
        /// Mirrors SelectItemGo whenever a click resolves to an item, in both CheckItem and
        /// CheckItems.
        /// </summary>
        [HideInInspector]
        public GameObject m_NowSelectItem;
        //记录显示提示的时间
        private float showtime;
        //鼠标是否悬浮在人物模型上面
        private bool ismove;
        //项目标记
        public bool IsMoveFlag;
        /// <summary>
        /// IsMoveFlag and IsChangeRotation are only cleared here, after AddCommands records a
        /// transform command. Until then, SelectItemGoIsChange keeps reporting a change.
        /// </summary>
        public bool IsChangeRotation;
        /// <summary>
        /// Returned unchanged by SelectAllItem.
        /// </summary>
        public bool IsSelectAllItem;
        /// <summary>
        /// Starts true and is flipped to false by the first ClickPersonChange call. No shown code
        /// sets it back to true.
        /// </summary>
        private bool isFirstSelect = true;

        /// <summary>
        /// Caches the ControllerManager singleton. All views, input, pools and commands used below
        /// are reached through it.
        /// </summary>
        public AllItemControl()
        {
            controller = Singleton<ControllerManager>.Instance;
        }

        //人物类型
        public CharacterItem CharacterType
        {
            get
            {
                return charactertype;
            }

            set
            {
                charactertype = value;
            }
        }

        //人物类型
        public CharacterItem mSelectCharacterItem
        {
            get
            {
                return selectCharacterType;
            }

            set
            {
                selectCharacterType = value;
            }
        }
        /// <summary>
        /// Plain accessor for the single selection. CheckItem and CheckItems write it, and
        /// ResetItem clears it.
        /// </summary>
        public GameObject SelectItemGo
        {
            get
            {
                return selectItemGo;
            }

            set
            {
                selectItemGo = value;
            }
        }
        /// <summary>
        /// Exposes mItem. Callers should keep in mind that the bind-group helpers overwrite it
        /// while iterating.
        /// </summary>
        public ItemStatesControl Item
        {
            get { return mItem; }
            set { mItem = value; }
        }

        //ControlKey
        public bool isEnterCtrl { get; set; }
        #region unity方法

        /// <summary>
        /// This class is not a component, so its owner must call Update every frame. The order
        /// matters: the tip runs first, SelectType may change selectItemGo, and then IsSearchItem
        /// applies the search lock to whatever is selected after that.
        /// </summary>
        public void Update()
        {
            // In interactive mode none of the tip, selection or search handling runs, so the
            // selection and tip stay exactly as they were.
            if (PublicAttribute.mOperatingType == EnumController.OperatingType.InInteractive)
            {
                return;
            }
            RayGetPeopleSetTip();
            SelectType();
            IsSearchItem();
        }
        #endregion
        //射线打人物设置提示
        public void RayGetPeopleSetTip()
        {
            // The tip only works in Item mode. Every other mode hides it and clears ismove in the
            // else branch.
            if (PublicAttribute.mOperatingType == EnumController.OperatingType.Item)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // On a miss, showtime is neither advanced nor reset. Hovering empty space keeps
                // the accumulated time.
                if (Physics.Raycast(ray, out RaycastHit hitInfo, Mathf.Infinity, layerMask))
                {
                    // The hit collider's transform is passed through
                    // controllerCommon.GetNowTransform, and CharacterItem is looked up on the
                    // object it returns.
                    CharacterItem CharacterNowItem = controller.controllerCommon.GetNowTransform(hitInfo.collider.gameObject.transform).gameObject.GetComponent<CharacterItem>();
                    //判断是不是人物
                    if (CharacterNowItem)
                    {
                        ismove = true;
                    }
                    else
                    {
                        ismove = false;
                    }
                    // Hovering anything that is not a character restarts the timer and hides the
                    // tip.
                    if (ismove == false)
                    {
                        showtime = 0;
                        controller.view.hintCanvas.transform.Find("PeopleHouseTip").gameObject.SetActive(false);
                    }
                    if (ismove == true)
                    {
                        //开启了就开始计时
                        showtime += Time.deltaTime;
                        // The tip appears only once continuous hovering exceeds
                        // PublicAttribute.PeopleShowTime seconds. It is then repositioned every
                        // frame to follow the cursor.
                        if (showtime > PublicAttribute.PeopleShowTime)
                        {
                            // Assumes every character object also carries WonmanClothes, since
                            // menType is read from it unconditionally.
                            var _characterItem = CharacterNowItem.GetComponent<WonmanClothes>();
                            controller.view.hintCanvas.transform.Find("PeopleHouseTip").gameObject.SetActive(true);
                            // ViceMan and Baby characters get the ViceImage variant, and all
                            // others get Image. Exactly one of the two children is active.
                            if (_characterItem.menType == MenType.ViceMan || CharacterNowItem.mCharacterType == EnumController.CharacterType.Baby)
                            {
                                controller.view.hintCanvas.transform.Find("PeopleHouseTip/ViceImage").gameObject.SetActive(true);
                                controller.view.hintCanvas.transform.Find("PeopleHouseTip/Image").gameObject.SetActive(false);
                            }
                            else
                            {
                                controller.view.hintCanvas.transform.Find("PeopleHouseTip/ViceImage").gameObject.SetActive(false);
                                controller.view.hintCanvas.transform.Find("PeopleHouseTip/Image").gameObject.SetActive(true);

                            }
                            // The tip is placed 30 pixels below the cursor in screen space.
                            controller.view.hintCanvas.transform.Find("PeopleHouseTip").gameObject.transform.position = Input.mousePosition + new Vector3(0, -30, 0);
                        }

                        // The tip is hidden after 5 seconds of total hover, and the timer
                        // restarts. For example, with PeopleShowTime = 1, the tip shows from about
                        // 1 s to 5 s, disappears, and comes back roughly 1 s later if the cursor
                        // stays on the character.
                        if (showtime > 5)
                        {
                            controller.view.hintCanvas.transform.Find("PeopleHouseTip").gameObject.SetActive(false);
                            ismove = false;
                            showtime = 0;
                        }

                    }
                }
                // Pointing at UI always hides the tip, even if the ray also hits a character
                // behind it.
                if (SingleClickUGUI())
                {
                    controller.view.hintCanvas.transform.Find("PeopleHouseTip").gameObject.SetActive(false);
                    ismove = false;
                }

            }
            else
            {
                ismove = false;
                controller.view.hintCanvas.transform.Find("PeopleHouseTip").gameObject.SetActive(false);
            }


        }
        /// <summary>
        /// Runs every frame. While PublicAttribute.isSearch is set, the selection's
        /// ItemStatesControl gets CanMove = false; otherwise it gets true. Leaving search mode
        /// therefore re-enables movement on the next frame. Both branches also repoint mItem at the
        /// selection's component.
        /// </summary>
        private void IsSearchItem()
        {
            if (PublicAttribute.isSearch)
            {
                if (selectItemGo != null)
                {
                    if (selectItemGo.GetComponentInChildren<ItemStatesControl>())
                    {
                        mItem = selectItemGo.GetComponentInChildren<ItemStatesControl>();
                        mItem.CanMove = false;
                    }
                }
            }
            else
            {
                if (selectItemGo != null)
                {
                    if (selectItemGo.GetComponentInChildren<ItemStatesControl>())
                    {
                        mItem = selectItemGo.GetComponentInChildren<ItemStatesControl>();
                        mItem.CanMove = true;
                    }
                }
            }
        }

        //选择多选或者单选
        public void SelectType()
        {
            //按键盘 表示 多选状态
            if (Input.GetKeyDown(KeyCode.LeftControl))
            {
                // Ctrl key-down starts multi-select mode and makes sure the group parent object is
                // active before anything gets reparented under it.
                isPressCtrl = true;
                if (controller.AmomentGamePartent.activeSelf == false)
                {
                    controller.AmomentGamePartent.Show();
                }
            }


            //非多选状态下 按下键盘 则切换 人物 表情 动作面板
            if (selectItemGo != null)
            {
                //选择人物更新表情动作
                if (selectItemGo.tag.Equals("Charactor"))
                {
                    // The action/face refresh runs only when a different character becomes
                    // selected, not every frame.
                    if (preSelectObj != selectItemGo)
                    {
                        preSelectObj = selectItemGo;
                        // Ordinary characters enable face, action and the action tree. A ViceMan
                        // enables only the action button.
                        if ((selectItemGo.GetComponent<WonmanClothes>().menType != MenType.ViceMan))
                        {
                            ActionFaceBtnStatus(true, true, true);
                        }
                        else
                        {
                            ActionFaceBtnStatus(false, true, false);
                        }

                        // Repopulates whichever of the action or face panels is currently open for
                        // the new character.
                        UpdateActionFaceView();
                    }
                }
                else
                {
                    // Any non-character selection, or no selection, disables both buttons and the
                    // action tree. ActionFaceBtnStatus only writes values that actually change.
                    ActionFaceBtnStatus(false, false, false);
                    preSelectObj = null;
                }
            }
            else
            {
                ActionFaceBtnStatus(false, false, false);
                preSelectObj = null;
            }

            //按下Esc 重置选中的物体
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Esc drops both the single selection and the whole multi-selection.
                ResetSelectItems();
            }
            //  松开 表示多选状态结束
            if (Input.GetKeyUp(KeyCode.LeftControl))
            {
                // Releasing Ctrl records a TransformCommand for the multi-selection only when at
                // least two objects were gathered.
                if (CtrlSelectItems.Count > 1)
                {
                    Debug.Log("添加临时多选命令");
                    TransformCommand mCommand = new TransformCommand(CtrlSelectItems);
                    controller.commandManager.AddCommand(mCommand);
                }
                // Clicks in later frames go back to single-select handling.
                isPressCtrl = false;
            }
            if (isPressCtrl)
            {
                MultipleChoice();
            }
            else
            {
                // Delete is handled before RadioItem, so it acts on the selection as it stood
                // before this frame's click.
                if (controller.inputControl.Del)
                {
                    DelItem();
                }
                RadioItem();
            }
        }
        //重置 选中的物体
        public void ResetSelectItems()
        {
            // The single selection is cleared first. ItemListOutline(false) then unhighlights and
            // empties CtrlSelectItems, and finally NewMomentCtrlSelectItems is emptied.
            // MultiSelectIndex is left untouched.
            ResetItem();
            //控制焦点显示
            ItemListOutline(false);
            NewMomentCtrlSelectItems.Clear();
        }
        //位置拖拽 有位置限制
        private void DorMove()
        {
            // Dragging is refused with no selection, in CustomAction mode, for floor objects,
            // without an ItemStatesControl, or when the item forbids dragging.
            if (!selectItemGo || PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction)
            {
                return;
            }
            if (selectItemGo.tag == "Floor" || !mItem)
            {
                return;
            }
            //物体如果不能够拖拽 直接返回
            if (!mItem.CanDrag)
            {
                return;
            }

            //保证最下角
            controller.floatingWindow.PositionLimit();

            // 将鼠标点转为射线
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            //检测射线是否碰撞
            if (Physics.Raycast(ray, out RaycastHit hitInfo, 500, layerMask))
            {
                // 获取鼠标点到的物体游戏物体
                GameObject go = hitInfo.transform.gameObject;

                //在墙面的一片区域将物体位置调整到捕获到的点的位置
                Vector3 hitPos = hitInfo.point;
                // On a wall, the hit point has its Y zeroed and is pulled back one unit along the
                // camera's forward vector. For example, a hit at (2, 1.5, 5) with forward (0, 0,
                // 1) places the object at (2, 0, 4).
                if (go.tag == "Wall")
                {

                    Vector3 wallNormalVec = Camera.main.transform.forward;
                    //照片墙Y坐标Bug 修复
                    hitPos.y = 0;

                    //选中物体的世界位置设置为火边的点位置
                    selectItemGo.transform.position = hitPos - wallNormalVec;

                }
                else if (go.tag == "Floor")
                {
                    // On the floor, the object goes exactly to the hit point. The ray is capped at
                    // 500 units, unlike the unbounded selection rays.
                    selectItemGo.transform.position = hitPos;
                }

            }

        }

        /// <summary>
        /// Ctrl-mode click handler. It ignores clicks over UI and clicks in Camera or CustomAction
        /// mode, then hands a layer-masked hit to CheckItems.
        /// </summary>
        private void MultipleChoice()
        {
            // After this guard, later IsClickUGUI checks inside CheckItems are always false for
            // this click.
            if (ToolUtils.IsClickUGUI())
            {
                return;
            }
            if (Input.GetMouseButtonDown(0) && PublicAttribute.mOperatingType != EnumController.OperatingType.Camera && PublicAttribute.mOperatingType != EnumController.OperatingType.CustomAction)
            {
                //得到射线
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                //射线物体碰撞信息
                if (Physics.Raycast(ray, out RaycastHit hitInfo, Mathf.Infinity, layerMask) && CanSelect)
                {
                    CheckItems(hitInfo);
                }
            }

        }

        /// <summary>单选多选关键方法 </summary>
        public void RadioItem()
        {
            // Every frame spent in Camera or Unsetectitem mode clears the single selection, its
            // bound group's outlines and the multi-selection. Clicking the floor therefore
            // deselects on the following frame.
            if (PublicAttribute.mOperatingType == EnumController.OperatingType.Camera
                || PublicAttribute.mOperatingType == EnumController.OperatingType.Unsetectitem
)
            {
                //2020.12.3 切换相机和取消选中物品 都会关闭focus。
                if (selectItemGo)
                {
                    // The selection is passed through GetNowTransform before being matched against
                    // bind groups, the same form used when the groups are searched elsewhere.
                    ItemBandEnbableLineHide(controller.controllerCommon.GetNowTransform(selectItemGo.transform).gameObject);
                }
                ResetItem();
                //控制焦点显示
                ItemListOutline(false);
                NewMomentCtrlSelectItems.Clear();
            }

            // When focus-depth picking is on, a left click sets the depth-of-field distance
            // instead of selecting anything. The mode becomes FocusMode even if the ray misses.
            if (Input.GetMouseButtonDown(0) && PublicAttribute.mOperatingType != EnumController.OperatingType.Camera && PublicAttribute.mOperatingType != EnumController.OperatingType.CustomAction && PublicAttribute.isFocusDepth == true)
            {
                PublicAttribute.mOperatingType = EnumController.OperatingType.FocusMode;
                nowOperatingType = EnumController.OperatingType.FocusMode;
                //得到射线
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                //射线物体碰撞信息
                if (Physics.Raycast(ray, out RaycastHit hitInfo, Mathf.Infinity, layerMask))
                {
                    // A focus click over UI switches to UGUI mode. Focus picking is turned off
                    // only if the EventSystem currently has a selected object.
                    if (SingleClickUGUI())
                    {
                        Debug.Log("对焦射线在UGUI");
                        PublicAttribute.mOperatingType = EnumController.OperatingType.UGUI;
                        nowOperatingType = EnumController.OperatingType.UGUI;
                        GameObject obj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                        if (obj)
                        {
                            Debug.Log(obj.name);
                            PublicAttribute.isFocusDepth = false;
                        }
                        return;
                    }
                    Debug.Log("吸附成功");
                    // The distance is measured from the hit object's transform position, not the
                    // exact hit point, to the camera. That value also becomes the foreground
                    // slider's maximum.
                    controller.view.leftPanel.beautify.depthOfFieldDistance = Vector3.Distance(hitInfo.collider.gameObject.transform.position, Camera.main.transform.position);
                    //数值滑条最大值
                    controller.view.leftPanel.Slider_Foreground.maxValue = controller.view.leftPanel.beautify.depthOfFieldDistance;


                }
                // Returns whether or not the ray hit, so no selection can happen while focus-depth
                // picking is active.
                return;
            }

            if (Input.GetMouseButtonDown(0) && PublicAttribute.mOperatingType != EnumController.OperatingType.Camera && PublicAttribute.mOperatingType != EnumController.OperatingType.CustomAction)
            {
                //得到射线
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                //射线物体碰撞信息
                if (Physics.Raycast(ray, out RaycastHit hitInfo, Mathf.Infinity, layerMask) && CanSelect)
                {
                    // Over UI, a hit is still allowed through when the hit object's root is tagged
                    // "uiselect". Otherwise the mode becomes UGUI and the click is dropped.
                    if (SingleClickUGUI() && hitInfo.collider.transform.root.tag != "uiselect")
                    {
                        PublicAttribute.mOperatingType = EnumController.OperatingType.UGUI;
                        return;
                    }
                    if (!(SingleClickUGUI()))
                    {
                        // When not over UI, the mode is restored to the last mode recorded in
                        // nowOperatingType before CheckItem possibly changes it again.
                        PublicAttribute.mOperatingType = nowOperatingType;
                    }
                    CheckItem(hitInfo);
                }
            }

        }


        /// <summary>
        /// 检测是否单击了UGUI铺设的专属射线层
        /// </summary>
        private bool SingleClickUGUI()
        {
            // Returns true whenever the pointer is over UI. As a side effect, focusing one of the
            // three named input fields also unhighlights and empties CtrlSelectItems.
            bool isSelect = IsClickUGUI();
            if (isSelect)
            {
                GameObject gObj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
                if (null != gObj)
                {
                    if (gObj.name == "InputField" || gObj.name == "FaceInputField" || gObj.name == "ActionInputField")
                    {
                        ItemListOutline(false);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 控制选择相关组件的显示与否
        /// </summary>
        /// <param name="isEnabled">toggle是否选中</param>
        public void EnabledOutline(bool isEnabled)
        {
            // Convenience overload for the current selection. It only logs when nothing is
            // selected.
            if (null != SelectItemGo)
            {
                EnabledOutline(SelectItemGo, isEnabled);
            }
            else
            {
                Debug.Log("Error:: SelectItemGo 为空");
            }
        }
        /// <summary>
        /// Shows or hides the transform popup together with the outline unless popWindowVisible is
        /// false, which SetSelectItemsStates uses to leave the popup alone.
        /// </summary>
        public void EnabledOutline(GameObject itenGo, bool isEnabled, bool popWindowVisible = true)
        {
            if (popWindowVisible)
            {
                controller.view.popupWindow.TransCtrl.gameObject.SetActive(isEnabled);
            }
           
            if (itenGo != null)
            {
                // Floor objects never get an outline, and with popWindowVisible they still toggle
                // the popup above.
                if (itenGo.tag == "Floor")
                {
                    return;
                }
                // Characters are outlined through their CharacterItem. This does not stop the
                // ItemStatesControl branch below from also running.
                if (itenGo.tag == "Charactor")
                {
                    itenGo.GetComponent<CharacterItem>().EnabledOutline(isEnabled);
                }
                // The exact runtime type is compared, so only a plain ItemStatesControl, a
                // BGObject or a PictureObjItem gets outlined. Any other subclass found here is
                // left unchanged. GetComponentInChildren also searches the object itself.
                if (itenGo.GetComponentInChildren<ItemStatesControl>())
                {
                    if (itenGo.GetComponentInChildren<ItemStatesControl>().GetType() == typeof(ItemStatesControl))
                    {
                        itenGo.GetComponentInChildren<ItemStatesControl>().ShowOrHideOutline(isEnabled);
                    }

                    if (itenGo.GetComponentInChildren<ItemStatesControl>().GetType() == typeof(BGObject))
                    {
                        itenGo.GetComponentInChildren<BGObject>().ShowOrHideOutline(isEnabled);
                    }
                    if (itenGo.GetComponentInChildren<ItemStatesControl>().GetType() == typeof(PictureObjItem))
                    {
                        itenGo.GetComponentInChildren<PictureObjItem>().SetOutlineVisible(isEnabled);
                    }
                }
            }
        }



        //多射线选择物体的  按键 Ctrl
        private void CheckItems(RaycastHit hitInfo)
        {
            // In Ctrl mode, a click on the ItemModule layer or the floor only sets Unsetectitem.
            // Once Ctrl is released, RadioItem sees that mode and clears the selection.
            if (hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("ItemModule") || hitInfo.collider.gameObject.tag == "Floor")
            {
                nowOperatingType = EnumController.OperatingType.Unsetectitem;
                PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
                return;
            }

            //末物体用来储存上一个选中的物体
            //状态1：末游戏物体不为空的情况下
            if (isEnterCtrl)
            {
                if (selectItemGo)
                {
                    if (ItemIsBind(controller.controllerCommon.GetNowTransform(selectItemGo.transform).gameObject))
                    {
                        ItemIsBandToAdd(controller.controllerCommon.GetNowTransform(selectItemGo.transform).gameObject, NewMomentCtrlSelectItems);
                    }
                }
                if (selectItemGo)
                {
                    if (!ItemIsBind(controller.controllerCommon.GetNowTransform(selectItemGo.transform).gameObject))
                    {
                        if (!CtrlSelectItems.Contains(controller.controllerCommon.GetNowTransform(selectItemGo.transform).gameObject))
                        {
                            CtrlSelectItems.Add(controller.controllerCommon.GetNowTransform(selectItemGo.transform).gameObject);
                        }
                        if (!NewMomentCtrlSelectItems.Contains(controller.controllerCommon.GetNowTransform(selectItemGo.transform).gameObject))
                        {
                            Debug.Log("添加了");
                            NewMomentCtrlSelectItems.Add(controller.controllerCommon.GetNowTransform(selectItemGo.transform).gameObject);
                        }
                    }

                }
            }
            // Cleared here so the earlier single selection is folded in only once per Ctrl
            // session.
            isEnterCtrl = false;

            GameObject currentItem = null;
            // A character hit climbs to the object holding CharacterItem, which also becomes the
            // IK controller's solver target.
            if (hitInfo.transform.tag == "Charactor")
            {
                currentItem = hitInfo.transform.GetComponentInParent<CharacterItem>().gameObject;
                controller.iKController.ikSolver = currentItem.GetComponent<IKSolverFullBodyControl>();
            }

            else if (hitInfo.collider.GetComponent<ItemStatesControl>())
            {
                // For other hits, the collider's own object must carry ItemStatesControl. The
                // chain here simply yields that collider's gameObject.
                currentItem = hitInfo.transform.gameObject.GetComponent<Collider>().gameObject;
            }

            // A hit that resolves to neither kind leaves the lists and selection unchanged.
            if (!currentItem)
            {
                return;
            }

            m_NowSelectItem = currentItem;
            SelectItemGo = currentItem;

            //不是打开弹窗不关闭 则直接关闭
            PublicAttribute.NotShowPopWindow = false;

            // This takes the component on the object itself, while the guard on the next line
            // searches its children as well.
            mItem = selectItemGo.GetComponent<ItemStatesControl>();
            if (selectItemGo.GetComponentInChildren<ItemStatesControl>())
            {
                nowOperatingType = EnumController.OperatingType.Item;
                PublicAttribute.mOperatingType = EnumController.OperatingType.Item;

                //按下的物体是人物 切换UI  使用Items下物体的tag
                if (mItem.tag == "Charactor")
                {
                    Debug.Log("人物");
                    controller.view.popupWindow.IsCustomAction(true);
                    controller.view.popupWindow.isEffect(false);

                    controller.floatingWindow.mTrans = controller.controllerCommon.GetNowTransform(currentItem.transform);
                    controller.floatingWindow.PositionLimit();
                    EnabledOutline(selectItemGo, true);
                    mItem.CanDrag = true;
                    mItem.IsSelect = true;
                    mItem.CanMove = true;
                }

                // Background objects are selected but not outlined, not draggable and not movable,
                // and the transform popup is closed.
                if (mItem.GetType() == typeof(BGObject))
                {
                    Debug.Log("背景 浮窗关闭");
                    controller.view.popupWindow.IsTransWindow(false);

                    EnabledOutline(selectItemGo, false);
                    mItem.CanDrag = false;
                    mItem.IsSelect = true;
                    mItem.CanMove = false;
                }
                // Plain and picture items disable custom actions and show the effect panel only
                // when tagged "Effect". Otherwise they are set up like characters.
                if (mItem.GetType() == typeof(ItemStatesControl) || mItem.GetType() == typeof(PictureObjItem))
                {
                    controller.view.popupWindow.IsCustomAction(false);
                    if (mItem.tag == "Effect")
                    {
                        controller.view.popupWindow.isEffect(true);
                    }
                    else
                    {
                        controller.view.popupWindow.isEffect(false);
                    }
                    controller.floatingWindow.mTrans = controller.controllerCommon.GetNowTransform(currentItem.transform);
                    controller.floatingWindow.PositionLimit();
                    EnabledOutline(selectItemGo, true);
                    mItem.CanDrag = true;
                    mItem.IsSelect = true;
                    mItem.CanMove = true;
                }
            }

            // For a bound object, ItemBandToChange toggles the whole group in both lists. Outlines
            // and flags change only for CtrlSelectItems, because only that call passes true.
            if (!IsClickUGUI() && currentItem && ItemIsBind(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject))
            {
                ItemBandToChange(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject, CtrlSelectItems, true);
                ItemBandToChange(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject, NewMomentCtrlSelectItems);
            }
            //判断是否不是接口点击 不是的话添加到多选的集合里面。
            if (!IsClickUGUI() && currentItem && !ItemIsBind(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject))
            {
                mItem = selectItemGo.GetComponentInChildren<ItemStatesControl>();
                if (mItem)
                {
                    if (!CtrlSelectItems.Contains(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject))
                    {
                        mItem.CanDrag = true;
                        mItem.CanMove = true;
                        mItem.IsSelect = true;
                        EnabledOutline(mItem.gameObject, true);


                        CtrlSelectItems.Add(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject);
                    }
                    else
                    {
                        ResetItems(mItem.gameObject);
                        CtrlSelectItems.Remove(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject);
                    }
                }
                if (NewMomentCtrlSelectItems.Contains(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject))
                {
                    NewMomentCtrlSelectItems.Remove(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject);
                }
                else
                {
                    NewMomentCtrlSelectItems.Add(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject);
                }
            }
            PublicAttribute.isBindMove = false;

        }


        //单射线选择物体的  点击
        private void CheckItem(RaycastHit hitInfo)
        {

            GameObject currentItem = null;
            // Same resolution rules as in CheckItems. A character hit also retargets the IK solver
            // used for gaze tracking.
            if (hitInfo.transform.tag == "Charactor")
            {
                currentItem = hitInfo.transform.GetComponentInParent<CharacterItem>().gameObject;
                //眼神追踪人数显示
                controller.iKController.ikSolver = currentItem.GetComponent<IKSolverFullBodyControl>();
            }
            else if (hitInfo.collider.GetComponent<ItemStatesControl>())
            {
                currentItem = hitInfo.transform.gameObject.GetComponent<Collider>().gameObject;
            }
            // Clicking something other than the current selection resets everything unless the new
            // object is already in CtrlSelectItems. A null result (floor, background) also counts
            // as different and triggers the reset.
            if (selectItemGo != currentItem)
            {
                Debug.Log("切换物体 重置状态");
                if (!controller.allItemControl.CtrlSelectItems.Contains(currentItem))
                {
                    ResetSelectItems();
                    controller.controllerCommon.MouseDragItemEnd();
                }
            }
            //如果碰撞信息层是Item模块那么应该返回
            if (hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("ItemModule") || hitInfo.collider.gameObject.tag == "Floor" || hitInfo.collider.gameObject.tag == "BgPanel")
            {
                PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
                nowOperatingType = EnumController.OperatingType.Unsetectitem;


                controller.view.twoDUIPanel.SetButtonInteractable(false);
                Debug.Log("地板");

                return;
            }


            //赋值选中的物体
            SelectItemGo = currentItem;
            m_NowSelectItem = currentItem;

            //不是打开弹窗不关闭 则直接关闭
            PublicAttribute.NotShowPopWindow = false;

            if (!currentItem)
            {
                controller.view.twoDUIPanel.SetButtonInteractable(false);
                return;
            }
            // Walls enable drag-and-drop while selected, and ResetItem switches it back off.
            Wall wall = currentItem.GetComponent<Wall>();
            if (wall)
            {
                wall.SetDragDrop(true);
            }

            selectedItem = hitInfo.collider.gameObject;
            // For a bound object, every other group member is highlighted and added to
            // CtrlSelectItems. The clicked object itself is highlighted further down.
            if (!IsClickUGUI() && ItemIsBind(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject))
            {
                ItemIsBandToAdd(controller.controllerCommon.GetNowTransform(currentItem.transform).gameObject, CtrlSelectItems, true);
            }

            // The clicked character's CharacterItem becomes CharacterType for the face-panel
            // logic.
            if (currentItem.tag == "Charactor")
            {
                charactertype = currentItem.GetComponent<CharacterItem>();

                //MenType 是副男童 并且当前点开的是表情窗口的话直接切换到动作窗口
                if (currentItem.GetComponent<WonmanClothes>().menType == MenType.ViceMan)
                {
                    // For a ViceMan with the face panel open, invoking the character button
                    // switches to the action panel, because ViceMan has no face options.
                    if (GetFrameItem())
                    {
                        controller.view.rightPanelCanvas.btn_Charactor.onClick.Invoke();
                    }
                }
            }

            if (!PublicAttribute.isBindMove)
            {
                // Regroups the collected NewMomentCtrlSelectItems under AmomentGamePartent unless
                // PublicAttribute.isBindMove is set.
                MonentCtrtPartetPos();
            }

            //设置物体选中状态
            if (selectItemGo.GetComponentInChildren<ItemStatesControl>())
            {
                // An untagged item clicked while the action or face panel is open switches the
                // right panel back through the character button and marks that button selected.
                if (selectItemGo.tag == "Untagged")
                {
                    if (GetActionItem() || GetFrameItem())
                    {
                        controller.view.rightPanelCanvas.btn_Charactor.onClick.Invoke();
                        controller.view.btnGroup.setSelectButton(controller.view.btnCharactor);
                    }
                }
                mItem = selectItemGo.GetComponentInChildren<ItemStatesControl>();
            }
            // For characters, mItem is likewise taken from the children, so it ends up null if no
            // ItemStatesControl exists below the character.
            if (selectItemGo.GetComponentInChildren<CharacterItem>())
            {
                mItem = selectItemGo.GetComponentInChildren<ItemStatesControl>();
            }

            // A found mItem puts the editor in Item mode and enables the 2D buttons. The three
            // type branches below then configure the popup and flags.
            if (mItem)
            {
                controller.view.twoDUIPanel.SetButtonInteractable(true);
                nowOperatingType = EnumController.OperatingType.Item;
                PublicAttribute.mOperatingType = EnumController.OperatingType.Item;

                //按下的物体是人物 切换UI  使用Items下物体的tag
                if (mItem.tag == "Charactor")
                {

                    controller.view.popupWindow.IsCustomAction(true);

                    // Here the floating window is anchored on the clicked object directly, whereas
                    // the Ctrl path anchors it on GetNowTransform of that object.
                    controller.floatingWindow.mTrans = currentItem.transform;
                    controller.floatingWindow.PositionLimit();
                    EnabledOutline(selectItemGo, true);
                    mItem.CanDrag = true;
                    mItem.IsSelect = true;
                    mItem.CanMove = true;
                    controller.view.popupWindow.isEffect(false);


                }
                if (mItem.GetType() == typeof(BGObject))
                {
                    controller.view.popupWindow.IsTransWindow(false);

                    EnabledOutline(selectItemGo, false);
                    mItem.CanDrag = false;
                    mItem.IsSelect = true;
                    mItem.CanMove = false;
                }
                if (mItem.GetType() == typeof(ItemStatesControl) || mItem.GetType() == typeof(PictureObjItem))
                {
                    controller.view.popupWindow.IsCustomAction(false);
                    if (mItem.tag == "Effect")
                    {
                        controller.view.popupWindow.isEffect(true);
                    }
                    else
                    {
                        controller.view.popupWindow.isEffect(false);
                    }
                    controller.floatingWindow.mTrans = currentItem.transform;
                    controller.floatingWindow.PositionLimit();
                    EnabledOutline(selectItemGo, true);
                    mItem.CanDrag = true;
                    mItem.IsSelect = true;
                    mItem.CanMove = true;
                }
            }
            else
            {
                //如果这个物体不存在 正常不应该执行到这里因为在开始的时候就碰撞到如果这个物体有碰撞器没有ItemStatesControl就会直接out
                controller.view.twoDUIPanel.SetButtonInteractable(false);
                nowOperatingType = EnumController.OperatingType.Unsetectitem;
                PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
                controller.view.popupWindow.IsTransWindow(false);
            }



            // Marks that a single selection exists, so the next Ctrl-click in CheckItems adds it
            // to the multi-selection first.
            isEnterCtrl = true;
            // Cleared again by BindCtrlPartetPos once a group is actually formed.
            PublicAttribute.isEneterMove = true;

        }
        //添加绑定物体
        private void ItemIsBandToAdd(GameObject NowSelectItem, List<GameObject> ListToadd, bool isChange = false)
        {
            // Finds the first bind group containing the object and appends each member that has an
            // ItemStatesControl and is missing from the list. With isChange, those members other
            // than the clicked object are also enabled and outlined. An object in several groups
            // only expands the first one found by dictionary enumeration.
            Debug.Log("ItemIsBandToAdd ---- ");
            //绑定集合键值对
            foreach (KeyValuePair<GameObject, List<GameObject>> keyValue in controller.rightClickCommon.bindDic)
            {
                //取出值
                List<GameObject> v = keyValue.Value;
                //判断是否包含这个物体
                if (v.Contains(NowSelectItem))
                {
                    //遍历 快捷键集合 查找是否有改判断，没有则进行添加
                    for (int i = 0; i < v.Count; i++)
                    {
                        mItem = v[i].GetComponentInChildren<ItemStatesControl>();
                        if (mItem && !ListToadd.Contains(v[i]))
                        {
                            //除去本身物体  动态遍历其他相关联的物体轮廓
                            if (isChange && mItem.gameObject != NowSelectItem)
                            {
                                mItem.CanDrag = true;
                                mItem.CanMove = true;
                                mItem.IsSelect = true;
                                EnabledOutline(mItem.gameObject, true);
                            }

                            ListToadd.Add(v[i]);
                        }
                    }
                    return;
                }
            }

        }
        /// <summary>
        /// Toggles every member of the object's first bind group in the list, removing those
        /// present and adding those absent. For example, with group {A, B, C} and a list holding
        /// only A, the result is B and C. With isChange, outlines and flags follow each member's
        /// new state.
        /// </summary>
        private void ItemBandToChange(GameObject NowSelectItem, List<GameObject> ListToChange, bool isChange = false)
        {
            //绑定集合键值对
            foreach (KeyValuePair<GameObject, List<GameObject>> keyValue in controller.rightClickCommon.bindDic)
            {
                //取出值
                List<GameObject> v = keyValue.Value;
                //判断是否包含这个物体
                if (v.Contains(NowSelectItem))
                {
                    //遍历 快捷键集合 查找是否有改判断，没有则进行添加
                    for (int i = 0; i < v.Count; i++)
                    {
                        mItem = v[i].GetComponentInChildren<ItemStatesControl>();
                        if (mItem)
                        {

                            if (!ListToChange.Contains(v[i]))
                            {


                                if (isChange)
                                {
                                    mItem.CanDrag = true;
                                    mItem.CanMove = true;
                                    mItem.IsSelect = true;
                                    EnabledOutline(mItem.gameObject, true);
                                }

                                ListToChange.Add(v[i]);
                            }
                            else
                            {
                                if (isChange)
                                {
                                    mItem.CanDrag = false;
                                    mItem.CanMove = false;
                                    mItem.IsSelect = false;
                                    EnabledOutline(mItem.gameObject, false);
                                }
                                ListToChange.Remove(v[i]);
                            }


                        }
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Disables flags and outlines for every member of the object's first bind group, without
        /// touching any selection list.
        /// </summary>
        private void ItemBandEnbableLineHide(GameObject SelectItemGo)
        {

            if (null == SelectItemGo)
            {
                return;
            }
            foreach (KeyValuePair<GameObject, List<GameObject>> keyValue in controller.rightClickCommon.bindDic)
            {
                //取出值
                List<GameObject> v = keyValue.Value;
                //判断是否包含这个物体
                if (v.Contains(SelectItemGo))
                {
                    for (int i = 0; i < v.Count; i++)
                    {
                        mItem = v[i].GetComponentInChildren<ItemStatesControl>();
                        if (mItem)
                        {
                            mItem.CanDrag = false;
                            mItem.CanMove = false;
                            mItem.IsSelect = false;
                            EnabledOutline(mItem.gameObject, false);
                        }
                    }
                    return;
                }
            }
        }
        //判断物体有没有绑定
        private bool ItemIsBind(GameObject NowSelectItem)
        {
            // Linear scan over all bind groups, returning true as soon as any group's member list
            // contains the object. Both outcomes are logged.
            foreach (KeyValuePair<GameObject, List<GameObject>> keyValue in controller.rightClickCommon.bindDic)
            {
                //取出值
                List<GameObject> v = keyValue.Value;
                //判断是否包含这个物体
                if (v.Contains(NowSelectItem))
                {
                    Debug.Log("ItemIsBind -- " + true);
                    return true;
                }
            }
            Debug.Log("ItemIsBind -- " + false);
            return false;
        }
        // 控制表情和动作按钮状态
        private void ActionFaceBtnState(bool isEnabled, Color color)
        {
            // Enables or disables both buttons together. Disabling also restores the default
            // sprites and hides both panels.
            controller.view.actionBtn.enabled = isEnabled;
            controller.view.actionText.color = color;
            controller.view.faceBtn.enabled = isEnabled;
            controller.view.faceText.color = color;
            if (!isEnabled)
            {
                //把手动选择精灵状态改回默认动作和表情
                controller.view.actionBtn.GetComponent<Image>().sprite = controller.view.btnGroup.defaultSprite;
                controller.view.faceBtn.GetComponent<Image>().sprite = controller.view.btnGroup.defaultSprite;
                //动作和表情关闭。
                controller.view.actionItem.SetActive(false);
                controller.view.faceItem.SetActive(false);
            }
        }
        private void ActionFaceBtnStatus(bool faceEnable, bool actionEnable, bool actionItemEnable)
        {
            // Because SelectType calls this every frame, the enabled state and text colour are
            // written only when they actually change. The sprite reset and panel hiding below
            // still run on every call where a button is disabled.
            if (controller.view.actionBtn.enabled != actionEnable)
            {
                controller.view.actionBtn.enabled = actionEnable;
                controller.view.actionText.color = actionEnable ? Color.white : Color.gray;
            }

            if (controller.view.faceBtn.enabled != faceEnable)
            {
                controller.view.faceBtn.enabled = faceEnable;
                controller.view.faceText.color = faceEnable ? Color.white : Color.gray;
            }

            //设置动作滑块的状态
            if (controller.view.actionTreeView.ActionTreeItem.IsEnable != actionItemEnable)
            {
                // Disabling the action tree also resets its current item ID, so re-enabling it
                // starts without a stale selection.
                controller.view.actionTreeView.ActionTreeItem.IsEnable = actionItemEnable;
                if (!actionItemEnable)
                    controller.view.actionTreeView.ResetCurrentItemID();
            }
            if (!faceEnable)
            {
                controller.view.faceBtn.image.sprite = controller.view.btnGroup.defaultSprite;
                controller.view.faceItem.SetActive(false);
            }
            if (!actionEnable)
            {
                controller.view.actionBtn.image.sprite = controller.view.btnGroup.defaultSprite;
                controller.view.actionItem.SetActive(false);
            }

        }

        //得到动作界面是否开启
        private bool GetActionItem()
        {
            // True while the right-hand action panel is active.
            return controller.view.rightPanelCanvas.actionItem.activeSelf;
        }

        //得到表情界面是否开启
        private bool GetFrameItem()
        {
            // True while the right-hand face panel is active.
            return controller.view.rightPanelCanvas.faceItem.activeSelf;
        }

        /// <summary>
        /// 设置团组创建时绑定的位置
        /// </summary>
        public void BindCtrlPartetPos()
        {
            // Groups the multi-selection under AmomentGamePartent. The temporary array is
            // allocated even when there is nothing to group.
            Vector3[] mCtrlSelectTransform = new Vector3[CtrlSelectItems.Count];
            // Grouping needs at least two objects. A single object is handled by
            // MonentCtrtPartetPos instead.
            if (CtrlSelectItems.Count > 1)
            {
                float x = 0.0f;
                float y = 0.0f;
                float z = 0.0f;
                //清空字典，防止重复
                MultiSelectIndex.Clear();
                //获取多选物体的位置
                for (int i = 0; i < CtrlSelectItems.Count; i++)
                {
                    x += CtrlSelectItems[i].transform.position.x;
                    y += CtrlSelectItems[i].transform.position.y;
                    z += CtrlSelectItems[i].transform.position.z;
                    mCtrlSelectTransform[i] = CtrlSelectItems[i].transform.position;
                }
                //设置团组坐标:坐标为物体坐标的平均值
                if (controller.AmomentGamePartent.transform)
                {
                    // The parent is placed at the average position. For example, objects at (0, 0,
                    // 0) and (2, 4, 6) put it at (1, 2, 3).
                    controller.AmomentGamePartent.transform.position = new Vector3(x / CtrlSelectItems.Count,
                                                                                        y / CtrlSelectItems.Count,
                                                                                        z / CtrlSelectItems.Count);
                }


                //设置索引
                for (int i = 0; i < CtrlSelectItems.Count; i++)
                {
                    // Keys are sibling indices taken before reparenting. Two objects with the same
                    // index under different parents keep only the later one.
                    MultiSelectIndex[CtrlSelectItems[i].transform.GetSiblingIndex()] = CtrlSelectItems[i].transform;
                }

                for (int i = 0; i < CtrlSelectItems.Count; i++)
                {
                    ItemStatesControl mstatesControl = CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>();
                    if (mstatesControl)
                    {
                        EnabledOutline(mstatesControl.gameObject, true);
                        mstatesControl.CanDrag = true;
                        mstatesControl.CanMove = true;
                        mstatesControl.IsSelect = true;
                        // Positions were captured before the parent moved, so objects already
                        // under AmomentGamePartent that got dragged along by the move are put back
                        // by writing the saved positions.
                        CtrlSelectItems[i].transform.SetParent(controller.AmomentGamePartent.transform, true);
                        CtrlSelectItems[i].transform.position = mCtrlSelectTransform[i];


                    }
                }



                // Only cleared when a group of two or more was actually formed.
                PublicAttribute.isEneterMove = false;
            }




        }
        //记录当前帧按下物体后的位置
        private void MonentCtrtPartetPos()
        {
            // Same grouping as BindCtrlPartetPos, but it accepts a single object, in which case
            // the parent sits exactly on that object. It also clears PublicAttribute.IsBangDing.
            Vector3[] mCtrlMonentSelectTransform = new Vector3[NewMomentCtrlSelectItems.Count];
            if (NewMomentCtrlSelectItems.Count >= 1)
            {
                //清空索引
                MultiSelectIndex.Clear();
                PublicAttribute.IsBangDing = false;
                float x = 0.0f;
                float y = 0.0f;
                float z = 0.0f;
                //获取物体位置
                for (int i = 0; i < NewMomentCtrlSelectItems.Count; i++)
                {
                    x += NewMomentCtrlSelectItems[i].transform.position.x;
                    y += NewMomentCtrlSelectItems[i].transform.position.y;
                    z += NewMomentCtrlSelectItems[i].transform.position.z;
                    mCtrlMonentSelectTransform[i] = NewMomentCtrlSelectItems[i].transform.position;
                }
                //设置团队位置
                if (controller.AmomentGamePartent.transform)
                {
                    controller.AmomentGamePartent.transform.position = new Vector3(x / NewMomentCtrlSelectItems.Count,
                                                                                y / NewMomentCtrlSelectItems.Count,
                                                                                z / NewMomentCtrlSelectItems.Count);
                }
                //设置索引
                for (int i = 0; i < NewMomentCtrlSelectItems.Count; i++)
                {
                    // Rebuilds the sibling-index map from this list only, since it was cleared
                    // above.
                    MultiSelectIndex[NewMomentCtrlSelectItems[i].transform.GetSiblingIndex()] = NewMomentCtrlSelectItems[i].transform;
                }

                for (int i = 0; i < NewMomentCtrlSelectItems.Count; i++)
                {
                    ItemStatesControl mstatesControl = NewMomentCtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>();
                    if (mstatesControl)
                    {
                        EnabledOutline(mstatesControl.gameObject, true);
                        mstatesControl.CanDrag = true;
                        mstatesControl.CanMove = true;
                        mstatesControl.IsSelect = true;
                        NewMomentCtrlSelectItems[i].transform.SetParent(controller.AmomentGamePartent.transform, true);
                        // Restores each world position captured before the parent moved, as in
                        // BindCtrlPartetPos.
                        NewMomentCtrlSelectItems[i].transform.position = mCtrlMonentSelectTransform[i];


                    }
                }
            }


        }


        ///更新动作和表情面板信息
        private void UpdateActionFaceView()
        {
            // When the action panel is open, its tree is collapsed, its current item is reset and
            // its first entry is selected.
            if (GetActionItem())
            {
                controller.view.rightPanelCanvas.mAcitonView.ActionTreeItem.CollapseAll(false);
                controller.view.rightPanelCanvas.mAcitonView.ResetCurrentItemID();
                controller.view.rightPanelCanvas.mAcitonView.SetFirstSelected();

            }

            // Independently of the action panel, an open face panel is filled with the face
            // category matching CharacterType, read through controller.allItemControl. A character
            // type not listed here triggers no FaceAllocate call.
            if (GetFrameItem())
            {
                //点击完物体后面板需要切换到物体的类型
                if (controller.allItemControl.CharacterType)
                {
                    if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                    {
                        controller.rightPanel.FaceAllocate("男常用");
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                    {
                        controller.rightPanel.FaceAllocate("女常用");
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                    {
                        controller.rightPanel.FaceAllocate("少年常用");
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                    {
                        controller.rightPanel.FaceAllocate("少女常用");
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                    {
                        controller.rightPanel.FaceAllocate("男孩常用");
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                    {
                        controller.rightPanel.FaceAllocate("女孩常用");
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                    {
                        controller.rightPanel.FaceAllocate("老人常用");
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                    {
                        controller.rightPanel.FaceAllocate("老人女常用");
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                    {
                        controller.rightPanel.FaceAllocate("男二常用");
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                    {
                        controller.rightPanel.FaceAllocate("女二常用");
                    }
                    else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                    {
                        controller.rightPanel.FaceAllocate("婴儿常用");
                    }
                }
                else
                {
                    controller.rightPanel.FaceAllocate("男常用"); //2020.12.3修改吃力情况：点添加按钮模型，点击物体，点击表情按钮，物体栏切换到炎症，只有一种表情，模型缺失。将人物栏创建模型的下标是0条件当做男处理的bug.
                }

            }
        }

        //点击不同的人物 动作和表情界面更新 
        private void ClickPersonChange(GameObject itemGo)
        {
            // The first call refreshes whichever panel is open, checking the action panel before
            // the face panel, and then leaves isFirstSelect false for good.
            if (isFirstSelect)
            {
                if (GetActionItem())
                {
                    Debug.LogError("-----------------------------");
                    controller.view.rightPanelCanvas.mAcitonView.ActionTreeItem.CollapseAll(false);
                    controller.view.rightPanelCanvas.mAcitonView.ResetCurrentItemID();
                    controller.view.rightPanelCanvas.mAcitonView.SetFirstSelected();
                }

                else if (GetFrameItem())
                {
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                        {
                            controller.rightPanel.FaceAllocate("男常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                        {
                            controller.rightPanel.FaceAllocate("女常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                        {
                            controller.rightPanel.FaceAllocate("少年常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                        {
                            controller.rightPanel.FaceAllocate("少女常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                        {
                            controller.rightPanel.FaceAllocate("男孩常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                        {
                            controller.rightPanel.FaceAllocate("女孩常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                        {
                            controller.rightPanel.FaceAllocate("老人常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                        {
                            controller.rightPanel.FaceAllocate("老人女常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                        {
                            controller.rightPanel.FaceAllocate("男二常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                        {
                            controller.rightPanel.FaceAllocate("女二常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                        {
                            controller.rightPanel.FaceAllocate("婴儿常用");
                        }
                    }
                    else
                    {
                        controller.rightPanel.FaceAllocate("男常用"); //2020.12.3修改吃力情况：点添加按钮模型，点击物体，点击表情按钮，物体栏切换到炎症，只有一种表情，模型缺失。将人物栏创建模型的下标是0条件当做男处理的bug.
                    }
                }
                isFirstSelect = !isFirstSelect;
            }
            else if (mSelectCharacterItem && mSelectCharacterItem.mCharacterType != charactertype.mCharacterType)
            {
                if (GetActionItem())
                {
                    Debug.LogError("-----------------------------");
                    controller.view.rightPanelCanvas.mAcitonView.ActionTreeItem.CollapseAll(false);
                    controller.view.rightPanelCanvas.mAcitonView.ResetCurrentItemID();
                    controller.view.rightPanelCanvas.mAcitonView.SetFirstSelected();
                }

                else if (GetFrameItem())
                {
                    if (controller.allItemControl.CharacterType)
                    {
                        if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Man)
                        {
                            controller.rightPanel.FaceAllocate("男常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Woman)
                        {
                            controller.rightPanel.FaceAllocate("女常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Boy)
                        {
                            controller.rightPanel.FaceAllocate("少年常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Girl)
                        {
                            controller.rightPanel.FaceAllocate("少女常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungMan)
                        {
                            controller.rightPanel.FaceAllocate("男孩常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.YoungWoman)
                        {
                            controller.rightPanel.FaceAllocate("女孩常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldMan)
                        {
                            controller.rightPanel.FaceAllocate("老人常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.OldWoman)
                        {
                            controller.rightPanel.FaceAllocate("老人女常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewMan)
                        {
                            controller.rightPanel.FaceAllocate("男二常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.NewWoman)
                        {
                            controller.rightPanel.FaceAllocate("女二常用");
                        }
                        else if (controller.allItemControl.CharacterType.mCharacterType == EnumController.CharacterType.Baby)
                        {
                            controller.rightPanel.FaceAllocate("婴儿常用");
                        }
                    }
                    else
                    {
                        controller.rightPanel.FaceAllocate("男常用"); //2020.12.3修改吃力情况：点添加按钮模型，点击物体，点击表情按钮，物体栏切换到炎症，只有一种表情，模型缺失。将人物栏创建模型的下标是0条件当做男处理的bug.
                    }
                }
            }
            // Records this character so the next call can detect a type change.
            mSelectCharacterItem = itemGo.transform.GetComponent<CharacterItem>();
        }

        /// <summary>
        /// 是否点击了ugui元素，如果点击不是就取消选中
        /// </summary>
        /// <returns><c>true</c>, if click U was uied, <c>false</c> otherwise.</returns>
        public bool IsClickUGUI()
        {
            // Thin wrapper over ToolUtils.IsClickUGUI, used throughout for the pointer-over-UI
            // test.
            return ToolUtils.IsClickUGUI();
        }

        /// <summary>
        /// List清空 调节子节点物体位置的 监听事件父节点
        /// </summary>
        /// <returns>The clear.</returns>
        public void ItemListOutline(bool isShow)
        {
            // Unhighlights every live entry that has an ItemStatesControl, skipping destroyed ones
            // through Unity's null check, and then empties CtrlSelectItems. The isShow argument
            // does not change this behaviour.
            if (CtrlSelectItems != null && CtrlSelectItems.Count > 0)
            {
                for (int i = 0; i < CtrlSelectItems.Count; i++)
                {
                    if (CtrlSelectItems[i])
                    {
                        if (CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>())
                        {
                            ResetItems(CtrlSelectItems[i]);
                        }
                    }

                }
                CtrlSelectItems.Clear();
            }


        }

        public void ItemListOutlineShow()
        {
            // Re-highlights every multi-selected entry without changing the list. Unlike
            // ItemListOutline, it does not skip destroyed entries.
            if (CtrlSelectItems != null && CtrlSelectItems.Count > 0)
            {
                for (int i = 0; i < CtrlSelectItems.Count; i++)
                {
                    if (CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>())
                    {
                        ShowItems(CtrlSelectItems[i]);
                    }
                }
            }


        }


        /// <summary>
        /// 控制焦点的显示
        /// </summary>
        /// <param name="seleceItemGo"></param>
        public void ShowItems(GameObject seleceItemGo)
        {
            // A null argument falls back to the current single selection. The chosen object must
            // have an ItemStatesControl in its hierarchy, since mItem is used without a check.
            if (!seleceItemGo)
            {
                seleceItemGo = selectItemGo;
            }
            //显示焦点图层
            mItem = seleceItemGo.GetComponentInChildren<ItemStatesControl>();
            EnabledOutline(seleceItemGo, true);
            mItem.CanDrag = true;
            mItem.CanMove = true;
            mItem.IsSelect = true;
        }
        /// <summary>
        /// //控制焦点的隐藏
        /// </summary>
        /// <param name="seleceItemGo"></param>
        public void ResetItems(GameObject selectItemGo)
        {
            //隐藏焦点
            if (selectItemGo && selectItemGo.GetComponentInChildren<ItemStatesControl>())
            {
                mItem = selectItemGo.GetComponentInChildren<ItemStatesControl>();
                EnabledOutline(selectItemGo, false);
                mItem.CanDrag = false;
                mItem.CanMove = false;
                mItem.IsSelect = false;
                selectItemGo = null;
                mItem = null;
            }
        }

        /// <summary>
        /// 重置物体
        /// </summary>
        public void ResetItem()
        {
            // A selected wall has drag-and-drop switched off before anything else is reset.
            Wall wall = selectItemGo ? selectItemGo.GetComponent<Wall>() : null;
            if (wall)
            {
                wall.SetDragDrop(false);
            }
            // Disables the child ItemStatesControl and its outline whenever one exists.
            if (selectItemGo && selectItemGo.GetComponentInChildren<ItemStatesControl>())
            {
                mItem = selectItemGo.GetComponentInChildren<ItemStatesControl>();
                EnabledOutline(mItem.gameObject, false);
                mItem.CanDrag = false;
                mItem.CanMove = false;
                mItem.IsSelect = false;
            }

            if (!selectItemGo)
            {
                return;
            }

            // selectItemGo is cleared only when mItem is also set. A selection without any
            // ItemStatesControl therefore stays selected after this call.
            if (!mItem)
            {
                return;
            }
            EnabledOutline(selectItemGo, false);
            mItem.CanDrag = false;
            mItem.CanMove = false;
            mItem.IsSelect = false;
            selectItemGo = null;
            mItem = null;
        }

        /// <summary>
        /// 删除物体
        /// </summary>
        public void DelItem()
        {
            //多选
            if (CtrlSelectItems.Count > 1)
            {

                // Collects the keys of every bind group that contains a deleted object, without
                // duplicates, so those groups can be dropped from bindDic after the loop.
                List<GameObject> BindList = new List<GameObject>();
                for (int i = 0; i < CtrlSelectItems.Count; i++)
                {
                    ResetItems(CtrlSelectItems[i]);
                    //循环生成key数组
                    foreach (KeyValuePair<GameObject, List<GameObject>> item in controller.rightClickCommon.bindDic)
                    {
                        List<GameObject> BindSet = item.Value;
                        if (BindSet.Contains(CtrlSelectItems[i]))
                        {
                            GameObject key = item.Key;
                            if (!BindList.Contains(key))
                            {
                                BindList.Add(key);
                            }
                        }
                    }
                    // Each object is unhighlighted, checked against the bind groups, and then
                    // returned to the object pool.
                    controller.objectPool.Recycle(CtrlSelectItems[i].gameObject);

                }
                if (BindList.Count != 0)
                {
                    foreach (GameObject key in BindList)
                    {
                        //判断 bindDic 是否有key
                        if (controller.rightClickCommon.bindDic.ContainsKey(key))
                        {
                            controller.rightClickCommon.bindDic.Remove(key);
                        }
                    }
                }
                Debug.Log("添加多选删除命令" + CtrlSelectItems.Count);
                // The delete command is built from CtrlSelectItems before the list is cleared.
                TransformCommand mCommand = new TransformCommand();
                mCommand.AllDelAddCommand(CtrlSelectItems);
                controller.commandManager.AddCommand(mCommand);

                CtrlSelectItems.Clear();
                NewMomentCtrlSelectItems.Clear();
                selectItemGo = null;
            }
            //单选
            else
            {
                // Single delete happens only when the selection's ItemStatesControl reports
                // IsSelect, so an object that was picked but not marked selected is kept.
                if (selectItemGo && selectItemGo.GetComponentInChildren<ItemStatesControl>() != null && selectItemGo.GetComponentInChildren<ItemStatesControl>().IsSelect)
                {
                    GameObject currentItem = controller.controllerCommon.GetNowTransform(SelectItemGo.transform).gameObject;
                    // The position, local rotation and local scale are recorded before the object
                    // is recycled, so the command holds its last transform.
                    TransformCommand mCommand = new TransformCommand(currentItem.transform, currentItem.transform.position, currentItem.transform.localRotation, currentItem.transform.localScale, null);
                    mCommand.DeleteGameObject();
                    controller.commandManager.AddCommand(mCommand);

                    controller.objectPool.Recycle(controller.controllerCommon.GetNowTransform(SelectItemGo.transform).gameObject);
                    Debug.Log("单选删除");
                    // Clears the selection after recycling so no outline or flags remain pointing
                    // at the pooled object.
                    ResetItem();
                }
            }

            //关闭弹窗
            controller.view.popupWindow.IsTransWindow(false);
        }
        //添加各种操作命令
        public void AddCommands()
        {
            // A transform change is recorded only while something is selected in Item or UGUI
            // mode.
            if ((SelectItemGo != null && PublicAttribute.mOperatingType == EnumController.OperatingType.Item) ||
                (SelectItemGo != null && PublicAttribute.mOperatingType == EnumController.OperatingType.UGUI))
            {
                //创建左键抬起的命令
                //判断是否放弃了移动 移动才保存命令
                if ((controller.inputControl.GetMoustButtonLeftKeyUp) ||
                    Input.GetKeyUp(KeyCode.W) ||
                    Input.GetKeyUp(KeyCode.A) ||
                    Input.GetKeyUp(KeyCode.S) ||
                    Input.GetKeyUp(KeyCode.D) ||
                    Input.GetKeyUp(KeyCode.Z) ||
                    Input.GetKeyUp(KeyCode.C))
                {
                    // The command is recorded only when a move or rotation flag was raised.
                    // Clearing both flags afterwards means each release produces at most one
                    // command.
                    if (SelectItemGoIsChange())
                    {
                        Debug.Log("左键抬起位置改变");
                        TransformCommand mCommand = new TransformCommand(controller.controllerCommon.GetNowTransform(SelectItemGo.transform),
                                                                         controller.controllerCommon.GetNowTransform(SelectItemGo.transform).position,
                                                                         controller.controllerCommon.GetNowTransform(SelectItemGo.transform).localRotation,
                                                                         controller.controllerCommon.GetNowTransform(SelectItemGo.transform).localScale, null);
                        controller.commandManager.AddCommand(mCommand);
                        IsMoveFlag = false;
                        IsChangeRotation = false;
                    }

                }

            }
        }
        /// <summary>
        /// 判断选中的物体转换
        /// </summary>
        /// <returns><c>true</c>, if item go is change was selected, <c>false</c> otherwise.</returns>
        public bool SelectItemGoIsChange()
        {
            // True when either the move or the rotation flag has been set and not yet consumed by
            // AddCommands.
            if (IsMoveFlag || IsChangeRotation)
            {
                return true;
            }
            return false;
        }
        //判断是否选中物体全选状态
        public bool SelectAllItem()
        {
            // Returns the IsSelectAllItem flag unchanged.
            if (IsSelectAllItem)
            {
                return true;
            }
            return false;
        }

        public void SetSelectItemsStates(ItemStatesControl itemStatesControl)
        {
            // Only acts when the clicked item belongs to the multi-selection, and it works on the
            // root objects' own ItemStatesControl.
            if (!CtrlSelectItems.Contains(itemStatesControl.gameObject))
            {
                return;
            }
           
            // The clicked item's ClickCount is read before the other members' counters are
            // increased.
            int clickCount = itemStatesControl.ClickCount;

            foreach (GameObject go in CtrlSelectItems)
            {
                // Inside this loop the local named controller hides the ControllerManager field.
                // This also assumes every member carries ItemStatesControl on its root object.
                ItemStatesControl controller = go.GetComponent<ItemStatesControl>();
                if (controller == itemStatesControl)
                {
                    continue;
                }
                controller.AutoIncreaseClickCount();
                // With clickCount 1 the other members stay outlined, and from 2 upward their
                // outlines are hidden. Passing false leaves the transform popup untouched either
                // way.
                if (clickCount >= 2)
                {
                    EnabledOutline(controller.gameObject, false, false);
                }
                else
                {
                    EnabledOutline(controller.gameObject, true, false);
                }

            }
        }
    }
}
