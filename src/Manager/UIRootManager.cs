/*
 * Coordinates the application's UI panels and page switches. Awake finds named child panels and
 * registers them in mPanelDict by UIPanelType. Start caches the camera preview area and frame
 * overlays, sets the starting panel visibility and subscribes to the Enter key. Most other methods
 * forward to a panel taken from the dictionary or to the GameManager singleton, moving between the
 * ready screen, the 3D editing view, the 2D construction view and the storyboard while writing
 * GameManager's mPageType, mOperatingType and mDimension and PublicAttribute.CanScreenShot. A
 * quick picture is saved to the database, captured from the camera area and turned into a
 * thumbnail by ProjectPanel. Awake must run before any public call, because most methods index
 * mPanelDict.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;
using UniRx;

namespace Manager
{
    public class UIRootManager : MonoBehaviour
    {
        /// <summary>
        /// Filled once in Awake with eleven entries. Values are stored as MonoBehaviour, so callers
        /// cast with `as` to the concrete panel type, and a wrong type gives null. Indexing a
        /// missing key throws KeyNotFoundException; only ShowUIPanel and HideUIPanel check
        /// ContainsKey first.
        /// </summary>
        public Dictionary<UIPanelType, MonoBehaviour> mPanelDict = new Dictionary<UIPanelType, MonoBehaviour>();
        private RectTransform mCameraPreviewRect;
        private RectTransform mCameraParent;
        private CanvasGroup mCanvasGroup;
        private Button btn_CloseAll;     //一键关闭UI的按钮
        public GameObject btn_CloseAllParent;
        private GameObject mCustomActionGo;
        private GameObject mEscTittleGo;
        private GameObject mBigFrame;
        private GameObject mSmallFrame;
        private GameObject mTwoDConstructionGo;
        private GameObject mStoryboardPanel;
        private RefreshStoryboard mRefreshStoryboard;
        public bool CanScreenShot { get; set; }
        private List<Button> SceneBtnList = new List<Button>();
        private List<Button> ProjectBtnList = new List<Button>();

        /// <summary>
        /// ShowCloseButton adds each GameObject here at most once, because it checks Contains
        /// before adding.
        /// </summary>
        private List<GameObject> mClosePanelGoList = new List<GameObject>();
        /// <summary>
        /// Only the most recent non-null callback passed to ShowCloseButton is kept; passing null
        /// leaves the previous callback in place.
        /// </summary>
        private Action hideCloseButtonCallback;

        private GameObject assistPanel;   //辅助线
        private GameObject speedTittleGroup;//速度面板

        private Button btn_OutSideButton;
        private Button btn_InSideButton;
        private Button btn_SpecialButton;
        //项目
        private Button btn_ProjectOutSideButton;
        private Button btn_ProjectInsideButton;
        private Button btn_ProjectSpecailButtion;

        private DownloadScenes download;
        TopToolBar topToolbar;

        private SceneItemList sceneItemList;
        /// <summary>
        /// Set to true at the end of a successful NewScene.
        /// </summary>
        private bool isUIRoot;
        void Awake()
        {
            // Transform.Find searches direct children by name. If a named child is missing, Find
            // returns null and the GetComponent call throws, which stops the rest of Awake.
            var mToolBar = transform.Find("ToolBar").GetComponent<ToolBar>();
            var mRightPanel = transform.Find("RightPanel").GetComponent<RightPanel>();
            var mItemPanel = transform.Find("ItemPanel").GetComponent<ItemPanel>();
            var mReadyPanel = transform.Find("ReadyPanel").GetComponent<ReadyPanel>();
            var mProjectPanel = transform.Find("ProjectPanel").GetComponent<ProjectPanel>();
            var mNewPanel = transform.Find("NewPanel").GetComponent<NewPanel>();
            var mRecycleBinPanel = transform.Find("RecycleBinPanel").GetComponent<RecycleBinPanel>();
            var mWarnningPanel = transform.Find("WarningPanel").GetComponent<WarnningPanel>();
            var mUserInfoPanel = transform.Find("UserInfoPanel").GetComponent<UserInfoPanel>();
            var mIsSavePanel = transform.Find("IsSavePanel").GetComponent<IsSavePanel>();
            // Uses the same WarnningPanel script as WarningPanel but is a separate object,
            // registered below under its own key.
            var mDeleteScenePanel = transform.Find("DeleteScenePanel").GetComponent<WarnningPanel>();
            var mLeftPanel = transform.Find("LeftPanel").GetComponent<LeftPanel>();

            // Dictionary.Add throws ArgumentException on a duplicate key, so each UIPanelType can
            // be registered only once.
            mPanelDict.Add(UIPanelType.Toolbar, mToolBar);
            mPanelDict.Add(UIPanelType.RightPanel, mRightPanel);
            mPanelDict.Add(UIPanelType.ReadyPanel, mReadyPanel);
            mPanelDict.Add(UIPanelType.ProjectPanel, mProjectPanel);
            mPanelDict.Add(UIPanelType.NewPanel, mNewPanel);
            mPanelDict.Add(UIPanelType.WarnningPanel, mWarnningPanel);
            mPanelDict.Add(UIPanelType.IsSavePanel, mIsSavePanel);
            mPanelDict.Add(UIPanelType.DeleteScenePanel, mDeleteScenePanel);
            mPanelDict.Add(UIPanelType.LeftPanel, mLeftPanel);
            mPanelDict.Add(UIPanelType.RecycleBinPanel, mRecycleBinPanel);
            mPanelDict.Add(UIPanelType.UserInfoPanel, mUserInfoPanel);


            mStoryboardPanel = transform.Find("StoryboardPanel").gameObject;
            assistPanel = transform.Find("AssistPanel").gameObject;

            // The storyboard starts inactive. Jump2DPage shows it, and the Return3DPage and
            // project-opening methods hide it again. GetComponent still finds components on an
            // inactive object, so mRefreshStoryboard is resolved here.
            mStoryboardPanel.SetActive(false);
            mRefreshStoryboard = mStoryboardPanel.GetComponent<RefreshStoryboard>();
            {
                // TwoDConstruction is optional here. If it is absent, mTwoDConstructionGo and
                // topToolbar stay null, and every method that shows or hides mTwoDConstructionGo
                // needs this child to exist.
                if (transform.Find("TwoDConstruction"))
                {
                    mTwoDConstructionGo = transform.Find("TwoDConstruction").gameObject;
                    mTwoDConstructionGo.Hide();

                    // A slash-separated path makes Find walk down through nested children rather
                    // than only direct ones.
                    topToolbar = transform.Find("TwoDConstruction/LineHolder/TopLine").GetComponent<TopToolBar>();
                }
            }
            // This group lives under LeftPanel; SaveQuickPicture hides it before starting a
            // capture.
            speedTittleGroup = transform.Find("LeftPanel/SpeedTittleGroup").gameObject;
        }

        void Start()
        {
            // The `as` cast gives null if CameraParent is not a RectTransform. This area is what
            // ShotScreenCoroutine captures in SaveQuickPicture, and it holds the frame overlays
            // that SetCameraFrame switches.
            mCameraParent = transform.Find("CameraParent") as RectTransform;
            mCameraPreviewRect = mCameraParent.Find("CameraPreview").GetComponent<RectTransform>();
            mBigFrame = mCameraParent.Find("LineFrame/BigFrame").gameObject;
            mSmallFrame = mCameraParent.Find("LineFrame/SmallFrame").gameObject;
            // InitViews reads mPanelDict, so it depends on Awake having filled it. It also caches
            // mCanvasGroup and sceneItemList, which later calls rely on.
            InitViews();
            // Requires the GameManager singleton and its IkNode to exist when Start runs.
            download = MonoSingleton<GameManager>.Instance.IkNode.GetComponent<DownloadScenes>();
            initStream();
        }


        private void initStream()
        {
            // On each frame where Enter is pressed, and the operating type is not CustomAction,
            // this calls SaveQuickPicture. AddTo(this) disposes the subscription when this
            // component's GameObject is destroyed.
            Observable.EveryUpdate()
                .Where(_ => Input.GetKeyDown(KeyCode.Return))
                .Where(_ => MonoSingleton<GameManager>.Instance.mOperatingType != OperatingType.CustomAction)
                .Subscribe(_ =>
                {
                    SaveQuickPicture();
                }).AddTo(this);
        }

        #region initPanel


        /// <summary>
        /// Sets the opening state: ReadyPanel and Toolbar are shown, and the other listed panels
        /// are hidden. DeleteScenePanel is not touched, so it keeps whatever active state it has in
        /// the scene.
        /// </summary>
        private void InitViews()
        {
            mPanelDict[UIPanelType.ReadyPanel].gameObject.Show();
            mPanelDict[UIPanelType.ProjectPanel].gameObject.Hide();
            mPanelDict[UIPanelType.LeftPanel].gameObject.Hide();
            mPanelDict[UIPanelType.Toolbar].gameObject.Show();
            mPanelDict[UIPanelType.RightPanel].gameObject.Hide();
            mPanelDict[UIPanelType.NewPanel].gameObject.Hide();
            mPanelDict[UIPanelType.RecycleBinPanel].gameObject.Hide();
            mPanelDict[UIPanelType.WarnningPanel].gameObject.Hide();
            mPanelDict[UIPanelType.UserInfoPanel].gameObject.Hide();
            mPanelDict[UIPanelType.IsSavePanel].gameObject.Hide();
            // Cached for SetCanvasGroupInteractable, which therefore only works after Start.
            mCanvasGroup = GetComponent<CanvasGroup>();
            // NewProject finds this list again by its full path if the reference is null or
            // destroyed.
            sceneItemList = mPanelDict[UIPanelType.LeftPanel].transform.Find("SceneItemList").GetComponent<SceneItemList>();
        }

        /// <summary>
        /// An unknown key only logs an error and does not throw. The panel is shown with
        /// SetActive(true), while HideUIPanel uses the Hide extension.
        /// </summary>
        public void ShowUIPanel(UIPanelType panelType)
        {
            if (mPanelDict.ContainsKey(panelType))
            {
                var mRectTransform = mPanelDict[panelType].transform as RectTransform;
                mRectTransform.gameObject.SetActive(true);
            }
            else
            {
                Debug.LogErrorFormat("字典中找不到对应的key:{0}", panelType);
            }
        }

        public void HideUIPanel(UIPanelType panelType)
        {
            if (mPanelDict.ContainsKey(panelType))
            {
                var mRectTransform = mPanelDict[panelType].transform as RectTransform;
                mRectTransform.gameObject.Hide();
            }
            else
            {
                Debug.LogErrorFormat("字典中找不到对应的key:{0}", panelType);
            }
        }

        #endregion
        #region

        public QuickPictureItem CreateCapture(Sprite sprite, DB_SigPictrureBean bean)
        {
            ProjectPanel mTreeView = mPanelDict[UIPanelType.ProjectPanel] as ProjectPanel;
            return mTreeView.CreateQuickPicture(sprite, bean);
        }

        /// <summary>
        /// The action is called with the bean that GameManager hands back, so a null action throws
        /// when that callback fires.
        /// </summary>
        public void SaveSigPictureDB(Action<DB_SigPictrureBean> action)
        {
            MonoSingleton<GameManager>.Instance.SaveSigPictureDB((bean) =>
            {
                action(bean);
            });
        }

        public void RecoverScene(long id)
        {
            MonoSingleton<GameManager>.Instance.RecoverSceneById(id);
        }

        /// <summary>
        /// Clears and rebuilds the project tree, then fills the scene list from the first project's
        /// scenes.
        /// </summary>
        public void CreateProjectTreeview(List<ProjectBean> projectBeanList)
        {
            ClearTreeViewData();
            (mPanelDict[UIPanelType.ProjectPanel] as ProjectPanel).OnCreateTreeView(projectBeanList);
            // An empty projectBeanList throws ArgumentOutOfRangeException here, after the tree has
            // already been cleared and rebuilt.
            CreateItemScene(projectBeanList[0].sceneBeanList);

        }
        /// <summary>
        /// CreateItemScene, NewProject and NewScene call this before they build new list content.
        /// </summary>
        public void RecycleUIElement()
        {
            (mPanelDict[UIPanelType.ProjectPanel] as ProjectPanel).OnRecycle();
        }

        public void StartConstructDraw()
        {
            ShowUIPanel(UIPanelType.ReadyPanel);
        }

        #endregion

        /// <summary>
        /// Same as calling the two-argument overload with needShowTittle set to false.
        /// </summary>
        public void ShowOtherItemPanel(OtherUIType type)
        {
            ShowOtherItemPanel(type, false);
        }

        public void ShowOtherItemPanel(OtherUIType type, bool needShowTittle)
        {
            RightPanel mbottomUttonPanel = mPanelDict[UIPanelType.RightPanel] as RightPanel;
            mbottomUttonPanel.ShowItemPanel(type, needShowTittle);
        }

        public void UnLockCamera()
        {
            MonoSingleton<GameManager>.Instance.EnterCameraMode();
        }

        void Update()
        {

        }

        /// <summary>
        /// Returns at once, without running callback1, while a search is active, while a bug report
        /// is being sent, or when the page is not the 3D page. Otherwise it resets editing state,
        /// hides overlays, saves a picture row and captures the camera area.
        /// </summary>
        public void SaveQuickPicture(Action callback1 = null)
        {
            Debug.Log("sss");
            if (PublicAttribute.isSearch)
            {
                return;
            }
            if (ChildToolBar.IsSendBUG)
            {
                return;
            }
            if (MonoSingleton<GameManager>.Instance.mPageType != PageType.ThreeD)
            {
                return;
            }
            // These steps run in order before the capture starts. They clear the recorded step
            // count, leave IK custom mode, reset item selection and outlines, and hide the save
            // dialog, the right-click menu and the speed titles.
            RecordStepManager.ClearCount();
            MonoSingleton<GameManager>.Instance.IkNode.ExitCustom(false);
            var projectPanel = mPanelDict[UIPanelType.ProjectPanel] as ProjectPanel;
            MonoSingleton<GameManager>.Instance.ResetItem();
            MonoSingleton<GameManager>.Instance.ItemListOutline(false);
            HideUIPanel(UIPanelType.IsSavePanel);
            transform.Find("RightClickActionPanel").gameObject.Hide();
            speedTittleGroup.Hide();
            // The capture waits for GameManager to return the saved bean. ShotScreenCoroutine
            // writes the image to bean.shot_path_3d and returns a sprite. The new item is then
            // created, linked to the bean, added to GameManager.PictureList, selected, and
            // scrolled into view.
            SaveSigPictureDB((bean) =>
            {
                StartCoroutine(ToolUtils.ShotScreenCoroutine(mCameraParent, bean.shot_path_3d, (sprite) =>
                {
                    QuickPictureItem mQuickPictureItem = projectPanel.CreateQuickPicture(sprite, bean);
                    mQuickPictureItem.sigPictureBean = bean;
                    GameManager.PictureList.Add(mQuickPictureItem);
                    projectPanel.ChangeSelectItem(mQuickPictureItem, sprite);
                    projectPanel.ScrollToValue(mQuickPictureItem);
                }));
            });


            // Acts only when the operating mode is Camera at the moment it runs.
            Action callback2 = () =>
            {
                if (MonoSingleton<GameManager>.Instance.mOperatingType == OperatingType.Camera)
                {
                    EscTittle(true);
                    IsShowCameraSpeed(true);
                }

            };
            // Combining delegates runs callback1 and then callback2. If callback1 is null, the
            // result is callback2 alone, so the combined callback is never null. The coroutine is
            // started by subscribing through UniRx rather than by StartCoroutine.
            Observable.FromCoroutine((_) => SaveQuickPictureCouroutine(callback1 + callback2))
                .Subscribe();
        }

        /// <summary>
        /// Calls the camera-speed and title toggles with false, then waits for the end of the
        /// current frame before invoking the callback.
        /// </summary>
        IEnumerator SaveQuickPictureCouroutine(Action callback)
        {
            IsShowCameraSpeed(false);
            EscTittle(false);
            yield return new WaitForEndOfFrame();

            if (callback != null)
            {
                callback();
            }
        }


        /// <summary>
        /// sceneItemList is assigned in InitViews, so calling this before Start throws.
        /// </summary>
        public void CreateItemScene(List<SceneBean> sceneBeanList)
        {
            RecycleUIElement();
            sceneItemList.generateSceneList(sceneBeanList);
        }

        /// <summary>
        /// Activates closeGo and records it once. A null closeGo throws at the name lookup before
        /// anything else happens.
        /// </summary>
        public void ShowCloseButton(GameObject closeGo, Action callback = null)
        {
            Debug.Log(closeGo.name);
            closeGo.SetActive(true);
            if (!mClosePanelGoList.Contains(closeGo))
            {
                mClosePanelGoList.Add(closeGo);
            }
            if (null != callback)
            {
                hideCloseButtonCallback = callback;
            }
        }

        /// <summary>
        /// Sets the 2D dimension and camera parameters, then moves Camera.main to the world origin
        /// with no rotation. Camera.main needs a camera tagged MainCamera. enterThreeEdit sets
        /// different parameters and leaves the camera transform unchanged.
        /// </summary>
        public void enterTwoDEdit()
        {
            PublicAttribute.CanScreenShot = true;
            var mGameManager = MonoSingleton<GameManager>.Instance;
            MonoSingleton<GameManager>.Instance.mDimension = Dimension.TWO;
            mGameManager.setCameraParameter(true, 2000);


            Camera.main.transform.position = Vector3.zero;
            Camera.main.transform.rotation = Quaternion.identity;
        }
        public void enterThreeEdit()
        {
            PublicAttribute.CanScreenShot = true;
            GameManager mGameManager = MonoSingleton<GameManager>.Instance;
            MonoSingleton<GameManager>.Instance.mDimension = Dimension.THREE;
            mGameManager.setCameraParameter(false, 500);
        }

        public void HideCloseButton()
        {
        }

        /// <summary>
        /// A null or empty name does nothing, and the callback is skipped. Otherwise the order is:
        /// hide the ready screen, recycle scene items and project UI, clear the scene list, save to
        /// the named project, run the callback, then set Item mode.
        /// </summary>
        public void NewProject(string projectName, Action callback)
        {
            if (!string.IsNullOrEmpty(projectName))
            {
                HideUIPanel(UIPanelType.ReadyPanel);
                MonoSingleton<GameManager>.Instance.RecycleAllItem();
                RecycleUIElement();

                // Uses Unity's null check, which is also true for a destroyed object, so a stale
                // reference is found again by path.
                if (!sceneItemList)
                {
                    sceneItemList = transform.Find("LeftPanel/SceneItemList").GetComponent<SceneItemList>();
                }
                sceneItemList.recycle();

                MonoSingleton<GameManager>.Instance.SaveDataToProject(projectName);
                if (callback != null)
                {
                    callback();
                }
                SetOpearteType(OperatingType.Item);
            }
        }

        /// <summary>
        /// A null or empty name does nothing. Otherwise the current scene is saved under the old
        /// CURRENT_SCENEID before a new id is allocated, and the new scene is then created,
        /// registered, given an empty picture row and loaded before the callback runs.
        /// </summary>
        public void NewScene(string sceneName, Action callback)

        {
            if (!string.IsNullOrEmpty(sceneName))
            {

                HideUIPanel(UIPanelType.ReadyPanel);
                SaveScene();
                // Item mode is set here and again after the callback, so any mode the callback
                // sets is overwritten.
                SetOpearteType(OperatingType.Item);
                ClearTreeViewData();
                RecycleUIElement();


                // The new id is one more than the highest stored scene id. For example, a maximum
                // of 7 gives scene 8, and later steps and the callback read it through
                // Constant.CURRENT_SCENEID.
                Constant.CURRENT_SCENEID = MonoSingleton<GameManager>.Instance.GetMaxSceneId() + 1;
                Debug.Log("uuuuuuuuuuuuuuuuuuuu" + Constant.CURRENT_SCENEID);
                SceneBean sceneBean = new SceneBean(sceneName, Constant.CURRENT_SCENEID);
                sceneItemList.generateScene(sceneBean);

                MonoSingleton<GameManager>.Instance.UpdateProjectTabelSceneMsg(sceneBean);
                MonoSingleton<GameManager>.Instance.RecycleAllItem();
                //插入一个为空得截图数据
                MonoSingleton<GameManager>.Instance.SaveSigPictureNullDB();
                // Reloads the current project so the new scene and its empty picture row are in
                // the loaded data before the callback runs.
                MonoSingleton<GameManager>.Instance.LoadProjectData(Constant.CURRENT_PROJECTID);
                if (callback != null)
                {
                    callback();
                }
                SetOpearteType(OperatingType.Item);
                isUIRoot = true;
            }
        }

        public void EscTittle(bool isShow)
        {
        }

        /// <summary>
        /// Acts only when the requested state differs from the panel's current one. ClickBtn is set
        /// to match only when it differs and the AssistPanelShow singleton reports isAssistShow as
        /// false; otherwise ClickBtn keeps its state.
        /// </summary>
        public void AssitPanel(bool isShow)
        {
            if (assistPanel.activeSelf != isShow)
            {
                assistPanel.SetActive(isShow);
                var ClickBtn = assistPanel.transform.Find("ClickBtn");
                if (ClickBtn.gameObject.activeSelf != isShow && !MonoSingleton<AssistPanelShow>.Instance.isAssistShow)
                {
                    ClickBtn.gameObject.SetActive(isShow);
                }
            }
        }


        public void CustomTittle(bool isShow)
        {
        }

        public void ClearTreeViewData()
        {
            (mPanelDict[UIPanelType.ProjectPanel] as ProjectPanel).ClearTreeView();
        }

        #region 线框

        /// <summary>
        /// Both frames are hidden first, so Big and Small each show one frame, while Middle and any
        /// other value leave both hidden.
        /// </summary>
        public void SetCameraFrame(FrameType frameType)
        {
            mSmallFrame.Hide();
            mBigFrame.Hide();
            switch (frameType)
            {
                case FrameType.Big:
                    mBigFrame.SetActive(true);
                    break;
                case FrameType.Middle:

                    break;
                case FrameType.Small:
                    mSmallFrame.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Switches to the storyboard. Screenshots are turned off, the mode becomes UGUI and the
        /// page becomes TwoD. SaveQuickPicture does nothing while the page is TwoD.
        /// </summary>
        public void Jump2DPage()
        {
            mTwoDConstructionGo.Hide();
            PublicAttribute.CanScreenShot = false;
            MonoSingleton<GameManager>.Instance.mOperatingType = OperatingType.UGUI;
            MonoSingleton<GameManager>.Instance.mPageType = PageType.TwoD;
            HideUIPanel(UIPanelType.LeftPanel);
            HideUIPanel(UIPanelType.RightPanel);
            mStoryboardPanel.SetActive(true);
        }

        /// <summary>
        /// Reverses Jump2DPage. Which view comes back depends on mDimension: THREE shows the left
        /// and right panels, and TWO shows only the 2D construction. The scene with the given id is
        /// then restored, and RecordStepManager's cache is cleared.
        /// </summary>
        public void Return3DPage(long id)
        {

            var mGameManager = MonoSingleton<GameManager>.Instance;
            PublicAttribute.CanScreenShot = true;
            mGameManager.mOperatingType = OperatingType.Item;
            mGameManager.mPageType = PageType.ThreeD;
            mStoryboardPanel.Hide();

            if (mGameManager.mDimension == Dimension.THREE)
            {
                ShowUIPanel(UIPanelType.LeftPanel);
                ShowUIPanel(UIPanelType.RightPanel);
            }
            else if (mGameManager.mDimension == Dimension.TWO)
            {
                mTwoDConstructionGo.Show();
            }
            Debug.Log(" 返回3维页面");
            RecoverScene(id);
            RecordStepManager.ClearCatch();
        }

        public void Return3DPage(string name)
        {
        }

        /// <summary>
        /// Unlike the id overload, this leaves CanScreenShot and the scene unchanged. It shows
        /// RightPanel in every case, and it shows the 2D construction for any dimension other than
        /// THREE.
        /// </summary>
        public void Return3DPage()
        {

            var mGameManager = MonoSingleton<GameManager>.Instance;
            mGameManager.mOperatingType = OperatingType.Item;
            mGameManager.mPageType = PageType.ThreeD;
            mStoryboardPanel.SetActive(false);
            if (mGameManager.mDimension == Dimension.THREE)
            {
                ShowUIPanel(UIPanelType.LeftPanel);
            }
            else
            {
                mTwoDConstructionGo.Show();
            }

            ShowUIPanel(UIPanelType.RightPanel);
        }

        /// <summary>
        /// Like the parameterless Return3DPage, but the storyboard is not hidden. A dimension that
        /// is neither THREE nor TWO shows only RightPanel.
        /// </summary>
        public void showMainPanel()
        {
            var mGameManager = MonoSingleton<GameManager>.Instance;
            mGameManager.mOperatingType = OperatingType.Item;
            mGameManager.mPageType = PageType.ThreeD;
            if (mGameManager.mDimension == Dimension.THREE)
            {
                ShowUIPanel(UIPanelType.LeftPanel);
            }
            else if (mGameManager.mDimension == Dimension.TWO)
            {
                mTwoDConstructionGo.Show();
            }

            ShowUIPanel(UIPanelType.RightPanel);
        }
        /// <summary>
        /// When ProjectPanel reports IsImport, the delete is handed to the warning dialog as its
        /// callback. Otherwise the picture is deleted immediately.
        /// </summary>
        public void DeleteQuickPicture()
        {
            var projectPanel = mPanelDict[UIPanelType.ProjectPanel] as ProjectPanel;
            Action callback = () =>
            {
                projectPanel.DeleteQuickPicture();
            };
            if (projectPanel.IsImport())
            {
                ((mPanelDict[UIPanelType.WarnningPanel] as WarnningPanel)).Show(callback);
            }
            else {
                callback();
            }
        }



        /// <summary>
        /// If an editing view is open, meaning the right panel or the storyboard is active,
        /// ReadyPanel's BtnNew runs first. Then the storyboard data is saved if the storyboard is
        /// open, or loaded if the storyboard grid has no children. After that the ready screen is
        /// shown and the editing views are hidden.
        /// </summary>
        public void FileOpenProject()
        {
            HideUIPanel(UIPanelType.LeftPanel);
            HideUIPanel(UIPanelType.ProjectPanel);
            HideUIPanel(UIPanelType.UserInfoPanel);
            if (mPanelDict[UIPanelType.RightPanel].gameObject.activeSelf || transform.Find("StoryboardPanel").gameObject.activeSelf)
            {
                mPanelDict[UIPanelType.ReadyPanel].GetComponent<PanelInterfave>().BtnNew();
                if (mStoryboardPanel.activeSelf)
                {
                    StoryPageControl.SaveStoryBoardData();
                }
                else if (MonoSingleton<CommonVariable>.Instance.m_StoryPanel_GridPanel.childCount == 0)
                {
                    mRefreshStoryboard.LoadData();
                }
            }
            ShowUIPanel(UIPanelType.ReadyPanel);
            HideUIPanel(UIPanelType.RightPanel);
            mTwoDConstructionGo.Hide();
            mStoryboardPanel.Hide();
        }

        /// <summary>
        /// Resets to the ready screen the same way as OpenProject, then triggers the export action.
        /// ReadyPanel's object must carry a PanelInterfave component.
        /// </summary>
        public void ExporyOpenProject()
        {
            HideUIPanel(UIPanelType.LeftPanel);
            HideUIPanel(UIPanelType.ProjectPanel);
            HideUIPanel(UIPanelType.UserInfoPanel);
            ShowUIPanel(UIPanelType.ReadyPanel);
            HideUIPanel(UIPanelType.RightPanel);
            mTwoDConstructionGo.Hide();
            mStoryboardPanel.Hide();
            mPanelDict[UIPanelType.ReadyPanel].GetComponent<PanelInterfave>().BtnExport();
        }
        IEnumerator WaitToLoad()
        {
            yield return new WaitForEndOfFrame();
        }


        /// <summary>
        /// Returns to the ready screen without saving anything.
        /// </summary>
        public void OpenProject()
        {
            HideUIPanel(UIPanelType.RightPanel);
            HideUIPanel(UIPanelType.LeftPanel);
            HideUIPanel(UIPanelType.ProjectPanel);
            HideUIPanel(UIPanelType.UserInfoPanel);
            ShowUIPanel(UIPanelType.ReadyPanel);
            mTwoDConstructionGo.Hide();
            mStoryboardPanel.Hide();
        }

        #region

        /// <summary>
        /// The Enter key stream and SaveQuickPicture's camera callback read this mode.
        /// </summary>
        public void SetOpearteType(OperatingType operatingType)
        {
            MonoSingleton<GameManager>.Instance.mOperatingType = operatingType;
        }

        public void UpdateSceneName(string name, string sceneName)
        {

        }

        /// <summary>
        /// Saves picture data for the current project and scene as stored in Constant. NewScene,
        /// LoadSampleScene and LoadSampleSceneABBag call it before switching scenes.
        /// </summary>
        public void SaveScene()
        {
            int id = Constant.CURRENT_SCENEID;
            long projectId = Constant.CURRENT_PROJECTID;
            MonoSingleton<GameManager>.Instance.UpdateSceneDataSigPicture(projectId, id);

        }
        #endregion
        public void ShowOrHideSavePanel(bool isShow, Action callBack)
        {
            (mPanelDict[UIPanelType.Toolbar] as ToolBar).ShowOrHideSavePanel(isShow, callBack);
        }

        public void DeleteScene(int sceneId)
        {
            MonoSingleton<GameManager>.Instance.DeleteScene(sceneId);
        }

        public void DeleteProject(int projectId)
        {
            MonoSingleton<GameManager>.Instance.DelectProject(projectId);
        }

        public void ShowNewScenePanel()
        {
            (mPanelDict[UIPanelType.NewPanel] as NewPanel).ShowScenePanel();
        }

        public void ShowNewSceneInitPanel()
        {
            (mPanelDict[UIPanelType.NewPanel] as NewPanel).ShowScenePanel();
        }

        /// <summary>
        /// Hides the editing panels and the storyboard before NewPanel shows its project page.
        /// ReadyPanel's visibility is not changed.
        /// </summary>
        public void ShowNewProjectPanel()
        {
            HideUIPanel(UIPanelType.LeftPanel);
            HideUIPanel(UIPanelType.ProjectPanel);
            HideUIPanel(UIPanelType.RightPanel);
            HideUIPanel(UIPanelType.UserInfoPanel);
            mStoryboardPanel.Hide();
            (mPanelDict[UIPanelType.NewPanel] as NewPanel).ShowProjectPanel();

        }

        public void ShowProjectPanel()
        {
            ShowUIPanel(UIPanelType.ReadyPanel);
        }

        public void ShowNewSceneWindow()
        {
            (mPanelDict[UIPanelType.Toolbar] as ToolBar).ShowNewSceneWindow();
        }


        public void ShowNewProjectWindow(Action callback)
        {
            (mPanelDict[UIPanelType.Toolbar] as ToolBar).ShowProjectWindow(callback);
        }

        public void IsShowCameraSpeed(bool isShow) {
        }

        public void ShowTittlePanel()
        {
        }

        public void SetCameraSpeedShow(int value)
        {
        }

        public void SetCameraRotateShow(int value)
        {
        }

        public void ShowSpeedTittle(string tittle)
        {
        }
        /// <summary>
        /// Routes by GameManager.isStoryBoardPanel. When it is false, ProjectPanel restores the
        /// picture with an empty completion callback; when it is true, the picture is restored as a
        /// storyboard item.
        /// </summary>
        public void OnReductionQuickPic(GameObject itemGo, DB_SigPictrureBean bean)
        {
            if (!MonoSingleton<GameManager>.Instance.isStoryBoardPanel)
            {
                (mPanelDict[UIPanelType.ProjectPanel] as ProjectPanel).ReductionQuickPic(itemGo, bean, () =>
                {
                });
            }
            else if (MonoSingleton<GameManager>.Instance.isStoryBoardPanel)
            {
                OnReductionStoryQicPic(itemGo, bean);
            }
        }

        /// <summary>
        /// Rebuilds a storyboard item from a picture bean at position bean.weight, then shifts the
        /// stored weights of the other live pictures to make room.
        /// </summary>
        public void OnReductionStoryQicPic(GameObject itemGo, DB_SigPictrureBean bean)
        {
            // Resources.Load returns null if no prefab exists at this path, and Instantiate then
            // throws.
            var prefabs = Resources.Load<GameObject>("_sw/StoryAltasItem");
            GameObject storyBoardItem = GameObject.Instantiate(prefabs);
            // Passing false keeps the prefab's local transform values under the grid instead of
            // preserving its world position.
            storyBoardItem.transform.SetParent(MonoSingleton<CommonVariable>.Instance.m_StoryPanel_GridPanel, false);
            StoryPageControl.GetTransForm(storyBoardItem.transform, "Content").GetComponent<InputField>().text = bean.movement;
            StoryPageControl.GetTransForm(storyBoardItem.transform, "Dialogue").GetComponent<InputField>().text = bean.dialogue;
            StoryPageControl.GetTransForm(storyBoardItem.transform, "Time").GetComponent<InputField>().text = bean.time;
            if (StoryPageControl.GetTransformByTag(storyBoardItem.transform, "SpriteObj"))
            {
                MVCS.ControllerManager.Instance.controllerCommon.LoadStoryAltasData(bean.dispatch, StoryPageControl.GetTransformByTag(storyBoardItem.transform, "SpriteObj"));
            }
            StoryPageControl.GetTransformByTag(storyBoardItem.transform, "SpriteObj").GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 138, 77));
            // The weight is used as the child index. For example, weight 2 places the item third
            // in the grid.
            storyBoardItem.transform.SetSiblingIndex(bean.weight);
            storyBoardItem.name = bean.id.ToString();
            var weight = bean.weight;
            // For every picture in the project whose status is neither SceneSave nor Delete and
            // whose weight is at or above the restored weight, the weight is increased by one.
            // Restoring weight 2 among weights 0, 1, 2 and 3 moves the old 2 and 3 to 3 and 4. The
            // bean is then marked Save, and its label shows weight+1 as a 1-based position.
            MonoSingleton<GameManager>.Instance.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    {
                        continue;
                    }
                    if (dblist[i].weight >= weight)
                    {
                        var right = dblist[i].weight + 1;
                        MonoSingleton<GameManager>.Instance.UpdateSigPictureWeight(dblist[i].id, right);
                    }
                }
                MonoSingleton<GameManager>.Instance.UpdateSigPictureStatus(bean.id, (int)EnumController.StoryStatus.Save);
                StoryPageControl.GetTransForm(storyBoardItem.transform, "MirrorText").GetComponent<Text>().text = (bean.weight + 1).ToString();
            });

            // This loop sits outside the GetPictrureBean callback, so it does not wait for that
            // callback. The first child of every grid child must carry EleStroyItemDrag.
            foreach (Transform tr in MonoSingleton<CommonVariable>.Instance.m_StoryPanel_GridPanel)
            {
                tr.GetChild(0).GetComponent<EleStroyItemDrag>().UpdateChildIndex();
            }
        }


        public void SetIKSolver(IKSolverFullBodyControl ikSolver)
        {
            (mPanelDict[UIPanelType.RightPanel] as RightPanel).SetIKSolver(ikSolver);
        }
        /// <summary>
        /// 鼠标点击ui和取消
        /// </summary>
        /// <param name="isInteractable"></param>
        public void SetCanvasGroupInteractable(bool isInteractable)
        {
            // The screenshot flag is switched together with UI interactivity. mCanvasGroup is
            // assigned in InitViews, so this needs Start to have run.
            mCanvasGroup.interactable = isInteractable;
            PublicAttribute.CanScreenShot = isInteractable;
        }

        /// <summary>
        /// NewScene's callback runs after CURRENT_SCENEID holds the new id and the project data has
        /// been reloaded. It loads that scene's data, applies sceneData and sets the main body. If
        /// sceneName is empty, only SaveScene runs.
        /// </summary>
        public void LoadSampleScene(string sceneName, string sceneData)
        {
            SaveScene();
            NewScene(sceneName, () =>
            {
                MonoSingleton<GameManager>.Instance.LoadSceneData(Constant.CURRENT_PROJECTID, Constant.CURRENT_SCENEID);
                SaveManager.LoadSceneData(sceneData);
                MonoSingleton<GameManager>.Instance.SetMainBodyTrans();
            });
        }

        /// <summary>
        /// The asset-bundle variant applies only sceneData inside the new scene's callback.
        /// </summary>
        public void LoadSampleSceneABBag(string sceneName, string sceneData)
        {
            SaveScene();
            NewScene(sceneName, () =>
            {
                Debug.Log(sceneData);
                SaveManager.ABLoadSceneData(sceneData);
            });
        }


        public void GetQuickPictureItem(List<GameObject> itemList)
        {

        }

        /// <summary>
        /// Selects the item with the given click count, then moves the scrollbar to it.
        /// </summary>
        public void SetCurrentSelectPictureItem(QuickPictureItem quickPictureItem, int clickCount)
        {
            ProjectPanel mTreeview = mPanelDict[UIPanelType.ProjectPanel] as ProjectPanel;
            mTreeview.SetCurrentSelectItem(quickPictureItem, clickCount);
            mTreeview.SetScorllBarValue(quickPictureItem);
        }

        /// <summary>
        /// Looks the item up by name. If it is found, it is selected as though clicked twice; if
        /// not, the method only logs.
        /// </summary>
        public void SetCurrentSelectPictureItem(string name)
        {
            ProjectPanel mTreeview = mPanelDict[UIPanelType.ProjectPanel] as ProjectPanel;
            var item = mTreeview.GetQuickPictureItem(name);
            if (item)
            {
                SetCurrentSelectPictureItem(item, 2);
            }
            else
            {
                Debug.Log("SetCurrentSelectPictureItem");
            }
        }

        public void UpdateUserData()
        {
            (mPanelDict[UIPanelType.Toolbar] as ToolBar).UpdateUserData();
        }

        /// <summary>
        /// Both callbacks go to IsSavePanel, which decides which one runs.
        /// </summary>
        public void ShowIsSavePanel(Action callback1, Action callback2)
        {
            (mPanelDict[UIPanelType.IsSavePanel] as IsSavePanel).Show(callback1, callback2);
        }

        public void ClosePayPanel()
        {

        }

        /// <summary>
        /// If ProjectPanel reports that no 3D scene was loaded, the new-scene panel opens instead.
        /// </summary>
        public void loadThreeDimension()
        {
            bool isload = (mPanelDict[UIPanelType.ProjectPanel] as ProjectPanel).loadTreeDimensionScene();
            if (!isload)
            {
                ShowNewScenePanel();
            }
        }


    }
}
