/*
 * Binds the lens buttons and the 24-70 zoom slider to the shared ControllerManager's left panel
 * control. Awake fetches the singleton controller and the left panel, then Init looks up the lens
 * buttons and zoom slider under the panel's parent "more" node. Start finds the speed inputs and
 * sliders under "LeftToolPanel/CameraTool" and calls initViews. initViews hands each lens click
 * and every zoom change to leftPanelControl, together with the slider and input fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Timers;
using MVCS;
using UnityEngine.Events;


public class FocusPressPanel : MonoBehaviour
{
    #region===========字段================
    /// <summary>
    /// 控制器
    /// </summary>
    public ControllerManager controller;
    /// <summary>
    /// 镜头按钮
    /// </summary>
    private Button btn_24;
    private Button btn_30;
    private Button btn_50;
    private Button btn_70;
    private Button btn_24_70;
    private Button btn_85;
    private Button btn_135;
    Slider slider_24_70;   //   调整焦距

    private Button btn_30_Suo;
    private Button btn_70_Suo;
    private Button btn_24_70_Suo;
    private Button btn_85_Suo;
    private Button btn_135_Suo;

    //  针对相机Z轴的速度
    private InputField textRotate;
    private Slider sliderRotate;

    private InputField textSpeed;
    private Slider sliderSpeed;

    private Slider slider;

    public Transform leftPanel;

    /// <summary>
    /// 按钮资源
    /// </summary>
    public List<Button> buttons = new List<Button>();
    #endregion


    #region==========方法=============
    /// <summary>
    /// 初始化方法
    /// </summary>
    void Awake()
    {
        // Must run before Init, since leftPanel is read from this controller's view.
        controller = Singleton<ControllerManager>.Instance;

        leftPanel = controller.view.leftPanel.transform;

        Init();
    }
    /// <summary>
    /// 镜头组件初始化
    /// </summary>
    private void Init()
    {
        // All lens lookups are relative to leftPanel's parent, not leftPanel itself, so the "more"
        // node must be its sibling.
        btn_24 = leftPanel.parent.Find("more/24").GetComponent<SigleClickButton>();
        btn_30 = leftPanel.parent.Find("more/30").GetComponent<SigleClickButton>();
        btn_50 = leftPanel.parent.Find("more/50").GetComponent<SigleClickButton>();
        btn_70 = leftPanel.parent.Find("more/70").GetComponent<SigleClickButton>();
        btn_85 = leftPanel.parent.Find("more/85").GetComponent<SigleClickButton>();
        btn_135 = leftPanel.parent.Find("more/135").GetComponent<SigleClickButton>();

        btn_24_70 = leftPanel.parent.Find("more/24-70").GetComponent<SigleClickButton>();
        slider_24_70 = leftPanel.parent.Find("more/SliderFocus").GetComponent<Slider>();
    }

    void Start()
    {
        // Start runs after Awake, so Init has already filled the lens fields that initViews wires
        // up below.
        slider = leftPanel.Find("LeftToolPanel/CameraTool/Focus/Slider_Speed").GetComponent<Slider>();

        textRotate = leftPanel.Find("LeftToolPanel/CameraTool/CameraSpeed/Focus/InputField").GetComponent<InputField>();
        sliderRotate = leftPanel.Find("LeftToolPanel/CameraTool/CameraSpeed/Slider_Speed").GetComponent<Slider>();

        textSpeed = leftPanel.Find("LeftToolPanel/CameraTool/Speed/Focus/InputField").GetComponent<InputField>();
        sliderSpeed = leftPanel.Find("LeftToolPanel/CameraTool/Speed/Slider_Speed").GetComponent<Slider>();


        initViews();
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    void initViews()
    {
        /*   镜头按钮点击事件   */
        btn_24.onClick.AddListener(() =>
        {
            // Each lens passes a fixed index: 24=0, 30=1, 50=2, 70=3, 24-70=4, 85=5, 135=6, plus
            // the same zoom slider and speed inputs.
            controller.leftPanelControl.foucsConversion(0, slider_24_70, textRotate, sliderRotate, textSpeed, sliderSpeed);
        });
        btn_30.onClick.AddListener(() =>
        {
            controller.leftPanelControl.foucsConversion(1, slider_24_70, textRotate, sliderRotate, textSpeed, sliderSpeed);
        });
        btn_50.onClick.AddListener(() =>
        {
            controller.leftPanelControl.foucsConversion(2, slider_24_70, textRotate, sliderRotate, textSpeed, sliderSpeed);
        });
        btn_70.onClick.AddListener(() =>
        {
            controller.leftPanelControl.foucsConversion(3, slider_24_70, textRotate, sliderRotate, textSpeed, sliderSpeed);
        });
        btn_24_70.onClick.AddListener(() =>
        {
            controller.leftPanelControl.foucsConversion(4, slider_24_70, textRotate, sliderRotate, textSpeed, sliderSpeed);
        });
        btn_85.onClick.AddListener(() =>
        {
            controller.leftPanelControl.foucsConversion(5, slider_24_70, textRotate, sliderRotate, textSpeed, sliderSpeed);
        });
        btn_135.onClick.AddListener(() =>
        {
            controller.leftPanelControl.foucsConversion(6, slider_24_70, textRotate, sliderRotate, textSpeed, sliderSpeed);
        });

        // The list order differs from the index order above: 24-70 is added last, after 85 and
        // 135, so a list position is not the foucsConversion index.
        buttons.Add(btn_24);
        buttons.Add(btn_30);
        buttons.Add(btn_50);
        buttons.Add(btn_70);
        buttons.Add(btn_85);
        buttons.Add(btn_135);
        buttons.Add(btn_24_70);

        slider_24_70.onValueChanged.AddListener((val) =>
        {
            // Every slider move goes to LensToU3D before the label is refreshed.
            controller.leftPanelControl.LensToU3D(slider_24_70);

            // The slider's normalized position maps linearly onto 24–70 mm; for example 0.5 gives
            // Lerp 47, shown as "47mm", and 0 and 1 give "24mm" and "70mm".
            int RealFocalLength = Mathf.RoundToInt(Mathf.Lerp(24, 70, slider_24_70.normalizedValue));
            controller.view.leftPanel.SetFocusTextVal(string.Format("{0}mm", RealFocalLength));
        });
    }

    void VerSonControlFoucs()
    {
    }

    public void SetUpdataFoucsState(bool isvip)
    {
        // Init is run again only while btn_30_Suo is unassigned.
        if (!btn_30_Suo)
            Init();
    }

    public void ClosePanel()
    {
        // The mask is switched off both in the shared controller and in the static PublicAttribute
        // flag before the panel's own GameObject is hidden.
        controller.controllerCommon.SetMask(false);
        PublicAttribute.SetMask = false;
        gameObject.Hide();
    }
    #endregion
}
