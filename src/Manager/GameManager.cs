/*
 * Central Unity singleton for the editing scene. It turns mouse and keyboard input into single
 * selection, Ctrl multi-selection, dragging, deletion and camera or custom-pose modes, and it
 * wraps the QESQLite calls for projects, scenes, screenshot rows and storyboard rows. Each click
 * passes from MouseController to RadioItem, for a plain click, or to CheckItem, for a Ctrl toggle.
 * Both write the shared fields selectItemGo, mItem, CtrlSelectItems and NewMomentCtrlSelectItems,
 * which ModuleStream, Delete and the Reset methods then read. Several selected units are gathered
 * under the AmomentGamePartent object while they are dragged, and MouseDragItemEnd puts them back
 * under ObjectPool. Scene loading recycles pooled objects, rebuilds screenshot thumbnails from the
 * returned rows and restores the scene JSON of the last status-10 row.
 */
using cakeslice;
using ICSharpCode.SharpZipLib.Zip;
using LitJson;
using MVCS;
using SuperTreeView ;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniRx;
using System.Runtime.InteropServices;

namespace Manager
{
    /// <summary>
    /// Derives from MonoSingleton, so other code reaches this component through the singleton
    /// instance in the same way this class reaches QuitGame and TwoDConstruction. It also
    /// implements ISaveData, whose SaveData member here pushes a scene snapshot onto
    /// RecordStepManager.
    /// </summary>
    public class GameManager : MonoSingleton<GameManager>, ISaveData
    {

        /// <summary>
        /// Looked up under UIRoot in Start rather than in Awake. Return3DPage uses it to show the
        /// image view once a scene has loaded.
        /// </summary>
        private ProjectPanel projectPanel;

        public bool isStoryBoardPanel = false;
        /// <summary>
        /// 页面类型
        /// </summary>
        public PageType mPageType
        {
            get;
            set;
        }
        /// <summary>
        /// 当前操作状态
        /// </summary>
        public OperatingType mOperatingType
        {
            get;
            set;
        }
        /// <summary>
        /// 当前维度
        /// </summary>
        public Dimension mDimension
        {
            get;
            set;
        }
        /// <summary>
        /// 当前快速模式
        /// </summary>
        public QuickMode mQuickMode
        {
            get;
            set;
        }

        /// <summary>
        /// Created in Awake with a FactoryGameObject. Every CreateItem overload except the one
        /// taking a GameObject, and every RecycleItem call, goes through this pool.
        /// </summary>
        private GameObjectPool mGameObjectPool;
        private UIRootManager mUIRootManager;
        [HideInInspector]
        public InputCtrl mInputCtrl;

        QESQLite mQESql;
        GameObject ObjectPool;
        /// <summary>
        /// Found by name once and cached. Unity's overloaded bool test also triggers a new lookup
        /// after the cached object is destroyed. An item whose parent is this object counts as
        /// standalone, while any other parent (except AmomentGamePartent) counts as a group whose
        /// siblings are selected together.
        /// </summary>
        public GameObject m_ObjectPool
        {
            get
            {
                if (!ObjectPool)
                {
                    ObjectPool = GameObject.Find("ObjectPool");
                }
                return ObjectPool;
            }
        }
        NetworkManager mNetworkManager;

        private CharacterItem selectCharacterType;
        /// <summary>
        /// RadioItem sets this to the CharacterItem of a clicked object tagged "Charactor" that has
        /// an IKSolverFullBodyControl. If the component is missing it is set to null.
        /// </summary>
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

        [HideInInspector]
        public bool IsMouseDragEnd;

        /// <summary>
        /// The nearest ItemFlag ancestor of the last clicked collider, set by both RadioItem and
        /// CheckItem. Esc, Space and clicks on the ItemModule layer use its parent to reset every
        /// sibling of a grouped item.
        /// </summary>
        [HideInInspector]
        public GameObject m_NowSelectItem;

        /// <summary>
        /// Raycast mask built in Start. Clicks hit only colliders on the Default and ItemModule
        /// layers.
        /// </summary>
        int layerMask;

        /// <summary>
        /// Found once in Awake with FindObjectOfType and left null if the scene has none.
        /// EnterCustomModel, ExitCustomModel, ResetFullIKNode and the ROUND branch of ModuleStream
        /// all use it.
        /// </summary>
        private IKNOdeControl ikNode;
        public IKNOdeControl IkNode
        {
            get { return ikNode; }
        }

        /// <summary>
        /// The IK solver of the most recently selected object. RadioItem, SetSelectItem,
        /// EnterCustomModel and setItem update it, and EnterCustomModel hands it to ikNode.
        /// </summary>
        private IKSolverFullBodyControl iKSolver;
        public IKSolverFullBodyControl IKSolver
        {
            get { return iKSolver; }
        }

        /// <summary>
        /// selectItemGo is the current single selection and mItem its BaseItem. ResetItem clears
        /// both, but only when mItem is set. ResetItems and SendBUG clear just selectItemGo.
        /// </summary>
        private GameObject selectItemGo;
        private BaseItem mItem;

        public GameObject mSelectItemGo
        {
            get
            {
                return selectItemGo;
            }
        }

        /// <summary>
        /// 多选UGUI
        /// </summary>
        public List<GameObject> CtrlSelectItems = new List<GameObject>();

        /// <summary>
        /// Holds the top-level units picked with Ctrl: a standalone item, or the parent of a
        /// grouped item. CtrlSelectItems holds the individual item objects instead. RadioItem
        /// gathers these units under AmomentGamePartent, and MouseDragItemEnd, Delete and
        /// ToorbarDelete clear the list.
        /// </summary>
        [HideInInspector]
        public List<GameObject> NewMomentCtrlSelectItems = new List<GameObject>();

        /// <summary>
        /// Temporary parent created in Awake. Several selected units are placed under it so they
        /// move as one, and MouseDragItemEnd and OnApplicationQuit take them out again.
        /// </summary>
        GameObject AmomentGamePartent;

        /// <summary>
        /// Scratch list. It is filled from AmomentGamePartent's children and cleared again within
        /// MouseDragItemEnd and OnApplicationQuit, so it is empty between calls.
        /// </summary>
        [HideInInspector]
        public List<GameObject> AMonentGameList = new List<GameObject>();


        [HideInInspector]
        public bool isShowIcon = true;

        /// <summary>
        /// 是否可以删除截图
        /// </summary>
        public bool CanDeletePic { get; set; }

        /// <summary>
        /// Chooses the cursor handling in custom action mode. FREE lets Space toggle the free
        /// camera and locks the cursor while that camera is on, and ROUND keeps the cursor free.
        /// </summary>
        public CustomActionItemPanel.ModuleType moduleType = CustomActionItemPanel.ModuleType.FREE;

        /// <summary>
        /// 模型拖拽
        /// </summary>
        ModelDrage modelDrage;

        /// <summary>
        /// True from a LeftControl key-down until its key-up. It sends clicks to CheckItem instead
        /// of RadioItem and stops MouseDragItemEnd from running on mouse release.
        /// </summary>
        private bool isPressCtrl;
        //选择角色移动
        bool isSelectBefore;

        /// <summary>
        /// Both click paths in MouseController check this before calling CheckItem or RadioItem, so
        /// setting it false stops click selection while the rest of the frame logic still runs.
        /// </summary>
        [HideInInspector]
        public bool CanSelect = true;

        private CharactorView mCharactorView;
        private ActionView mActionView;
        /// <summary>
        /// Found under UIRoot in Awake. GetActionItem and GetFrameItem search these panels again by
        /// full path on each call instead of using these fields.
        /// </summary>
        private GameObject mActionPanel;
        private GameObject mFacePanel;
        private BtnCamera mBtnCamra;
        private GameObject mFoucsPanelMask;

        /// <summary>
        /// Space reads this to choose between entering camera mode and asking mBtnCamra to leave
        /// it. Only ExitCameraMode's toggle and the Esc branch's reset to false change it.
        /// </summary>
        private bool isEnterCameraModle;
        public bool IsEnterCameraModle
        {
            get
            {
                return isEnterCameraModle;
            }
        }

        /// <summary>
        /// Every lookup by name here expects the object to exist: GameObject.Find returns null for
        /// missing or inactive objects, and the chained GetComponent or transform call then throws,
        /// stopping Awake.
        /// </summary>
        private void Awake()
        {
            mDimension = Dimension.THREE;
            // Builds the group parent with BaseItem and MouseDragItem, so a set of selected units
            // under it can be handled as one item.
            AmomentGamePartent = new GameObject("AmomentGamePartent");
            AmomentGamePartent.AddComponent<BaseItem>();
            AmomentGamePartent.AddComponent<MouseDragItem>();
            AmomentGamePartent.AddComponent<BoxCollider>();
            // The collider is added but switched off, so raycasts from clicks do not hit the group
            // parent itself.
            AmomentGamePartent.GetComponent<BoxCollider>().enabled = false;
            // Unity throws when a tag has not been defined in the project, so the tag
            // "AmomentGamePartent" must exist. RadioItem and the grouping code test the parent's
            // name instead of this tag.
            AmomentGamePartent.gameObject.tag = "AmomentGamePartent";
            // Placed under ObjectPool, the same parent as standalone items, so
            // RecycleAllItemClearCatch walks it along with the standalone items.
            AmomentGamePartent.transform.SetParent(m_ObjectPool.transform);
            mGameObjectPool = new GameObjectPool(new FactoryGameObject());

            GameObject mainCamera = Camera.main.gameObject;
            mInputCtrl = this.GetComponent<InputCtrl>();
            modelDrage = Camera.main.GetComponent<ModelDrage>();
            ikNode = FindObjectOfType<IKNOdeControl>();
            // The network manager is optional. If the object is missing the field stays null, and
            // EditorUserInfo returns early.
            if (GameObject.Find("NetworkManager"))
            {
                mNetworkManager = GameObject.Find("NetworkManager").GetComponent<NetworkManager>();
            }
            mQESql = this.GetComponent<QESQLite>();
            // The database is initialised here, before Start and before any of the wrapper methods
            // below can use mQESql.
            mQESql.Init();
            // Set true so the first character selected in RadioItem takes the isFirstSelect
            // branch.
            isFirstSelect = true;
            mCharactorView = GameObject.Find("DemoSceneScript").GetComponent<CharactorView>();
            mActionView = GameObject.Find("DemoSceneScript").GetComponent<ActionView>();
            // Camera toolbar button. ModuleSwitch calls its enter and exit methods when Space is
            // pressed.
            mBtnCamra = GameObject.Find("UIRoot").transform.Find("LeftPanel/LeftToolPanel/CameraTool/Btn_Camera").GetComponent<BtnCamera>();
            mUIRootManager = GameObject.Find("UIRoot").GetComponent<UIRootManager>();

            mFoucsPanelMask = GameObject.Find("UIRoot").transform.Find("FocusPanelMask").gameObject;

            mActionPanel = GameObject.Find("UIRoot").transform.Find("RightPanel/ActionItem").gameObject;

            mFacePanel = GameObject.Find("UIRoot").transform.Find("RightPanel/FaceItem").gameObject;



        }
        void Start()
        {
            // Found here and not in Awake. Return3DPage uses it after a scene has loaded.
            projectPanel = GameObject.Find("UIRoot").transform.Find("ProjectPanel").GetComponent<ProjectPanel>();
            isStoryBoardPanel = false;
            mPageType = PageType.ThreeD;
       
            // Turns off EventSystem navigation events, so keys such as arrows do not move the UI
            // selection while the scene is being edited.
            EventSystem.current.sendNavigationEvents = false;

            mOperatingType = OperatingType.Item;
            // A UniRx stream polls every frame for the Delete key and calls Delete. AddTo ties the
            // subscription to this component, so it is disposed with it. A mouse button pressed in
            // the same frame clears CanDeletePic first, so that Delete removes scene items instead
            // of a screenshot.
            Observable.Where(Observable.EveryUpdate(), _ => Input.GetKeyDown(KeyCode.Delete)).Subscribe(_ =>{
                if(Input.GetMouseButtonDown(0)|| Input.GetMouseButtonDown(1)){
                        PublicAttribute.CanDeletePic=false;
                }
                Delete();
            }).AddTo(this);
    
            // One bit per layer, ORed together. Default is layer 0, so if ItemModule were layer 8
            // the mask would be 1 | 256 = 257.
            layerMask = ((1 << LayerMask.NameToLayer("Default")) | (1 << LayerMask.NameToLayer("ItemModule")));
        }


