using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MVCS;
using UnityEngine.EventSystems;

public class StoryBoardPanel : UIPanel
{
    private ViewManager view;                                               // 管理视图中所有的控件
   
    [HideInInspector]
    public ScrollRect m_PanelScrollRect;

    /// <summary>
    /// 复制的图片位置标记
    /// </summary>
    public static GameObject msherTrans;
    private string mirrotText;

    #region 鼠标右键功能按钮
    /// <summary>
    /// 复制
    /// </summary>
    private Button mCopyStoryAltas;
    /// <summary>
    /// 剪切
    /// </summary>
    private Button mShearStoryAltas;
    /// <summary>
    /// 粘贴
    /// </summary>
    private Button mPasteStoryAltas;
    /// <summary>
    /// 删除
    /// </summary>
    private Button mDeleteStoryAltas;
    #endregion


    

     private Button mleftBtn;
     private Button mRightBtn;


    /// <summary>
    /// 进入回收站
    /// </summary>
    [HideInInspector]
    public Button mStoryBoardRecyleBtn;

    /// <summary>
    /// 返回到3D场景
    /// </summary>
    [HideInInspector]
    public Button m_BackTo3Dpage;

    /// <summary>
    /// 导出按钮
    /// </summary>
    [HideInInspector]
    public Button mExportBtn;


    [HideInInspector]
    public Button mExportBtnOpenLock;
    /// <summary>
    /// 右击Delete选中的物体
    /// </summary>
    public static GameObject m_RightMouseSelectObj;
    /// <summary>
    /// 右击Delege 选中的物体
    /// </summary>
    public static GameObject m_RightMouseSelectDelete;
    /// <summary>
    /// 保存右键复制或者剪切的内容
    /// </summary>
    public static string m_RightMouseCopyOrShearText;

    /// <summary>
    /// 记录现在选中的是那个UI GameObject
    /// </summary>
    public static GameObject NowSelectGameObj;

    /// <summary>
    /// 记录当前镜头还是前置镜头
    /// </summary>
    private bool isUpArrow;

    /// <summary>
    /// 复制和剪切需要的属性值
    /// </summary>
    public static GameObject m_RightSelectCopyObj;
    /// <summary>
    /// 记录模板中右键所选的物体
    /// </summary>
    public static GameObject m_PrivaterightClickPanel;
    public static GameObject mRightShootClickPanel;
    /// <summary>
    /// 记录没有选中的字符 1
    /// </summary>
    public static string m_UnSelectedFrontText;
    /// <summary>
    /// 记录选中的字符 2
    /// </summary>
    public static string m_SelectedText;
    /// <summary>
    /// 记录没有选中的字符 3
    /// </summary>
    public static string m_UnSelectedBehindText;
    private bool isPressCtrl;
    private bool isPaste;
    [HideInInspector]
    public static Vector2 mousePosInGridPanel;
    /// <summary>
    /// 记录列编号的宽度
    /// </summary>
    private float m_MirrorNumberWidth;
    /// <summary>
    /// 记录格子之间的间距(垂直方向)
    /// </summary>
    public static float m_GridSpace;
    /// <summary>
    /// 记录每个格子的宽度
    /// </summary>
    public static float m_GridCellY;
    /// <summary>
    /// 记录描述的高度
    /// </summary>
    public static float m_MirrorOriHeight;

    /// <summary>
    /// 记录文件栏目中的文件路径文件的绝对路径
    /// </summary>
    private static string m_StringText;
    private static Transform m_returnTrans;
    private static Transform m_GetTransByTag;
    #region StoryBoard 编辑器中的变量

    /// <summary>
    /// 记录选中的物体
    /// </summary>
    [HideInInspector]
    public GameObject m_SelectGameObj;
    /// <summary>
    /// 选中的素材对象
    /// </summary>
    [HideInInspector]
    public GameObject m_SelectEle;
    /// <summary>
    /// 拖动中的Item
    /// </summary>
    [HideInInspector]
    public GameObject DragStoryAltasMark;
    #endregion


    #region BottomLeftCamera Ping 参数
    /// <summary>
    /// 机位列表
    /// </summary>
    [HideInInspector]
    public GameObject m_RollPanel;
    #endregion

    #region TopLeft 类型选择界面

    /// <summary>
    /// 记录滚动面板
    /// </summary>
    [HideInInspector]
    public Transform mStoryPanel;
    [HideInInspector]
    public Transform mGridPanel;
    /// <summary>
    /// 记录故事版模式按钮
    /// </summary>
    [HideInInspector]
    public Button mStoryModeBtn;
    /// <summary>
    /// 记录是哪种模式
    /// </summary>
    [HideInInspector]
    public GameObject mStoryPanelBG;

    /// <summary>
    /// 分镜版模式按钮
    /// </summary>
    [HideInInspector]
    public Button mShootModeBtn;
    /// <summary>
    /// 记录是哪种模式
    /// </summary>
    [HideInInspector]
    public GameObject mStoryShootBG;

    /// <summary>
    /// 拍摄类型选择
    /// </summary>
    [HideInInspector]
    public GameObject mShootType;

    /// <summary>
    /// 布局类型选择
    /// </summary>
    [HideInInspector]
    public GameObject mLayout;

    /// <summary>
    /// 占存当前选择的Item
    /// </summary>
    [HideInInspector]
    public GameObject mShootSelectItemGo;
    [HideInInspector]
    public GameObject mShootDelectItemGo;


    [HideInInspector]
    public List<Button> mModeChooseBtn = new List<Button>();

    #endregion 



    #region ShootPanel

    /// <summary>
      /// 记录分镜版中的Item类型
    /// </summary>
    [HideInInspector]
    public GameObject mShootNowSelectItem;
    [HideInInspector]
    public GameObject mShootNowCopyItem;
    [HideInInspector]
    public GameObject mShootShearItem;
    [HideInInspector]
    public Text mShootMirrorText;
    [HideInInspector]
    public InputField mShootActionInput;
    [HideInInspector]
    public InputField mShootDialogue;
    [HideInInspector]
    public InputField mShootTime;

