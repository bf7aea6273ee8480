using System;
using UnityEngine;

namespace MVCS
{
    /// <summary>
    /// The service locator of the MVCS scene, a component on the "Controller" object (beside "View"
    /// with the ViewManager). Reached as ControllerManager.Instance,
    /// MVCS.Singleton&lt;ControllerManager&gt;.Instance and the global
    /// Singleton&lt;ControllerManager&gt;.Instance, all the same object.
    /// Each controller is made on first use, so it never waits on another one's order, and only a
    /// job that needs a controller needs that controller's scene parts: the plain ones are
    /// constructed (each takes this object from the singleton in its constructor), the components
    /// are found in the scene, or added when missing (ModeManager to this object, StoresManager on a
    /// new "Stores" object, AllCameraControl to this object). Each frame it reads the input snapshot
    /// and pumps the work nothing else calls: the deferred action, CommandManager.Update (with a
    /// view), AllItemControl.Update (once the view has its action tree) and the legacy GameManager.MouseController (when a GameManager is in the scene).
    /// </summary>
    public class ControllerManager : Singleton<ControllerManager>
    {
        private ViewManager mView;
        private ModeManager mMode;
        private StoresManager mStores;
        private AllCameraControl mAllCameraControl;
        private GameObject mAmomentGamePartent;
        private Manager.GameManager mGameManager;

        private AllItemControl mAllItemControl;
        private ControllerCommon mControllerCommon;
        private RightPanelCommon mRightPanel;
        private StoryBoardCommon mStoryBoardCommon;
        private PeopleDressControl mPeopleDessControl;
        private LeftPanelControl mLeftPanelControl;
        private UserBehaviorPost mUserBehavior;
        private RightClickCommon mRightClickCommon;
        private FilterTypeCommon mFilterTypeCommon;
        private FilterCommon mFilterCommon;
        private NewFilterCommon mNewFilterCommon;
        private ObjectPool mObjectPool;
        private IKController mIKController;
        private FloatingWindow mFloatingWindow;
        private RecursionImageLoader mImageLoader;
        private CommandManager mCommandManager;
        private VideoPlayerCommon mVideo;
        private ReadyCommon mReady;
        private SaveOpenProject mSaveOpen;
        private TwoDPictureControl mTwoDPictureControl;
        private TwoDBGControl mTwoDBGControl;
        private TwoDUIControl mTwoDUIControl;
        private TwoDBrushControl mTwoDBrushControl;
        private BottomBarControl mBottomBarControl;
        private ExportToPayControl mExportToPayControl;
        private ExportCommon mExPortCommon;
        private SqliteHelper mSqliteHelper;
        private ResourceDownload mResourceDownload;
        private ExceptionHandling mExceptionHandling;
        private FloorManager mFloorManager;
        private EasyTouchControl mEasyTouchControl;
        private LoginCommon mLogin;
        private PointsMirror mPointsMirror;
        private PersonalCenter mPersonalCenter;
        private NewSceneCommon mNewScene;
        private ToolBarCommon mTool;
        private HelpCommon mHelp;
        private ConfigurationOptions mConfiguration;
        private LightCommon mLights;
        private InputControl mInputControl;

        /// <summary>
        /// Shared downloader handed to ResourceDownload when set; null until someone sets it.
        /// </summary>
        public HttpDownLoad mHttp;

        /// <summary>
        /// A deferred callback: a finished resource download leaves its follow-up here, and the
        /// next Update runs it once.
        /// </summary>
        public Action action;

        public GameObject NowSelectQuickItem { get; set; }

        public GameObject NowSelectMatterItem { get; set; }

        public ViewManager view
        {
            get { return mView ? mView : (mView = FindObjectOfType<ViewManager>()); }
        }

        public ModeManager mode
        {
            get
            {
                if (!mMode)
                {
                    mMode = FindObjectOfType<ModeManager>();
                    if (!mMode)
                    {
                        mMode = gameObject.AddComponent<ModeManager>();
                        mMode.controller = this;
                    }
                }
                return mMode;
            }
        }

        public StoresManager stores
        {
            get
            {
                if (!mStores)
                {
                    GameObject holder = GameObject.Find("Stores");
                    mStores = holder ? holder.GetComponent<StoresManager>() : null;
                    if (!mStores)
                    {
                        mStores = FindObjectOfType<StoresManager>();
                    }
                    if (!mStores)
                    {
                        mStores = (holder ? holder : new GameObject("Stores")).AddComponent<StoresManager>();
                    }
                }
                return mStores;
            }
        }

        public AllCameraControl allCameraControl
        {
            get
            {
                if (!mAllCameraControl)
                {
                    mAllCameraControl = Singleton<AllCameraControl>.Instance;
                    if (!mAllCameraControl)
                    {
                        mAllCameraControl = gameObject.AddComponent<AllCameraControl>();
                    }
                }
                return mAllCameraControl;
            }
        }

        /// <summary>
        /// The temporary parent of a multi-selection, under the object pool's root.
        /// </summary>
        public GameObject AmomentGamePartent
        {
            get
            {
                if (!mAmomentGamePartent)
                {
                    Transform pool = objectPool.mParent;
                    Transform found = pool.Find("AmomentGamePartent");
                    mAmomentGamePartent = found ? found.gameObject : new GameObject("AmomentGamePartent");
                    mAmomentGamePartent.transform.SetParent(pool, true);
                }
                return mAmomentGamePartent;
            }
        }

