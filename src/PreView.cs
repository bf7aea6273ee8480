/*
 * Builds a paged preview of the storyboard grid and exports each page as an image file.
 * ExportFormat clears the previous preview pages, sets the capture canvas orientation, saves the
 * storyboard data and starts OpenPreveViewFromBean. That coroutine clones the chosen range of grid
 * cells into preview items, orders them by their MirrorText number and spreads them over page
 * objects, then starts ExPort. ExPort asks for a target through a save dialog and hands the folder
 * and name to ExportPicture. ExportPicture renders each page with the capture camera into a
 * numbered PNG in a cache folder, then rescales each cached image with System.Drawing and writes
 * it in the chosen format.
 */
using MVCS;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Manager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene singleton holding the preview and export UI. Start uses the public fields without looking
/// them up, so they must already be assigned when it runs; it resolves the private references by
/// hierarchy path.
/// </summary>
public class PreView : MonoSingleton<PreView>
{

    #region 字段

    /// <summary>
    /// These three settings are read from (and the picture type written to) PublicAttribute's export
    /// settings, which the export panel's toggles set before ExportFormat runs.
    /// </summary>
    public static ExportStyle mExportStyle { get { return (ExportStyle)Enum.Parse(typeof(ExportStyle), PublicAttribute.mExportStyle.ToString()); } }
    /// <summary>
    /// mExportStyle converts by member name with Enum.Parse, which throws if PublicAttribute holds
    /// a name ExportStyle lacks. This property and mExportAllorRange cast by numeric value, so each
    /// paired enum must keep matching underlying values.
    /// </summary>
    public static ExportPictureStyle mExportPicturetype { get { return (ExportPictureStyle)PublicAttribute.mExportPicturetype; } set { PublicAttribute.mExportPicturetype = (EnumController.ExportPictureStyle)value; } }
    public static ExportAllorRange mExportAllorRange { get { return (ExportAllorRange)PublicAttribute.mExportAllorRange; } }
    //分享页数
    //每一项的宽高
    private int PageNumberCount;
    /// <summary>
    /// Capture size in UI units, set in ExportPicture from the rect of the container that holds the
    /// pages. It sizes the render texture, the pixel read-back and the rescaled output.
    /// </summary>
    private float rect_width;
    private float rect_height;

    /// <summary>
    /// Output bitmap size, copied from the capture size by truncation to int before each rescale.
    /// </summary>
    private int newWidth;
    private int newHeight;
    /// <summary>
    /// Current layout mode of the storyboard grid. Start sets StoryBoard and
    /// IsPreViewOrStoryBoardShow flips it between StoryBoard and PreMuch.
    /// </summary>
    public StoryBoardPreViewShow mStoryBoardPreViewShow { get; set; }
    //要输出到的文件
    public GameObject mOutPutParentGo;
    //打开的输出设置页面，需要暂时隐藏
    private GameObject m_StoryExportPanel;

    //预览框的AlataItem预览物体的数量限制
    public const int ONE_PAGE_MAX = 5;
    /// <summary>
    /// Per-page item limits for the StoryBoard (ONE_PAGE_MAX), SingleShot and MuchShot exports.
    /// They set both the page count and where each page's slice of items starts.
    /// </summary>
    public const int Single_ONEPAGE_MAX = 1;
    public const int MuchOne_PAGE_MAX = 16;
    //预览按钮
    public Button m_PreViewButton;
    //预览按钮在导出界面的显示
    private Button m_StoryExportPanelBtn;
    //预览界面
    public GameObject m_PreViewPanel;
    /// <summary>
    /// Container used for SingleShot and MuchShot pages. Its grid holds those pages, and its rect
    /// sets their capture size.
    /// </summary>
    public GameObject m_PreViewMuch;
    //导出提示面板
    public GameObject m_ExportTips;
    //多分镜多片导出界面图片格子
    private Transform m_PreViewMuchGridPanel;
    //多分镜多片缩放组件
    private CanvasScaler m_CaptireCanvas;
    //预览面板用来导出图片的格子
    public Transform m_PreGridPanel;
    //预览界面的关闭按钮和导出按钮
    public Button m_PreViewHideButton;
    public Button m_ExPortViewPanelButton;
    //分镜创作的一个还在Dictionary Transform中等待存储的预览项
    private Dictionary<int, Transform> m_BeanTransDic = new Dictionary<int, Transform>();
    //for store the available Transform
    private List<Transform> m_BeanTransList = new List<Transform>();
    //保存StoryBoardItem的集合
    private List<GameObject> m_StoryBoardItemList = new List<GameObject>();
    //预览图片的图片框和图片
    private Image m_PreImg;
    private Image m_PrePicture;
    //预览界面的输出标题
    private GameObject mInstructionPanel;
    public GameObject m_doubleClickPanel;
    //输出界面
    public GameObject mOutPut;
    /// <summary>
    /// Found by name in Start. The export panel, the range inputs, the tip and the storyboard panel
    /// are all located below it.
    /// </summary>
    private Transform mUIRoot;
    private Transform mOutPutContent;
    private Button mOutPutCloseBtn;
    public GameObject m_Prompt;
    //导出图片的截图相机
    private Camera m_CaptureCamera;
    /// <summary>
    /// Its local x scale is read into shareScale at the start of each image export.
    /// </summary>
    private RectTransform m_CaptureCanvas;
    //灰色背景
    public GameObject m_BGMaskPanel;
    //截图的缩放
    private float shareScale = 1f;
    //保存文件的路径
    private OpenFileName openFileName = new OpenFileName();