    #endregion

    /// <summary>
    /// 记录分镜版的位置信息
    /// </summary>
    private GameObject mDragGo;
    private GameObject mEnterGo;
    private Vector2 m_GridPanelPos = Vector2.zero;
    private RectTransform mCanvasRectTrans;
    [HideInInspector]
    public GameObject mCursor;
    [HideInInspector]
    public ShootStoryItem mShootStoryItem;
    private RectTransform rectTrans;
    private Scrollbar mVerticalScrollbar;
    /// <summary>
    /// 分镜版中复制镜头按钮
    /// </summary>
    private Button mShootCopyBtn;
    /// <summary>
    /// 分镜版中剪切按钮
    /// </summary>
    private Button mShootShearBtn;
    /// <summary>
    /// 分镜版中的粘贴按钮
    /// </summary>
    private Button mShootPasteBtn;
    /// <summary>
    /// 分镜版中的删除题目栏按钮
    /// </summary>
    private Button mShootDeleteBtn;
    /// <summary>
    /// 分镜版进入回收站按钮
    /// </summary>
    private Button mShootRecycleBtn;
    /// <summary>
    /// 记录编辑文字的InpuField
    /// </summary>
    [HideInInspector]
    public InputField mNowInputFiled;
    /// <summary>
    /// 记录编辑文字内容
    /// </summary>
    [HideInInspector]
    public string mNowInputStr;
    /// <summary>
    /// 记录分镜版初始化的时候内容
    /// </summary>
    [HideInInspector]
    public string mInitJsonStr;

    /// <summary>
    /// 分镜版3:2模式
    /// </summary>
    [HideInInspector]
    public Button mShootThreeTwo;
    /// <summary>
    /// 分镜版4:3模式
    /// </summary>
    [HideInInspector]
    public Button mShootFourThree;
    /// <summary>
    /// 分镜版5:4模式
    /// </summary>
    [HideInInspector]
    public Button mShootFiveFour;

    /// <summary>
    /// 分镜版存放Type和Btn 
    /// </summary>
    [HideInInspector]
    public List<Button> mShootTypeBtns = new List<Button>();

    /// <summary>
    /// 右击拖动Item的Mark
    /// </summary>
    [HideInInspector]
    public GameObject mShootRollPanel;
    /// <summary>
    /// 右键载框删除按钮
    /// </summary>
    private Button mRightShootCopyBtn;
    private Button mRightShootShearBtn;
    private Button mRightShootPasteBtn;
    private Button mRightShootDeleteBtn;
    /// <summary>
    /// 新建色标的颜色按钮
    /// </summary>
    [HideInInspector]
    private Button mWhiteBtn;
    /// <summary>
    /// 新建色标的黑色按钮
    /// </summary>
    [HideInInspector]
    private Button mDarkBtn;
    /// <summary>
    /// 新建色标的红色按钮
    /// </summary>
    [HideInInspector]
    private Button mRedBtn;
    /// <summary>
    /// 新建色标的蓝色按钮
    /// </summary>
    [HideInInspector]
    private Button mBlueBtn;
    /// <summary>
    /// 新建色标的黄色按钮
    /// </summary>
    [HideInInspector]
    private Button mYellowBtn;
    [HideInInspector]
    private Button mImportPic;

    private float mMarkScreenX;
    private float mMarkScreenY;

    /// <summary>
    /// 存放色标按钮组
    /// </summary>
    [HideInInspector]
    public List<Button> mNewMarkBtns = new List<Button>();