        public AllItemControl allItemControl { get { return Make(ref mAllItemControl); } }
        public ControllerCommon controllerCommon { get { return Make(ref mControllerCommon); } }
        public RightPanelCommon rightPanel { get { return Make(ref mRightPanel); } }
        public StoryBoardCommon storyBoardCommon { get { return Make(ref mStoryBoardCommon); } }
        public PeopleDressControl peopleDessControl { get { return Make(ref mPeopleDessControl); } }
        public LeftPanelControl leftPanelControl { get { return Make(ref mLeftPanelControl); } }
        public UserBehaviorPost userBehavior { get { return Make(ref mUserBehavior); } }
        public RightClickCommon rightClickCommon { get { return Make(ref mRightClickCommon); } }
        public FilterTypeCommon filterTypeCommon { get { return Make(ref mFilterTypeCommon); } }
        public FilterCommon filterCommon { get { return Make(ref mFilterCommon); } }
        public NewFilterCommon newFilterCommon { get { return Make(ref mNewFilterCommon); } }
        public ObjectPool objectPool { get { return Make(ref mObjectPool); } }
        public IKController iKController { get { return Make(ref mIKController); } }
        public FloatingWindow floatingWindow { get { return Make(ref mFloatingWindow); } }
        public RecursionImageLoader imageLoader { get { return Make(ref mImageLoader); } }
        public CommandManager commandManager { get { return Make(ref mCommandManager); } }
        public VideoPlayerCommon video { get { return Make(ref mVideo); } }
        public ReadyCommon ready { get { return Make(ref mReady); } }
        public SaveOpenProject saveOpen { get { return Make(ref mSaveOpen); } }
        public TwoDPictureControl twoDPictureControl { get { return Make(ref mTwoDPictureControl); } }
        public TwoDBGControl twoDBGControl { get { return Make(ref mTwoDBGControl); } }
        public TwoDUIControl twoDUIControl { get { return Make(ref mTwoDUIControl); } }
        public TwoDBrushControl twoDBrushControl { get { return Make(ref mTwoDBrushControl); } }
        public BottomBarControl bottomBarControl { get { return Make(ref mBottomBarControl); } }
        public ExportToPayControl exportToPayControl { get { return Make(ref mExportToPayControl); } }
        public ExportCommon exPortCommon { get { return Make(ref mExPortCommon); } }
        public SqliteHelper sqliteHelper { get { return Make(ref mSqliteHelper); } }
        public ResourceDownload resourceDownload { get { return Make(ref mResourceDownload); } }
        public ExceptionHandling exceptionHandling { get { return Make(ref mExceptionHandling); } }
        public FloorManager floorManager { get { return Make(ref mFloorManager); } }
        public EasyTouchControl easyTouchControl { get { return Make(ref mEasyTouchControl); } }
        public LoginCommon login { get { return Make(ref mLogin); } }
        public PointsMirror pointsMirror { get { return Make(ref mPointsMirror); } }
        public PersonalCenter personalCenter { get { return Make(ref mPersonalCenter); } }
        public NewSceneCommon newScene { get { return Make(ref mNewScene); } }
        public ToolBarCommon tool { get { return Make(ref mTool); } }
        public HelpCommon Help { get { return Make(ref mHelp); } }
        public ConfigurationOptions configuration { get { return Make(ref mConfiguration); } }
        public LightCommon lights { get { return Make(ref mLights); } }
        public InputControl inputControl { get { return Make(ref mInputControl); } }

        private static T Make<T>(ref T field) where T : class, new()
        {
            return field ?? (field = new T());
        }

        void Awake()
        {
            instance = this;
            global::Singleton<ControllerManager>.Instance = this;
        }

        void Update()
        {
            inputControl.Refresh();
            if (action != null)
            {
                Action deferred = action;
                action = null;
                deferred();
            }
            if (view)
            {
                commandManager.Update();
                // AllItemControl (click/Ctrl selection, Delete) reads the right panel's action tree each frame.
                if (view.actionTreeView)
                {
                    allItemControl.Update();
                }
            }
            if (!mGameManager)
            {
                mGameManager = FindObjectOfType<Manager.GameManager>();
            }
            if (mGameManager)
            {
                mGameManager.MouseController();
            }
        }

        public GameObject NewInstantiate(GameObject original)
        {
            return Instantiate(original);
        }

        public GameObject NewInstantiate(UnityEngine.Object original)
        {
            return Instantiate(original) as GameObject;
        }

        public void GameDestroy(GameObject target)
        {
            Destroy(target);
        }

        /// <summary>
        /// Ends the program at once (duplicate login, lost network).
        /// </summary>
        public void CoerceQuit()
        {
            Application.Quit();
        }

        /// <summary>
        /// Name of a locked feature for the VIP upgrade prompt (personalCenter.DredgeUpdateVip):
        /// 1 export (ready panel), 4 eraser (2D brush), 6 dressing (wardrobe); the other numbers
        /// follow the remaining locked features (inference from their panels).
        /// </summary>
        public string SetFunctionText(int index)
        {
            switch (index)
            {
                case 0:
                    return "素材";
                case 1:
                    return "导出";
                case 2:
                    return "自定义动作";
                case 3:
                    return "滤镜";
                case 4:
                    return "橡皮擦";
                case 5:
                    return "焦点";
                case 6:
                    return "换装";
                default:
                    return "该";
            }
        }
    }
}