    //导出面板的起始帧,结束帧input
    private InputField mMin;
    /// <summary>
    /// Read only when the range mode is not All. Both inputs hold 1-based frame numbers.
    /// </summary>
    private InputField mMax;
    //导出帧的最小值和最大值
    private int mminIndex;
    /// <summary>
    /// Zero-based start and exclusive end of the frames to export. With All they are 0 and the
    /// grid's child count.
    /// </summary>
    private int mMaxIndex;

    //多分镜小图
    private Button piece;
    //不能导出的提示
    private Button mCanNotPortTipBtn;
    //正在输出图片中引导页面
    public GameObject ExportPictureInit;

    private Text mPExportBtnText;
    //分镜面板
    private GameObject mStoryBoardPanel;
    private Transform mStoryBoardPanelGrid;
    /// <summary>
    /// Cached layout component of the storyboard grid, adjusted when the layout mode toggles.
    /// </summary>
    private GridLayoutGroup mStoryBoardPanelGridGroup;
    private ToolBar mToolBar;
    private GameObject mStoryBoardInstructionPanel;
    //导出图片的后缀
    private string ExportJPG = ".jpg";
    /// <summary>
    /// Suffixes appended to each output name, chosen by mExportPicturetype.
    /// </summary>
    private string ExportPng = ".png";
    #endregion

    #region 方法
    // Use this for initialization
    void Start()
    {
        // Start must run before ExportFormat, since it wires the buttons and resolves every
        // private reference used there. GameObject.Find only finds active objects, so UIRoot,
        // CaptureCamera and CaptureCanvas must be active at this point.
        mStoryBoardPreViewShow = StoryBoardPreViewShow.StoryBoard;
        m_PreViewHideButton.onClick.AddListener(HidePreView);
        m_ExPortViewPanelButton.onClick.AddListener(() =>
        {
            ExportFormat();
        });
        mUIRoot = GameObject.Find("UIRoot").transform;
        // Transform.Find returns null when a path segment is missing, and the GetComponent or
        // AddListener call that follows then throws.
        mOutPutContent = mOutPut.transform.Find("Canvas/Scroll View/Viewport/Content");
        mOutPutCloseBtn = mOutPut.transform.Find("Canvas/ToolBar/Btn_Close").GetComponent<Button>();
        mOutPutCloseBtn.onClick.AddListener(HidePreView);
        mInstructionPanel = m_PreViewPanel.transform.Find("InstructionPanel").gameObject;
        m_CaptureCamera = GameObject.Find("CaptureCamera").GetComponent<Camera>();
        m_CaptureCanvas = GameObject.Find("CaptureCanvas").GetComponent<RectTransform>();

        m_PreViewMuchGridPanel = m_PreViewMuch.transform.Find("BG/PreGridPanel").transform;
        // Scaler of the preview panel's parent canvas. ExportFormat switches its reference
        // resolution between portrait and landscape.
        m_CaptireCanvas = m_PreViewPanel.transform.parent.GetComponent<CanvasScaler>();
        //初始化导出面分镜选择时的起止帧input
        mMin = mUIRoot.Find("ReadyPanel/StoryExportPanel/ExportSetPanel/ExportSize/ExportAllOrRange/Min").GetComponent<InputField>();
        mMax = mUIRoot.Find("ReadyPanel/StoryExportPanel/ExportSetPanel/ExportSize/ExportAllOrRange/Max").GetComponent<InputField>();

        m_StoryExportPanel = mUIRoot.Find("ReadyPanel/StoryExportPanel").gameObject;
        m_StoryExportPanelBtn = mUIRoot.Find("ReadyPanel/leftMune/export").GetComponent<Button>();

        mCanNotPortTipBtn = mUIRoot.Find("CanNotPortTip/Confirm").GetComponent<Button>();
        // Confirming the can't-export tip only deactivates the tip's parent object.
        mCanNotPortTipBtn.onClick.AddListener(() =>
        {
            CanNotPort(mCanNotPortTipBtn.transform.parent.gameObject);
        });
        mStoryBoardPanel = mUIRoot.Find("StoryboardPanel").gameObject;
        mToolBar = mUIRoot.Find("ToolBar").GetComponent<ToolBar>();
        mStoryBoardPanelGrid = mStoryBoardPanel.transform.Find("StoryPanelBG/StoryPanel/Panel/Panel/GridPanel");
        mStoryBoardPanelGridGroup = mStoryBoardPanelGrid.GetComponent<GridLayoutGroup>();
        mStoryBoardInstructionPanel = mStoryBoardPanel.transform.Find("StoryPanelBG/StoryPanel/InstructionPanel").gameObject;
    }
    private void Update()
    {
    }

