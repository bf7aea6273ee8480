/*
 * Export panel controller: Awake resolves the export button, the capture canvas previews and
 * camera, the range inputs and three progress windows through ControllerManager.view. The export
 * button either opens the pay panel or runs OnClick, which reports the chosen picture format,
 * export style and text counts through userBehavior and then starts exPortCommon.ExportFormat.
 * Each frame, Update reads NowInitPictureCount against a total and writes a percentage and a bar
 * scale into whichever progress window is open. Disabling the panel hides both capture previews.
 */
using UnityEngine;
using UnityEngine.UI;
using MVCS;
using UnityEngine.SceneManagement;

/// <summary>
/// 功能：导出面板脚本
/// </summary>
public class ExportPanel : UIPanel
{
    /// <summary>
    /// PageNumberCount and PageNumberPage are the totals that Update divides NowInitPictureCount
    /// by; a zero total skips that window's branch.
    /// </summary>
    [HideInInspector]
    public int PageNumberCount = 0;
    [HideInInspector]
    public int PageNumberPage = 0;
    [HideInInspector]
    public int ONE_PAGE_MAX = 5;
    [HideInInspector]
    public int Single_ONEPAGE_MAX = 1;
    [HideInInspector]
    public int MuchOne_PAGE_MAX = 16;
    [HideInInspector]
    public float rect_width;

    [HideInInspector]
    public float rect_height;

    [HideInInspector]
    public GameObject m_PreViewPanel;//分镜预览面板
    [HideInInspector]
    public GameObject m_PreViewMuch;//多镜预览面板的图片
    [HideInInspector]
    public GameObject m_ExportTips;//导出提示窗口
    [HideInInspector]
    public Transform m_PreViewMuchGridPanel;//多镜预览面板
    [HideInInspector]
    public Transform m_PreGridPanel;//单镜预览面板
    [HideInInspector]
    public CanvasScaler m_CaptireCanvas;//导出分镜的canvas
    [HideInInspector]
    public Camera m_CaptureCamera;//导出预览图相机
    [HideInInspector]
    public RectTransform m_CaptureCanvas;//导出预览图渲染的画布的尺寸数据

    [HideInInspector]
    public Button m_ExPortViewPanelButton; //导出按钮

    [HideInInspector]
    public GameObject mInstructionPanel;//功能引导画布预览页面

    [HideInInspector]
    public GameObject m_StoryExportPanel;//导出设置面板

    [HideInInspector]
    public InputField mMin;//导出最小序号
    [HideInInspector]
    public InputField mMax;//导出最大序号
    [HideInInspector]
    public int mminIndex;//mMin变量的本地存储
    [HideInInspector]
    public int mMaxIndex;//mMax变量在本地存储

    [HideInInspector]
    public GameObject ExportPictureInit;

    [HideInInspector]
    public Text mExportInitPicText;

    [HideInInspector]
    public Transform mExportInitPicSlider;//导出初始化进度条

    [HideInInspector]
    public Transform mExportSlider;//渲染图片进度条

    [HideInInspector]
    public GameObject ExmpportPictureNumbers;//导出图片数量提示窗口

    [HideInInspector]
    public GameObject ExmportPictureNumberInit;//图片导出初始化进度提示窗口

    [HideInInspector]
    public Text ExmportPictureNumberInitText;

    [HideInInspector]
    public Transform ExmportPictureNumberInitSlider;

    [HideInInspector]
    public Text mExportExportPicText;//渲染图片进度

    private ControllerManager controller;

    /// <summary>
    /// Shared numerator for all three progress windows in Update; each window divides it by its own
    /// total.
    /// </summary>
    [HideInInspector]
    public int NowInitPictureCount = 0;

    void Awake()
    {
        controller = ControllerManager.Instance;
        m_ExPortViewPanelButton = transform.Find("PreAndExport/ExportBtn").GetComponent<Button>();
        m_PreViewPanel = controller.view.transform.Find("CaptureCanvas/PreView").gameObject;
        m_PreViewMuch = controller.view.transform.Find("CaptureCanvas/PreViewMuch").gameObject;

        m_PreViewMuchGridPanel = m_PreViewMuch.transform.Find("BG/PreGridPanel").transform;
        m_PreGridPanel = m_PreViewPanel.transform.Find("BG/PreGridPanel").transform;
        // The canvas scaler, capture camera and canvas RectTransform all come from the parent of
        // PreView, the CaptureCanvas object.
        m_CaptireCanvas = m_PreViewPanel.transform.parent.GetComponent<CanvasScaler>();
        m_CaptureCamera = m_PreViewPanel.transform.parent.Find("CaptureCamera").GetComponent<Camera>();
        m_CaptureCanvas = m_PreViewPanel.transform.parent.transform as RectTransform;

        mMin = transform.Find("ExportSetPanel/ExportSize/ExportAllOrRange/Min").GetComponent<InputField>();
        mMax = transform.Find("ExportSetPanel/ExportSize/ExportAllOrRange/Max").GetComponent<InputField>();

        mInstructionPanel = m_PreViewPanel.transform.Find("InstructionPanel").gameObject;

        // The three progress windows live under mainCanvas/Windows, each with a text and a LoadBg
        // transform whose x scale serves as the bar.
        ExportPictureInit = controller.view.transform.Find("mainCanvas/Windows/ExportPictureInit").gameObject;
        mExportInitPicText = ExportPictureInit.transform.Find("ExPortTip/ExportInitPicText").GetComponent<Text>();
        mExportInitPicSlider = ExportPictureInit.transform.Find("ExPortTip/LoadSlider/LoadBg");


        m_ExportTips = controller.view.transform.Find("mainCanvas/Windows/ExportPanel").gameObject;
        mExportExportPicText = m_ExportTips.transform.Find("ExPortTip/ExportPicText").GetComponent<Text>();
        mExportSlider = m_ExportTips.transform.Find("ExPortTip/LoadSlider/LoadBg").transform;

        ExmportPictureNumberInit = controller.view.transform.Find("mainCanvas/Windows/ExportPictureNumberInit").gameObject;
        ExmportPictureNumberInitText = ExmportPictureNumberInit.transform.Find("ExPortTip/ExportInitPicNumberText").GetComponent<Text>();
        ExmportPictureNumberInitSlider = ExmportPictureNumberInit.transform.Find("ExPortTip/LoadSlider/LoadBg");

        m_StoryExportPanel = this.gameObject;
        // The lock state is pushed to controllerCommon only when isABVersions is set, using the
        // current IsDredgeVip value.
        if (PublicAttribute.isABVersions)
        {
            controller.controllerCommon.mExportIsLockState(PublicAttribute.IsDredgeVip);
        }
    }

