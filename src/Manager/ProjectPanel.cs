/*
 * Runs a project panel with two parts: a horizontal strip of snapshot thumbnails ("quick
 * pictures") and a project/scene tree. Each picture is a prefab instance under mContentTrans named
 * projectId_sceneId_id, and its order among siblings is its place in the strip. Single and double
 * clicks go through SetCurrentSelectItem, which tracks a single-selected and a double-selected
 * item; a double click restores that picture's scene. Reordering and restoring pictures rewrite
 * stored weights in a GameManager callback. Tree clicks save the open scene, load the chosen one,
 * update Constant.CURRENT_PROJECTID/CURRENT_SCENEID, and imageShow highlights it. InitListener
 * uses buttons that only InitViews assigns.
 */
namespace Manager
{
    using System;
    using System.Collections.Generic;
    using SuperTreeView;
    using UniRx;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    public class ProjectPanel : UIPanel
    {
        private List<TreeViewData> mTreeViewDatas = new List<TreeViewData>();
        private TreeViewControl mTreeViewController;
        private RectTransform mQuickPicListRectTrans;
        /// <summary>
        /// Backing field for mContentTrans; filled on first access by that property.
        /// </summary>
        private RectTransform mPrvateContentTrans;
        private GameObject mPrivatePicAsset;
        private GameObject mSelectQuickPic;
        /// <summary>
        /// Item last chosen by double click, whose scene was restored; SetCurrentSelectItem keeps
        /// it from also being mSigSelectQItem.
        /// </summary>
        private QuickPictureItem mDobSelectQItem;
        /// <summary>
        /// Item last chosen by single click; DeleteQuickPicture and IsImport check it before the
        /// double-selected one.
        /// </summary>
        private QuickPictureItem mSigSelectQItem;
        /// <summary>
        /// Root under which getThreeDimensionScene searches for scene data components.
        /// </summary>
        private Transform mTreeViewTrans;

        private Button btn_left;
        private Button btn_right;
        private Button btn_RecycleBin;
        private Button btn_EditorStoryboard;


        private float defaultWidth;  // 默认宽度

        private float padding;
        private float cellSizeX;
        private float spacingX;
        /// <summary>
        /// padding, cellSizeX and spacingX are copied from the content grid in InitViews; offsetX
        /// is one cell plus one gap, the distance the arrow buttons move the strip per press.
        /// </summary>
        private float offsetX;

        /// <summary>
        /// InitViews calls InitTreeView, which assigns callbacks on this field, so it must already
        /// be set by then.
        /// </summary>
        public TreeView mTreeView;
        /// <summary>
        /// Guards InitTreeView so callbacks are assigned and InitView runs once, though both
        /// InitViews and OnCreateTreeView call it.
        /// </summary>
        private bool isInitTree;
        private int childIndex = -1;

        public RectTransform MQuickPicListRectTrans
        {
            get
            {

                // Unity's bool conversion is false for a missing or destroyed object, so the
                // lookup repeats until a live transform is found.
                if (!mQuickPicListRectTrans)
                {
                    mQuickPicListRectTrans = transform.Find("Background/Scroll View_QuickPicList") as RectTransform;
                }
                return mQuickPicListRectTrans;
            }
        }

        private Scrollbar scroll_PrivateHorizontal;
        /// <summary>
        /// Content object of the quick picture scroll view; its children are the thumbnails.
        /// UpdateQuickPicture, DeleteQuickPicture and the scroll methods all treat child indices as
        /// strip positions.
        /// </summary>
        RectTransform mContentTrans
        {
            get
            {
                if (!mPrvateContentTrans)
                {
                    mPrvateContentTrans = transform.Find("Background/Scroll View_QuickPicList/Viewport/Content") as RectTransform;
                }
                return mPrvateContentTrans;
            }
        }

        /// <summary>
        /// Prefab loaded from Resources on first use and cached; every thumbnail in the strip is an
        /// instance of it.
        /// </summary>
        private GameObject mQuickPicAsset
        {
            get
            {
                if (!mPrivatePicAsset)
                {
                    mPrivatePicAsset = Resources.Load<GameObject>("Prefabs/QuickPictureHolder");
                }
                return mPrivatePicAsset;
            }
        }

        private Scrollbar scroll_Horizontal
        {
            get
            {
                if (!scroll_PrivateHorizontal)
                {
                    scroll_PrivateHorizontal = transform.Find("Background/Scroll View_QuickPicList/Scrollbar Horizontal").GetComponent<Scrollbar>();
                }
                return scroll_PrivateHorizontal;
            }
        }

        /// <summary>
        /// ChildTree of the first cloned project item, i.e. the parent of the scene nodes; may
        /// still be null after InitViews, and imageShow looks it up again then.
        /// </summary>
        Transform imageParent;

        GameObject mLine;
        GameObject mTreePanel;
        GameObject mBackground;

        Image mImageProject;
        Image mTreeScroll;

        /// <summary>
        /// Arrow buttons tween the content by offsetX from its current position over 0.15 s, so
        /// each press shifts the strip by one item (e.g. cell 120 plus spacing 10 moves 130). Left
        /// adds, moving content right to reveal earlier items; right subtracts.
        /// </summary>
        protected override void InitListener()
        {
            btn_left.onClick.AddListener(() =>
            {
                Vector3 currentPosition = mContentTrans.position;
                currentPosition.x += offsetX;
                mContentTrans.DOMove(currentPosition, 0.15f);
            });

            btn_right.onClick.AddListener(() =>
            {
                Vector3 currentPosition = mContentTrans.position;
                currentPosition.x -= offsetX;
                mContentTrans.DOMove(currentPosition, 0.15f);
            });

            btn_RecycleBin.onClick.AddListener(() =>
            {
                mUIRootManager.ShowUIPanel(UIPanelType.RecycleBinPanel);
            });

            // The scene is saved before the tree UI is hidden and the page switches to 2D, so the
            // 3D state is stored while still loaded.
            btn_EditorStoryboard.onClick.AddListener(() =>
            {
                mUIRootManager.SaveScene();
                SetDendrogram(false);
                mUIRootManager.Jump2DPage();
            });
        }

        /// <summary>
        /// Caches buttons, layout objects and grid metrics, then sets up the tree; the listener
        /// lambdas and SetDendrogram use these fields.
        /// </summary>
        protected override void InitViews()
        {

            // The cloned tree item may not exist yet at this point; imageShow retries the lookup
            // when this is null.
            imageParent = transform.Find("TreeScrollView/Viewport/TreeView/ItemPrefab1(Clone)/ChildTree");

            btn_left = transform.Find("Background/Btn_Left").GetComponent<Button>();
            btn_right = transform.Find("Background/Btn_Right").GetComponent<Button>();
            btn_RecycleBin = transform.Find("Btn_RecycleBin").GetComponent<Button>();
            btn_EditorStoryboard = transform.Find("Btn_EditorStroyboard").GetComponent<Button>();

            mLine = transform.Find("Line").gameObject;
            mBackground = transform.Find("Background").gameObject;
            mTreePanel = transform.Find("TreePanel").gameObject;

            mImageProject = gameObject.GetComponent<Image>();
            mTreeScroll = transform.Find("TreeScrollView").GetComponent<Image>();

            GridLayoutGroup grid = mContentTrans.GetComponent<GridLayoutGroup>();
            padding = grid.padding.left;
            cellSizeX = grid.cellSize.x;
            spacingX = grid.spacing.x;
            // One press of an arrow button must move exactly one thumbnail, so the step is cell
            // width plus spacing; padding does not enter it.
            offsetX = spacingX + cellSizeX;

            // Width of the content before any thumbnails are added.
            defaultWidth = mContentTrans.rect.width;
            mQuickPictureSelectController = transform.Find("Background/Scroll View_QuickPicList").GetComponent<QuickPictureSelectController>();

            mTreeViewTrans = transform.Find("TreeScrollView/Viewport/TreeView");
            InitTreeView();
        }

        /// <summary>
        /// Shows (true) or hides (false) the full panel: line, recycle bin, background, storyboard
        /// button, tree panel and both images. Does nothing until InitViews has set mLine. The tree
        /// scroll view is also moved and resized: 143.4 wide at (84, -85) when shown, 96 wide at
        /// (46, -95) when hidden.
        /// </summary>
        public void SetDendrogram(bool isGram)
        {
            if (mLine)
            {
                mLine.SetActive(isGram);
                btn_RecycleBin.gameObject.SetActive(isGram);
                mBackground.SetActive(isGram);
                btn_EditorStoryboard.gameObject.SetActive(isGram);
                mTreePanel.SetActive(isGram);
                mImageProject.enabled = isGram;
                mTreeScroll.enabled = isGram;
                if (isGram)
                {
                    mTreeScroll.rectTransform.anchoredPosition3D = new Vector3(84, -85, 0);
                    mTreeScroll.rectTransform.sizeDelta = new Vector2(143.4f, 107.2f);
                }
                else
                {
                    mTreeScroll.rectTransform.anchoredPosition3D = new Vector3(46, -95, 0);
                    mTreeScroll.rectTransform.sizeDelta = new Vector2(96f, 107.2f);
                }
            }
        }

        QuickPictureSelectController mQuickPictureSelectController;

        public QuickPictureItem CreateQuickPicture(Sprite sprite, DB_SigPictrureBean bean)
        {
            // Forwards with a weight of -1; the label number still comes from bean.weight.
            return CreateQuickPicture(sprite, bean, -1);
        }

        /// <summary>
        /// 创建快照
        /// </summary>
        public QuickPictureItem CreateQuickPicture(Sprite sprite, DB_SigPictrureBean bean, int weight)
        {
            long id = bean.id;
            int sceneId = bean.scene_ID;
            GameObject holder = GameObject.Instantiate<GameObject>(mQuickPicAsset);
            // The underscore-separated name is parsed later: segment 0 gives the project id on
            // double click, segment 2 gives the picture id in UpdateQuickPicture. E.g. project 5,
            // scene 2, id 37 becomes "5_2_37".
            holder.name = Constant.CURRENT_PROJECTID + "_" + sceneId + "_" + id;
            holder.transform.SetParent(mContentTrans, false);
            QuickPictureItem quickPictureItem = holder.GetComponent<QuickPictureItem>();
            // Stored weights start at 0, so the visible number is weight + 1 (weight 0 shows "1").
            quickPictureItem.InitData(sprite, bean.weight+ 1);

            // Holding Left Control makes both click handlers return before changing anything.
            quickPictureItem.mDoubleButton.OnDoubleClick.AddListener(() =>
            {
                if (Input.GetKey (KeyCode.LeftControl))
                {
                    return;
                }
                // Built and run at once: records this thumbnail's sibling index so
                // UpdateQuickPicture can later replace its image, makes this picture's project and
                // scene current, restores the scene by id, and leaves the storyboard page if open.
                Action recover = () =>
                {
                    Constant.SELECT_QUICKPIC_CHILDINDEX = holder.transform.GetSiblingIndex();
                    string[] names = holder.name.Split('_');
                    // Project id comes from the holder name, which was fixed when the item was
                    // created, not from the current Constant value.
                    long projectId = long.Parse(names[0]);
                    Constant.CURRENT_PROJECTID = projectId;
                    Constant.CURRENT_SCENEID = sceneId;

                    mUIRootManager.RecoverScene(id);


                    if (MonoSingleton<GameManager>.Instance.mPageType == PageType.StoryBoard)
                    {
                        // Storyboard data is saved before returning to the 3D page so edits made
                        // there are kept.
                        StoryPageControl.SaveStoryBoardData();
                        mUIRootManager.Return3DPage();
                    }

                    SetCurrentSelectItem(quickPictureItem, 2);
                    // Selection is updated and the step record cleared only after the scene has
                    // been restored.
                    RecordStepManager.ClearCatch();
                };
                recover();
            });
            quickPictureItem.mDoubleButton.OnSigleClick.AddListener(() =>
            {
                Debug.Log("SingleClick");
                if (Input.GetKey(KeyCode.LeftControl))
                {
                    return;
                }
                // A single click only selects the item and allows deletion; it does not load any
                // scene.
                SetCurrentSelectItem(quickPictureItem, 1);
                PublicAttribute.CanDeletePic = true;
            });

            return quickPictureItem;
        }

        /// <summary>
        /// Replaces the image of the thumbnail at Constant.SELECT_QUICKPIC_CHILDINDEX and returns
        /// its id through the out parameter. If the index is negative or past the last child,
        /// nothing changes and id stays -1.
        /// </summary>
        public void UpdateQuickPicture(Sprite sprite,out long id)
        {
            id = -1;
            if (Constant.SELECT_QUICKPIC_CHILDINDEX >= 0 && Constant.SELECT_QUICKPIC_CHILDINDEX < mContentTrans.childCount)
            {
                Transform node = mContentTrans.GetChild(Constant.SELECT_QUICKPIC_CHILDINDEX);
                // Third name segment is the picture id, e.g. "5_2_37" gives 37.
                id = long.Parse(node.gameObject.name.Split('_')[2]);
                node.GetComponent<Image>().sprite = sprite;
            }
        }

        //根据id创建一个快照存储起来
        public void CreateQuickPicture(long id)
        {
            GameObject holder = GameObject.Instantiate<GameObject>(mQuickPicAsset);
            holder.name = id.ToString();
            holder.transform.SetParent(mContentTrans, false);
            if (Constant.CaptureTexture != null)
            {
                holder.GetComponent<Image>().sprite = ToolUtils.CreateSprite(Constant.CaptureTexture);
            }
        }

        private void Update()
        {
        }

        /// <summary>
        /// Destroys every thumbnail. Unity's Destroy takes effect at the end of the frame, so
        /// childCount still counts them until then.
        /// </summary>
        public void OnRecycle()
        {
            foreach (RectTransform item in mContentTrans)
            {
                Destroy(item.gameObject);
            }
        }

        /// <summary>
        /// If recorded steps exist and the 3D page is active, shows a save prompt that can save a
        /// quick picture or continue with action; otherwise runs action directly, allowing null.
        /// </summary>
        void CheckNeedSave(Action action)
        {
            bool isNotEmpty = !RecordStepManager.IsEmpty();

            if (isNotEmpty && MonoSingleton<GameManager>.Instance.mPageType == PageType.ThreeD)
            {
                Action saveQuickPicture = () =>
                {
                    mUIRootManager.SaveQuickPicture(null);
                }				;
                mUIRootManager.ShowIsSavePanel(saveQuickPicture, action);

            }
            else
            {
                if (action != null)
                {
                    action();
                }
            }
        }

        /// <summary>
        /// Keeps two selection slots: clickCount 1 sets the single-selected item, 2 the
        /// double-selected one, first resetting the slot's previous occupant. If both slots would
        /// then hold the same item, the other slot is reset and cleared. E.g. single-click A then
        /// double-click A leaves only mDobSelectQItem = A. Any other count changes no slot; OnClick
        /// is always forwarded.
        /// </summary>
        public void SetCurrentSelectItem(QuickPictureItem quickPictureItem, int clickCount)
        {
            switch (clickCount)
            {
                case 1:
                    {
                        if (mSigSelectQItem)
                        {
                            mSigSelectQItem.ResetFlag();
                            Debug.LogError("mSigSelectQItem null");
                            mSigSelectQItem = null;
                        }
                        mSigSelectQItem = quickPictureItem;
                        if (mSigSelectQItem && mDobSelectQItem && mSigSelectQItem == mDobSelectQItem)
                        {
                            mDobSelectQItem.ResetFlag();
                            mDobSelectQItem = null;
                        }
                        }
                    break;
                case 2:
                    {
                        if (mDobSelectQItem)
                        {
                            mDobSelectQItem.ResetFlag();
                            mDobSelectQItem = null;
                        }
                        mDobSelectQItem = quickPictureItem;
                        if (mSigSelectQItem && mDobSelectQItem && mSigSelectQItem == mDobSelectQItem)
                        {
                            mSigSelectQItem.ResetFlag();
                            Debug.LogError("mSigSelectQItem null");

                            mSigSelectQItem = null;
                        }
                        }
                    break;
                default:
                    break;
            }
            quickPictureItem.OnClick( clickCount);
        }

        /// <summary>
        /// Moves the scrollbar to index / childCount of the given item, e.g. index 3 of 10 gives
        /// 0.3 and the first item gives 0. If the item is not in the strip the scrollbar is left as
        /// is.
        /// </summary>
        public void SetScorllBarValue(QuickPictureItem quickPictureItem)
        {
            int currentIndex = -1;
            for (int i = 0; i < mContentTrans.childCount; ++i)
            {
                QuickPictureItem quickPicture = mContentTrans.GetChild(i).GetComponent<QuickPictureItem>();
                if (quickPictureItem == quickPicture)
                {
                    currentIndex = i;
                    break;
                }
            }
            if (currentIndex == -1)
                return;

            float value = (float)currentIndex / mContentTrans.childCount;
            scroll_Horizontal.value = value;
        }


        /// <summary>
        /// Acts only when the double-selected item has flag 4: its sub index and stored weight
        /// become the target, its flag is reset, and the passed item becomes double-selected at sub
        /// index + 1. Without such an item nothing happens.
        /// </summary>
        public void ChangeSelectItem(QuickPictureItem quickPicture, Sprite sprite)
        {
            int subindex = -1;
            int enterweight=-1;
            int dragweight=-1;

            if (mDobSelectQItem && mDobSelectQItem.GetFlag() == 4)
            {
                subindex = mDobSelectQItem.GetSubIndex();
                long id = mDobSelectQItem.GetId();

                DB_SigPictrureBean bean = MonoSingleton<GameManager>.Instance.SelectSigPictureFromID(id);
                enterweight = bean.weight;

                mDobSelectQItem.ResetFlag();
            }
            if (subindex != -1)
            {
                quickPicture.SetSubIndex(subindex + 1);
                quickPicture.OnClick(2);
                mDobSelectQItem = quickPicture;
                long dragId = quickPicture.GetId();

                DB_SigPictrureBean bean1 = MonoSingleton<GameManager>.Instance.SelectSigPictureFromID(dragId);
                dragweight = bean1.weight;

                // E.g. old weight 1 and target 4: weights 2, 3 and 4 drop to 1, 2 and 3, and the
                // dragged item takes 4.
                int newdragweight = dragweight < enterweight ? enterweight : enterweight + 1;

                // This runs only after the picture list arrives. When the dragged item's old weight
                // is above the target, live pictures whose weight lies strictly between them shift up
                // by one and the dragged item takes target + 1; when it is below, those above the old
                // weight up to the target shift down by one and it takes the target. For example, target 2 and old weight
                // 6 move weights 3, 4 and 5 to 4, 5 and 6, and the dragged item becomes 3.
                Action<List<DB_SigPictrureBean>> callback = (List<DB_SigPictrureBean> dblist)=>{
                    for (int i = 0; i < dblist.Count; i++)
                    {
                        // Beans with status 10 or 0 keep their weight and are not shifted.
                        if (dblist[i].status == 10 || dblist[i].status == 0)
                        {
                            continue;
                        }

                        if ((dblist[i].weight < dragweight) && (dblist[i].weight > enterweight))
                        {
                            int newweight = dblist[i].weight + 1;
                            MonoSingleton<GameManager>.Instance.UpdateSigPictureWeight(dblist[i].id, newweight);
                        }
                        else if ((dblist[i].weight > dragweight) && (dblist[i].weight <= enterweight))
                        {
                            int newweight = dblist[i].weight - 1;
                            MonoSingleton<GameManager>.Instance.UpdateSigPictureWeight(dblist[i].id, newweight);
                        }
                    }

                    // The dragged picture's own weight is written after the others so the loop
                    // above compared against its old weight.
                    MonoSingleton<GameManager>.Instance.UpdateSigPictureWeight(dragId, newdragweight);

                    // Label is refreshed from the new weight, shown 1-based.
                    quickPicture.InitData(sprite, newdragweight + 1);
                };

                // The renumbering and relabel happen only when GameManager invokes the callback
                // with the project's picture list.
                MonoSingleton<GameManager>.Instance.GetPictrureBean(Constant.CURRENT_PROJECTID, callback);
            }
        }

        #region 树形组件

        /// <summary>
        /// Callbacks are assigned before InitView so events raised while building the view reach
        /// this panel.
        /// </summary>
        void InitTreeView()
        {
            if (isInitTree)
                return;

            SuperTreeView.ResManager resMgr = SuperTreeView.ResManager.Instance;
            mTreeView.OnTreeListAddOneItem = OnTreeListAddOneItem;
            mTreeView.OnTreeListDeleteOneItem = OnTreeListDeleteOneItem;
            mTreeView.OnItemExpandBegin = OnItemExpandBegin;
            mTreeView.OnItemCollapseBegin = OnItemCollapseBegin;
            mTreeView.OnItemCustomEvent = OnItemCustomEvent;
            mTreeView.OnTreeListRepositionFinish = OnTreeListRepositionFinish;

            mTreeView.InitView();

            isInitTree = true;
        }

        /// <summary>
        /// For a "Project" node the object name is the project id; current project, scene items and
        /// project data are set inside the load callback. For a "Scene" node the open scene is
        /// saved and items cleared first, and the name "projectId_sceneId" gives both ids.
        /// </summary>
        public void OnItemClick(GameObject itemGO)
        {
            if (itemGO.tag == "Project")
            {
                int projectId = int.Parse(itemGO.name);
                MonoSingleton<GameManager>.Instance.LoadProjectDataById(projectId, (List<SceneBean> sceneBeanList) =>
                {
                    Constant.CURRENT_PROJECTID = projectId;
                    mUIRootManager.CreateItemScene(sceneBeanList);
                    MonoSingleton<GameManager>.Instance.LoadProjectDataByProjectId(projectId);
                });
            }
            else if (itemGO.tag == "Scene")
            {
                mUIRootManager.SaveScene();
                MonoSingleton<GameManager>.Instance.RecycleAllItemClearCatch(true);
                string[] arr = itemGO.name.Split('_');
                int projectId = int.Parse(arr[0]), sceneId = int.Parse(arr[1]);
                MonoSingleton<GameManager>.Instance.LoadProjectDataById(projectId, (List<SceneBean> sceneBeanList) =>
                {
                    mUIRootManager.CreateItemScene(sceneBeanList);                   
                });
                // The current ids are set right after the load request is issued, independent of
                // when its callback runs, so LoadSceneData and later code see the new scene.
                Constant.CURRENT_PROJECTID = projectId;
                Constant.CURRENT_SCENEID = sceneId;
                MonoSingleton<GameManager>.Instance.LoadSceneData(projectId, sceneId);
            }
        }

        /// <summary>
        /// Opens in-place renaming: fills the item's InputField with the current label text, shows
        /// it and gives it focus.
        /// </summary>
        public void OnDoubleItemClick(GameObject itemGO)
        {

            InputField rename = itemGO.transform.Find("InputField").GetComponent<InputField>();
            string oldName = itemGO.transform.Find("TreeViewButton/TreeViewText").GetComponent<Text>().text;
            rename.text = oldName;
            rename.gameObject.Show();
            rename.ActivateInputField();
        }



        /// <summary>
        /// Builds one project node from the first bean only, with one child per scene; an empty
        /// list returns before anything is created. Each child is named "projectId_sceneId", the
        /// name imageShow looks up, and stores the scene's dimension, which getThreeDimensionScene
        /// searches. An existing SuperTreeViewData component is reused, otherwise one is added.
        /// </summary>
        public void OnCreateTreeView(List<ProjectBean> projectBeanList)
        {
            if (projectBeanList.Count <= 0)
                return;

            InitTreeView();

            TreeViewItem item = mTreeView.AppendItem("ItemPrefab1");
            item.GetComponent<SuperTreeViewItem>().SetItemInfo("whiteblock", projectBeanList[0].projectName);
            SuperTreeViewData data = item.GetComponent<SuperTreeViewData>();
            if (!data)
            {
                data = item.gameObject.AddComponent<SuperTreeViewData>();
            }
            data.Init(SuperTreeViewData.DataType.PROJECT, projectBeanList[0].projectId, projectBeanList[0].projectName);

            for (int i = 0; i < projectBeanList[0].sceneBeanList.Count; i++)
            {
                TreeViewItem childItem = item.ChildTree.AppendItem("ItemPrefab1");
                childItem.GetComponent<SuperTreeViewItem>().SetItemInfo("whiteblock", projectBeanList[0].sceneBeanList[i].sceneName);
                SuperTreeViewData tempData = childItem.gameObject.GetComponent<SuperTreeViewData>();
                if (!tempData)
                {
                    tempData = childItem.gameObject.AddComponent<SuperTreeViewData>();
                }
                int tempD = MonoSingleton<GameManager>.Instance.getDimension(projectBeanList[0].projectId, projectBeanList[0].sceneBeanList[i].sceneId);
                tempData.Init(SuperTreeViewData.DataType.SCENE, projectBeanList[0].projectId, projectBeanList[0].sceneBeanList[i].sceneId, projectBeanList[0].sceneBeanList[i].sceneName, (EnumController.Dimension)tempD);
                childItem.gameObject.name = projectBeanList[0].projectId + "_" + projectBeanList[0].sceneBeanList[i].sceneId;
            }
            // Highlight is refreshed once all scene nodes exist, since imageShow finds them by
            // name.
            imageShow();
        }

        public void ClearTreeView()
        {
            mTreeView.Clear();
        }

        /// <summary>
        /// Mirrors the tree's expand state onto the item's own expand indicator.
        /// </summary>
        void OnItemExpandBegin(TreeViewItem item)
        {
            SuperTreeViewItem sti = item.GetComponent<SuperTreeViewItem>();
            sti.SetExpandStatus(true);
        }

        void OnItemCollapseBegin(TreeViewItem item)
        {
            SuperTreeViewItem sti = item.GetComponent<SuperTreeViewItem>();
            sti.SetExpandStatus(false);

        }

        /// <summary>
        /// mCurSelectedItemId of 0 means nothing is selected. Clicking the already selected item
        /// returns early, so the same scene is not saved and reloaded. Otherwise the old item is
        /// deselected, the new one selected, the click dispatched by data type and the highlight
        /// refreshed. Double clicks open renaming.
        /// </summary>
        void OnItemCustomEvent(TreeViewItem item, CustomEvent customEvent, object param)
        {
            if (customEvent == CustomEvent.ItemClicked)
            {
                SuperTreeViewItem sti = item.GetComponent<SuperTreeViewItem>();
                if (mCurSelectedItemId > 0)
                {
                    if (item.ItemId == mCurSelectedItemId)
                        return;
                    TreeViewItem oldItem = mTreeView.GetTreeItemById(mCurSelectedItemId);
                    if (oldItem != null)
                        oldItem.GetComponent<SuperTreeViewItem>().IsSelected = false;
                    mCurSelectedItemId = 0;
                }
                sti.IsSelected = true;
                mCurSelectedItemId = item.ItemId;

                SuperTreeViewData data = item.GetComponent<SuperTreeViewData>();

                OnTreeViewClick(data);
                imageShow();
            }
            else if (customEvent == CustomEvent.ItemDoubleClicked)
            {
                SuperTreeViewData data = item.GetComponent<SuperTreeViewData>();
                OnTreeViewDoubleClick(data);
            }
        }

        /// <summary>
        /// A project click only saves and resets the storyboard when the storyboard panel is open.
        /// A scene click saves the open scene, clears items, loads the chosen scene with the
        /// current ids set, and in storyboard mode saves the storyboard and resets it to the new
        /// scene.
        /// </summary>
        void OnTreeViewClick(SuperTreeViewData superTreeViewData)
        {
            switch (superTreeViewData.type)
            {
                case SuperTreeViewData.DataType.PROJECT:
                    if (MonoSingleton<GameManager>.Instance.isStoryBoardPanel)
                    {
                        StoryPageControl.SaveStoryBoardData();
                        ShotMediator.getInstance().ResetStoyboard();
                    }
                    break;
                case SuperTreeViewData.DataType.SCENE:
                    

                    mUIRootManager.SaveScene();
                    MonoSingleton<GameManager>.Instance.RecycleAllItemClearCatch(true);
                    long projectId = superTreeViewData.projectID;
                    int sceneId = superTreeViewData.sceneID;
                    MonoSingleton<GameManager>.Instance.LoadProjectDataById(projectId, (List<SceneBean> sceneBeanList) =>
                    {
                        mUIRootManager.CreateItemScene(sceneBeanList);
                    });
                    Constant.CURRENT_PROJECTID = projectId;
                    Constant.CURRENT_SCENEID = sceneId;
                    MonoSingleton<GameManager>.Instance.LoadSceneData(projectId, sceneId);

                    if (MonoSingleton<GameManager>.Instance.isStoryBoardPanel)
                    {
                        Debug.Log(projectId + "  ID  " + sceneId);
                        StoryPageControl.SaveStoryBoardData();
                        ShotMediator.getInstance().ResetSceneData(projectId, sceneId);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same renaming flow as OnDoubleItemClick, but the field and text are found under the
        /// item's Icon child.
        /// </summary>
        void OnTreeViewDoubleClick(SuperTreeViewData treeViewData)
        {
            InputField name = treeViewData.transform.Find("Icon/InputField").GetComponent<InputField>();
            name.gameObject.Show();
            name.text=treeViewData.transform.Find("Icon/Text").GetComponent<Text>().text;
            name.ActivateInputField();
        }


        /// <summary>
        /// Once a list has at least one item, its parent shows an expand button whose icon follows
        /// the parent's current expand state.
        /// </summary>
        void OnTreeListAddOneItem(TreeList treeList)
        {
            int n = treeList.ItemCount;
            TreeViewItem item = treeList.ParentTreeItem;
            if (n > 0 && item != null)
            {
                SuperTreeViewItem si = item.GetComponent<SuperTreeViewItem>();
                si.SetExpandBtnVisible(true);
                si.SetExpandStatus(item.IsExpand);
                
            }
        }

        /// <summary>
        /// When the last child is removed, the parent's expand button is hidden.
        /// </summary>
        void OnTreeListDeleteOneItem(TreeList treeList)
        {
            int n = treeList.ItemCount;
            TreeViewItem item = treeList.ParentTreeItem;
            if (n == 0 && item != null)
            {
                SuperTreeViewItem si = item.GetComponent<SuperTreeViewItem>();
                si.SetExpandBtnVisible(false);
            }
        }

        /// <summary>
        /// Redraws connector lines after layout. First loop: each item's vertical line is stretched
        /// from its lower edge (position minus half height) to the next item's, and the final
        /// item's line is set to 0; e.g. lower edges at -20 and -60 give a 40 high line. Second
        /// loop: each item's second line reaches down to its first child's expand button when it
        /// has children and is not collapsed, else 0.
        /// </summary>
        void OnTreeListRepositionFinish(TreeList treeList)
        {
            int n = treeList.ItemCount;
            if (n == 0)
                return;
            TreeViewItem lastItem = treeList.GetItemByIndex(0);

            SuperTreeViewItem lastSi = lastItem.GetComponent<SuperTreeViewItem>();
            // Starts from index 0 despite the variable name; ly holds the lower edge of the
            // previous item as the loop advances.
            float ly = lastItem.transform.localPosition.y - lastItem.CachedRectTransform.rect.height / 2;
            RectTransform currLineNode = lastSi.mLineVertical.GetComponent<RectTransform>();

            for (int i = 1; i < n; i++)
            {
                TreeViewItem currItem = treeList.GetItemByIndex(i);
                SuperTreeViewItem currSi = currItem.GetComponent<SuperTreeViewItem>();
                float cy = currItem.transform.localPosition.y - currItem.CachedRectTransform.rect.height / 2;
                float distance = ly - cy;
                ly = cy;
                RectTransform currLinenode = currSi.mLineVertical.GetComponent<RectTransform>();
                // currLineNode still refers to the previous item here, so the distance is applied
                // to that item's line before moving on.
                SetRectTransformHeight(currLineNode, distance);
                currLineNode = currLinenode;
            }
            SetRectTransformHeight(currLineNode, 0f);


            for (int i = 0; i < n; i++)
            {
                TreeViewItem lineItem = treeList.GetItemByIndex(i);
                SuperTreeViewItem SiLine = lineItem.GetComponent<SuperTreeViewItem>();
                RectTransform LlineNode = SiLine.mLineVertical_2.GetComponent<RectTransform>();
                if (lineItem.ChildItemCount > 0 && !lineItem.IsCollapseEnd)
                {
                    TreeViewItem childItem = lineItem.ChildTree.GetItemByIndex(0);
                    SuperTreeViewItem ChildSiLine = childItem.GetComponent<SuperTreeViewItem>();
                    Vector3 v3 = lineItem.transform.InverseTransformPoint(ChildSiLine.mExpandBtn.transform.position);
                    float distance = LlineNode.localPosition.y - v3.y;
                    SetRectTransformHeight(LlineNode, distance);
                }
                else
                {
                    SetRectTransformHeight(LlineNode, 0f);
                }
            }
        }

        /// <summary>
        /// Sets only the height of sizeDelta, keeping the width.
        /// </summary>
        void SetRectTransformHeight(RectTransform rt, float height)
        {
            Vector2 delta = rt.sizeDelta;
            delta.y = height;
            rt.sizeDelta = delta;
        }

        /// <summary>
        /// Returns the selected tree item, or null; if the stored id no longer finds an item, the
        /// id is reset to 0.
        /// </summary>
        TreeViewItem CurSelectedItem
        {
            get
            {
                if (mCurSelectedItemId <= 0)
                    return null;
                TreeViewItem item = mTreeView.GetTreeItemById(mCurSelectedItemId);
                if (item == null)
                {
                    mCurSelectedItemId = 0;
                    return null;
                }
                else
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Deletes the single-selected thumbnail if there is one, otherwise the double-selected
        /// one. In the flag 4 case the thumbnail at sub index + 1 is taken before deleting, and
        /// then becomes the double-selected item and gets OnClick(2).
        /// </summary>
        public void DeleteQuickPicture()
        {
            if (mSigSelectQItem)
            {
                mSigSelectQItem.Delete();
            } else if (mDobSelectQItem)
            {
                QuickPictureItem nextQuickPictureItem = null;
				if (mDobSelectQItem.GetFlag() == 4)
                {
                    int nextIndex = mDobSelectQItem.GetSubIndex()+1;
                    if (nextIndex < mContentTrans.childCount)
                    {
                        nextQuickPictureItem = mContentTrans.GetChild(nextIndex).GetComponent<QuickPictureItem>();
                    }
                }
                mDobSelectQItem.Delete();
                if (nextQuickPictureItem)
                {
                    mDobSelectQItem = nextQuickPictureItem;
                    nextQuickPictureItem.OnClick(2);
                }
            }
        }
        /// <summary>
        /// Tree ItemId of the selected node; values of 0 or below mean none.
        /// </summary>
        int mCurSelectedItemId;


        /// <summary>
        /// True only when a single-selected item exists and its mExistFlag is nonzero.
        /// </summary>
        public bool IsImport()
        {
            bool isIm = false;
            if (mSigSelectQItem && mSigSelectQItem.mExistFlag != 0)
            {
                isIm = true;
            }

            return isIm;
        }
        int mNewItemCount;

        /// <summary>
        /// Returns the first thumbnail whose GameObject name equals name, or null if none matches.
        /// </summary>
        public QuickPictureItem GetQuickPictureItem(string name)
        {
            QuickPictureItem index = null;
            for (int i = 0; i < mContentTrans.childCount; i++)
            {
                QuickPictureItem item = mContentTrans.GetChild(i).GetComponent<QuickPictureItem>();
                if (item && item.name.Equals(name))
                {
                    index = item;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Puts a stored picture back into the strip: loads its image at 138 by 77, appends a new
        /// thumbnail and sets its sub index to the bean's weight. In the callback every live bean
        /// at or above that weight moves up one, then the bean's status is set to 1. E.g. restoring
        /// weight 2 among 0 to 4 makes 2, 3 and 4 become 3, 4 and 5.
        /// </summary>
        public void ReductionQuickPic(GameObject itemGo, DB_SigPictrureBean bean, Action callback)
        {
            Sprite sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 138, 77));
            QuickPictureItem quickitem = CreateQuickPicture(sprite, bean);
            quickitem.SetSubIndex(bean.weight);
            int curWeitht = bean.weight;

            Action<List<DB_SigPictrureBean>> getPictrureBeanCallback = (List<DB_SigPictrureBean> dblist) =>{
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == 10||dblist[i].status == 0)
                    {
                        continue;
                    }
                    if ((dblist[i].weight)>=curWeitht)
                    {
                        int newweight = dblist[i].weight + 1;
                        MonoSingleton<GameManager>.Instance.UpdateSigPictureWeight(dblist[i].id, newweight);
                    }
                }
                MonoSingleton<GameManager>.Instance.UpdateSigPictureStatus(bean.id, 1);
            };

            MonoSingleton<GameManager>.Instance.GetPictrureBean(Constant.CURRENT_PROJECTID, getPictrureBeanCallback);

            // Relabels every thumbnail from its stored weight; this loop runs right after the
            // request is issued, not inside the callback.
            foreach (Transform node in mContentTrans)
            {
                long pictureId = node.gameObject.GetComponent<QuickPictureItem>().GetId();
                DB_SigPictrureBean _bean = MonoSingleton<GameManager>.Instance.SelectSigPictureFromID(pictureId);
                node.GetComponent<QuickPictureItem>().SetNum(_bean.weight + 1);
            }
            if (callback != null) { 
                callback();
            }
        }

        /// <summary>
        /// Scrolls so the given item shows, using (index + 1) / childCount: index 0 of 5 gives 0.2,
        /// the last item 1.0. The value is applied after a one-second UniRx timer, and AddTo(this)
        /// ties the subscription to this component's lifetime.
        /// </summary>
        public void ScrollToValue(QuickPictureItem pictureItem)
        {
            int currentIndex = -1;
            for (int i = 0; i < mContentTrans.childCount; ++i)
            {
                QuickPictureItem quickPicture = mContentTrans.GetChild(i).GetComponent<QuickPictureItem>();
                if (pictureItem == quickPicture)
                {
                    currentIndex = i;
                    break;
                }

            }
            if (currentIndex != -1)
            {
                float value = (float)(currentIndex + 1) / mContentTrans.childCount;
                Observable.Timer(System.TimeSpan.FromSeconds(1)).Subscribe((_) =>
                {
                    scroll_Horizontal.value = value;
                }).AddTo(this);
            }
        }

        public void ImportStoryboard()
        {
           
        }

        /// <summary>
        /// Saves the open scene, then loads the first tree scene marked three-dimensional with the
        /// same steps as a scene click. Returns false when no such scene exists; the save has
        /// already happened then.
        /// </summary>
        public bool loadTreeDimensionScene()
        {
            mUIRootManager.SaveScene();
            SuperTreeViewData data = getThreeDimensionScene();
            if( data == null)
            return false;
            MonoSingleton<GameManager>.Instance.RecycleAllItemClearCatch(true);
            long projectId = data.projectID;
            int sceneId = data.sceneID;
            MonoSingleton<GameManager>.Instance.LoadProjectDataById(projectId, (List<SceneBean> sceneBeanList) =>
            {
                mUIRootManager.CreateItemScene(sceneBeanList);
            });
            Constant.CURRENT_PROJECTID = projectId;
            Constant.CURRENT_SCENEID = sceneId;
            MonoSingleton<GameManager>.Instance.LoadSceneData(projectId, sceneId);
            return true;
        }


        /// <summary>
        /// Returns the first SCENE node with Dimension.THREE in GetComponentsInChildren order, or
        /// null. That call skips inactive objects by default.
        /// </summary>
        private SuperTreeViewData getThreeDimensionScene()
        {
            SuperTreeViewData data = null;
            foreach (SuperTreeViewData subData in mTreeViewTrans.GetComponentsInChildren<SuperTreeViewData>())
            {
                Debug.Log(subData.dimensionType);
                if (subData.type == SuperTreeViewData.DataType.SCENE)
                {
                    if (subData.dimensionType == EnumController.Dimension.THREE)
                    {
                        data = subData;
                        break;
                    }
                    
                }
            }
            return data;
        }

        /// <summary>
        /// CloseTree.SceneId holds the last highlighted scene; when the current scene differs,
        /// every scene node loses its colour image and gets white text. The node named
        /// "projectId_sceneId" (e.g. "5_2") is then marked with the image and black text. When the
        /// ids match nothing changes.
        /// </summary>
        public void imageShow()
        {
            if (imageParent == null)
            {
                 imageParent = transform.Find("TreeScrollView/Viewport/TreeView/ItemPrefab1(Clone)/ChildTree").transform;
            }

            if (CloseTree.SceneId != Constant.CURRENT_SCENEID)
            {
                foreach (Transform node in imageParent)
                {
                    node.Find("ClickButton/ImageColor").gameObject.SetActive(false);
                    node.Find("Icon/Text").GetComponent<Text>().color = Color.white;
                }

                imageParent.Find(Constant.CURRENT_PROJECTID + "_" + Constant.CURRENT_SCENEID + "/ClickButton/ImageColor").gameObject.SetActive(true);
                imageParent.Find(Constant.CURRENT_PROJECTID + "_" + Constant.CURRENT_SCENEID + "/Icon/Text").GetComponent<Text>().color = Color.black;
                CloseTree.SceneId = Constant.CURRENT_SCENEID;
            }
        }


        #endregion
    }
}