    //根据预览状态和分镜格子状态  切换模式 Much和StoryBoard
    private void IsPreViewOrStoryBoardShow()
    {
        // Each call flips the mode. Going to PreMuch hides the instruction panel and packs small
        // cells into four fixed rows.
        if (mStoryBoardPreViewShow == StoryBoardPreViewShow.StoryBoard)
        {
            mStoryBoardPreViewShow = StoryBoardPreViewShow.PreMuch;
            //调整导出分镜面板的的样式
            GameObjectExpansion.Hide(mStoryBoardInstructionPanel);
            mStoryBoardPanelGrid.GetComponent<GridLayoutGroup>().cellSize = new Vector2(144f, 111f);
            mStoryBoardPanelGridGroup.spacing = new Vector2(24.5f, 15f);
            mStoryBoardPanelGrid.GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
            mStoryBoardPanelGrid.GetComponent<GridLayoutGroup>().constraintCount = 4;
        }
        else
        {
            // Going back to StoryBoard restores wide cells with no spacing and a flexible
            // constraint. constraintCount stays 4, but GridLayoutGroup ignores it under Flexible.
            mStoryBoardPreViewShow = StoryBoardPreViewShow.StoryBoard;
            //调整导出分镜界面的的样式
            GameObjectExpansion.Show(mStoryBoardInstructionPanel);
            mStoryBoardPanelGridGroup.cellSize = new Vector2(650f, 140f);
            mStoryBoardPanelGridGroup.spacing = new Vector2(0, 0);
            mStoryBoardPanelGrid.GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.Flexible;
        }
    }
    //相关按钮
    void CanNotPort(GameObject trans)
    {
        trans.SetActive(false);
    }
    private void ExportPictureJpg()
    {
        // Stored in PublicAttribute through the property setter; ExportPicture reads it back when
        // saving.
        mExportPicturetype = ExportPictureStyle.JPG;
    }
    private void ExportPicturePng()
    {
        mExportPicturetype = ExportPictureStyle.PNG;
    }
    //根据导出设置的类型进行导出格式
    public void ExportFormat()
    {
        // The button stays disabled until ExPort sees a cancelled dialog or ExportPicture ends, so
        // it cannot start a second export while one runs.
        m_ExPortViewPanelButton.interactable = false;   
        GameObjectExpansion.Show(ExportPictureInit);
        // Only the grid for the current style is cleared. Destroy is deferred to the end of the
        // frame, and the rebuild coroutine yields before it adds any page, so the old pages are
        // gone first.
        if (mExportStyle == ExportStyle.StoryBoard)
        {
            foreach (Transform child in m_PreGridPanel)
            {
                Destroy(child.gameObject);
            }
        }
        else
        {
            foreach (Transform child in m_PreViewMuchGridPanel)
            {
                Destroy(child.gameObject);
            }
        }
        m_StoryExportPanel.SetActive(true);
        if (mExportStyle == ExportStyle.StoryBoard)
        {
            // StoryBoard pages use a portrait reference resolution; the other styles use the same
            // size turned landscape.
            m_CaptireCanvas.referenceResolution = new Vector2(1240, 1754);
        }
        else
        {
            m_CaptireCanvas.referenceResolution = new Vector2(1754, 1240);
        }

        // Storyboard data is saved first. The rebuild then runs as a coroutine so it can spread
        // its work over frames.
        SaveStoryPanelBeforeOpen();
        StartCoroutine(OpenPreveViewFromBean());
    }

    private void beanTransInit()
    {

    }
    //隐藏预览界面
    public void HidePreView()
    {
        // Closes both preview containers and the export panel. It neither re-enables the export
        // button nor removes pages.
        m_PreViewPanel.SetActive(false);
        m_PreViewMuch.SetActive(false);
        m_StoryExportPanel.SetActive(false);
    }
    //打开预览界面
    private void OpenPreView()
    {

        // Returns without change when the preview is already showing or the storyboard grid is
        // empty; otherwise it only shows the export panel.
        if (m_PreViewPanel.activeInHierarchy) return;
        if (StoryPageControl.m_StoryPanel_GridPanel.childCount == 0) return;
        m_StoryExportPanel.SetActive(true);
        m_StoryExportPanel.SetActive(true);

    }
    private void SaveStoryPanelBeforeOpen()
    {
        // Saved through the controller manager's storyboard helper. The preview clones are then
        // built from the live grid cells.
        Singleton<ControllerManager>.Instance.storyBoardCommon.SaveStoryBoardData();
    }