    protected override void InitViews()
    {
    }

    /// <summary>
    /// Runs the export: two reporting steps map the format and the style to labels, text statistics
    /// run, the three text counts are reported, and ExportFormat is called last.
    /// </summary>
    private void OnClick()
    {
        if (PublicAttribute.mExportPicturetype == EnumController.ExportPictureStyle.JPG)
        {
            controller.userBehavior.DeriveFunction("导出图片类型", "JPG格式", "-");
        }
        else
        {
            controller.userBehavior.DeriveFunction("导出图片类型", "PNG格式", "-");
        }
        if (PublicAttribute.mExportStyle == EnumController.ExportStyle.SingleShot)
        {
            controller.userBehavior.DeriveFunction("导出分镜类型", "单镜头", "-");
        }
        else if (PublicAttribute.mExportStyle == EnumController.ExportStyle.StoryBoard)
        {
            controller.userBehavior.DeriveFunction("导出分镜类型", "故事版", "-");
        }
        else
        {
            controller.userBehavior.DeriveFunction("导出分镜类型", "多镜头", "-");
        }

        // Statistics is called before the three counts are read from PublicAttribute.
        controller.view.textNum.Statistics();

        //记录输入的文字数：动作、对白、时间
        controller.userBehavior.StoryBoardInterface("动作栏输入的字数", PublicAttribute.Content.ToString(), "-");
        controller.userBehavior.StoryBoardInterface("对白栏输入的字数", PublicAttribute.Dialogue.ToString(), "-");
        controller.userBehavior.StoryBoardInterface("时间栏输入的字数", PublicAttribute.Time.ToString(), "-");
        controller.exPortCommon.ExportFormat();
    }



    protected override void InitListener()
    {
        // In the A version a non-member pays per export: the button opens the pay-to-export panel.
        m_ExPortViewPanelButton.onClick.AddListener(() =>
        {
            if (PublicAttribute.isABVersions && !PublicAttribute.IsDredgeVip)
            {
                controller.view.exportToPayPanel.gameObject.SetActive(true);
            }
            else
            {
                OnClick();
            }
        });
    }


    /// <summary>
    /// Awake has already set controller by the time OnEnable runs, so the export button is made
    /// interactable again every time the panel is shown.
    /// </summary>
    private void OnEnable()
    {
        controller.view.mExportPanel.m_ExPortViewPanelButton.interactable = true;
    }

    void OnDisable()
    {
        // Both capture previews are hidden when the panel closes.
        controller.view.mExportPanel.m_PreViewPanel.Hide();
        controller.view.mExportPanel.m_PreViewMuch.Hide();
    }

    void Update()
    {
        // The branches are exclusive in this order: initialization window, picture-count window,
        // then export window, so only the first open window with a non-zero total is updated each
        // frame.
        if (ExportPictureInit.activeSelf && PageNumberPage != 0)
        {
            // Example: 3 of 8 pages gives 37.5, shown with the F format, which uses the culture's
            // default number of decimals, such as 37.50%.
            float Progress = (float)NowInitPictureCount / PageNumberPage * 100;
                string updatetext = string.Format("{0:F}", Progress);

            mExportInitPicText.text = updatetext + "%";

            // The bar scale is written only while its current x is at most 1; a count above the
            // total sets it past 1 once, and later frames leave it there.
            if (mExportInitPicSlider.localScale.x <= 1) //进度条过程没有播放完
                mExportInitPicSlider.localScale = new Vector3((float)NowInitPictureCount / PageNumberPage, 1, 1); //依次显示进度条


        }
        else if (ExmportPictureNumberInit.activeSelf && PageNumberCount != 0)
        {
            float Progress = (float)NowInitPictureCount / PageNumberCount * 100;
            string updatetext = string.Format("{0:F}", Progress);

            ExmportPictureNumberInitText.text = updatetext + "%";

            if (ExmportPictureNumberInitSlider.localScale.x <= 1) //进度条过程没有播放完
                ExmportPictureNumberInitSlider.localScale = new Vector3((float)NowInitPictureCount / PageNumberCount, 1, 1); //依次显示进度条
        }
        else if (m_ExportTips.activeSelf && controller.exPortCommon.m_StoryBoardItemList.Count != 0)
        {
            float Progress = (float)NowInitPictureCount / controller.exPortCommon.m_StoryBoardItemList.Count * 100;

            string updatetext = string.Format("{0:F}", Progress);
            mExportExportPicText.text = updatetext + "%";

            if (mExportSlider.localScale.x <= 1) //进度条过程没有播放完
                mExportSlider.localScale = new Vector3((float)NowInitPictureCount / controller.exPortCommon.m_StoryBoardItemList.Count, 1, 1); //依次显示进度条
        }
    }
}