    /// <summary>
    /// 做出某件事情的颜色
    /// </summary>
    [HideInInspector]
    public Color Clickfalse = Color.white;
    [HideInInspector]
    public Color ClickTure = new Color(176 / 255f, 176 / 255f, 176 / 255f, 255f);
    [HideInInspector]
    public Color colorshear = new Color(176 / 255f, 176 / 255f, 176 / 255f, 160 / 255f);
    [HideInInspector]
    public Color colorOri = new Color(176 / 255f, 176 / 255f, 176 / 255f, 255f / 255f);
    [HideInInspector]
    public Color coloImgOr = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);

    public static GameObject m_rightClickPanel
    {
        get
        {
            if (!m_PrivaterightClickPanel)
            {
                m_PrivaterightClickPanel = ControllerManager.Instance.view.transform.Find("mainCanvas/StoryboardPanel/StoryPanelBG/StoryPanel/RightClickStoryAltasPanel").gameObject;
            }
            return m_PrivaterightClickPanel;
        }
    }

    public static GameObject mrightShootClickPanel
    {
        get
        {
            if (!mRightShootClickPanel)
            {
                mRightShootClickPanel = ControllerManager.Instance.view.transform.Find("mainCanvas/StoryboardPanel/StoryShotBg/RightShootClickPanel").gameObject;
            }
            return mRightShootClickPanel;
        }
    }

    private bool IsPressCtrl
    {
        get { return isPressCtrl; }
        set { isPressCtrl = value; }
    }

    private bool IsPaste
    {
        get { return isPaste; }
        set { isPaste = value; }
    }

    [HideInInspector]
    public bool isInsert
    {
        get;
        set;
    }

    /// <summary>
    /// 表情想前插入
    /// </summary>
    [HideInInspector]
    public bool isFrontInset
    {
        get;
        set;
    }

    /// 故事版上下页面翻页
    /// <summary>
    /// 故事版上翻页
    /// </summary>
    private Button mStoryUpPage;
    /// <summary>
    /// 故事版下翻页
    /// </summary>
    private Button mStoryDownPage;
    /// <summary>
    /// 分镜版版上翻页
    /// </summary>
    private Button mShootUpPage;
    /// <summary>
    /// 分镜版下翻页
    /// </summary>
    private Button mShootDownPage;
    /// <summary>
    /// 横屏下每个GridLayout的 cellSize
    /// </summary>
    [HideInInspector]
    public float mStoryGridY;
    /// <summary>
    /// 分镜版下每个GridLayout的Cellsize
    /// </summary>
    [HideInInspector]
    public GridLayoutGroup mShootGirdY;
    /// <summary>
    /// 长镜头动作描述Scrollbar 垂直
    /// </summary>
    private Scrollbar mStoryScrollbar;
    private float RecParWidth;
    private float RecParHeight;

    /// <summary>
    /// 素材编辑区的水印功能
    /// </summary>
    [HideInInspector]
    public GameObject ShotEditorWaterMark;

    private ControllerManager controller;
    private float Width;
    private float Height;

    private void Awake()
    {
        controller = ControllerManager.Instance;
        view = GetComponentInParent<ViewManager>();
        m_PanelScrollRect = transform.Find("StoryPanelBG/StoryPanel/Panel/Panel").GetComponent<ScrollRect>();

        DragStoryAltasMark = transform.Find("StoryPanelBG/StoryPanel/Panel/DragItemStoryAltas").gameObject;
        m_RollPanel = transform.Find("RollPanel").gameObject;

        mStoryPanel = transform.Find("StoryPanelBG/StoryPanel");
        mShootRollPanel = transform.Find("mShootRoll").gameObject;
    }
    protected override void InitViews()
    {
        float width = view.mStoryEdior.GetComponent<RectTransform>().rect.width;
        float height = width * 9 / 16;
        Vector3 localPosition = view.mStoryEdior.GetComponent<RectTransform>().localPosition;

        RectTransform targetRectTransform = view.mStoryEdior.transform as RectTransform;
        RectTransform parentRectTransform = view.mStoryEdior.transform.parent as RectTransform;

        float parentHeight = parentRectTransform.rect.height;
         
        targetRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
        targetRectTransform.anchorMax = new Vector2(0.5f, 0.5f);
        targetRectTransform.sizeDelta = new Vector2(width, height);

        float marginY = (parentHeight - 38.22f - targetRectTransform.rect.height) / 2;

        if (marginY > 0)
        {
            targetRectTransform.localPosition = new Vector2(localPosition.x, 38.22f + marginY);
        }
        else
        {
            targetRectTransform.sizeDelta = new Vector2(width, parentRectTransform.rect.height - 48.22f);
            targetRectTransform.localPosition = new Vector2(localPosition.x, 43.22f);
        }


        mMarkScreenX =targetRectTransform.rect.width;
        mMarkScreenY =targetRectTransform.rect.height;
        PublicAttribute.m_PasteType = EnumController.PasteType.None;
        PublicAttribute.mShootType = EnumController.mShootType.ThreeTwo;

        mCopyStoryAltas = transform.Find("StoryPanelBG/StoryPanel/RightClickStoryAltasPanel/RightGridPanel/Copy").GetComponent<Button>();
        mShearStoryAltas = transform.Find("StoryPanelBG/StoryPanel/RightClickStoryAltasPanel/RightGridPanel/Shear").GetComponent<Button>();
        mPasteStoryAltas = transform.Find("StoryPanelBG/StoryPanel/RightClickStoryAltasPanel/RightGridPanel/Paste").GetComponent<Button>();
        mDeleteStoryAltas = transform.Find("StoryPanelBG/StoryPanel/RightClickStoryAltasPanel/RightGridPanel/Delete").GetComponent<Button>();
        m_BackTo3Dpage = transform.Find("StoryPanelBG/BackTo3D").GetComponent<Button>();

        m_GridSpace = controller.view.storyGridPanel.GetComponent<GridLayoutGroup>().spacing.y;
        m_GridCellY = controller.view.storyGridPanel.GetComponent<GridLayoutGroup>().cellSize.y;
        m_MirrorOriHeight = m_GridCellY - 10;

        m_rightClickPanel.Hide();
        mrightShootClickPanel.Hide();
        mleftBtn = transform.Find("EdiotrPanelBG/StoryEditor/Left").GetComponent<Button>();
        mRightBtn = transform.Find("EdiotrPanelBG/StoryEditor/Right").GetComponent<Button>();

        var mat = transform.Find("EdiotrPanelBG/StoryEditor").GetComponent<Image>().material;
        UIMaterialUtils.InitUIFilterMaterial(mat);

        mStoryBoardRecyleBtn = transform.Find("TopPanel/Recycle").GetComponent<Button>();

        mStoryModeBtn = transform.Find("TopPanel/Mode/StoryMode").GetComponent<Button>();
        mShootModeBtn = transform.Find("TopPanel/Mode/ShootMode").GetComponent<Button>();

        mStoryPanelBG = transform.Find("StoryPanelBG").gameObject;
        mStoryShootBG = transform.Find("StoryShotBg").gameObject;
        mShootType = transform.Find("TopPanel/Mode/ShootType").gameObject;

        mLayout = transform.Find("TopPanel/Layout").gameObject;


        mModeChooseBtn.Add(mStoryModeBtn);
        mModeChooseBtn.Add(mShootModeBtn);



        Transform mInputBox = transform.Find("StoryShotBg/ShotDescribe/InputBox");

        mShootMirrorText = mInputBox.Find("Mirror/Text").GetComponent<Text>();

        mShootActionInput = mInputBox.Find("ActionInPut").GetComponent<InputField>();

        mShootDialogue = mInputBox.Find("ShootDialogue").GetComponent<InputField>();

        mShootTime = mInputBox.Find("ShootTime").GetComponent<InputField>();

        mCanvasRectTrans = controller.view.transform.Find("mainCanvas").GetComponent<RectTransform>();

        mCursor = transform.Find("InsertGo").gameObject;

        rectTrans = mCursor.GetComponent<RectTransform>();

        mVerticalScrollbar = transform.Find("StoryShotBg/ShotPanel/Scrollbar Vertical").GetComponent<Scrollbar>();

        Transform mFunTrans = transform.Find("StoryShotBg/Function");
        mShootCopyBtn = mFunTrans.Find("Copy").GetComponent<Button>();
        mShootShearBtn = mFunTrans.Find("Shear").GetComponent<Button>();
        mShootPasteBtn = mFunTrans.Find("Paste").GetComponent<Button>();
        mShootDeleteBtn = mFunTrans.Find("Delete").GetComponent<Button>();
        mShootRecycleBtn = mFunTrans.Find("ShotRecycleBtn").GetComponent<Button>();


        Transform mShortRigTransfrom = transform.Find("StoryShotBg/RightShootClickPanel/RightShootPanel");
        mRightShootCopyBtn = mShortRigTransfrom.Find("Copy").GetComponent<Button>();
        mRightShootShearBtn = mShortRigTransfrom.Find("Shear").GetComponent<Button>();
        mRightShootPasteBtn = mShortRigTransfrom.Find("Paste").GetComponent<Button>();
        mRightShootDeleteBtn = mShortRigTransfrom.Find("Delete").GetComponent<Button>();



        mShootThreeTwo = transform.Find("TopPanel/Mode/ShootType/TypeThreeTwo").GetComponent<Button>();
        mShootFourThree = transform.Find("TopPanel/Mode/ShootType/TypeFourThree").GetComponent<Button>();
        mShootFiveFour = transform.Find("TopPanel/Mode/ShootType/TypeFiveFour").GetComponent<Button>();

        mShootTypeBtns.Add(mShootThreeTwo);
        mShootTypeBtns.Add(mShootFourThree);
        mShootTypeBtns.Add(mShootFiveFour);


        mWhiteBtn = transform.Find("NewMarkPanel/MarkColor/white").GetComponent<Button>();
        mDarkBtn = transform.Find("NewMarkPanel/MarkColor/dark").GetComponent<Button>();
        mRedBtn = transform.Find("NewMarkPanel/MarkColor/red").GetComponent<Button>();
        mBlueBtn = transform.Find("NewMarkPanel/MarkColor/blue").GetComponent<Button>();
        mYellowBtn = transform.Find("NewMarkPanel/MarkColor/yellow").GetComponent<Button>();
        mNewMarkBtns.Add(mWhiteBtn);
        mNewMarkBtns.Add(mDarkBtn);
        mNewMarkBtns.Add(mRedBtn);
        mNewMarkBtns.Add(mBlueBtn);
        mNewMarkBtns.Add(mYellowBtn);

        mStoryUpPage = transform.Find("StoryPanelBG/StoryUpDownPage/StoryUp").GetComponent<Button>();
        mStoryDownPage = transform.Find("StoryPanelBG/StoryUpDownPage/StoryDown").GetComponent<Button>();
        mShootUpPage = mFunTrans.Find("ShootUp").GetComponent<Button>();
        mShootDownPage = mFunTrans.Find("ShootDown").GetComponent<Button>();

        mStoryGridY = controller.view.storyGridPanel.GetComponent<GridLayoutGroup>().cellSize.y;
        mShootGirdY = controller.view.mStoryShootContent.GetComponent<GridLayoutGroup>();

        mStoryScrollbar = transform.Find("StoryPanelBG/StoryPanel/StoryScrollbar Vertical").GetComponent<Scrollbar>();

        controller.controllerCommon.ExportFilterAndStoryShootModeIsLookState(PublicAttribute.IsDredgeVip);

        ShotEditorWaterMark = transform.Find("EdiotrPanelBG/StoryEditor/EditorWaterMark").transform.gameObject;
        ShotEditorWaterMark.Hide();

        mExportBtn = transform.Find("EdiotrPanelBG/ExportBtn").GetComponent<Button>();

        if (NowSelectGameObj)
        {
            Debug.LogError("NowSelectGameObj:" + NowSelectGameObj);
            int targetindex = -1;
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                for (int i = 0; i < controller.view.storyGridPanel.childCount; i++)
                {
                    if (controller.view.storyGridPanel.GetChild(i).name == NowSelectGameObj.name)
                    {
                        targetindex = i;
                        break;
                    }
                }
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                for (int i = 0; i < controller.view.mStoryShootContent.childCount; i++)
                {
                    if (controller.view.mStoryShootContent.GetChild(i).name == NowSelectGameObj.name)
                    {
                        targetindex = i;
                        break;
                    }
                }
            }
            view.mStoryEdior.gameObject.name = targetindex.ToString();
        }

    }

    /// <summary>
    /// 初始化变量
    /// </summary>
    private void InIt()
    {
        mExportBtnOpenLock = transform.Find("EdiotrPanelBG/ExportBtn/OpenLock").GetComponent<Button>();
    }

    public void SetUpdataExportState(bool isvip)
    {
        if (!mExportBtnOpenLock)
        {
            InIt();
        }
        if (isvip)
        {
            mExportBtnOpenLock.gameObject.Hide();
        }
        else
        {
            mExportBtnOpenLock.gameObject.Show();
        }
    }

    public void SetFocusInit()
    {

    }
    protected override void InitListener()
    {
        #region 右键功能按钮
        mCopyStoryAltas.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.CopyStroyAltas();
        });

        mShearStoryAltas.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.SheArStoryAltas();
        });

        mPasteStoryAltas.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.PastStroyAltas(m_RightSelectCopyObj);
        });

        mDeleteStoryAltas.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.RightClickDelete(m_RightMouseSelectDelete);
        });
        #endregion 
        m_BackTo3Dpage.onClick.AddListener(delegate
        {
              m_BackTo3Dpage.transform.Find("Image").GetComponent<Image>().color = Color.white;
              m_BackTo3Dpage.transform.Find("Text").GetComponent<Text>().color = Color.white;
              controller.storyBoardCommon.BackTo3DPage();
        });
         //导出按钮
        mExportBtn.onClick.AddListener(delegate
        {
             controller.userBehavior.StoryBoardInterface("导出入口选择", "故事版页面进入", "-");
              controller.storyBoardCommon.StoryBoardExport();
        });
        #region 分镜版中的绑定事件

        transform.Find("StoryShotBg/BackTo3D").GetComponent<Button>().onClick.AddListener(delegate
        {
            transform.Find("StoryShotBg/BackTo3D/Image").GetComponent<Image>().color = Color.white;
            transform.Find("StoryShotBg/BackTo3D/Text").GetComponent<Text>().color = Color.white;
            controller.storyBoardCommon.BackTo3DPage();
        });
        //添加图片事件
        transform.Find("StoryShotBg/ImportPic").GetComponent<Button>().onClick.AddListener(delegate
        {
            controller.twoDUIControl.ShowImportPanel();
        });
        transform.Find("StoryPanelBG/ImportPic").GetComponent<Button>().onClick.AddListener(delegate   //故事版模式
        {
            controller.twoDUIControl.ShowImportPanel();
        });

        #endregion

        mStoryBoardRecyleBtn.onClick.AddListener(delegate            //回收站按钮
        {
            view.ShowUIPanel(EnumController.UIPanelType.RecycleBinPanel);
        });

        mleftBtn.onClick.AddListener(delegate         //切换成上一个编辑图片
        {
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                controller.storyBoardCommon.LeftUpPage();
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                controller.storyBoardCommon.ShootLeftUpPage();
            }
        });
        mRightBtn.onClick.AddListener(delegate       //切换成下一个编辑图片
        {
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                controller.storyBoardCommon.RightDownPage();
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                controller.storyBoardCommon.ShootRightDownPage();
            }
        });



        #region TopLeftBtn      剧本视口，分镜视口

        mStoryModeBtn.onClick.AddListener(delegate
        {
            OnShory(true);
            controller.storyBoardCommon.StoryMode();
        });
        mShootModeBtn.onClick.AddListener(delegate
        {
            OnShory(false);
            controller.storyBoardCommon.ShootMode();
        });
        #endregion

        #region 分镜版中配套的功能事件
        mShootCopyBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.ShootCopyStoryItem();
        });

        mRightShootCopyBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.ShootCopyStoryItem();
        });

        mShootShearBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.ShootShearStoryItem();
        });

        mRightShootShearBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.ShootShearStoryItem();
        });

        mShootPasteBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.PastStroyAltas(mShootNowCopyItem);
        });

        mRightShootPasteBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.PastStroyAltas(mShootNowCopyItem);
        });

        mRightShootDeleteBtn.onClick.AddListener(delegate
        {
            if (mShootDelectItemGo)
            {
                if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.StoryAltasLine)
                {
                    controller.storyBoardCommon.RightClickDelete(mShootDelectItemGo);
                }
            }

        });

        mShootDeleteBtn.onClick.AddListener(delegate
        {
            if (mShootDelectItemGo)
            {
                if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.StoryAltasLine)
                {
                    controller.storyBoardCommon.RightClickDelete(mShootDelectItemGo);
                }
            }
        });

        mShootRecycleBtn.onClick.AddListener(delegate
        {
            view.ShowUIPanel(EnumController.UIPanelType.RecycleBinPanel);
        });

        mShootThreeTwo.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.mShootThreeTwo();
        });

        mShootFourThree.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.mShootFourThree();
        });

        mShootFiveFour.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.mShootFiveFour();
        });


        mWhiteBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.mMarkChangeColor("white", mWhiteBtn);
        });
        mDarkBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.mMarkChangeColor("dark", mDarkBtn);
        });
        mRedBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.mMarkChangeColor("red", mRedBtn);
        });
        mBlueBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.mMarkChangeColor("blue", mBlueBtn);
        });
        mYellowBtn.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.mMarkChangeColor("yellow", mYellowBtn);
        });

        mStoryUpPage.GetComponent<EnterToLongPress>().m_OnLongpress.AddListener(delegate
        {
            controller.storyBoardCommon.MStoryUpPage();
        });

        mStoryDownPage.GetComponent<EnterToLongPress>().m_OnLongpress.AddListener(delegate
        {
            controller.storyBoardCommon.MStoryDownPage();
        });

        mShootUpPage.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.mShootUpPage();
        });

        mShootDownPage.onClick.AddListener(delegate
        {
            controller.storyBoardCommon.mShootDownPage();
        });
        #endregion
    }



    /// <summary>
    /// 记录分镜版模式被选中效果
    /// </summary>
    /// <param name="isShory"></param>
    private void OnShory(bool isShory)
    {
        if (isShory)
        {
            mStoryModeBtn.transform.Find("Text").GetComponent<Text>().color = Color.black;
            mStoryModeBtn.transform.Find("Image").gameObject.SetActive(true);

            mShootModeBtn.transform.Find("Text").GetComponent<Text>().color = Color.white;
            mShootModeBtn.transform.Find("Image").gameObject.SetActive(false);
        }
        else
        {
            mStoryModeBtn.transform.Find("Text").GetComponent<Text>().color = Color.white;
            mStoryModeBtn.transform.Find("Image").gameObject.SetActive(false);

            mShootModeBtn.transform.Find("Text").GetComponent<Text>().color = Color.black;
            mShootModeBtn.transform.Find("Image").gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        #region  点击已选中外边不会的检测
        //鼠标点击时执行的方法.
        if (Input.GetMouseButtonDown(0))
        {
            if(controller.view.hintCanvas.GetFilterAllConfirmPanelActive()) return;
            //通过这个对象获取到自己点击的对象.
            GameObject m_GameObject = EventSystem.current.currentSelectedGameObject;

            controller.storyBoardCommon.IsCloseRightPanel(m_GameObject);

            controller.storyBoardCommon.UpOrDownArrowShow(m_GameObject);
            if (m_GameObject)
            {
                controller.storyBoardCommon.LeftClickSelect(m_GameObject);
            }

            if (m_GameObject && m_GameObject.GetComponent<InputField>())
            {
                mNowInputFiled = m_GameObject.GetComponent<InputField>();
                mNowInputStr = mNowInputFiled.text;
            }


            if (m_GameObject && m_GameObject.GetComponent<InputField>())
            {
                if (m_GameObject.name == "MirrorText" || m_GameObject.name == "MirrorNumber")
                {
                    if (m_GameObject.name == "MirrorNumber" && PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                    {
                        mirrotText = m_GameObject.GetComponent<InputField>().text;
                        m_GameObject.GetComponent<InputField>().onEndEdit.RemoveAllListeners();
                        m_GameObject.GetComponent<InputField>().onEndEdit.AddListener(delegate (string value) {
                 
                            if (mirrotText != value)
                            {
                                    Transform mTran = m_GameObject.transform.parent;
                                    var target = controller.mode.SelectSigPictureFromID(long.Parse(mTran.name));
                                    target.mirrorText = value.Trim();   // emptied: back to the automatic number
                                    controller.mode.UpdateSigPictureMirrorText(long.Parse(mTran.name), target.mirrorText);
                            }

                        });
                    }
                }
            }

            if (m_SelectEle != null)
            {
                if (m_GameObject != m_SelectEle)
                {
                    m_SelectEle.transform.GetChild(0).gameObject.Hide();
                }
            }
        }
        #endregion
        mSelectMarkScale();

        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Z))
        {
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                StoryRecordManager.Redo();
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                StoryRecordManager.ShootRedo();
            }
        }



        if (mNowInputFiled && mNowInputStr != mNowInputFiled.text)
        {
            mNowInputStr = mNowInputFiled.text;
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                if (!Input.GetKey(KeyCode.LeftControl) || !Input.GetKeyDown(KeyCode.Z))
                {
                    StoryRecordManager.AddLastStack(SceneData.SaveStoryBoardData());
                }
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                if (!Input.GetKey(KeyCode.LeftControl) || !Input.GetKeyDown(KeyCode.Z))
                {
                    StoryRecordManager.AddShootLastStack(SceneData.SaveShootStoryData());
                }
            }
        }


        if (m_SelectEle && m_SelectEle.transform.GetChild(0).gameObject.activeSelf)
        {
            mSelectMove();
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
                {
                    controller.storyBoardCommon.UpOrDownArrow();
                    controller.storyBoardCommon.NowSelectUpShow();
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    controller.storyBoardCommon.ShootLeftUpPage();
                }
            }
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
                {
                    controller.storyBoardCommon.UpOrDownArrow();
                    controller.storyBoardCommon.NowSelectDownShow();
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    controller.storyBoardCommon.ShootRightDownPage();
                }
            }

        }

        if (Input.GetKey(KeyCode.LeftControl))
        {
            isPressCtrl = true;
            isPaste = true;
        }

        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            IsPressCtrl = false;
            IsPaste = false;
        }
        //ctrl+c
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.C))
        {
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                controller.storyBoardCommon.CopyStroyAltas();
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                controller.storyBoardCommon.ShootCopyStoryItem();
            }
        }
        //ctrl+x
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.X))
        {
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                controller.storyBoardCommon.SheArStoryAltas();
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                controller.storyBoardCommon.ShootShearStoryItem();
            }
        }
        //ctrl+v
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.V))
        {

            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                controller.storyBoardCommon.PastStroyAltas(m_RightSelectCopyObj);
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                controller.storyBoardCommon.PastStroyAltas(mShootNowCopyItem);
            }

        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //右击的界面显示
            m_rightClickPanel.Hide();
            mrightShootClickPanel.Hide();
        }

        #region  边框选中状态下的自动偏失检测
        // 在UI中的InPutFiled中要去检测由No鼠标选中变得选中,以及文字的内容的变换,以及从选中变成 No选中状态
        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
        {
            GameObject m_inputFiled = EventSystem.current.currentSelectedGameObject;
            if (m_inputFiled && m_inputFiled.GetComponent<InputField>())
            {
                InputField input = m_inputFiled.GetComponent<InputField>();
                try
                {
                    if (input.caretPosition > input.selectionAnchorPosition)
                    {
                        m_UnSelectedFrontText = input.text.Substring(0, input.selectionAnchorPosition);

                    }
                    else
                    {
                        m_UnSelectedFrontText = input.text.Substring(0, input.caretPosition);
                    }

                    if (input.caretPosition > input.selectionAnchorPosition)
                    {
                        m_UnSelectedBehindText = input.text.Substring(input.caretPosition, input.text.Length - input.caretPosition);
                    }
                    else
                    {
                        m_UnSelectedBehindText = input.text.Substring(input.selectionAnchorPosition, input.text.Length - input.selectionAnchorPosition);
                    }
                    
                    if (input.caretPosition > input.selectionAnchorPosition)
                    {
                        m_SelectedText = input.text.Substring(input.selectionAnchorPosition, input.caretPosition - input.selectionAnchorPosition);
                    }
                    else
                    {
                        m_SelectedText = input.text.Substring(input.caretPosition, input.selectionAnchorPosition - input.caretPosition);
                    }
                }
                catch(Exception ex)
                {
                    Debug.Log("ex选择文本输入框长度异常:" + ex);
                }
            }
        }
        #endregion


        //删除处理
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            GameObject m_gameObjectJiGuo = EventSystem.current.currentSelectedGameObject;
            //右击删除分镜版来

            controller.storyBoardCommon.Delete(m_gameObjectJiGuo);

        }

        ExportBtnState();

        StartMoveUp();
        StarMoveDown();

    }

    private void ExportBtnState()
    {
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            if (controller.view.storyGridPanel.childCount != 0)
            {
                if (!mExportBtn.interactable)
                {
                    mExportBtn.interactable = true;
                    mExportBtn.GetComponent<Image>().color = Color.white;
                }
            }
            else
            {
                if (mExportBtn.interactable)
                {
                    mExportBtn.interactable = false;
                    mExportBtn.GetComponent<Image>().color = Color.gray;
                }
            }
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            if (controller.view.mStoryShootContent.childCount != 0)
            {
                if (!mExportBtn.interactable)
                {
                    mExportBtn.interactable = true;
                    mExportBtn.GetComponent<Image>().color = Color.white;
                }
            }
            else
            {
                if (mExportBtn.interactable)
                {
                    mExportBtn.interactable = false;
                    mExportBtn.GetComponent<Image>().color = Color.gray;
                }
            }
        }
    }

    private void OnEnable()
    {
        controller.storyBoardCommon.LoadData();

        ToolsCommon.DelayedTime(0.2f, delegate
        {
            controller.mode.GetPictrureBean2(Constant.CURRENT_PROJECTID, delegate (List<DB_SigPictrureBean> dblist)
            {
                for(int i = 0; i < dblist.Count; i++)
                {
                    if(dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    {
                        continue;
                    }
                    if(controller.controllerCommon.dataItemPairs.ContainsKey(dblist[i].id))
                    {
                        controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, dblist[i].id, null, false, controller.controllerCommon.dataItemPairs[dblist[i].id].FilterTypeBtn, false,false);
                    }
                    else
                    {
                        controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, dblist[i].id, null, false, null, false,false);
                    }
                }
                controller.storyBoardCommon.StoryPrePicInit();
            });
        });
        
        PublicAttribute.isStoryBoardPanel = true;
        ToolUtils.SetCursorStatus(true, CursorLockMode.None);


    }

    private void OnDisable()
    {
        PublicAttribute.m_PasteType = EnumController.PasteType.None;
        PublicAttribute.isStoryBoardPanel = false;
    }



    public void BeginDrag(GameObject dragGo)
    {
        mShootRollPanel.Show();
        mDragGo = dragGo;
        mCursor.Show();
        mCursor.GetComponent<Image>().sprite = dragGo.GetComponent<Image>().sprite;
    }
    public void OnDrag(PointerEventData eventData)
    {
        Vector3 mouseWorldPos;

        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(mCanvasRectTrans, Input.mousePosition, null, out mouseWorldPos))
        {
            rectTrans.position = mouseWorldPos;
        }
    }
    // 鼠标进入到某个目标范围内之后调用  
    public void UpdateEnterGo(GameObject mEnterGo, bool isInsert)
    {
        this.isInsert = isInsert;
        this.mEnterGo = mEnterGo;
    }
    public void UpdateFrontEnterGo(GameObject mEnterGo, bool isForntInsert)
    {
        this.isFrontInset = isForntInsert;
        this.mEnterGo = mEnterGo;
    }
    public void EndDrag()
    {
        mShootRollPanel.Hide();
        if (mEnterGo && isInsert)
        {
            GameObject mInsertFalge = mEnterGo.transform.parent.Find("InsertPos/InsertFlag").gameObject;
            mInsertFalge.Hide();
        }
        else if (isFrontInset && mEnterGo)
        {
            GameObject mFrontInserflage = mEnterGo.transform.parent.Find("InserFrontPos/InsertFlag").gameObject;
            mFrontInserflage.Hide();
        }
        if (mEnterGo && mDragGo)
        {
            if (isInsert)
            {
                PositionInsert();
            }
            else if (isFrontInset)
            {
                PositonFrontInsert();
            }
        }
        mCursor.Hide();
        rectTrans.GetComponent<Image>().sprite = null;
        // The drop spot's exit comes after the cursor is hidden and clears nothing: forget it here.
        isInsert = isFrontInset = false;
    }

    // 拖动后的位置插入操作  
    private void PositionInsert()
    {
        GameObject mDragGo1 = mDragGo.transform.parent.gameObject;
        GameObject mEnterGo1 = mEnterGo.transform.parent.gameObject;
        controller.storyBoardCommon.InsertPosiotion(mDragGo1, mEnterGo1);
    }
    private void PositonFrontInsert()
    {
        GameObject mDragGo1 = mDragGo.transform.parent.gameObject;
        GameObject mEnterGo1 = mEnterGo.transform.parent.gameObject;
        controller.storyBoardCommon.FrontInsertPosition(mDragGo1, mEnterGo1);
    }

    private void StartMoveUp()
    {
        if (!mCursor.activeSelf) return;
        if (PublicAttribute.isStartFlagEnter)
        {
            mVerticalScrollbar.value += Time.deltaTime;
            mVerticalScrollbar.value = mVerticalScrollbar.value > 1 ? 1 : mVerticalScrollbar.value;
        }
    }
    private void StarMoveDown()
    {
        if (!mCursor.activeSelf) return;
        if (PublicAttribute.isEndFlagEnter)
        {
            mVerticalScrollbar.value -= Time.deltaTime;
            mVerticalScrollbar.value = mVerticalScrollbar.value < 0 ? 0 : mVerticalScrollbar.value;
        }
    }

    /// <summary>
    /// 新建色标选中的图标放大
    /// </summary>
    private void mSelectMarkScale()
    {
        if (!m_SelectEle) return;
        if (m_SelectEle.activeSelf && PublicAttribute.isMarkScale)
        {
            Vector2 targetSize;
            // 控制放大缩小
            if (Input.GetAxis("Mouse ScrollWheel") > 0) // forward  
            {
                eleScale mScale = m_SelectEle.transform.GetChild(0).Find("ScaleRight").GetComponent<eleScale>();
                float mEleScale = mScale.scale;
                if (mEleScale == 0)
                {
                    return;
                }

                targetSize = m_SelectEle.GetComponent<RectTransform>().sizeDelta + new Vector2(10, 10 * mEleScale);

                Vector2 minsize = mScale.minSize;
                Vector2 maxSize = mScale.maxSize;
                targetSize = new Vector2(Mathf.Clamp(targetSize.x, minsize.x, maxSize.x), Mathf.Clamp(targetSize.y, minsize.y, maxSize.y));
                m_SelectEle.transform.GetComponent<RectTransform>().sizeDelta = targetSize;
                m_SelectEle.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = targetSize;
                if (element.EleEdiotrMark.ContainsKey(m_SelectEle))
                {
                    element.EleEdiotrMark[m_SelectEle].GetComponent<RectTransform>().sizeDelta = targetSize;
                }
            }
            else if (Input.GetAxis("Mouse ScrollWheel") < 0) // backwards 
            {
                eleScale mScale = m_SelectEle.transform.GetChild(0).Find("ScaleRight").GetComponent<eleScale>();
                float mEleScale = mScale.scale;
                if (mEleScale == 0)
                {
                    return;
                }
                targetSize = m_SelectEle.GetComponent<RectTransform>().sizeDelta + new Vector2(-10, -10 * mEleScale);

                Vector2 minsize = mScale.minSize;
                Vector2 maxSize = mScale.maxSize;
                targetSize = new Vector2(Mathf.Clamp(targetSize.x, minsize.x, maxSize.x), Mathf.Clamp(targetSize.y, minsize.y, maxSize.y));
                m_SelectEle.transform.GetComponent<RectTransform>().sizeDelta = targetSize;
                m_SelectEle.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = targetSize;
                if (element.EleEdiotrMark.ContainsKey(m_SelectEle))
                {
                    element.EleEdiotrMark[m_SelectEle].GetComponent<RectTransform>().sizeDelta = targetSize;
                }
            }
        }

    }

    private void mSelectMove()
    {
        Vector2 mSelectEleSize = m_SelectEle.transform.GetComponent<RectTransform>().sizeDelta;

        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            m_SelectEle.transform.localPosition += new Vector3(0, 1, 0) * 20f * Time.deltaTime;
            Vector3 targetPos = m_SelectEle.transform.localPosition;

            if (m_SelectEle.transform.localPosition.y > mMarkScreenY)
            {
                targetPos.y = Mathf.Clamp(targetPos.y, 0, mMarkScreenY);
            }


            m_SelectEle.transform.localPosition = targetPos;
            m_SelectEle.transform.localPosition = targetPos;

        }
        else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            m_SelectEle.transform.localPosition += new Vector3(0, -1, 0) * 20f * Time.deltaTime;
            Vector3 targetPos = m_SelectEle.transform.localPosition;

            if (m_SelectEle.transform.localPosition.y < 0f)
            {
                targetPos.y = Mathf.Clamp(targetPos.y, 0, mMarkScreenY);
            }

            m_SelectEle.transform.localPosition = targetPos;
        }
        else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            m_SelectEle.transform.localPosition += new Vector3(-1, 0, 0) * 20f * Time.deltaTime;

            Vector3 targetPos = m_SelectEle.transform.localPosition;

            if (m_SelectEle.transform.localPosition.x - mSelectEleSize.x * 0.5f < 0f)
            {
                targetPos.x = Mathf.Clamp(targetPos.x, mSelectEleSize.x * 0.5f, mMarkScreenX - mSelectEleSize.x * 0.5f);
            }

            m_SelectEle.transform.localPosition = targetPos;

        }
        else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            m_SelectEle.transform.localPosition += new Vector3(1, 0, 0) * 20f * Time.deltaTime;

            Vector3 targetPos = m_SelectEle.transform.localPosition;

            if (m_SelectEle.transform.localPosition.x + mSelectEleSize.x * 0.5f > mMarkScreenX)
            {
                targetPos.x = Mathf.Clamp(targetPos.x, mSelectEleSize.x * 0.5f, mMarkScreenX - mSelectEleSize.x * 0.5f);
            }

            m_SelectEle.transform.localPosition = targetPos;
        }
    }

    public void FocusOnItem(QuickPictureItem item)
    {
        long id = item.id;
        int index = -1;
        Debug.LogError("定格 id " + id);
        Transform grid = PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting ? controller.view.mStoryShootContent : controller.view.storyGridPanel;
        int childCount = grid.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform mItem = grid.GetChild(i);
            long childId = long.Parse(mItem.gameObject.name);
            if (childId == id)
            {
                index = i;
                break;
            }
        }
        int deltaY = 0;
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            if (index + 4 > childCount)
            {
                deltaY = (childCount - 4) * 140;
            }
            else
            {
                deltaY = index * 140;
            }

            Vector3 mGridPanelPos = controller.view.storyGridPanel.localPosition;
            mGridPanelPos.y = deltaY;
            controller.view.storyGridPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, mGridPanelPos.y);

            GameObject mPostGameOnBj = controller.view.storyGridPanel.GetChild(index).Find("MirrorNumber/GameObject/Picture").gameObject;
            controller.storyBoardCommon.UpOrDownArrowShow(mPostGameOnBj);
            controller.view.storyBoardPanel.m_SelectGameObj = mPostGameOnBj;
            NowSelectGameObj = controller.view.storyGridPanel.GetChild(index).gameObject;
            Debug.LogError("NowSelectGameObj:" + NowSelectGameObj);
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            if (index + 6 > childCount)
            {
                deltaY = (childCount / 3 - 2) * 140;
            }
            else
            {
                deltaY = (index / 3) * 140;
            }
            Debug.LogError("delataY:" + deltaY);
            Vector3 mGridPanelPos = controller.view.mStoryShootContent.localPosition;
            mGridPanelPos.y = deltaY;
            controller.view.mStoryShootContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, mGridPanelPos.y);

            GameObject mPostGameOnBj = controller.view.mStoryShootContent.GetChild(index).Find("Picture").gameObject;
            controller.storyBoardCommon.UpOrDownArrowShow(mPostGameOnBj);
            controller.view.storyBoardPanel.m_SelectGameObj = mPostGameOnBj;
            NowSelectGameObj = controller.view.mStoryShootContent.GetChild(index).gameObject;
            Debug.LogError("NowSelectGameObj:" + NowSelectGameObj);
        }






        DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(id);

        controller.view.mStoryEdior.GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 248,140));
    }
}