    //根据Bean的信息重新构建预览项的信息
    private IEnumerator OpenPreveViewFromBean()
    {
        // Both collections are cleared so keys from an earlier export cannot collide with the new
        // Add calls.
        m_BeanTransDic.Clear();
        m_BeanTransList.Clear();
        //可以在这里获取故事版格子面板的长度
        Transform Grid = CommonVariable.Instance.m_StoryPanel_GridPanel;

        if (mExportAllorRange == ExportAllorRange.All)
        {
            mminIndex = 0;
            mMaxIndex = Grid.childCount;
        }
        else
        {
            int minValue;
            if (int.TryParse(mMin.text, out minValue))
            {
                // Min is 1-based in the field and becomes 0-based here. Empty, non-numeric or
                // out-of-range text falls back to the first frame.
                if ((minValue <= Grid.childCount) && (minValue > 0))
                {
                    mminIndex = (minValue - 1);
                }
                else
                {
                    mminIndex = (0);
                }
            }
            else
            {
                mminIndex = 0;
            }
            // Max stays 1-based because it is used as an exclusive end index. Out-of-range or
            // non-numeric text falls back to the full count.
            int maxValue;
            if (int.TryParse(mMax.text, out maxValue))
            {
                if ((maxValue <= Grid.childCount) && (maxValue > 0))
                {
                    mMaxIndex = (maxValue);
                }
                else
                {
                    mMaxIndex = (Grid.childCount);
                }
            }
            else
            {
                mMaxIndex = (Grid.childCount);
            }
        }

        // Example with 10 frames, Min "3" and Max "7": mminIndex is 2 and mMaxIndex is 7, so
        // indices 2 to 6 are copied, five frames. If the start ends up at or past the end, nothing
        // is copied.
        for (int i = mminIndex; i < mMaxIndex; i++)
        {
            // Each style loads its own preview prefab from Resources and yields once per copied
            // frame, so a long range is spread over several frames. Only the StoryBoard variant
            // also copies the Content, Dialogue and Time texts.
            if (mExportStyle == ExportStyle.StoryBoard)
            {
                yield return new WaitForEndOfFrame();
                GameObject StoryAltas = (GameObject)Resources.Load("PreViewStoryAltas");
                GameObject ReStoryAltas = GameObject.Instantiate(StoryAltas);
                Transform trans = Grid.GetChild(i).transform;

                StoryPageControl.GetTransForm(ReStoryAltas.transform, "Content").GetComponent<InputField>().text = StoryPageControl.GetTransForm(trans, "Content").GetComponent<InputField>().text;
                StoryPageControl.GetTransForm(ReStoryAltas.transform, "Dialogue").GetComponent<InputField>().text = StoryPageControl.GetTransForm(trans, "Dialogue").GetComponent<InputField>().text;
                StoryPageControl.GetTransForm(ReStoryAltas.transform, "Time").GetComponent<InputField>().text = StoryPageControl.GetTransForm(trans, "Time").GetComponent<InputField>().text;
                StoryPageControl.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text = StoryPageControl.GetTransForm(trans, "MirrorText").GetComponent<Text>().text;
                StoryPageControl.GetTransformByTag(ReStoryAltas.transform, "SpriteObj").GetComponent<Image>().sprite = StoryPageControl.GetTransformByTag(trans, "SpriteObj").GetComponent<Image>().sprite;

                // Children of the source sprite object are cloned. Their local scale and position
                // are multiplied by one factor so the overlay keeps its layout on the differently
                // sized preview sprite. They are reparented with worldPositionStays false so those
                // local values are kept.
                Transform childTrans = StoryPageControl.GetTransformByTag(trans, "SpriteObj");
                if (childTrans.childCount != 0)
                {
                    List<GameObject> list = new List<GameObject>();
                    foreach (Transform item in childTrans)
                    {
                        list.Add(GameObject.Instantiate(item.gameObject));
                    }
                    for (int j = 0; j < list.Count; j++)
                    {
                        list[j].transform.localScale = list[j].transform.localScale * 2.35f;
                        list[j].transform.localPosition = list[j].transform.localPosition * 2.35f;
                    }
                    Transform newTrans = StoryPageControl.GetTransformByTag(ReStoryAltas.transform, "SpriteObj");
                    //偏移量根据格子缩放进行调整 

                    for (int y = 0; y < list.Count; y++)
                    {
                        list[y].transform.SetParent(newTrans, false);
                    }

                }

                // MirrorText must parse as an integer, or int.Parse throws and the coroutine
                // stops. The number minus one becomes the dictionary key, and a repeated number
                // makes Add throw.
                int MirrorNumber = int.Parse(StoryPageControl.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text);
                m_BeanTransDic.Add(MirrorNumber - 1, ReStoryAltas.transform);
            }
            //多分镜单份
            if (mExportStyle == ExportStyle.SingleShot)
            {
                // Same copy as above without the text fields, using the single-shot prefab and its
                // own overlay factor.
                yield return new WaitForEndOfFrame();
                GameObject StoryAltas = (GameObject)Resources.Load("PreViewStoryAltasSingle");
                GameObject ReStoryAltas = GameObject.Instantiate(StoryAltas);
                Transform trans = Grid.GetChild(i).transform;

                StoryPageControl.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text = StoryPageControl.GetTransForm(trans, "MirrorText").GetComponent<Text>().text;
                StoryPageControl.GetTransformByTag(ReStoryAltas.transform, "SpriteObj").GetComponent<Image>().sprite = StoryPageControl.GetTransformByTag(trans, "SpriteObj").GetComponent<Image>().sprite;

                Transform childTrans = StoryPageControl.GetTransformByTag(trans, "SpriteObj");

                if (childTrans.childCount != 0)
                {
                    List<GameObject> list = new List<GameObject>();
                    foreach (Transform item in childTrans)
                    {
                        list.Add(GameObject.Instantiate(item.gameObject));
                    }

                    for (int j = 0; j < list.Count; j++)
                    {
                        list[j].transform.localScale = list[j].transform.localScale * 6.8f;
                        list[j].transform.localPosition = list[j].transform.localPosition * 6.8f;
                    }
                    Transform newTrans = StoryPageControl.GetTransformByTag(ReStoryAltas.transform, "SpriteObj");
                    for (int y = 0; y < list.Count; y++)
                    {
                        list[y].transform.SetParent(newTrans, false);
                    }

                }

                int MirrorNumber = int.Parse(StoryPageControl.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text);
                m_BeanTransDic.Add(MirrorNumber - 1, ReStoryAltas.transform);
            }
            //多分镜多片
            if (mExportStyle == ExportStyle.MuchShot)
            {
                // MuchShot variant, with its own prefab and overlay factor.
                yield return new WaitForEndOfFrame();
                GameObject StoryAltas = (GameObject)Resources.Load("PreViewStoryAltasMuch");
                GameObject ReStoryAltas = GameObject.Instantiate(StoryAltas);
                Transform trans = Grid.GetChild(i).transform;

                StoryPageControl.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text = StoryPageControl.GetTransForm(trans, "MirrorText").GetComponent<Text>().text;
                StoryPageControl.GetTransformByTag(ReStoryAltas.transform, "SpriteObj").GetComponent<Image>().sprite = StoryPageControl.GetTransformByTag(trans, "SpriteObj").GetComponent<Image>().sprite;

                Transform childTrans = StoryPageControl.GetTransformByTag(trans, "SpriteObj");

                if (childTrans.childCount != 0)
                {
                    List<GameObject> list = new List<GameObject>();
                    foreach (Transform item in childTrans)
                    {
                        list.Add(GameObject.Instantiate(item.gameObject));
                    }

                    for (int j = 0; j < list.Count; j++)
                    {
                        list[j].transform.localScale = list[j].transform.localScale * 1.6f;
                        list[j].transform.localPosition = list[j].transform.localPosition * 1.6f;
                    }

                    //偏移量根据格子缩放进行调整 

                    Transform newTrans = StoryPageControl.GetTransformByTag(ReStoryAltas.transform, "SpriteObj");
                    for (int y = 0; y < list.Count; y++)
                    {
                        list[y].transform.SetParent(newTrans, false);
                    }
                }
                int MirrorNumber = int.Parse(StoryPageControl.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text);
                m_BeanTransDic.Add(MirrorNumber - 1, ReStoryAltas.transform);
            }

        }
        //更新Dictionary，Dictionary将MirrorNumber作为key按升序添加信息
        var newDict = m_BeanTransDic.OrderBy(o => o.Key).ToDictionary(p => p.Key, p => p.Value);

        // Each clone gets the sibling index equal to its key, applied in ascending key order.
        foreach (int key in newDict.Keys)
        {
            m_BeanTransDic[key].SetSiblingIndex(key);
        }
        // The list is filled from the sorted copy, so pages follow the MirrorText numbers. Index k
        // in the paging loops refers to this list.
        foreach (var item in newDict)
        {
            m_BeanTransList.Add(item.Value);
        }
        newDict.Clear();
        m_StoryBoardItemList.Clear();
        // The page count is a ceiling division of this frame count by the style's limit. For 12
        // frames: 3 StoryBoard pages (12 / 5 = 2, remainder 2, plus one), 12 SingleShot pages, and
        // 1 MuchShot page.
        int Count = mMaxIndex - mminIndex;

        if (mExportStyle == ExportStyle.StoryBoard)
        {
            if (Count % ONE_PAGE_MAX == 0)
            {
                PageNumberCount = Count / ONE_PAGE_MAX;
            }
            else
            {
                PageNumberCount = (Count / ONE_PAGE_MAX) + 1;
            }
        }
        else if (mExportStyle == ExportStyle.SingleShot)
        {
            if (Count % Single_ONEPAGE_MAX == 0)
            {
                PageNumberCount = Count / Single_ONEPAGE_MAX;
            }
            else
            {
                PageNumberCount = (Count / Single_ONEPAGE_MAX) + 1;
            }
        }
        else if (mExportStyle == ExportStyle.MuchShot)
        {
            if (Count % MuchOne_PAGE_MAX == 0)
            {
                PageNumberCount = Count / MuchOne_PAGE_MAX;
            }
            else
            {
                PageNumberCount = (Count / MuchOne_PAGE_MAX) + 1;
            }
        }
        if (mExportStyle == ExportStyle.StoryBoard)
        {
            // StoryBoard pages go into the preview panel's grid with the instruction title shown.
            // The other styles use the much-preview grid and hide that title.
            m_PreViewMuch.SetActive(false);
            m_PreViewPanel.SetActive(true);
            mInstructionPanel.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            for (int j = 0; j < PageNumberCount; j++)
            {
                yield return new WaitForSeconds(0.1f);
                UnityEngine.Object StoryObj = Resources.Load("_sw/PreViewItem");
                GameObject StoryBoardItem = GameObject.Instantiate(StoryObj) as GameObject;
                StoryBoardItem.transform.SetParent(m_PreGridPanel.transform);
                StoryBoardItem.transform.localScale = Vector3.one;
                // Page j starts at item j × 5. The inner loop reaches up to six items, one past
                // the limit, and the following page reparents that last one. With 12 items, page 0
                // ends with items 0-4, page 1 with 5-9 and page 2 with 10-11.
                int index = j * ONE_PAGE_MAX;

                m_StoryBoardItemList.Add(StoryBoardItem);
                for (int k = index; k < m_BeanTransDic.Count; k++)
                {
                    if ((k - index) <= ONE_PAGE_MAX)
                    {
                        m_BeanTransList[k].SetParent(m_StoryBoardItemList[j].transform);
                        m_BeanTransList[k].transform.localScale = Vector3.one;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        else if (mExportStyle == ExportStyle.SingleShot)
        {
            m_PreViewMuch.SetActive(true);
            m_PreViewPanel.SetActive(false);
            mInstructionPanel.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            for (int j = 0; j < PageNumberCount; j++)
            {
                yield return new WaitForSeconds(0.1f);
                UnityEngine.Object StoryObj = Resources.Load("_sw/PreViewItemSingle");
                GameObject StoryBoardItem = GameObject.Instantiate(StoryObj) as GameObject;
                StoryBoardItem.transform.SetParent(m_PreViewMuchGridPanel.transform);
                StoryBoardItem.transform.localScale = Vector3.one;
                // A SingleShot page j starts at item j. Each pass reaches items j and j+1, and the
                // next page takes j+1 back, which leaves one item per page.
                int index = j;
                m_StoryBoardItemList.Add(StoryBoardItem);


                for (int k = index; k < m_BeanTransDic.Count; k++)
                {
                    if ((k - index) <= Single_ONEPAGE_MAX)
                    {
                        m_BeanTransList[k].SetParent(m_StoryBoardItemList[j].transform);
                        m_BeanTransList[k].transform.localScale = Vector3.one;
                    }
                    else
                    {
                        break;
                    }
                }
            }


        }
        else if (mExportStyle == ExportStyle.MuchShot)
        {
            m_PreViewMuch.SetActive(true);
            m_PreViewPanel.SetActive(false);
            mInstructionPanel.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            for (int j = 0; j < PageNumberCount; j++)
            {
                yield return new WaitForSeconds(0.1f);
                UnityEngine.Object StoryObj = Resources.Load("_sw/PreViewItemMuchShot");
                GameObject StoryBoardItem = GameObject.Instantiate(StoryObj) as GameObject;
                StoryBoardItem.transform.SetParent(m_PreViewMuchGridPanel.transform);
                StoryBoardItem.transform.localScale = Vector3.one;
                // MuchShot pages start at j × 16 and settle the same way: 16 items per page, with
                // the last page holding the rest.
                int index = j * MuchOne_PAGE_MAX;

                m_StoryBoardItemList.Add(StoryBoardItem);
                Debug.Log("page:" + m_StoryBoardItemList.Count);
                for (int k = index; k < m_BeanTransDic.Count; k++)
                {
                    if ((k - index) <= MuchOne_PAGE_MAX)
                    {
                        Debug.Log("storyItemList" + m_StoryBoardItemList[j].name);
                        m_BeanTransList[k].SetParent(m_StoryBoardItemList[j].transform);
                        m_BeanTransList[k].transform.localScale = Vector3.one;

                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        // After a short wait the progress overlay is hidden and the dialog coroutine starts. Both
        // ExPort and ExportPicture work on the page list filled above.
        yield return new WaitForSeconds(0.5f);
        GameObjectExpansion.Hide(ExportPictureInit);
        StartCoroutine(ExPort());


    }
    //保存文件
    IEnumerator ExPort()
    {
        yield return new WaitForSeconds(1);
        // structSize must hold the marshalled size of the struct. The filter pairs a label with
        // its patterns, separated by a null character. The default file name is the current local
        // time, formatted with underscores.
        openFileName.structSize = Marshal.SizeOf(openFileName);
        openFileName.filter = "图片(*.png; *.jpg)\0 *.png; *.jpg";
        string NowTime = System.DateTime.Now.ToString("yyyy_MM_dd HH_mm_ss");
        openFileName.file = NowTime;
        // maxFile becomes 256, the length of a 256-character string. fileTitle is a 64-character
        // buffer whose length is passed as maxFileTitle.
        openFileName.maxFile = new string(new char[256]).Length;
        openFileName.fileTitle = new string(new char[64]);
        openFileName.maxFileTitle = openFileName.fileTitle.Length;
        string dir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        openFileName.initialDir = dir;
        openFileName.title = "故事板输出";
        openFileName.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;
        string assLoc = this.GetType().Assembly.Location;
        Debug.Log("sttt" + assLoc);
        // On success, file holds the chosen path and fileTitle the chosen name. The name is cut
        // from the end of the path and "/" is appended, so "D:\out\board" with title "board"
        // becomes "D:\out\/". The name later serves as the output prefix.
        if (LocalDialog.GetSaveFileName(openFileName))
        {
            if (openFileName.file.EndsWith(openFileName.fileTitle))
            {
                Debug.Log("t11111111ttrttt");
                openFileName.file = openFileName.file.Remove(openFileName.file.Length - openFileName.fileTitle.Length, openFileName.fileTitle.Length);

            }
            // If the left mouse button went down in this frame, one frame is skipped before the
            // export starts.
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log("tttttuuuut11111111ttrttt");
                yield return 0;
            }
            openFileName.file = openFileName.file + "/";
            StartCoroutine(ExportPicture(openFileName.file, openFileName.fileTitle));
        }
        else
        {
            //解决弹框后无法按钮点击的bug
            //问题描述：
            //每次保存文件后，保存文件的按钮都无法点击，甚是困惑，原来是保存文件，弹出运行窗口后，导出文件按钮 里面的ExPort方法 被禁止了
            //解决方法：  在在窗口弹出失败后，将导出文件按钮进行可点击
            m_ExPortViewPanelButton.interactable = true;
        }
    }
    //导出图片
    IEnumerator ExportPicture(string path, string fileName)
    {
        // The tip stays visible for the whole export. At the end it is hidden and the button
        // re-enabled, even when there are no pages.
        m_ExportTips.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        if (m_StoryBoardItemList.Count != 0)
        {

            #region

            Rect m_PreViewRect = m_PreViewPanel.GetComponent<RectTransform>().rect;
            Rect m_PreViewMuchRect = m_PreViewMuch.GetComponent<RectTransform>().rect;
            shareScale = m_CaptureCanvas.localScale.x;

            //线上经常出故事页输出不正确问题  因为这个rect_width和rectheight计算，它每次计算的rect_width都不相等，这样就导致输出的不是校正图片
            //解决方案，根据显示格子类型直接计算高度，避免不稳定性

            if (mExportStyle == ExportStyle.StoryBoard)
            {
                rect_width = m_PreViewRect.width;
                rect_height = m_PreViewRect.height;
            }
            else if (mExportStyle == ExportStyle.SingleShot)
            {
                rect_width = m_PreViewMuchRect.width;
                rect_height = m_PreViewMuchRect.height;
            }
            else if (mExportStyle == ExportStyle.MuchShot)
            {
                rect_width = m_PreViewMuchRect.width;
                rect_height = m_PreViewMuchRect.height;
            }

            //图片输出之前删除缓存目录里的文件
            if (!FileUtils.IsFolderExist(Constant.CATCHPATH_CAPTUREALL))
            {
                FileUtils.CreateFolder(Constant.CATCHPATH_CAPTUREALL);
            }
            FileUtils.DeleteFolder(Constant.CATCHPATH_CAPTUREALL);
            // Phase one: for each page, all pages are deactivated and only page j is shown. After
            // the frame ends, the capture camera renders into a render texture of the floored
            // capture size. ReadPixels copies from the active render texture into a texture, and
            // the PNG bytes go to the cache.
            for (int j = 0; j < m_StoryBoardItemList.Count; j++)
            {
                for (int k = 0; k < m_StoryBoardItemList.Count; k++)
                {
                    m_StoryBoardItemList[k].SetActive(false);
                }
                //将每份预览Item隐藏
                m_StoryBoardItemList[j].SetActive(true);

                yield return new WaitForEndOfFrame();
                //使用预览面板截图
                RenderTexture mRender = new RenderTexture(Mathf.FloorToInt(rect_width), Mathf.FloorToInt(rect_height), 0);
                m_CaptureCamera.targetTexture = mRender;
                m_CaptureCamera.Render();
                RenderTexture.active = mRender;
                Debug.Log("rectwid:" + rect_width);
                Debug.Log("rectheight:" + rect_height);
                Texture2D mTex = new Texture2D(Mathf.FloorToInt(rect_width), Mathf.FloorToInt(rect_height), TextureFormat.RGB24, true);

                Vector2 m_StartShotPos = m_PreViewPanel.GetComponent<RectTransform>().anchoredPosition;
                Debug.Log("mstarPos:" + m_StartShotPos);
                mTex.ReadPixels(new Rect(0, 0, rect_width, rect_height), 0, 0, false);
                mTex.Apply();
                m_CaptureCamera.targetTexture = null;
                RenderTexture.active = null;
                // The camera target and the active render texture are reset before the render
                // texture is destroyed, so nothing still points at it.
                Destroy(mRender);

                byte[] bytes;
                bytes = mTex.EncodeToPNG();
                mTex.Compress(true);
                // D4 pads the page index to four digits, so page 12 becomes 0012.png. Sorting the
                // names then keeps page order up to 9999 pages.
                string name = j.ToString("D4");
                string file = Constant.CATCHPATH_CAPTUREALL + name + ".png";
                System.IO.File.WriteAllBytes(file, bytes);
                Destroy(mTex);
            }
            //缩放图片到指定比例
            if (!FileUtils.IsFolderExist(path))
            {
                FileUtils.CreateFolder(path);
            }
            // Every file in the cache is processed. Cache files are named by page number, so the
            // sorted list and the output index j follow the page order.
            string[] catchString = Directory.GetFiles(Constant.CATCHPATH_CAPTUREALL).OrderBy(f => f).ToArray();
            int Count = catchString.Length;
            // Phase two: each cached PNG is loaded into a System.Drawing bitmap, redrawn at the
            // capture size and saved in the dialog's folder as name_j with the chosen suffix. With
            // JPG and the name board, page 2 becomes board_2.jpg.
            for (int j = 0; j < Count; j++)
            {
                FileStream fs = new FileStream(catchString[j], FileMode.Open);
                FileInfo fi = new FileInfo(catchString[j]);
                if (fi.Extension == ".png" || fi.Extension == ".jpg")
                {
                    try
                    {
                        System.Drawing.Bitmap sacleBitmap = new System.Drawing.Bitmap(fs);

                        newWidth = (int)rect_width;
                        newHeight = (int)rect_height;
                        System.Drawing.Bitmap outBmp = new System.Drawing.Bitmap(sacleBitmap, newWidth, newHeight);
                        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(outBmp);
                        string newFileName = fileName + "_" + j.ToString();
                        // If the stored picture type is neither JPG nor PNG, the bitmap is created
                        // but nothing is written.
                        if (mExportPicturetype == ExportPictureStyle.JPG)
                        {
                            outBmp.Save(path + newFileName + ExportJPG, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                        else if (mExportPicturetype == ExportPictureStyle.PNG)
                        {
                            outBmp.Save(path + newFileName + ExportPng);
                        }
                        outBmp.Dispose();
                        fs.Close();
                        fs.Dispose();
                    }
                    catch (Exception e)
                    {
                        // A file that fails to load or save is logged and skipped; the remaining
                        // files are still processed.
                        Debug.Log("没有正确重新加载图片:" + e);
                    }

                }
            }


            // Cache files are deleted only after all outputs are written, and then every page is
            // shown again in the preview.
            for (int i = 0; i < Count; i++)
            {
                System.IO.File.Delete(catchString[i]);
            }
            //将故事版预览item格子全部显示出来
            foreach (var item in m_StoryBoardItemList)
            {
                item.SetActive(true);
            }
            #endregion
        }

        m_ExportTips.SetActive(false);
        m_ExPortViewPanelButton.interactable = true;
    }

    #endregion

}