        /// <summary>
        /// OnApplicationQuit saves only when this has been set true, so a quit that does not set it
        /// skips saving and closing the database here.
        /// </summary>
        private bool isQuit = false;
        public bool IsQuit
        {
            get
            {
                return isQuit;
            }
            set
            {
                isQuit = value;
            }
        }
        void OnApplicationQuit()
        {
            // Without isQuit the whole save sequence below is skipped.
            if (!isQuit)
            {
                return;
            }
            // QuitGame saves its data first. Then the group parent is emptied before it is
            // destroyed.
            MonoSingleton<QuitGame>.Instance.QuitSaveData();
            // Children of AmomentGamePartent are moved back under ObjectPool, so DestroyImmediate
            // on the parent does not destroy them too, and SaveScene then sees them as ordinary
            // pooled items.
            foreach (Transform item in AmomentGamePartent.transform)
            {
                AMonentGameList.Add(item.gameObject);
            }
            for (int i = 0; i < AMonentGameList.Count; i++)
            {
                AMonentGameList[i].transform.SetParent(m_ObjectPool.transform);
            }
            AMonentGameList.Clear();
            if (AmomentGamePartent)
            {
                DestroyImmediate(AmomentGamePartent);
            }
            // Saves the scene through UIRootManager after the grouped items have been put back in
            // the pool.
            mUIRootManager.SaveScene();
            // The database is closed 500 ms later on a UniRx timer, not inside this callback, so
            // it stays open until then.
            Observable.Timer(TimeSpan.FromMilliseconds(500))
                .Subscribe(_ =>
                {
                    mQESql.OnCloseDb();
                });
        }
        /// <summary>
        /// 鼠标控制
        /// </summary>
        public void MouseController()
        {
            // Meant to be called once per frame by other code. In order, it handles UGUI mode,
            // then Esc and Space through ModuleSwitch, then Ctrl tracking, then the click raycast,
            // then the per-mode work in ModuleStream, and finally ungrouping on mouse release.
            if (mOperatingType == OperatingType.UGUI)
            {
                ResetItem();
                return;
            }

            ModuleSwitch();


            // Pressing Ctrl reactivates the group parent, so units gathered during this Ctrl
            // session have an active parent to move with.
            if (Input.GetKeyDown(KeyCode.LeftControl))
            {
                isPressCtrl = true;
                if (!AmomentGamePartent.activeSelf)
                {
                    AmomentGamePartent.SetActive(true);
                }
            }

            if (Input.GetKeyUp(KeyCode.LeftControl))
            {
                isPressCtrl = false;
            }

            // With Ctrl held, a left click toggles the hit item in the multi-selection through
            // CheckItem. Without Ctrl, RadioItem replaces the selection. In both cases
            // CanDeletePic is cleared, so Delete then acts on items instead of screenshots.
            if (isPressCtrl)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    PublicAttribute.CanDeletePic=false;
                    if (mOperatingType == OperatingType.Item && mPageType == PageType.ThreeD)
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                        RaycastHit hitInfo;
                        // The ray has infinite length but only hits Default and ItemModule
                        // colliders. A click on empty space changes nothing.
                        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, layerMask))
                        {
                            if (CanSelect)
                                CheckItem(hitInfo);
                        }
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    PublicAttribute.CanDeletePic=false;
                    if (mOperatingType == OperatingType.Item && mPageType == PageType.ThreeD)
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                        RaycastHit hitInfo;
                        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, layerMask))
                        {
                            if (CanSelect)
                                RadioItem(hitInfo);
                        }
                    }
                }
            }

            // Runs every frame, after this frame's click has been handled, so a new selection can
            // start moving in the same frame.
            ModuleStream();

            if (!isPressCtrl)
            {
                // Releasing either mouse button without Ctrl ends the drag. Grouped units go back
                // to ObjectPool and the Ctrl lists are cleared.
                if (Input.GetMouseButtonUp(0)|| Input.GetMouseButtonUp(1))
                {
                    MouseDragItemEnd();
                }
            }

        }


        public void MouseDragItemEnd()
        {
            // Appends the group parent's current children to the scratch list. Their order follows
            // the sibling order under AmomentGamePartent.
            foreach (Transform item in AmomentGamePartent.transform)
            {
                AMonentGameList.Add(item.gameObject);
            }

            // Units are ungrouped only when there are at least two. With one or no children
            // nothing is reparented, but both lists are still cleared below.
            if (AMonentGameList.Count > 1)
            {
                for (int i = 0; i < AMonentGameList.Count; i++)
                {
                    // Outline and dragging are switched off on the unit itself and on every
                    // BaseItem below it, because a grouped unit can be a parent whose children
                    // carry their own outlines.
                    BaseItem item = AMonentGameList[i].GetComponent<BaseItem>();
                    if (item)
                    {
                        item.ShowOrHideOutline(false);
                        item.CanDrag = false;
                    }

                    if (AMonentGameList[i])
                    {
                        Transform[] transforms = AMonentGameList[i].GetComponentsInChildren<Transform>();

                        foreach (Transform t in transforms)
                        {
                            if (t.GetComponent<BaseItem>())
                            {
                                t.GetComponent<BaseItem>().ShowOrHideOutline(false);
                            }
                        }
                    }

                    // worldPositionStays is true, so each unit keeps the world position the drag
                    // gave it when it leaves the group parent.
                    AMonentGameList[i].transform.SetParent(m_ObjectPool.transform, true);
                }
            }
            // Both lists are emptied on every call, so the next Ctrl session starts with no units.
            AMonentGameList.Clear();
            NewMomentCtrlSelectItems.Clear();
        }

        /// <summary>
        /// Single selection for a plain click. It clears the previous single, multiple and group
        /// selection, selects the ItemFlag object that was hit (or all its siblings when it sits in
        /// a group), updates the character action and face panels, and gathers any units picked
        /// earlier with Ctrl under AmomentGamePartent.
        /// </summary>
        void RadioItem(RaycastHit hitInfo)
        {
            // A click that lands on UI never selects a scene item. It only clears the selection,
            // and only when the focused UI object is one of the three input fields named here.
            bool isClickUGUI = IsClickUGUI();
            if (isClickUGUI)
            {
                GameObject UIGO = EventSystem.current.currentSelectedGameObject;
                if (UIGO)
                {
                    if (UIGO.name == "InputField" || UIGO.name == "FaceInputField" || UIGO.name == "ActionInputField")
                    {

                        ItemListOutline(false);
                        ResetItem();
                        if (CtrlSelectItems.Count != 0)
                        {

                            for (int i = 0; i < CtrlSelectItems.Count; i++)
                            {
                                if (CtrlSelectItems[i].GetComponent<BaseItem>())
                                {
                                    mItem = CtrlSelectItems[i].GetComponent<BaseItem>();
                                    ResetItem();
                                }
                            }

                            CtrlSelectItems.Clear();
                        }
                    }
                }
                return;
            }

            // A hit on the ItemModule layer clears the outlines of the multi-selection and the
            // single selection. If the last clicked item is in a group, it also resets every
            // sibling of that group.
            if (!isClickUGUI && hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("ItemModule"))
            {

                ItemListOutline(false);
                ResetItem();


                if (m_NowSelectItem && m_NowSelectItem.transform.parent.gameObject != m_ObjectPool)
                {
                    foreach (Transform item in m_NowSelectItem.transform.parent)
                    {
                        ResetItems(item.GetComponent<BaseItem>());
                    }
                }

            }

            // Resets every object in the multi-selection by pointing mItem at each one in turn and
            // calling ResetItem. The list is then cleared, so this click starts a new selection.
            if (!isClickUGUI && CtrlSelectItems.Count != 0)
            {

                for (int i = 0; i < CtrlSelectItems.Count; i++)
                {
                    if (CtrlSelectItems[i].GetComponent<BaseItem>())
                    {
                        mItem = CtrlSelectItems[i].GetComponent<BaseItem>();
                        ResetItem();
                    }
                }

                CtrlSelectItems.Clear();
            }


            // If the current selection still belongs to a group other than the pool or the group
            // parent, all of its siblings are deselected too.
            if (!isClickUGUI && selectItemGo && selectItemGo.transform.parent.gameObject != m_ObjectPool &&
                selectItemGo.transform.parent.name != "AmomentGamePartent")
            {
                foreach (Transform item in selectItemGo.transform.parent)
                {
                    ResetItems(item.GetComponent<BaseItem>());
                }
            }
            // Only objects with an ItemFlag on themselves or an ancestor can be selected.
            // Wall-layer or wall-tagged colliders end the method here, so the grouping step below
            // is skipped for them as well.
            if (!hitInfo.transform.GetComponentInParent<ItemFlag>() ||
                hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Wall") ||
                hitInfo.collider.gameObject.tag == "Wall")
            {
                return;
            }
            // GetComponentInParent walks up from the hit transform, so a click on a child mesh
            // selects the nearest object that carries the ItemFlag.
            GameObject itemFalg = hitInfo.transform.GetComponentInParent<ItemFlag>().gameObject;
            m_NowSelectItem = itemFalg;
            // Past the early return above, isClickUGUI is false, so ResetItem runs whenever the
            // clicked object differs from the current selection.
            if (!isClickUGUI && selectItemGo != itemFalg ||
                !isClickUGUI && selectItemGo != itemFalg && itemFalg.tag == "uiselect"
                && selectItemGo.transform.parent.name != "AmomentGamePartent")
            {
                ResetItem();
            }

            // A clicked object inside a group selects the whole group. Every sibling with a
            // BaseItem is outlined, made draggable and added to CtrlSelectItems, and ModuleStream
            // then moves them together.
            if (!isClickUGUI && itemFalg.transform.parent.gameObject != m_ObjectPool
                && itemFalg.transform.parent.name != "AmomentGamePartent")
            {
                selectItemGo = itemFalg;
                foreach (Transform item in itemFalg.transform.parent)
                {
                    mItem = item.GetComponent<BaseItem>();
                    if (mItem)
                    {

                        mItem.ShowOrHideOutline(true);
                        mItem.CanDrag = true;
                        CtrlSelectItems.Add(item.gameObject);
                    }
                }
            }

            // Since isClickUGUI is false here, this block runs for every click that reaches it.
            // The clicked object becomes the single selection, and its BaseItem, IK solver and
            // InputCtrl target are set up from it.
            if (!isClickUGUI || itemFalg.tag == "uiselect")
            {
                selectItemGo = itemFalg;
                mItem = selectItemGo.GetComponent<BaseItem>();
                Toorbarselect = mItem.gameObject;
                if (mItem)
                {
                    iKSolver = selectItemGo.GetComponent<IKSolverFullBodyControl>();
                    mItem.ShowOrHideOutline(true);
                    mInputCtrl.SetCtrlGo(selectItemGo);
                    mItem.CanDrag = true;
                }

                // Wall objects need drag-and-drop enabled as well. ResetItem turns it off again.
                Wall wall = selectItemGo.GetComponent<Wall>();
                if (wall)
                {
                    wall.SetDragDrop(true);
                }
            }
            // Clicking a posable character fills the right panel. The four action categories 2
            // through 5 are shown when the action panel is active, otherwise the face panel is
            // shown if it is active.
            if (itemFalg.tag == "Charactor" && itemFalg.transform.GetComponent<IKSolverFullBodyControl>())
            {
                iKSolver = itemFalg.transform.GetComponent<IKSolverFullBodyControl>();
                // Both branches make the same panel calls. In the action branch isFirstSelect is
                // flipped twice, inside the branch and after it, so it ends unchanged. Otherwise
                // it is flipped once.
                if (isFirstSelect)
                {
                    if (GetActionItem())
                    {
                        PublicAttribute.isClickFirstBtn = false;
                        mActionView.SetFirstSelected();
                        if (!PublicAttribute.isClickFirstBtn)
                        {
                            // SetFirstSelected may set isClickFirstBtn. The four category panels
                            // are filled only when it is still false afterwards.
                            for (int i = 2; i < 6; i++)
                            {
                                ControllerManager.Instance.rightPanel
                               .ActionItemPanelShows(EnumController.ProfessionType.Commonly,
                               (EnumController.SmallActionType)i,
                               ControllerManager.Instance.view.rightPanelCanvas.mActionAssetGo);

                            }
                        }
                        isFirstSelect = !isFirstSelect;
                    }
                    else if (GetFrameItem())
                    {
                        ControllerManager.Instance.rightPanel
                     .FaceItemPanelShow(EnumController.ProfessionType.Commonly,
                     EnumController.SmallActionType.Face,
                     ControllerManager.Instance.view.rightPanelCanvas.mActionAssetGo);
                    }
                    isFirstSelect = !isFirstSelect;
                }
                else
                {
                    if (GetActionItem())
                    {
                        PublicAttribute.isClickFirstBtn = false;
                        mActionView.SetFirstSelected();
                        if (!PublicAttribute.isClickFirstBtn)
                        {
                            for (int i = 2; i < 6; i++)
                            {
                                ControllerManager.Instance.rightPanel
                               .ActionItemPanelShows(EnumController.ProfessionType.Commonly,
                               (EnumController.SmallActionType)i,
                               ControllerManager.Instance.view.rightPanelCanvas.mActionAssetGo);

                            }
                        }

                    }
                    else if (GetFrameItem())
                    {
                        ControllerManager.Instance.rightPanel
                     .FaceItemPanelShow(EnumController.ProfessionType.Commonly,
                     EnumController.SmallActionType.Face,
                     ControllerManager.Instance.view.rightPanelCanvas.mActionAssetGo);
                    }
                }

                mSelectCharacterItem = itemFalg.transform.GetComponent<CharacterItem>();


            }

            // Units picked earlier with Ctrl are gathered here. With two or more, the group parent
            // is moved to their average position. For example, units at (0,0,0) and (2,4,6) put it
            // at (1,2,3).
            Vector3[] savedPositions = new Vector3[NewMomentCtrlSelectItems.Count];
            if (NewMomentCtrlSelectItems.Count > 1)
            {
                float x = 0;
                float y = 0;
                float z = 0;

                for (int i = 0; i < NewMomentCtrlSelectItems.Count; i++)
                {
                    x += NewMomentCtrlSelectItems[i].transform.position.x;
                    y += NewMomentCtrlSelectItems[i].transform.position.y;
                    z += NewMomentCtrlSelectItems[i].transform.position.z;
                    savedPositions[i] = NewMomentCtrlSelectItems[i].transform.position;
                }
                // Tests whether the group parent's transform still exists before moving it.
                if (AmomentGamePartent.transform)
                {
                    AmomentGamePartent.transform.position = new Vector3(x / NewMomentCtrlSelectItems.Count,
                                    y / NewMomentCtrlSelectItems.Count,
                                    z / NewMomentCtrlSelectItems.Count);
                }
                for (int i = 0; i < NewMomentCtrlSelectItems.Count; i++)
                {
                    BaseItem item = NewMomentCtrlSelectItems[i].GetComponent<BaseItem>();
                    if (item)
                    {
                        item.ShowOrHideOutline(true);
                        item.CanDrag = true;
                    }
                    Transform[] transforms = NewMomentCtrlSelectItems[i].GetComponentsInChildren<Transform>();

                    foreach (Transform t in transforms)
                    {
                        if (t.GetComponent<BaseItem>())
                        {
                            t.GetComponent<BaseItem>().ShowOrHideOutline(true);
                        }
                    }


                    // Each unit is outlined and reparented with worldPositionStays, and then its
                    // saved world position is written back. Every unit therefore ends where it
                    // stood before the parent moved, and moving the parent later moves them all.
                    NewMomentCtrlSelectItems[i].transform.SetParent(AmomentGamePartent.transform, true);
                    NewMomentCtrlSelectItems[i].transform.position = savedPositions[i];

                }
            }
        }
        /// <summary>
        /// 判断是不是动作模式啊
        /// </summary>
        /// <returns></returns>
        private bool GetActionItem()
        {
            // True when the action panel under UIRoot is active. RadioItem uses this to choose
            // between filling the action panels and the face panel.
            return GameObject.Find("UIRoot/RightPanel/ActionItem").activeSelf;
        }
        private bool GetFrameItem()
        {
            return GameObject.Find("UIRoot/RightPanel/FaceItem").activeSelf;
        }

        /// <summary>
        /// Ctrl-click toggle. First the previous single selection is added to both lists, so a
        /// plain selection made before Ctrl was held joins the multi-selection. Then the clicked
        /// unit is added when absent and removed when already present.
        /// </summary>
        void CheckItem(RaycastHit hitInfo)
        {
            bool isClickUGUI = IsClickUGUI();
            // Same filter as RadioItem: objects with no ItemFlag ancestor, and walls, are ignored,
            // and both lists stay unchanged.
            if (!hitInfo.transform.GetComponentInParent<ItemFlag>() ||
            hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Wall") ||
            hitInfo.collider.gameObject.tag == "Wall")
            {
                return;
            }
            // A grouped previous selection is recorded in NewMomentCtrlSelectItems as its parent,
            // so the whole group is treated as one unit when RadioItem gathers units.
            if (selectItemGo && selectItemGo.transform.parent.gameObject != m_ObjectPool &&
            !NewMomentCtrlSelectItems.Contains(selectItemGo.transform.parent.gameObject))
            {
                NewMomentCtrlSelectItems.Add(selectItemGo.transform.parent.gameObject);
            }
            // A standalone previous selection is added to both lists once. The Contains checks
            // stop a second Ctrl-click from adding it twice.
            if (selectItemGo && selectItemGo.transform.parent.gameObject == m_ObjectPool)
            {
                if (!CtrlSelectItems.Contains(selectItemGo))
                {
                    CtrlSelectItems.Add(selectItemGo);
                }


                if (!NewMomentCtrlSelectItems.Contains(selectItemGo))
                {
                    NewMomentCtrlSelectItems.Add(selectItemGo);
                }
                if (mItem)
                {
                    mItem.CanDrag = true;
                }
            }
            GameObject itemFalg = hitInfo.transform.GetComponentInParent<ItemFlag>().gameObject;
            m_NowSelectItem = itemFalg;
            // For a grouped item, each sibling is toggled on its own. Siblings not yet in
            // CtrlSelectItems are outlined and added, and those already in it are un-outlined and
            // removed. The group parent is then toggled in NewMomentCtrlSelectItems.
            if (!isClickUGUI && itemFalg.transform.parent.gameObject != m_ObjectPool)
            {
                selectItemGo = itemFalg;
                // Siblings without a BaseItem fall into the else branch, but the null check there
                // leaves them untouched.
                foreach (Transform item in itemFalg.transform.parent)
                {
                    if (item.GetComponent<BaseItem>() && !CtrlSelectItems.Contains(item.gameObject))
                    {
                        item.GetComponent<BaseItem>().ShowOrHideOutline(true);
                        item.GetComponent<BaseItem>().CanDrag = true;
                        CtrlSelectItems.Add(item.gameObject);
                    }
                    else
                    {
                        mItem = item.GetComponent<BaseItem>();
                        if (mItem)
                        {
                            mItem.ShowOrHideOutline(false);
                            mItem.CanDrag = false;
                            mItem = null;
                            CtrlSelectItems.Remove(item.gameObject);
                        }
                    }
                }

                if (NewMomentCtrlSelectItems.Contains(itemFalg.transform.parent.gameObject))
                {
                    NewMomentCtrlSelectItems.Remove(itemFalg.transform.parent.gameObject);
                }
                else
                {
                    NewMomentCtrlSelectItems.Add(itemFalg.transform.parent.gameObject);
                }
            }
            // For a standalone item, a first Ctrl-click outlines it and adds it. A second one
            // resets it through ResetItem and removes it from both lists.
            if (!isClickUGUI && itemFalg.transform.parent.gameObject == m_ObjectPool)
            {
                selectItemGo = itemFalg;
                mItem = selectItemGo.GetComponent<BaseItem>();
                if (mItem && !CtrlSelectItems.Contains(itemFalg))
                {
                    mItem.ShowOrHideOutline(true);
                    CtrlSelectItems.Add(itemFalg);
                    mItem.CanDrag = true;
                }
                else
                {
                    ResetItem();
                    CtrlSelectItems.Remove(itemFalg);
                }

                if (NewMomentCtrlSelectItems.Contains(itemFalg))
                {
                    NewMomentCtrlSelectItems.Remove(itemFalg);
                }
                else
                {
                    NewMomentCtrlSelectItems.Add(itemFalg);
                }
            }
            Debug.Log("CtrlSelectItems:" + CtrlSelectItems.Count);
            Debug.Log("new:" + NewMomentCtrlSelectItems.Count);
            // Hides the InputCtrl icon after every Ctrl-click, so it is not shown while more than
            // one item can be selected.
            mInputCtrl.ShowOrHideIcon(false);
        }


        /// <summary>
        /// 模式切换
        /// </summary>
        void ModuleSwitch()
        {
            // Esc leaves camera or custom action mode, according to the current mode. It then
            // hides the focus mask and clears the single selection, the multi-selection outlines
            // and any group the last click belonged to.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                switch (mOperatingType)
                {
                    case OperatingType.Camera:
                        Debug.Log("退出摄像机模式");
                        // ExitCameraMode toggles isEnterCameraModle, and the next line then forces
                        // it to false, so after Esc the flag is always false.
                        ExitCameraMode();
                        isEnterCameraModle = false;
                        break;
                    case OperatingType.CustomAction:
                        Debug.Log("123");
                        ExitCustomModel();
                        break;
                    default:
                        break;
                }
                mFoucsPanelMask.SetActive(false);
                ResetItem();
                ItemListOutline(false);
                if (m_NowSelectItem && m_NowSelectItem.transform.parent.gameObject != m_ObjectPool)
                {
                    foreach (Transform item in m_NowSelectItem.transform.parent)
                    {
                        ResetItems(item.GetComponent<BaseItem>());
                    }
                }
            }

            // Space works only on the ThreeD page. Outside custom action mode it enters camera
            // mode, through this class and the button, or leaves it through the button alone. In
            // custom action mode with FREE it toggles isEnterCustomModel.
            if (Input.GetKeyDown(KeyCode.Space) && mPageType == PageType.ThreeD)
            {
                if (mOperatingType != OperatingType.CustomAction)
                {
                    Debug.Log("空格");
                    if (isEnterCameraModle == false)
                    {
                        Debug.Log("1");
                        EnterCameraMode();
                        mBtnCamra.EnterCameraMode();
                    }
                    else
                    {
                        Debug.Log("2");
                        mBtnCamra.ExitCameraMode();
                    }
                }
                else
                {
                    if (moduleType == CustomActionItemPanel.ModuleType.FREE)
                    {
                        Debug.Log("是自定义模式");
                        // The cursor is freed first. While isEnterCustomModel is true,
                        // ModuleStream locks it again on the next frame, so the toggle decides
                        // whether it ends up locked.
                        ToolUtils.SetCursorStatus(true, CursorLockMode.None);
                        isEnterCustomModel = !isEnterCustomModel;
                        mUIRootManager.IsShowCameraSpeed(isEnterCustomModel);

                    }
                }
                // After either Space action, every sibling of a grouped last-clicked item is
                // reset, as Esc does.
                if (m_NowSelectItem && m_NowSelectItem.transform.parent.gameObject != m_ObjectPool)
                {
                    foreach (Transform item in m_NowSelectItem.transform.parent)
                    {
                        ResetItems(item.GetComponent<BaseItem>());
                    }
                }
            }
        }
        void ModuleStream()
        {
            // Per-frame work for the current mode. Camera mode does nothing here.
            switch (mOperatingType)
            {
                case OperatingType.Camera:

                    break;
                case OperatingType.Item:

                    // A single selection moves through its own BaseItem.Move only while the
                    // multi-selection is empty. Otherwise each member of CtrlSelectItems that has
                    // a BaseItem moves itself.
                    if (selectItemGo && mItem && CtrlSelectItems.Count == 0)
                        mItem.Move();


                    if (CtrlSelectItems.Count != 0)
                    {
                        for (int i = 0; i < CtrlSelectItems.Count; i++)
                        {

                            if (CtrlSelectItems[i].GetComponent<BaseItem>())
                            {

                                CtrlSelectItems[i].GetComponent<BaseItem>().Move();
                            }
                        }
                    }


                    break;
                case OperatingType.CustomAction:
                    switch (moduleType)
                    {
                        case CustomActionItemPanel.ModuleType.FREE:
                            // In FREE mode the cursor is locked and hidden only while the free
                            // camera is toggled on with Space.
                            if (isEnterCustomModel)
                            {
                                ToolUtils.SetCursorStatus(false, CursorLockMode.Locked);


                            }
                            break;
                        case CustomActionItemPanel.ModuleType.ROUND:

                            if (!ikNode.Gizmo.isHit)
                            {

                            }

                            // ROUND mode unlocks the cursor on every frame, whatever the gizmo
                            // test above finds.
                            ToolUtils.SetCursorStatus(true, CursorLockMode.None);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Turns off outline and dragging on every member of the multi-selection and empties the
        /// list. Null BaseItems are skipped by SetItemData.
        /// </summary>
        private void ResetItemList()
        {
            if (CtrlSelectItems != null && CtrlSelectItems.Count > 0)
            {
                CtrlSelectItems.ForEach(itemGo =>
                {
                    SetItemData(itemGo.GetComponent<BaseItem>(), false);
                });

                CtrlSelectItems.Clear();
            }
        }

        /// <summary>
        /// Sets outline and dragging together on every member of CtrlSelectItems without changing
        /// the list, so passing false hides a multi-selection that stays recorded.
        /// </summary>
        public void ItemListOutline(bool isShow)
        {
            if (CtrlSelectItems != null && CtrlSelectItems.Count > 0)
            {
                CtrlSelectItems.ForEach(itemGo =>
                {
                    SetItemData(itemGo.GetComponent<BaseItem>(), isShow);
                });
            }
        }
        /// <summary>
        /// Starts true, and RadioItem flips it when a posable character is clicked. Awake sets it
        /// true again.
        /// </summary>
        private bool isFirstSelect = true;

        private void LeftCtrlDown()
        {

        }

        private void LeftCtrlUp()
        {
        }
        void Delete()
        {
            // Checked again inside, but the UniRx stream in Start already calls this only in a
            // frame where Delete went down.
            if (Input.GetKeyDown(KeyCode.Delete))
            {
                // Deletion is blocked entirely while a character is being posed.
                if (mOperatingType == OperatingType.CustomAction)
                {
                    return;
                }
                //判断是否删除的是截图
                if (PublicAttribute.CanDeletePic)
                {
                    // When a screenshot was the last thing picked, Delete removes that screenshot
                    // and leaves the scene items alone. Mouse clicks in MouseController and in the
                    // Start stream clear this flag.
                    mUIRootManager.DeleteQuickPicture();
                    return;
                }

                // In the 2D view the key does nothing. ToorbarDelete has no such check.
                if (mDimension == Dimension.TWO)
                {
                    return;
                }

                // mOperatingType cannot be both UGUI and CustomAction, so this comes down to UGUI
                // mode, which only drops the selection.
                if (mOperatingType == OperatingType.UGUI && mOperatingType != OperatingType.CustomAction)
                {
                    ResetItem();
                    return;
                }
                else
                {
                    if (selectItemGo && mPageType == PageType.ThreeD)
                    {
                        // A scene snapshot is pushed to RecordStepManager before anything is
                        // removed, so the stack holds the state from before the deletion.
                        SaveData();

                        // The reference is kept in a local because ResetItem sets selectItemGo to
                        // null, and the object still has to be recycled afterwards.
                        GameObject itemGo = selectItemGo;
                        ResetItem();
                        RecycleItem(itemGo);
                    }
                }
                // Multi-deletion runs after the single deletion, so the single item may already be
                // recycled by the time the loop reaches it. The lists are cleared afterwards.
                if (CtrlSelectItems.Count > 1)
                {
                    // With two or more items multi-selected, each is reset and returned to the
                    // pool, after one snapshot for the whole batch.
                    SaveData();
                    for (int i = 0; i < CtrlSelectItems.Count; i++)
                    {
                        ResetItems(CtrlSelectItems[i].GetComponent<BaseItem>());
                        mInputCtrl.ShowOrHideIcon(false);
                        RecycleItem(CtrlSelectItems[i].gameObject);
                    }
                    CtrlSelectItems.Clear();
                    NewMomentCtrlSelectItems.Clear();
                }


            }
        }
        /// <summary>
        /// Toolbar version of Delete. It has the same order of checks and the same single and
        /// multiple removal, but no key test and no 2D block, so it also runs in the 2D view.
        /// </summary>
        public void ToorbarDelete()
        {
            if (mOperatingType == OperatingType.CustomAction)
            {
                return;
            }
            //判断是否删除的是截图
            if (PublicAttribute.CanDeletePic)
            {
                mUIRootManager.DeleteQuickPicture();
                return;
            }


            if (mOperatingType == OperatingType.UGUI && mOperatingType != OperatingType.CustomAction)
            {
                ResetItem();
                return;
            }
            else
            {
                if (selectItemGo && mPageType == PageType.ThreeD)
                {
                    SaveData();

                    GameObject itemGo = selectItemGo;
                    ResetItem();
                    RecycleItem(itemGo);
                }
            }
            if (CtrlSelectItems.Count > 1)
            {
                SaveData();
                for (int i = 0; i < CtrlSelectItems.Count; i++)
                {
                    ResetItems(CtrlSelectItems[i].GetComponent<BaseItem>());
                    mInputCtrl.ShowOrHideIcon(false);
                    RecycleItem(CtrlSelectItems[i].gameObject);
                }
                CtrlSelectItems.Clear();
                NewMomentCtrlSelectItems.Clear();
            }


        }


        /// <summary>
        /// name must parse as a long screenshot row id, otherwise long.Parse throws. That row's
        /// project and scene are loaded, and the matching screenshot item is selected afterwards.
        /// </summary>
        public void Return3DPage(string name)
        {
            // The row is read synchronously, because its project_id and scene_ID are needed to
            // start the load.
            DB_SigPictrureBean item = mQESql.SelectDataFromSigPictureById(long.Parse(name));
            LoadSceneData(item.project_id, item.scene_ID, () =>
            {
                projectPanel.imageShow();
                Observable.Timer(TimeSpan.FromMilliseconds(100))
                    .Subscribe(_ =>
                    {
                        // The picture item id is built as project_scene_id. For example, project
                        // 12, scene 3 and row 45 give "12_3_45", the same form InsertToStroyboard
                        // splits on '_'.
                        string id = item.project_id + "_" + item.scene_ID + "_" + item.id;
                        mUIRootManager.SetCurrentSelectPictureItem(id);
                        mUIRootManager.Return3DPage(item.id);
                    });
            });
        }
        public void ShowRotationGizmo(bool status)
        {
        }
        #region 对象池相关
        /// <summary>
        /// 创建的对象
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public GameObject CreateItem(string itemName)
        {
            // Takes a pooled instance by name from mGameObjectPool.
            return mGameObjectPool.Allocate(itemName);
        }

        public GameObject CreateItem(string itemName, Action<GameObject> action)
        {
            // Asset bundle allocation through the pool. The action gets the created object, and
            // the return value is whatever AllocateAB returns.
            return mGameObjectPool.AllocateAB(itemName, action);
        }

        public GameObject CreateItem(GameObject itemName)
        {
            // Makes a plain Instantiate copy that bypasses the pool, so RecycleItem then treats it
            // as any other object handed to the pool.
            return GameObject.Instantiate(itemName);
        }
        public void CreateItem(ObjectInformationTransfer transfrer, Action<ObjectInformationTransfer> action,Action done)
        {
            // Allocates from an ObjectInformationTransfer. The action gets the transfer, and done
            // is passed on to the pool.
            mGameObjectPool.AllocateAB(transfrer, action,done);
        }
        public void CreateItem(string path, string abName, Action<GameObject> action)
        {
        }
        /// <summary>
        /// 回收
        /// </summary>
        /// <param name="obj"></param>
        public void RecycleItem(GameObject obj)
        {
            // Hides the InputCtrl icon before handing the object back, so the icon does not stay
            // on a recycled item.
            mInputCtrl.ShowOrHideIcon(false);
            mGameObjectPool.Recycle(obj);
        }
        public void RecycleAllItem()
        {
            // Same as RecycleAllItemClearCatch(false): the RecordStepManager cache is kept.
            RecycleAllItemClearCatch(false);
        }
        /// <summary>
        /// ResetItem runs first and drops selectItemGo and mItem before their objects go back to
        /// the pool. Children of ObjectPool are then recycled by index, and with needClearCactch
        /// true RecordStepManager's cache is cleared as well.
        /// </summary>
        public void RecycleAllItemClearCatch(bool needClearCactch = false)
        {
            ResetItem();
            Transform ObjectPoolTrans = GameObject.Find("ObjectPool").transform;
            int childCount = ObjectPoolTrans.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                RecycleItem(ObjectPoolTrans.GetChild(i).gameObject);
            }
            if (needClearCactch)
            {
                RecordStepManager.ClearCatch();
            }
        }
        #endregion
        #region 数据库操作
        /// <summary>
        /// 保存截图路径和场景数据到相应的表
        /// </summary>
        public void SaveSigPictureDB(Action<DB_SigPictrureBean> action)
        {
            // Builds and inserts a screenshot row for the current project and scene. The image
            // name is the timestamp plus ".jpg", the serialized scene is stored alongside, and the
            // weight comes after the highest existing one.
            DB_SigPictrureBean dbBean = new DB_SigPictrureBean();
            string time = TimeStamp.GetTimeStame();
            dbBean.create_time = time;
            dbBean.create_user = Constant.USER_ID.ToString();
            dbBean.project_id = Constant.CURRENT_PROJECTID;
            // The same timestamp names the image file and fills both create_time and update_time.
            dbBean.shot_path_3d = time + ".jpg";
            dbBean.scene_path_3d = SaveManager.SaveSceneData();
            dbBean.scene_ID = Constant.CURRENT_SCENEID;
            dbBean.update_time = time;
            dbBean.status = Constant.STATUS;
            // index starts at -1. Rows with status 10 or 0 are left out when finding the highest
            // weight. For example, counted rows with weights 0, 3 and 2 give index 3, so the new
            // row gets weight 4.
            int index = -1;
            GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                foreach (var item in dblist)
                {
                    if (item.status == 10 || item.status == 0)
                    {
                        continue;
                    }
                    int w = item.weight;
                    if (index <= w)
                    {
                        index = w;
                    }
                }
            });
            // weight is one more than index as it stands when GetPictrureBean returns. With no
            // counted rows that is -1, so the weight is 0.
            dbBean.weight = index + 1;
            dbBean.isLink = 0;
            dbBean.dimension = (int)mDimension;
            mQESql.InsertDataToSigPicture(dbBean);
            if (action != null)
            {
                // The caller gets the same bean that was just inserted.
                action.Invoke(dbBean);
            }
        }
        /// <summary>
        /// 获取快速截图数据
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public void GetPictrureBean(long projectId, Action<List<DB_SigPictrureBean>> beanList)
        {
            // Returns all screenshot rows of the project through the callback, with no filtering
            // on status here.
            mQESql.SelectDataFromSigPictureByProjectId(projectId, beanList);
        }
        /// <summary>
        /// 获得截图数据(已经删除的截图)
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public void SelectDelectQuickPictureData(long projectId, Action<List<DB_SigPictrureBean>> callback)
        {
            mQESql.SelectDelectQuickPictureData(projectId, callback);
        }
        /// <summary>
        /// 单独更新截图表中模型数据和截图路径数据，传入表ID
        /// </summary>
        /// <param name="id"></param>
        public void UpdateSigPictureShotPathAndScenePath(long id, string shot_path_3d, string scene_path_3d)
        {
            mQESql.UpdateSigPictureShotPathAndScenePath(id, shot_path_3d, scene_path_3d);
        }

        /// <summary>
        ///只保存数据 ，截图不保存
        /// </summary>
        public void SaveSigPictureNullDB()
        {
            // Inserts a row with status 10 and no shot path or scene JSON. The load methods below
            // treat the last status-10 row as the one holding the current scene, and
            // UpdateSceneDataSigPicture writes the JSON into it later.
            DB_SigPictrureBean dbBean = new DB_SigPictrureBean();
            string time = TimeStamp.GetTimeStame();
            dbBean.create_time = time;
            dbBean.create_user = Constant.USER_ID.ToString();
            // The project id is cast to int before being stored in the bean's project id.
            dbBean.project_id = (int)Constant.CURRENT_PROJECTID;
            dbBean.update_time = time;
            dbBean.status = 10;
            dbBean.isLink = 0;
            dbBean.dimension = (int)mDimension;
            dbBean.scene_ID = Constant.CURRENT_SCENEID;
            mQESql.InsertDataToSigPicture(dbBean);
        }
        /// <summary>
        /// 只保存数据，截图不保存
        /// </summary>
        public void SaveSigPictureNullDB(DB_SigPictrureBean bean)
        {
            // Inserts the given bean unchanged. InsertToSigPicture makes the same call.
            mQESql.InsertDataToSigPicture(bean);
        }
        public void InsertToSigPicture(DB_SigPictrureBean bean)
        {
            mQESql.InsertDataToSigPicture(bean);
        }
        public int getDimension(long projectId, int sceneId)
        {
            // Passes through the dimension value QESQLite reports for the project and scene.
            return mQESql.getSigleDimension(projectId, sceneId);
        }

        /// <summary>
        /// 更新截图表中的IsLink,传入表ID
        /// </summary>
        public void UpdateSigPictureLink(long id, int isLink)
        {
            mQESql.UpdateLinkState(id, isLink);
        }

        /// <summary>
        /// 复制截图表
        /// </summary>
        /// <param name="id"></param>
        /// <param name="callback"></param>
        public void CopySigPictureData(long id, Action<DB_SigPictrureBean> callback)
        {
            mQESql.CopyDataToSigPicture(id, callback);
        }
        /// <summary>
        /// 更新截图表中的weight值
        /// </summary>
        public void UpdateSigPictureWeight(long id, int weight)
        {
            mQESql.UpdateWeightState(id, weight);
        }

        /// <summary>
        /// 更新分镜表中的storyboard_weight值
        /// </summary>
        public void UpdateSigPictureStoryboardWeightState(long id, int storyboard_weight)
        {
            mQESql.UpdateStoryboardWeightState(id, storyboard_weight);
        }
        /// <summary>
        /// 保存场景数据
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="sceneId"></param>
        public void UpdateSceneDataSigPicture(long projectId, int sceneId)
        {
            // The current scene is serialized and written into the project and scene's status-10
            // row, the row that SaveSigPictureNullDB creates.
            string jsonData = SaveManager.SaveSceneData();
            mQESql.UpdateSigPictureSceneData(projectId, sceneId, 10, jsonData);
            Debug.Log("UpdateSceneDataSigPicture----projectId:"+projectId+" sceneId:"+sceneId);
        }


        public void SelectSigPictureBySceneIdAndStatus(long projectId, int sceneId)
        {
            // Looks up the status-10 row of this project and scene and loads its scene JSON.
            mQESql.SelectSigPictureSceenDataByProjectIDAndSceneIdAndStatus(projectId, sceneId, 10, sigPictureBean =>
            {
                SaveManager.LoadSceneData(sigPictureBean.scene_path_3d);
            });
        }

        public string SelectSigPictureStroyboadrById(long id)
        {
            return mQESql.SelectStoryboardDataFromSigPictureById(id);
        }
        /// <summary>
        /// 根据ID查询数据
        /// </summary>
        public void ReadSingPictureFromId(long id)
        {
            // The stored dimension is applied and the UI switched before the scene JSON loads, so
            // the objects are rebuilt into the right 2D or 3D editor.
            DB_SigPictrureBean bean = mQESql.SelectDataFromSigPictureById(id);
            mDimension = (Dimension)bean.dimension;
            switchDimension();
            SaveManager.LoadSceneData(bean.scene_path_3d);
        }

        public DB_SigPictrureBean SelectSigPictureFromID(long id)
        {
            return mQESql.SelectDataFromSigPictureById(id);
        }

        /// <summary>
        /// 更新截图数据
        /// </summary>
        /// <param name="bean"></param>
        public void UpdateSigPicture(DB_SigPictrureBean bean)
        {
            mQESql.UpdateDataToSigPicture(bean);
        }
        public void UpdateSigPictureStatus(long id, int status)
        {
            mQESql.UpdateSigPictureStatus(id, status);
        }
        public void RecoverSceneById(long id)
        {
            // All pooled items are recycled and the RecordStepManager cache cleared before the
            // row's scene is read back in.
            RecycleAllItemClearCatch(true);
            ReadSingPictureFromId(id);
        }
        /// <summary>
        /// 加载3D截图
        /// </summary>
        public void SigPictureLoad(long projectId, int sceneId, Action callback = null)
        {
            // Clears the UI elements and rebuilds the thumbnail list of a scene in weight order,
            // without touching the objects in the scene.
            mUIRootManager.RecycleUIElement();
            mQESql.SelectSigPictureOrderByWeight(projectId, sceneId, dbList =>
            {
                // pos follows the last status-10 row in weight order. In this method it affects
                // nothing; the LoadSceneData overloads use it.
                int pos = -1;
                for (int i = 0; i < dbList.Count; i++)
                {
                    var dbBean = dbList[i];
                    if (dbBean.status == 10)
                    {
                        pos = i;
                    }
                    // Rows with no image file, or with status 0, get no thumbnail.
                    if (string.IsNullOrEmpty(dbBean.shot_path_3d) || dbBean.status == 0)
                    {
                        continue;
                    }
                    QuickPictureItem itemGo = mUIRootManager.CreateCapture(null, dbBean);
                    string imagePath = "file:///" + Constant.CATCHPATH_CAPTURE + dbBean.shot_path_3d;
                    AsyncImageLoader.shareInstance().loadImageCached(this, imagePath, itemGo.mIconImg, null, null);
                }
                if (callback != null)
                {
                    callback();
                }
            });
        }
        /// <summary>
        /// 加载保存的截图数据
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="sceneId"></param>
        /// <param name="beanList"></param>
        public void LoadSceneData(long projectId, int sceneId, Action<List<DB_SigPictrureBean>> beanList)
        {
            // Passes the rows, sorted by weight, straight to the caller, without touching the
            // scene or the UI.
            mQESql.SelectSigPictureOrderByWeight(projectId, sceneId, beanList);
        }

        /// <summary>
        /// 加载保存的截图数据
        /// </summary>
        public void LoadSceneData(long projectId, int sceneId, Action callback = null)
        {
            // Full scene switch. Pooled items and the record cache are cleared, the thumbnails
            // rebuilt, and the last status-10 row in weight order supplies the scene JSON, the
            // dimension and the current scene id.
            RecycleAllItemClearCatch(true);
            mUIRootManager.RecycleUIElement();
            mQESql.SelectSigPictureOrderByWeight(projectId, sceneId, dbList =>
            {
                // With no status-10 row pos stays -1. Then the scene stays empty and the dimension
                // and scene id are left as they were.
                int pos = -1;
                for (int i = 0; i < dbList.Count; i++)
                {
                    var dbBean = dbList[i];
                    if (dbBean.status == 10)
                    {
                        pos = i;
                    }
                    if (string.IsNullOrEmpty(dbBean.shot_path_3d) || dbBean.status == 0)
                    {
                        continue;
                    }
                    QuickPictureItem itemGo = mUIRootManager.CreateCapture(null, dbBean);
                    string imagePath = "file:///" + Constant.CATCHPATH_CAPTURE + dbBean.shot_path_3d;
                    AsyncImageLoader.shareInstance().loadImageCached(this, imagePath, itemGo.mIconImg, null, null);
                }
                if (pos != -1)
                {
                    mDimension = (Dimension)dbList[pos].dimension;
                    Debug.Log(mDimension);
                    SaveManager.LoadSceneData(dbList[pos].scene_path_3d);
                    // CURRENT_SCENEID is set from the row that was loaded, so later saves go to
                    // that scene.
                    Constant.CURRENT_SCENEID = dbList[pos].scene_ID;
                    switchDimension();
                }
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public List<string> GetPicturePath(string jsonData, Action callback = null)
        {
            // Reads a JSON object with a "data" array and returns each entry's shot_path_3d in
            // array order.
            List<string> pathList = new List<string>();
            JsonData jsondata = JsonMapper.ToObject(jsonData);
            for (int i = 0; i < jsondata["data"].Count; i++)
            {
                pathList.Add(jsondata["data"][i]["shot_path_3d"].ToString());
            }
            // The callback runs synchronously, before the list is returned.
            if (callback != null)
            {
                callback();
            }
            return pathList;
        }
        /// <summary>
        /// Static, so it is shared across instances. It holds the thumbnail items built by the JSON
        /// LoadSceneData and by LoadProjectDataByProjectId, each of which clears it first.
        /// </summary>
        static List<QuickPictureItem> pictureList = new List<QuickPictureItem>();
        public static List<QuickPictureItem> PictureList
        {
            get
            {
                return pictureList;
            }
            set
            {
                pictureList = value;
            }
        }
        /// <summary>
        /// 加载测试场景
        /// </summary>
        public void LoadSceneData(string jsonData, string path, Action callback = null)
        {
            // Loads from a JSON object with a "data" array instead of the database, using the
            // given path as the image folder. Otherwise it follows the same steps as the database
            // overload.
            mUIRootManager.RecycleUIElement();
            RecycleAllItemClearCatch(true);
            PictureList.Clear();
            List<DB_SigPictrureBean> dbList = new List<DB_SigPictrureBean>();
            // Each entry must contain every key read below. A missing key or a numeric field that
            // does not parse makes this method throw.
            JsonData jsondata = JsonMapper.ToObject(jsonData);
            for (int i = 0; i < jsondata["data"].Count; i++)
            {
                DB_SigPictrureBean dbBean = new DB_SigPictrureBean();
                dbBean.id = long.Parse(jsondata["data"][i]["id"].ToString());
                dbBean.project_id = long.Parse(jsondata["data"][i]["project_id"].ToString());
                dbBean.shot_path_3d = jsondata["data"][i]["shot_path_3d"].ToString();
                dbBean.scene_path_3d = jsondata["data"][i]["scene_path_3d"].ToString();
                dbBean.create_time = jsondata["data"][i]["create_time"].ToString();
                dbBean.create_user = jsondata["data"][i]["create_user"].ToString();
                dbBean.update_time = (jsondata["data"][i]["update_time"].ToString());
                dbBean.scene_name = (jsondata["data"][i]["scene_name"].ToString());
                dbBean.status = int.Parse(jsondata["data"][i]["status"].ToString());
                dbBean.weight = int.Parse(jsondata["data"][i]["weight"].ToString());
                dbBean.isLink = int.Parse(jsondata["data"][i]["isLink"].ToString());
                dbBean.dimension = int.Parse(jsondata["data"][i]["dimension"].ToString());
                dbBean.scene_ID = int.Parse(jsondata["data"][i]["scene_id"].ToString());
                dbList.Add(dbBean);
            }
            // As in the database overload, the last entry with status 10 supplies the scene,
            // dimension and scene id.
            int pos = -1;
            for (int i = 0; i < dbList.Count; i++)
            {
                DB_SigPictrureBean dbBean = dbList[i];
                if (dbBean.status == 10)
                {
                    pos = i;
                }
                if (string.IsNullOrEmpty(dbBean.shot_path_3d) || dbBean.status == 0)
                {
                    continue;
                }
                QuickPictureItem itemGo = mUIRootManager.CreateCapture(null, dbBean);
                pictureList.Add(itemGo);
                // path is put directly in front of the shot file name, so it needs its own
                // trailing separator.
                string imagePath = "file:///" + path + dbBean.shot_path_3d;
                AsyncImageLoader.shareInstance().loadImageCached(this, imagePath, itemGo.mIconImg, null, null);

            }
            if (pos != -1)
            {
                mDimension = (Dimension)dbList[pos].dimension;
                Debug.Log(mDimension);
                SaveManager.LoadSceneData(dbList[pos].scene_path_3d);
                Constant.CURRENT_SCENEID = dbList[pos].scene_ID;
                switchDimension();
            }
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// 加载截图
        /// </summary>
        public void LoadPic(long projectId, int sceneId, Action callback = null)
        {
            // Clears the UI elements and queries the ordered rows, then calls callback. No
            // thumbnails are created here.
            mUIRootManager.RecycleUIElement();
            mQESql.SelectSigPictureOrderByWeight(projectId, sceneId, dbList =>
            {
                int pos = -1;
                for (int i = 0; i < dbList.Count; i++)
                {
                    var dbBean = dbList[i];
                    if (dbBean.status == 10)
                    {
                        pos = i;
                    }
                    if (string.IsNullOrEmpty(dbBean.shot_path_3d) || dbBean.status == 0)
                    {
                        continue;
                    }
                }
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public void switchDimension()
        {
            // Chooses the UIRootManager editor that matches mDimension. Other values change
            // nothing.
            switch (mDimension)
            {
                case Dimension.THREE:
                    mUIRootManager.enterThreeEdit();
                    break;
                case Dimension.TWO:
                    mUIRootManager.enterTwoDEdit();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 快速截图表数量更新,取消连接到分镜
        /// </summary>
        /// <param name="weight"></param>
        public void DecreaseSigPictureIsLink(int weight)
        {
            // Passes the current project and the weight to DecreaseSigPictureWeight.
            mQESql.DecreaseSigPictureWeight(Constant.CURRENT_PROJECTID, weight);
        }

        #region 分镜表相关

        /// <summary>
        /// 分镜表数量更新
        /// </summary>
        /// <param name="weight"></param>
        public void DecreaseStroyboardWeight(int weight)
        {
            // Passes the current project and the weight to DecreaseStoryboardWeight.
            mQESql.DecreaseStoryboardWeight(Constant.CURRENT_PROJECTID, weight);
        }
        /// <summary>
        /// 更新分镜表中的状态
        /// </summary>
        /// <param name="sigId"></param>
        /// <param name="status"></param>
        public void UpdateStroyboardStatusBySigId(long sigId, int status)
        {
            mQESql.UpdateStroyboardStatusBySigId(sigId, status);
        }
        /// <summary>
        /// 更新分镜表中的weight
        /// </summary>
        /// <param name="sigId"></param>
        /// <param name="weight"></param>
        public void UpdateStroyboardWeightBySigId(long sigId, int weight)
        {
            mQESql.UpdateStroyboardWeightBySigId(sigId, weight);
        }

        #endregion

        public void UpdateStoryboardWeight(long id, int weight)
        {
            mQESql.UpdateStoryboardWeight(id, weight);
        }
        public void UpdateStoryboard(DB_StoryboardBean bean)
        {
            mQESql.UpdateStoryboard(bean);
        }
        public void InsertToStroyboard(GameObject pictureItem, GameObject storyboardGo, int weight)
        {
            // Adds a storyboard row with status 1 that points at a screenshot row and sits at the
            // given weight.
            DB_StoryboardBean bean = new DB_StoryboardBean();
            if (pictureItem)
            {
                // The screenshot row id is the third '_'-separated part of the item's name. For
                // example, "12_3_45" gives 45. If pictureItem is missing, sig_Id is left at its
                // default.
                bean.sig_Id = long.Parse(pictureItem.name.Split('_')[2]);
            }
            bean.weight = weight;
            bean.status = 1;
            bean.project_Id = Constant.CURRENT_PROJECTID;
            // Later weights are increased before the row is inserted, as in the QuickPictureItem
            // overload, so the new row is not shifted itself.
            mQESql.IncreaseStoryboardWeight(Constant.CURRENT_PROJECTID, bean.weight);
            mQESql.InsertDataToStoryboard(bean);
            // The new bean is handed to the StoryboardItem on storyboardGo.
            if (storyboardGo)
            {
                storyboardGo.GetComponent<StoryboardItem>().SetStoryboardBean(bean);
            }
        }
        public void InsertToStroyboard(QuickPictureItem pictureItem, GameObject storyboardGo)
        {
            // Same as the other overload, but the screenshot id comes from the item's GetId and
            // the weight from storyboardGo's sibling index.
            DB_StoryboardBean bean = new DB_StoryboardBean();
            if (pictureItem)
            {
                bean.sig_Id = pictureItem.GetId();
            }
            // The sibling index becomes the weight. For example, the third child gets weight 2.
            bean.weight = storyboardGo.transform.GetSiblingIndex();
            mQESql.IncreaseStoryboardWeight(Constant.CURRENT_PROJECTID, bean.weight);
            bean.status = 1;
            bean.project_Id = Constant.CURRENT_PROJECTID;
            mQESql.InsertDataToStoryboard(bean);
            if (storyboardGo)
            {
                storyboardGo.GetComponent<StoryboardItem>().SetStoryboardBean(bean);
            }
        }
        /// <summary>
        /// 查询最大的scene_ID值返回+1作为插入的scene_ID值
        /// </summary>
        public int GetMaxSceneId()
        {
            // Returns QESQLite's value with nothing added here.
            return mQESql.GetMaxSceneId();
        }
        /// <summary>
        /// 获得截图表字段weight最大值并加一，赋值给截图的weight,根据projectId和sceneId
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="sceneId"></param>
        public int GetMaxWeight(long projectId, int sceneId)
        {
            // Adds one to the highest weight of the scene's screenshots, so the new row sorts
            // last.
            return mQESql.GetMaxWeight(projectId, sceneId) + 1;
        }
        /// <summary>
        /// 查询分镜数据的GetMaxStoryboardWeight字段最大值并加1作为插入的值,根据projectId和sceneId
        /// </summary>
        public int GetMaxStoryboardWeight(long projectId, int sceneId)
        {
            return mQESql.GetMaxStoryboardWeight(projectId, sceneId) + 1;
        }
        /// <summary>
        /// 查询最大的cls值返回+1作为插入的cls值
        /// </summary>
        public long GetMaxStoryboardId()
        {
            // Returns QESQLite's value with nothing added here, unlike the weight helpers.
            return mQESql.GetMaxStoryboardId();
        }
        /// <summary>
        /// 查询分镜数据的GetMaxStoryboardWeight字段最大值并加1作为插入的值
        /// </summary>
        public int GetMaxStoryboardWeight(long projectId)
        {
            return mQESql.GetMaxStoryboardWeight(projectId) + 1;
        }
        /// <summary>
        /// 查询快速截图中最大isLink值+1作为插入的isLink值
        /// </summary>
        public int GetMaxLink(long projectId)
        {
            // Adds one to the highest isLink value of the project.
            return mQESql.GetMaxLinkByPid(projectId) + 1;
        }
        /// <summary>
        /// 更新项目名称，根据项目ID
        /// </summary>
        public void UpdateProjectName(long projectId, string projectName)
        {
            mQESql.UpdateProjectName(projectId, projectName);
        }
        /// <summary>
        /// 修改场景名
        /// </summary>
        /// <param name="name"></param>
        /// <param name="sceneName"></param>
        public void UpdateSceneName(String name, string sceneName)
        {
            // Renames a scene in both the tree view and the scene JSON stored on the current
            // project row.
            long id = Constant.CURRENT_PROJECTID;
            // The scene id is the second '_'-separated part of name. For example, "12_3" gives 3.
            // A name with fewer parts throws.
            int sceneId = int.Parse(name.Split('_')[1]);
            //先修改treeview中的名字
            mUIRootManager.UpdateSceneName(name, sceneName);
            //根据id获得sceneName的jsonString,并还原成SceneBean的List集合
            string json = mQESql.GetSceneNameFromProjectTable(id);
            List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(json);
            //遍历List集合，与sceneId相同的更改其map中sceneName为传入的sceneName
            for (int i = 0; i < sceneBeanList.Count; i++)
            {
                SceneBean sceneBean = sceneBeanList[i];
                // Only the first entry with a matching sceneId is renamed. If none matches, the
                // JSON is written back unchanged.
                if (sceneId == sceneBean.sceneId)
                {
                    sceneBean.sceneName = sceneName;
                    break;
                }
            }
            //得到修改后的List集合
            string newSceneName = JsonUtils.GetSceneJson(sceneBeanList);
            //更改后List集合的sceneName保存到数据库
            mQESql.UpdateSceneMsgToProjectTable(id, newSceneName);
        }


        public void UpdateProjectTabelSceneMsg(SceneBean sceneBean)
        {
            // Reads the current project's scene list, appends the given scene and writes the whole
            // list back.
            string sceneName = mQESql.GetSceneNameFromProjectTable(Constant.CURRENT_PROJECTID);
            List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(sceneName);
            sceneBeanList.Add(sceneBean);
            string newSceneName = JsonUtils.GetSceneJson(sceneBeanList);
            mQESql.UpdateSceneMsgToProjectTable(Constant.CURRENT_PROJECTID, newSceneName);
        }
        /// <summary>
        /// 保存项目表
        /// </summary>
        /// <param name="projectName"></param>
        public void SaveDataToProject(string projectName)
        {
            // Inserts a project row with status 1 for the current user and scene, with no path and
            // a null isThis.
            DB_ProjectBean dbBean = new DB_ProjectBean();
            dbBean.create_user = Constant.USER_ID.ToString();
            string time = TimeStamp.GetTimeStame();
            dbBean.create_time = time;
            dbBean.update_time = time;
            dbBean.status = 1;
            dbBean.scene_id = Constant.CURRENT_SCENEID;
            dbBean.project_name = projectName;
            dbBean.project_patn = null;
            dbBean.isThis = null;
            mQESql.InsertDataToProjectTable(dbBean);
        }
        public void SaveDataToProject(string projectName, string projectPath, string scene_name)
        {
            // Inserts a project row with path and scene name set and isThis set to "1".
            DB_ProjectBean dbBean = new DB_ProjectBean();
            dbBean.create_user = Constant.USER_ID.ToString();
            string time = TimeStamp.GetTimeStame();
            dbBean.create_time = time;
            dbBean.update_time = time;
            dbBean.project_patn = projectPath;
            dbBean.status = 1;
            dbBean.scene_name = scene_name;
            dbBean.scene_id = Constant.CURRENT_SCENEID;
            dbBean.project_name = projectName;
            dbBean.isThis = "1";
            mQESql.InsertDataToProjectTable(dbBean);
        }

        public void GetPojectID(string time, Action<DB_ProjectBean> action)
        {
            // Looks up a project row by its time value and passes it to action.
            mQESql.SelectDataTableTime(time, action);
        }
        public void SaveDataToProject(DB_ProjectBean bean)
        {
            mQESql.InsertDataToProjectTable(bean);
        }
        public DB_ProjectBean GetDataToProject(long id)
        {
            // Synchronous lookup of a project row. GetDataToProject with an action uses the
            // callback form.
            return mQESql.SelectDataFromProjectTableById(id, null);
        }

        public void GetDataToProject(long id, Action<DB_ProjectBean> action)
        {
            mQESql.SelectDataFromProjectTableById(id, action);
        }
        public void UpdateDataToProjectTable(DB_ProjectBean bean)
        {
        }
        public void UpdateDataToProject(DB_ProjectBean bean)
        {
            mQESql.UpdateDataToProjectTable(bean);
        }
        /// <summary>
        /// 删除场景，根据sceneId
        /// </summary>
        public void DeleteScene(int sceneId)
        {
            // Removes every entry with this sceneId from the current project's scene list, saves
            // it and rebuilds the project tree from the database.
            string scenejson = mQESql.GetSceneNameFromProjectTable(Constant.CURRENT_PROJECTID);
            List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(scenejson);
            List<SceneBean> newSceneBeanList = new List<SceneBean>();
            sceneBeanList.ForEach(sceneBean =>
            {
                if (sceneBean.sceneId != sceneId)
                {
                    newSceneBeanList.Add(sceneBean);
                }
            });
            string newSceneJson = JsonUtils.GetSceneJson(newSceneBeanList);
            mQESql.UpdateSceneMsgToProjectTable(Constant.CURRENT_PROJECTID, newSceneJson);
            LoadProjectData(Constant.CURRENT_PROJECTID);
        }
        public void DelectProject(long projectId)
        {
            // Sets the project's status to 0. The row itself stays in the table.
            mQESql.UpdateStatusToProjectTable(projectId, 0);
        }
        /// <summary>
        /// 修改截图数据为已删除状态（status:0）
        /// </summary>
        public void DeleteSigPictureData(long id)
        {
            // QESQLite marks the screenshot row as deleted.
            mQESql.DeleteSigPictureData(id);
        }

        /// <summary>
        /// 加载场景树左侧面板
        /// </summary>
        public void LoadProjectData(long projectId)
        {
            // Rebuilds the tree view with one project, whose scenes come from the scene JSON in
            // the project row.
            DB_ProjectBean dbBean = mQESql.SelectDataFromProjectTableById(projectId, null);
            List<SceneBean> sceneList = JsonUtils.ParseSceneJson(dbBean.scene_name);
            ProjectBean projectBean = new ProjectBean(dbBean.project_name, dbBean.id, sceneList);
            mUIRootManager.CreateProjectTreeview(new List<ProjectBean>() { projectBean });
        }
        /// <summary>
        /// 删除场景后
        /// </summary>
        /// <param name="db_ProjectBean"></param>
        public void LoadProjectData(DB_ProjectBean db_ProjectBean)
        {
            // Does the same from a bean already in memory, without a database read.
            List<SceneBean> sceneList = JsonUtils.ParseSceneJson(db_ProjectBean.scene_name);
            ProjectBean projectBean = new ProjectBean(db_ProjectBean.project_name, db_ProjectBean.id, sceneList);
            mUIRootManager.CreateProjectTreeview(new List<ProjectBean>() { projectBean });
        }
        public void LoadProjectData(Action<List<DB_ProjectBean>> callback)
        {
            // Hands every project row to callback, if callback is set.
            mQESql.SelectFullProjectTableData(dbList =>
            {
                if (callback != null)
                {
                    callback(dbList);
                }
            });
        }


        /// <summary>
        /// 查询项目ID集合中最大的ID
        /// </summary>
        public long GetMaxProjectId()
        {
            return mQESql.GetMaxProjectId();
        }

        public void LoadProjectDataById(long id, Action<List<SceneBean>> callback)
        {
            Debug.Log("ID:" + id);
            // Synchronous read of the project. The parsed scene list goes to callback, if set.
            DB_ProjectBean dbBean = mQESql.SelectDataFromProjectTableById(id, null);
            List<SceneBean> sceneList = JsonUtils.ParseSceneJson(dbBean.scene_name);

            if (callback != null)
            {
                callback(sceneList);
            }
        }
        /// <summary>
        /// 加载截图列表
        /// </summary>
        /// <param name="projectId"></param>
        public void LoadProjectDataByProjectId(long projectId)
        {
            // Rebuilds the thumbnail list of all scenes in a project.
            PictureList.Clear();
            mQESql.SelectDataFromSigPictureByProjectId(projectId, dbList =>
            {
                foreach (var item in dbList)
                {
                    // Only rows with status 1 that have an image file get a thumbnail.
                    if (string.IsNullOrEmpty(item.shot_path_3d) || item.status != 1)
                    {
                        continue;
                    }

                    QuickPictureItem itemGo = mUIRootManager.CreateCapture(null, item);
                    PictureList.Add(itemGo);
                    string imagePath = "file:///" + Constant.CATCHPATH_CAPTURE + item.shot_path_3d;
                    AsyncImageLoader.shareInstance().loadImageCached(this, imagePath, itemGo.mIconImg, null, null);
                }
            });
        }


        /// <summary>
        /// 查询
        /// </summary>
        public void SelectResourceDataFromType(AssetType assetType, Action<List<DB_ResourceBean>> callback)
        {
            // Each resource query passes its enum arguments to QESQLite as int.
            mQESql.SelectOrderDataByResourceType((int)assetType, callback);
        }

        /// <summary>
        /// 通过类型和场景获得数据 取消
        /// </summary>
        /// <param name="assetType"></param>
        /// <param name="sceneType"></param>
        /// <param name="smallSceneType"></param>
        /// <param name="callback"></param>
        public void SelectResourceSceneDataFromType(AssetType assetType, SceneType sceneType, SmallSceneType smallSceneType, Action<List<DB_ResourceBean>> callback)
        {
            mQESql.SelectOrderDataByResourceSceneType((int)assetType, (int)sceneType, (int)smallSceneType, callback);
        }
        /// <summary>
        /// 通过类型和二级类型获得数据
        /// </summary>
        public void SelectResourceSceneTypeData(AssetType assetType, SceneType sceneType, Action<List<DB_ResourceBean>> callback)
        {
            mQESql.SelectOrderDataByResourceSceneType((int)assetType, (int)sceneType, callback);
        }
        /// <summary>
        /// 通过类型和二级类型查询2 ·EnumController.AssetType  EnumController.AssetSmallType
        /// </summary>
        public void SelectResourceDataFromAssetTypeAndSmallClass(AssetType assetType, AssetSmallType smallClass, Action<List<DB_ResourceBean>> callback)
        {
            mQESql.SelectOrderDataByResourceTypeAndSmallClass((int)assetType, (int)smallClass, callback);
        }
        /// <summary>
        /// 通过类型和二级类型查询2 ·EnumController.AssetType  EnumController.AssetSmallType
        /// </summary>
        public void SelectResourceDataFromAssetTypeAndSmallClass(EnumController.AssetType assetType, EnumController.AssetSmallType smallClass, Action<List<DB_ResourceBean>> callback)
        {
            // Same query as the overload above, for the EnumController enum types.
            mQESql.SelectOrderDataByResourceTypeAndSmallClass((int)assetType, (int)smallClass, callback);
        }
        /// <summary>
        /// 通过类型和场景获得数据
        /// </summary>
        public void SelecetResourceDataFromAssetTypeAndTheme(AssetType assetType, AssetTheme assetTheme, Action<List<DB_ResourceBean>> callback)
        {
            mQESql.SelectOrderDataByResourceTypeAndTheme((int)assetType, (int)assetTheme, callback);
        }
        public void SelecetResourceDataFromAssetTypeAndTheme(EnumController.AssetType assetType, EnumController.AssetTheme assetTheme, Action<List<DB_ResourceBean>> callback)
        {
            mQESql.SelectOrderDataByResourceTypeAndTheme((int)assetType, (int)assetTheme, callback);
        }
        /// <summary>
        /// 获得所有的资源数据
        /// </summary>
        /// <param name="callback"></param>
        public void SelectResourceAllAssetItem(Action<List<DB_ResourceBean>> callback)
        {
            mQESql.SelectAllAssetDataByResourceTable(callback);
        }
        /// <summary>
        /// 动作数据
        /// </summary>
        public void SelectActionByProfessionTypeAndActionType(ProfessionType professiontype, SmallActionType actiontype, Action<List<DB_ActionBean>> callback)
        {
            mQESql.SelectActionTableByProfessionTypeAndActionType((int)professiontype, (int)actiontype, callback);
        }
        public void SelectActionByProfessionTypeAndActionType(EnumController.ProfessionType professiontype, EnumController.SmallActionType actiontype, Action<List<DB_ActionBean>> callback)
        {
            mQESql.SelectActionTableByProfessionTypeAndActionType((int)professiontype, (int)actiontype, callback);
        }
        public void SelectActionAllAssetItem(Action<List<DB_ActionBean>> callback)
        {
            mQESql.SelectAllAssetDataByActionTable(callback);
        }
        public void SelectSetDataFromType(DB_ResourceBean dbBean)
        {
            // Inserts dbBean into the resource table.
            mQESql.InsertDataToResourceTable(dbBean);
        }
        public DB_ResourceBean GetResourceName(String resourceName)
        {
            return mQESql.GetResourceName(resourceName);
        }
        /// <summary>
        /// 提取墙的数据
        /// </summary>
        /// <param name="callback"></param>
        public void SelectResoureceDataWall(Action<List<DB_WallBean>> callback)
        {
            // Returns every custom wall row through the callback.
            mQESql.SelectFullWallCustom(callback);
        }
        public void SetResoureceDataWall(DB_WallBean wallBean)
        {
            mQESql.InsertDataWallCustom(wallBean);
        }
        public void SetDeleteDataWall(Int64 value)
        {
            // Passes the Int64 value to QESQLite's wall delete call.
            mQESql.DelectFullWallCustom(value);
        }
        /// <summary>
        /// 表情数据
        /// </summary>
        public void SelectFaceFullData()
        {
            mQESql.SelectFullFaceTableData();
        }

        public void SelectProjectPicture(long projectId, Action<string> callback)
        {
        }
        public void SelectStoryboard(long projectId, Action<List<DB_StoryboardBean>> callback)
        {
            mQESql.SelectStoryboardByProjectId(projectId, callback);
        }
        public void SelectStoryboardLeftJoin(DB_StoryboardBean bean, string[] msgArray)
        {
            mQESql.SelectStoryboardLeftJoin(bean, msgArray);
        }

        public void ExChangeStoryboardLeftJoin(long id1, long id2)
        {
            mQESql.ExChangeStoryboardLeftJoin(id1, id2);
        }
        public void ExChangeStoryboardLeftJoin(DB_StoryboardBean bean1, DB_StoryboardBean bean2)
        {
            mQESql.ExChangeStoryboardLeftJoin(bean1, bean2);
        }
        #endregion
        /// <summary>
        /// Turns off outline and dragging on baseItem and clears selectItemGo. mItem stays set, and
        /// a null baseItem changes nothing at all.
        /// </summary>
        public void ResetItems(BaseItem baseItem)
        {
            if (baseItem)
            {
                rotateGizmo(false);
                baseItem.ShowOrHideOutline(false);
                baseItem.CanDrag = false;
                baseItem = null;
                selectItemGo = null;
            }
        }

        /// <summary>
        /// Clears the single selection. Wall drag-and-drop and the InputCtrl icon are turned off
        /// even with no mItem, but selectItemGo is cleared only when mItem is set.
        /// </summary>
        public void ResetItem()
        {
            if (selectItemGo)
            {
                Wall wall = selectItemGo.GetComponent<Wall>();
                if (wall)
                {
                    wall.SetDragDrop(false);
                }
            }
            mInputCtrl.ShowOrHideIcon(false);
            if (!mItem) return;
            mItem.ShowOrHideOutline(false);
            mItem.CanDrag = false;
            selectItemGo = null;
            mItem = null;
            // The 2D editor's current item is reset too, so both views drop the selection
            // together.
            MonoSingleton<TwoDConstruction>.Instance.resetPubItem();
        }


        private void SetItemData(BaseItem baseItem, bool status)
        {
            // Outline and dragging always get the same value. A null item is skipped.
            if (!baseItem) return;
            baseItem.ShowOrHideOutline(status);
            baseItem.CanDrag = status;

        }






        /// <summary>
        /// 在列表中反选取消选中
        /// </summary>
        /// <param name="item"></param>
        public void ShowSelectItemOutline(GameObject item)
        {
            // Selects an item picked in a list. It is outlined, but drag, InputCtrl and the IK
            // solver are left unchanged, unlike SetSelectItem.
            ResetItem();
            selectItemGo = item;
            mItem = selectItemGo.GetComponent<BaseItem>();
            if (mItem)
            {
                mItem.ShowOrHideOutline(true);
            }
            Toorbarselect = item.gameObject;
            if (Toorbarselect.gameObject.tag == "Charactor") { }
        }
        /// <summary>
        /// The object last selected by a click in RadioItem or by ShowSelectItemOutline.
        /// </summary>
        public GameObject Toorbarselect;
        public void SetSelectItem(GameObject item)
        {
            // Full selection from code: outline, dragging, InputCtrl target and IK solver, after
            // the previous selection is reset.
            ResetItem();
            selectItemGo = item;
            mItem = selectItemGo.GetComponent<BaseItem>();
            if (mItem)
            {
                mItem.ShowOrHideOutline(true);
                mItem.CanDrag = true;
            }
            mInputCtrl.SetCtrlGo(selectItemGo);
            iKSolver = selectItemGo.GetComponent<IKSolverFullBodyControl>();
        }

        /// <summary>
        /// 设置相机是否正交显示
        /// </summary>
        /// <param name="status"></param>
        public void setCameraParameter(bool status, int farClippingPlane)
        {
            // Switches the main camera between perspective and orthographic projection and sets
            // its far clip plane. Orthographic mode also sets a half-height of 3.5 world units.
            Camera cama = Camera.main;
            cama.orthographic = status;
            cama.farClipPlane = farClippingPlane;
            if (status)
            {
                cama.orthographicSize = 3.5f;
            }
        }

        /// <summary>
        /// Btn相机调用
        /// </summary>
        public void CameraOverAllView()
        {
            // Calls Focusing only when an item is selected.
            if (selectItemGo)
            {
                Focusing();
            }
            else
            {

            }
        }

        public void Focusing()
        {
        }


        public bool IsClickUGUI()
        {
            // Returns ToolUtils.IsClickUGUI, which RadioItem and CheckItem use to tell UI clicks
            // from scene clicks.
            return ToolUtils.IsClickUGUI();
        }

        /// <summary>
        /// 相机进程进入启动
        /// </summary>
        public void EnterCameraMode()
        {

            // selectItemGo is cleared before the early returns, so even a refused call drops the
            // single selection.
            selectItemGo = null;
            if (ChildToolBar.IsSendBUG)
            {
                return;
            }
            if (mPageType == PageType.None)
            {
                return;
            }
            // The cursor is locked and hidden for camera control, and the mode becomes Camera, so
            // ModuleStream stops moving items.
            ToolUtils.SetCursorStatus(false, CursorLockMode.Locked);
            mOperatingType = OperatingType.Camera;
            ResetItem();
            ItemListOutline(false);
        }

        /// <summary>
        /// 相机进程推出模式
        /// </summary>
        public void ExitCameraMode()
        {
            // Frees the cursor, returns to Item mode and flips isEnterCameraModle.
            ToolUtils.SetCursorStatus(true, CursorLockMode.None);
            mOperatingType = OperatingType.Item;
            isEnterCameraModle = !isEnterCameraModle;
        }

        /// <summary>
        /// Toggled by Space in FREE custom mode and cleared by ExitCustomModel. ModuleStream locks
        /// the cursor while it is true.
        /// </summary>
        private bool isEnterCustomModel = false;
        /// <summary>
        /// 进入自定义模式
        /// </summary>
        public void EnterCustomModel()
        {
            // Works only when the current selection has an IK solver. Otherwise nothing changes.
            if (selectItemGo == null)
            {
                return;
            }
            iKSolver = selectItemGo.GetComponent<IKSolverFullBodyControl>();
            if (iKSolver)
            {
                //部分ui的t状态
                mUIRootManager.ShowOtherItemPanel(OtherUIType.CustomAction);


                rotateGizmo(false);
                mUIRootManager.EscTittle(false);
                mUIRootManager.CustomTittle(true);
                //禁止操控界面
                mUIRootManager.SetCanvasGroupInteractable(false);
                // mItem is expected to be the BaseItem of selectItemGo. Movement is blocked while
                // the pose is edited.
                mItem.CanMove = false;

                switch (moduleType)
                {
                    case CustomActionItemPanel.ModuleType.FREE:
                        break;
                    case CustomActionItemPanel.ModuleType.ROUND:
                        break;
                    default:
                        break;
                }
                // CustomAction mode blocks deletion and sends ModuleStream to the cursor handling
                // for moduleType.
                mOperatingType = OperatingType.CustomAction;
                mInputCtrl.ShowOrHideIcon(false);
                // The selected solver is handed to ikNode before InitialValue runs, so the nodes
                // start from this character's pose.
                ikNode.ikSolver = iKSolver;
                ikNode.InitialValue();
                // In the 2D view, TwoDConstruction's ray, object movement and floating window are
                // switched off. ExitCustomModel turns them back on.
                if (mDimension == Dimension.TWO && MonoSingleton<TwoDConstruction>.Instance)
                {
                    MonoSingleton<TwoDConstruction>.Instance.setRay(false);
                    MonoSingleton<TwoDConstruction>.Instance.setSelectObjMoveStatus(false);
                    MonoSingleton<TwoDConstruction>.Instance.setFloatWindowVisible(false);
                }
            }
        }

        /// <summary>
        /// 退出自定义模式
        /// </summary>
        public void ExitCustomModel()
        {
            // Reverses EnterCustomModel: the cursor is freed, the UI made interactive, the model
            // panel shown, and the mode set back to Item.
            Debug.Log("nihao");
            ToolUtils.SetCursorStatus(true, CursorLockMode.None);
            mUIRootManager.CustomTittle(false);
            mUIRootManager.SetCanvasGroupInteractable(true);
            mUIRootManager.ShowOtherItemPanel(OtherUIType.Model);

            mUIRootManager.SetIKSolver(null);

            mOperatingType = OperatingType.Item;
            // mItem has to be the posed character's BaseItem again here, because it is made
            // movable and outlined.
            mItem.CanMove = true;
            mItem.ShowOrHideOutline(true);
            ikNode.ExitCustom(false);
            isEnterCustomModel = false;
            // The 2D tools switched off on entry are switched on again.
            if (mDimension == Dimension.TWO && MonoSingleton<TwoDConstruction>.Instance)
            {
                MonoSingleton<TwoDConstruction>.Instance.setRay(true);
                MonoSingleton<TwoDConstruction>.Instance.setSelectObjMoveStatus(true);
                MonoSingleton<TwoDConstruction>.Instance.setFloatWindowVisible(true);
            }
        }
        /// <summary>
        /// 根据相机位置改变CharactorGameObject
        /// </summary>
        private Transform mMainBody
        {
            // Lazily finds the "MainBody" object, or creates it from the pool when none is active,
            // and caches its transform.
            get
            {
                if (!mPrivateMainBody)
                {
                    GameObject mainBodyGo = GameObject.Find("MainBody");
                    if (!mainBodyGo)
                    {
                        mainBodyGo = CreateItem("MainBody");
                    }
                    mPrivateMainBody = mainBodyGo.transform;
                }
                return mPrivateMainBody;
            }
        }
        private Transform mPrivateMainBody;

        public void SetMainBodyTrans()
        {
            // MainBody copies the main camera's position and rotation.
            mMainBody.position = Camera.main.transform.position;
            mMainBody.eulerAngles = Camera.main.transform.eulerAngles;
        }
        public void SetMainBodyTrans(TransStruct transStruct)
        {
            // Applies a stored position and Euler rotation to MainBody.
            mMainBody.position = transStruct.position;
            mMainBody.eulerAngles = transStruct.eulerAngle;

        }

        public void ResetFullIKNode(IKSolverFullBodyControl ikSolver)
        {
            // Passes the solver to ikNode's reset.
            ikNode.ResetFullIKNode(ikSolver);
        }

        /// <summary>
        /// Sets the selection without outline or drag changes. mItem and iKSolver are replaced only
        /// when obj has the component, otherwise the earlier values stay.
        /// </summary>
        public void setItem(GameObject obj)
        {
            selectItemGo = obj;
            BaseItem _item = obj.GetComponent<BaseItem>();
            if (obj.GetComponent<BaseItem>())
            {
                mItem = _item;
            }
            IKSolverFullBodyControl solver = obj.GetComponent<IKSolverFullBodyControl>();
            if (solver)
            {
                iKSolver = solver;
            }
        }

        /// <summary>
        /// 根据自定义状态开关指向器
        /// </summary>
        /// <param name="isShow"></param>
        public void rotateGizmo(bool isShow)
        {
        }
        #region 配合服务器

        /// <summary>
        /// With no NetworkManager in the scene this does nothing. GetUserInfo is passed as the
        /// callback that runs after the edit.
        /// </summary>
        public void EditorUserInfo(string userData, byte[] buffer = null, string fileName = "")
        {
            if (!mNetworkManager)
            {
                return;
            }
            mNetworkManager.EditUserInfo(userData, GetUserInfo, buffer, fileName);
        }

        /// <summary>
        /// 获取其他模块的用（登陆，开机界面）
        /// </summary>
        public void GetUserInfo()
        {
            // Waits 500 ms, then requests the user info. Only a response with Status 1 replaces
            // USER_BEAN and refreshes the UI.
            Observable.Timer(TimeSpan.FromMilliseconds(500)).Subscribe(_ =>
            {
                mNetworkManager.GetUserInfo((response) =>
                {
                    UserBean responseBean = new UserBean(response);
                    if (responseBean.Status == 1)
                    {
                        Debug.Log("GetUserInfo：：" + response);

                        Constant.USER_BEAN = responseBean;
                        mUIRootManager.UpdateUserData();
                    }
                });
            }).AddTo(this);
        }

        public void GetMsgList(int type, Action<string> callback)
        {
            // The type is turned into the request parameters by JsonUtils.GetMsgParameter.
            mNetworkManager.GetMsgList(JsonUtils.GetMsgParameter(type), callback);
        }

        /// <summary>
        /// 读信息
        /// </summary>
        /// <param name="msgId"></param>
        public void ReadMsg(long msgId)
        {
            // Builds the body by string concatenation. For example, id 7 gives {"mid":7}.
            string jsonstr = "{\"mid\":" + msgId + "}";
            mNetworkManager.MsgRead(jsonstr);
        }

        public void FeedbackAdd(string jsonStr, List<ImgData> dataList)
        {

            // Passes the JSON body and image list to NetworkManager.FeedbackAdd.
            mNetworkManager.FeedbackAdd(jsonStr, dataList);
        }



        #endregion

        public void SaveData()
        {
            // Serializes the current scene and pushes it onto RecordStepManager's stack. Delete
            // and ToorbarDelete call this before removing items.
            RecordStepManager.AddLastStack(SaveManager.SaveSceneData());
        }
        public void SendBUG()
        {
            // Turns off the cakeslice Outline on the selected object, if it has one, and then
            // clears the selection.
            if (selectItemGo != null)
            {
                if (selectItemGo.gameObject.GetComponent<cakeslice.Outline>())
                {
                    selectItemGo.gameObject.GetComponent<cakeslice.Outline>().enabled = false;
                }
            }
            selectItemGo = null;
        }
        public void DelayedTime(float time, Action action)
        {
            // Runs action after time seconds in a coroutine on this component. Unity stops the
            // coroutine if this object is disabled or destroyed first.
            StartCoroutine(Delayed(time, action));
        }
        System.Collections.IEnumerator Delayed(float time, Action action)
        {
            // WaitForSeconds uses scaled time, so changes to Time.timeScale change the delay.
            yield return new WaitForSeconds(time);
            if (action != null)
            {
                action();
            }
        }
        
    }
}
