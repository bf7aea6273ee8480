/*
 * Builds and drives the left camera toolbar of the 3D storyboard view, plus the depth-of-field and
 * frame controls that hang off it. InitViews finds every control by hierarchy path and caches it
 * in a field, and InitListener attaches the click, slider and text handlers, so InitViews has to
 * have run first. Most handlers forward to controller.leftPanelControl, passing the matching text
 * field, slider and SpeedTittleGroup so that controller can update them, and then log a usage
 * count through controller.userBehavior. Depth of field is switched directly on the Beautify
 * component of the MainCamera object. State shared with the rest of the program sits in static
 * PublicAttribute fields such as isFocusDepth, mOperatingType and mDimension.
 */
using System;
using System.Collections.Generic;
using BeautifyEffect;
using DG.Tweening;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class LeftPanel : UIPanel {


    public ControllerManager controller;                //间接引用Controller

    #region 左侧UI控件相关
    private GameObject _LeftToolPanel;
    /// <summary>
    /// Looked up once and cached. Unity's overloaded bool test on the cached object also repeats
    /// the lookup if the object was destroyed. A missing child throws NullReferenceException at
    /// .gameObject.
    /// </summary>
    private GameObject mLeftToolPanel
    {
        get
        {
            if (!_LeftToolPanel)
            {
                _LeftToolPanel = transform.Find("LeftToolPanel").gameObject;
            }
            return _LeftToolPanel;
        }
    }

    /// <summary>
    /// Assigned in InitViews from the object named MainCamera. Every depth-of-field change in this
    /// panel goes through this component.
    /// </summary>
    public Beautify beautify;

    private GameObject _LeftTwoToolPanel;
    private GameObject mLeftTwoToolPanel
    {
        get
        {
            if (!_LeftTwoToolPanel)
            {
                _LeftTwoToolPanel = transform.Find("LeftToolTwoPanel").gameObject;
            }
            return _LeftTwoToolPanel;
        }
    }
    private Button btn_CameraOn;  //开启摄像机按钮
    private Text btn_CameraOnText;  //摄像机文本
    private Image btn_CameraOnImage;    //摄像机图片
    private GameObject btn_image;   //摄像机图片下划线
    public Button btn_Picture;

    private Text btn_PictureText;  //配置文本
    private Image btn_PictureImage;    //配置图片
    private SpeedTittleGroup mSpeedTittleGroup;

    /// <summary>
    /// This field is public, but Init overwrites it with the focusDepth toggle found under
    /// LeftToolPanel/CameraTool.
    /// </summary>
    public Toggle toggle_FocusDepth;  //开启景深效果按钮
    public Button btn_SetFocus_Lock; //设置焦点按钮
    public Transform FocusDepth;
    public Button btn_FocusDepth;
    public Button btn_CleanTarget;
    public Button btn_SetFocusPanel;    //设置焦点预制件里的设置焦点按钮
    public GameObject focus_btn;
   
    public Button Frist;
    public Button Second;
    public Button Three;
    public Button Four;
    public Slider Slider_Foreground;
    public GameObject showImagepanel;
    public Image ShowImage;
    /// <summary>
    /// Nothing in this class assigns this field. It must already be set, for example in the
    /// Inspector, before InitListener wires the four preset buttons and the focus toggle to it.
    /// </summary>
    public FocusDepthPanel focus;
    private Button btn_CameraView;//摄像机预置参数
    [HideInInspector]
    public GameObject presetPanelGo;
    public GameObject FocusPanel;
    private Button btn_FocusDown;
    private Button btn_FocusUp;
    public Slider sliderFocus;
    private Text txt_Focus;

    private Button btn_RotateDown; //镜头速度放大按钮
    private InputField textRotate; //镜头速度文本
    private Button btn_RotateUp; //镜头速度缩小按钮
    public Slider sliderRotate; //镜头速度滑动条

    private Button btn_SpeedDown; //机位速度放大按钮
    private InputField textSpeed; //机位速度文本
    private Button btn_SpeedUp; //机位速度缩小按钮
    public Slider sliderSpeed; //机位速度滑动条

    public GameObject key;
    public GameObject qe;
    public GameObject btnDown;
    public GameObject btnUp;

    private Text txt_Frame;
    private Button btn_FrameUp;
    private Button btn_FrameDown;


    private GameObject mBigFrame;
    private GameObject mSmallFrame;
    private GameObject phoneFrame;
    private GameObject leftFramePanel;
    private GameObject rightFramePanel;


    //2D编辑画面
    private GameObject twoDmBigFrame;
    private GameObject twoDmSmallFrame;
    private GameObject twoDphoneFrame;
    private GameObject twoDleftFramePanel;
    private GameObject twoDrightFramePanel;


    private Text txt_Filter; //滤镜设置
    private Button btn_FilterUp; //滤镜增
    private Button btn_FilterDown; //滤镜減
    #endregion

    #region date

    /// <summary>
    /// These signed steps are sent as they are to leftPanelControl. FocusUp and FrameDown send -1,
    /// while FocusDown and FrameUp send +1.
    /// </summary>
    private const int cameraViewEveryReduceValue = -1; //镜头焦距调整指令 每次调整量 
    private const int cameraViewEveryAddValue = 1;
    /// <summary>
    /// The Up buttons for rotate, speed and filter send increment (-1), and the Down buttons send
    /// decrement (+1). Callers that pass values into SetCameraSpeedInMouse or
    /// SetCameraRotateInMouse follow the same sign convention.
    /// </summary>
    private const int increment = -1; //镜头速度增大指令
    private const int decrement = 1; //镜头速度缩小指令 
    private Button btn_OpenNewPanel; //新增分镜按钮
    private GameObject panel;
    /// <summary>
    /// The order is fixed by Awake and OnKey depends on it: index 0 up, 1 down, 2 left, 3 right, 4
    /// q, 5 e.
    /// </summary>
    List<GameObject> keyList = new List<GameObject>();
    private Button leftbtn;
    private Button rightbtn;
    private GameObject touchCtrl;
    #endregion

    private bool depthValue;
    private GameObject moreValue;
    private Text txtFocusVal;

    #region Unity内置方法
    /// <summary>
    /// 作用:初始化遮罩面板及按键提示列表
    /// </summary>
    void Awake()
    {
        // The overlay panel starts hidden. SetLeftPanleMask turns it on and off later.
        panel = transform.Find("Panel").gameObject;
        panel.gameObject.SetActive(false);
        // key and qe are not looked up in code, so they must be assigned before Awake, or these
        // Find calls throw.
        keyList.Add(key.transform.Find("up").gameObject);
        keyList.Add(key.transform.Find("down").gameObject);
        keyList.Add(key.transform.Find("left").gameObject);
        keyList.Add(key.transform.Find("right").gameObject);
        keyList.Add(qe.transform.Find("q").gameObject);
        keyList.Add(qe.transform.Find("e").gameObject);
    }

    public void SetFocusInit()
    {
    }

    /// <summary>
    /// 作用:开关镜头放置状态(主题界面是否被遮罩)
    /// </summary>
    public void SetLeftPanleMask(bool iss)
    {
        // Shows or hides the overlay panel that covers the toolbar.
        panel.gameObject.SetActive(iss);
    }


    /// <summary>
    /// 作用:为控件添加点击事件
    /// </summary>
    protected override void InitListener()
    {
        // These attach the clamping listeners on the two speed input fields before the buttons are
        // wired.
        RotateTextSet();
        SpeedTextSet();
        btn_CameraOn.onClick.AddListener(delegate ()
        {
            // Turns off the button's ClickEffect while the camera is on. ExitCameraMode turns it
            // back on.
            btn_CameraOn.GetComponent<ClickEffect>().enabled = false;
            btn_image.SetActive(true);
            btn_CameraOnText.color = Color.black;
            controller.leftPanelControl.OnCameraOnClick();
            controller.userBehavior.CameraFunction("启动摄像机次数");            //用户行为统计
        });
        btn_Picture.onClick.AddListener(delegate ()
        {

            // Called with its default false, so the depth panel and the "more" panel are closed
            // before the screenshot is taken.
            OnSetPanel();
            controller.leftPanelControl.OnPictureClick();
            controller.userBehavior.CameraFunction("截图次数", "三维分镜");            //用户行为统计
        });

        // Fires on every change of the depth toggle, including changes made from code such as
        // TwoScene or the btn_FocusDepth handler. Turning it on resets the foreground distance to
        // 100 and lights the controls. Turning it off runs the full reset in ShutFocusView.
        toggle_FocusDepth.onValueChanged.AddListener((bool isOn) =>
        {

            focus.UpdateFocus();
            if (isOn)
            {
                beautify.depthOfFieldForegroundDistance = 100;
                ShowFocusView(isOn);
            }
            if (!isOn)
            {
                ShutFocusView(isOn);
            }
            // The depth settings panel follows the toggle state. The close button is shown in both
            // cases.
            FocusDepth.gameObject.SetActive(isOn);
            focus_btn.SetActive(true);
        });



        btn_FocusDepth.onClick.AddListener(delegate ()
        {
            // When depth of field is already on, this enters focus mode: it swaps the cursor, sets
            // the shared flag and switches both operating-type holders to FocusMode. When it is
            // off, the handler only turns the toggle on.
            if (beautify.depthOfField)
            {
                focus_btn.SetActive(false);

                PublicAttribute.isFocusDepth = true;

                SetFocusDepthImage(true);

                // SetFocusDepthImage(true) has just activated this Image child, so the check
                // passes whenever that call reached it.
                if (btn_FocusDepth.transform.Find("Image").gameObject.activeSelf)
                {
                    PublicAttribute.mOperatingType = EnumController.OperatingType.FocusMode;   //对焦
                    controller.allItemControl.nowOperatingType = EnumController.OperatingType.FocusMode; //当前对象对焦
                }
            }
            else
            {
                focus_btn.SetActive(true);
                PublicAttribute.isFocusDepth = true;
                // Setting isOn to true fires the toggle listener above if the toggle was off, and
                // that listener enables depth of field.
                toggle_FocusDepth.isOn = true;
            }
        });

        btn_CleanTarget.onClick.AddListener(delegate () 
        {
            // Shows the focus button again and pushes both distances back to 100. The focus target
            // itself is not cleared here.
            FocusDepth.Find("btn").gameObject.SetActive(true);
            beautify.depthOfFieldDistance = 100;
            beautify.depthOfFieldForegroundDistance = 100;
        });


        Slider_Foreground.onValueChanged.AddListener((float value) => { 
            // The slider runs the other way from the distance. With maxValue 20 (the value
            // ShutFocusView sets), a slider value of 5 gives a distance of 15, and 0 gives 20.
            beautify.depthOfFieldForegroundDistance = Slider_Foreground.maxValue - value;
        });
        btn_SetFocusPanel.onClick.AddListener(delegate ()
        {
            // Opens the FocusDepthPanel object that lives under hintCanvas, not under this panel.
            controller.view.hintCanvas.transform.Find("FocusDepthPanel").gameObject.SetActive(true);
        });

        Frist.onClick.AddListener(focus.FirstOnclick);
        Second.onClick.AddListener(focus.SecondOnclick);
        Three.onClick.AddListener(focus.ThreeOnclick);
        Four.onClick.AddListener(focus.FourOnclick);


        // Toggles the "more" panel. The same toggle is also attached to presetPanelGo's btn_more
        // in InitViews.
        btn_CameraView.onClick.AddListener(delegate()
        {
            if (moreValue.activeInHierarchy)
            {
                moreValue.SetActive(false);
            }
            else
            {
                moreValue.SetActive(true);
            }
        });

        // The btn under the sibling "more" object only closes it.
        transform.parent.Find("more/btn").GetComponent<Button>().onClick.AddListener(delegate()
        {
            moreValue.SetActive(false);
        });


        #region 自由机位 start

        //2017-05-09新增加lens焦长按钮
        btn_FocusUp.onClick.AddListener(delegate ()
        {
            Debug.Log("画幅设置");
            // Besides the slider, foucsSelect gets the rotate and speed fields and sliders, so a
            // focus step can also update those controls.
            controller.leftPanelControl.foucsSelect(cameraViewEveryReduceValue, sliderFocus, textRotate, sliderRotate, textSpeed, sliderSpeed);
            controller.userBehavior.CameraFunction("镜头焦段调整");            //用户行为统计
        });
        btn_FocusDown.onClick.AddListener(delegate ()
        {
            controller.leftPanelControl.foucsSelect(cameraViewEveryAddValue, sliderFocus, textRotate, sliderRotate, textSpeed, sliderSpeed);
            controller.userBehavior.CameraFunction("镜头焦段调整");            //用户行为统计
        });
        // Any change to the focus slider, whether made by the user or by code, is forwarded to
        // LensToU3D.
        sliderFocus.onValueChanged.AddListener((float value) => { controller.leftPanelControl.LensToU3D(sliderFocus); });

        //摄像机速度调节
        btn_RotateDown.onClick.AddListener(delegate ()
        {
            controller.leftPanelControl.SetCameraRotate(decrement, textRotate, mSpeedTittleGroup, sliderRotate);
            controller.userBehavior.CameraFunction("镜头速度调整");            //用户行为统计
        });
        btn_RotateUp.onClick.AddListener(delegate ()
        {
            controller.leftPanelControl.SetCameraRotate(increment, textRotate, mSpeedTittleGroup, sliderRotate);
            controller.userBehavior.CameraFunction("镜头速度调整");            //用户行为统计
        });
        // The slider value is cut to an int before it is passed on. For example, 42.7 becomes 42.
        sliderRotate.onValueChanged.AddListener((float value) => { controller.leftPanelControl.SetRotateText((int)value, textRotate, mSpeedTittleGroup, sliderRotate); });

        //机位速度调节
        btn_SpeedDown.onClick.AddListener(delegate ()
        {
            controller.leftPanelControl.SetCameraSpeed(decrement, textSpeed, mSpeedTittleGroup, sliderSpeed);
            controller.userBehavior.CameraFunction("镜头机位调整");            //用户行为统计
        });
        btn_SpeedUp.onClick.AddListener(delegate ()
        {
            controller.leftPanelControl.SetCameraSpeed(increment, textSpeed, mSpeedTittleGroup, sliderSpeed);
            controller.userBehavior.CameraFunction("镜头机位调整");            //用户行为统计
        });
        sliderSpeed.onValueChanged.AddListener((float value) => { controller.leftPanelControl.SetSpeedText((int)value, textSpeed, mSpeedTittleGroup, sliderSpeed); });
        #endregion



        btn_FilterUp.onClick.AddListener(delegate ()
        {
            // The text that filterSelect returns is shown as is in txt_Filter.
            SetFilterText(controller.leftPanelControl.filterSelect(decrement));
            controller.userBehavior.CameraFunction("滤镜设置");            //用户行为统计
        });
        btn_FilterDown.onClick.AddListener(delegate ()
        {
            SetFilterText(controller.leftPanelControl.filterSelect(increment));
            controller.userBehavior.CameraFunction("滤镜设置");            //用户行为统计
        });

        //2017-08-17改变视角
        btn_FrameDown.onClick.AddListener(delegate ()
        {
            // The two conditions exclude each other. Only the frame set of the current dimension
            // is passed to frameSelect: the CameraParent objects in 3D, the BrushCanvas objects in
            // 2D.
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
            {
                SetFramesText(controller.leftPanelControl.frameSelect(cameraViewEveryReduceValue , mSmallFrame, mBigFrame, phoneFrame));
            }
            
            if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
            { 
                SetFramesText(controller.leftPanelControl.frameSelect(cameraViewEveryReduceValue, twoDmSmallFrame, twoDmBigFrame, twoDphoneFrame));

            }
            controller.userBehavior.CameraFunction("画幅设置");       //用户行为统计
        });
        btn_FrameUp.onClick.AddListener(delegate ()
        {
            if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
            {
                SetFramesText(controller.leftPanelControl.frameSelect(cameraViewEveryAddValue , mSmallFrame, mBigFrame, phoneFrame));
            }
          
            if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
            {
                SetFramesText(controller.leftPanelControl.frameSelect(cameraViewEveryAddValue, twoDmSmallFrame, twoDmBigFrame, twoDphoneFrame));
            }
            controller.userBehavior.CameraFunction("画幅设置");       //用户行为统计
        });

        //2017-10-08 新建分镜
        btn_OpenNewPanel.onClick.AddListener(delegate ()
        {
            // The return value of AddServer is not used here.
            AddServer();
        });
        leftbtn.onClick.AddListener(delegate ()
        {
            // -1 steps the touch view left and +1 steps it right. Both buttons are passed so the
            // controller can update them.
            controller.leftPanelControl.SetTouchView(-1, touchCtrl,leftbtn,rightbtn);
        });

        rightbtn.onClick.AddListener(delegate ()
        {
            controller.leftPanelControl.SetTouchView(1, touchCtrl, leftbtn, rightbtn);
        });
    }

    //创建分镜
    public string AddServer()
    {
        controller.controllerCommon.SetMask(true);
        PublicAttribute.SetMask = true;

        controller.view.newPanel.ShowScenePanel();
        controller.view.newPanel.CreatCustomThreeSceneForIn();
        controller.newScene.ShowSampleNewSceneData(controller.view.newPanel.mSampleSceneTrans, EnumController.SceneType.OutSide, delegate () { });
        return null;
    }

    /// <summary>
    /// 作用:升级会员后更新焦点效果按钮状态
    /// </summary>
    /// <param name="isvip"></param>
    public void SetUpdataDepthState(bool isvip)
    {
    }

    /// <summary>
    /// 机位速度输入框输入监听
    /// </summary>
    private void SpeedTextSet()
    {
        // IntegerNumber limits typing to digits and a leading minus sign, and Convert.ToInt32
        // turns the text into the number that is checked.
        textSpeed.contentType = InputField.ContentType.IntegerNumber;
        textSpeed.onValueChanged.AddListener((string value) =>
        {
            if(value.Length>0)
            {
                int n = Convert.ToInt32(value);
                // Out-of-range input is rewritten in place. Writing text raises this listener
                // again with the clamped value. For example, typing 250 leaves "100" in the field
                // and 100 on the slider.
                if (n > 100)
                {
                    textSpeed.text = 100.ToString();
                }
                if (n < 1)
                {
                    textSpeed.text = 1.ToString();
                }
                // Setting the slider fires sliderSpeed's own listener, which calls SetSpeedText,
                // so the slider and the text stay in step.
                sliderSpeed.value = Convert.ToInt32(textSpeed.text);
            }
        });

        textSpeed.onEndEdit.AddListener((string value) =>
        {
            // This catches in-range text that is too long. For example, "0100" parses to 100 and
            // passes the clamp above, but it has four characters, so it becomes "100" here.
            if (textSpeed.text.Length > 3)
            {
                textSpeed.text = 100.ToString();
                 sliderSpeed.value = Convert.ToInt32(textSpeed.text);
            }
            // An emptied field falls back to the minimum of 1 when editing ends.
            if (textSpeed.text.Length <= 0)
            {
                textSpeed.text = 1.ToString();
                sliderSpeed.value = Convert.ToInt32(textSpeed.text);
            }

        });


    }

    /// <summary>
    /// 镜头速度输入框输入检测
    /// </summary>
    private void RotateTextSet()
    {
        // Same scheme as SpeedTextSet, but the lens speed allows 0, so the range is 0 to 100 and
        // an empty field falls back to 0.
        textRotate.contentType = InputField.ContentType.IntegerNumber;
        
        textRotate.onValueChanged.AddListener((string value) =>
        {
            if (value.Length > 0)
            {
                int n = Convert.ToInt32(value);
                if (n > 100)
                {
                    textRotate.text = 100.ToString();
                }
                if (n < 0)
                {
                    textRotate.text = 0.ToString();
                }
                sliderRotate.value = Convert.ToInt32(textRotate.text);
            }
        });
        textRotate.onEndEdit.AddListener((string value) =>
        {
            if (textRotate.text.Length > 3)
            {
                textRotate.text = 100.ToString();
                sliderRotate.value = Convert.ToInt32(textRotate.text);
            }
            if(textRotate.text.Length <= 0)
            {
                textRotate.text = 0.ToString();
                sliderRotate.value = Convert.ToInt32(textRotate.text);
            }
                
        });

    }

    /// <summary>
    /// 关闭景深效果和对焦镜头
    /// </summary>
    /// <param name="isOn"></param>
    public void ShutFocusView(bool isOn)
    {
        // Both operating-type holders are reset together, the static one and the controller's, so
        // focus mode ends wherever it is checked.
        PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
        controller.allItemControl.nowOperatingType = EnumController.OperatingType.Unsetectitem;
        // isOn is false on this path, so this disables depth of field. The lines that follow
        // restore the distances to 100, clear the focus target and set the focal length to 0.08.
        beautify.depthOfField = isOn;
        beautify.depthOfFieldDistance = 100;
        beautify.depthOfFieldForegroundDistance = 100;
        beautify.depthOfFieldTargetFocus = null;
        beautify.depthOfFieldFocalLength = 0.08f;
        PublicAttribute.isFocusDepth = false;
        // Greys out the button, its label and the preset panel's label, hides the Image child that
        // SetFocusDepthImage shows, and closes the point view.
        btn_FocusDepth.GetComponent<Image>().color = new Color32(0x7C, 0x7C, 0x7C, 0xFF);
        btn_FocusDepth.transform.Find("Text").GetComponent<Text>().color = new Color32(0x7C, 0x7C, 0x7C, 0xFF);
        btn_FocusDepth.transform.Find("Image").gameObject.SetActive(false);
        focus_btn.SetActive(true);
        btn_FocusDepth.transform.parent.Find("Btn_FocesDepth/Text").GetComponent<Text>().color = new Color32(0x7C, 0x7C, 0x7C, 0xFF);
        btn_FocusDepth.transform.parent.Find("Btn_FocesDepth/effectlist").GetComponent<FocusDepthPanel>().ShutPointView();
        Slider_Foreground.transform.Find("Text").GetComponent<Text>().color = new Color32(0x7C, 0x7C, 0x7C, 0xFF);
        // The foreground slider is locked and reset.
        Slider_Foreground.GetComponent<Slider>().interactable =false;
        // If the slider was not already at 0, this fires its listener, which writes the old
        // maxValue minus 0 to the foreground distance, replacing the 100 set above. maxValue
        // becomes 20 only on the next line.
        Slider_Foreground.GetComponent<Slider>().value = 0;
        Slider_Foreground.GetComponent<Slider>().maxValue = 20;
        PublicAttribute.Length = -1;
    }


    /// <summary>
    /// 开启景深效果并且打开对焦镜头
    /// </summary>
    /// <param name="isOn"></param>
    public void ShowFocusView(bool isOn)
    {
        // Only turns depth of field on and lights up the controls. Distances and the slider keep
        // their current values, apart from the 100 the toggle handler sets just before.
        Debug.Log("开启景深");
        beautify.depthOfField = isOn;
        btn_FocusDepth.GetComponent<Image>().color = Color.white;
        btn_FocusDepth.transform.Find("Text").GetComponent<Text>().color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
        btn_FocusDepth.transform.parent.Find("Btn_FocesDepth/Text").GetComponent<Text>().color = Color.white;
        btn_FocusDepth.transform.parent.Find("Btn_FocesDepth/effectlist").GetComponent<FocusDepthPanel>().OpenPointView();
        Slider_Foreground.transform.Find("Text").GetComponent<Text>().color = Color.white;
        Slider_Foreground.GetComponent<Slider>().interactable = true;
    }

    /// <summary>
    /// 作用:控件初始化
    /// </summary>
    protected override void InitViews()
    {
        // The controller is taken from the singleton first, because later lines in this method use
        // controller.leftPanelControl.
        controller =ControllerManager.Instance;

        // GameObject.Find only returns active objects, so MainCamera has to be active when this
        // runs.
        beautify = GameObject.Find("MainCamera").GetComponent<Beautify>();
        btn_CameraOn = transform.Find("LeftToolPanel/CameraTool/Btn_Camera").GetComponent<Button>();                 //开启镜头按钮
        btn_CameraOnText = btn_CameraOn.transform.Find("Text").GetComponent<Text>();                        //镜头文本
        btn_CameraOnImage = btn_CameraOn.transform.Find("Image").GetComponent<Image>();                      //镜头图片
        btn_image = btn_CameraOn.transform.Find("camera").gameObject;       //底部划线图片
        btn_Picture = transform.Find("LeftToolPanel/CameraTool/Btn_Save").GetComponent<Button>();                      //截图按钮
        btn_PictureText = btn_Picture.transform.Find("Text").GetComponent<Text>();                     //截图文本
        btn_PictureImage = btn_Picture.transform.Find("Image").GetComponent<Image>();                //截图图片
        mSpeedTittleGroup = transform.Find("SpeedTittleGroup").GetComponent<SpeedTittleGroup>();

        // Init must come before the btn_more wiring below, since that code reads
        // toggle_FocusDepth.
        Init();

        // The depth controls are found under the parent transform, not under this panel.
        FocusDepth = transform.parent.transform.Find("focusDepth").transform;                                //景深和焦点效果按钮
        btn_FocusDepth = FocusDepth.transform.Find("Btn_FocusDepth").GetComponent<Button>();//刷新焦点
        btn_CleanTarget = FocusDepth.transform.Find("Clean").GetComponent<Button>();

        Slider_Foreground = FocusDepth.transform.Find("Slider_Foreground").GetComponent<Slider>();
        btn_SetFocusPanel = FocusDepth.Find("Btn_FocesDepth").GetComponent<Button>();
        // btn_more toggles the depth panel and always leaves the close button showing.
        toggle_FocusDepth.transform.Find("btn_more").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            if (FocusDepth.gameObject.activeInHierarchy)
            {
                FocusDepth.gameObject.SetActive(false);
            }
            else
            {
                FocusDepth.gameObject.SetActive(true);
            }
            focus_btn.gameObject.SetActive(true);
        });
        // focus_btn is not looked up in code. It must be assigned before this line, and clicking
        // it closes the depth panel.
        focus_btn.GetComponent<Button>().onClick.AddListener(delegate () { FocusDepth.gameObject.SetActive(false); });

        Frist = btn_SetFocusPanel.transform.Find("effectlist/Frist").GetComponent<Button>();
        Second = btn_SetFocusPanel.transform.Find("effectlist/Second").GetComponent<Button>();
        Three = btn_SetFocusPanel.transform.Find("effectlist/Three").GetComponent<Button>();
        Four = btn_SetFocusPanel.transform.Find("effectlist/Four").GetComponent<Button>();
        ShowImage = btn_SetFocusPanel.transform.Find("ShowSceneDepthView/ShowImage").GetComponent<Image>();
        showImagepanel = ShowImage.transform.parent.gameObject;

        btn_CameraView = transform.Find("LeftToolPanel/CameraTool/focus/Btn_Focus").GetComponent<Button>();                     //镜头预置按钮
        txtFocusVal = btn_CameraView.transform.Find("Text").GetComponent<Text>();
        // FocusPanel sits two levels up, under hintCanvas.
        FocusPanel = transform.parent.parent.Find("hintCanvas/FocusPanel").gameObject;
        presetPanelGo = transform.Find("LeftToolPanel/CameraTool/focus").gameObject;                         //画幅按钮面板
        moreValue = transform.parent.Find("more").gameObject;
        presetPanelGo.transform.Find("btn_more").GetComponent<Button>().onClick.AddListener(delegate () 
        {
            if (moreValue.activeInHierarchy)
            {
                moreValue.SetActive(false);
            }
            else
            {
                moreValue.SetActive(true);
            }
            
        });
        // Any exception from finding the ButtonGroup or from SetDefBtnColor is caught and ignored,
        // so the remaining lookups in this method still run.
        try
        {
            presetPanelGo.GetComponent<ButtonGroup>().SetDefBtnColor(controller.leftPanelControl.foucsIndex);
        }
        catch (Exception) { }

        #region 自由机位 start


        btn_FocusUp = transform.Find("LeftToolPanel/CameraTool/Focus/Focus/Btn_Up").GetComponent<Button>();     //镜头缩小按钮
        btn_FocusDown = transform.Find("LeftToolPanel/CameraTool/Focus/Focus/Btn_Down").GetComponent<Button>();     //镜头放大按钮
        txt_Focus = transform.Find("LeftToolPanel/CameraTool/Focus/Focus/Text").GetComponent<Text>();           //镜头焦距文本
        sliderFocus = transform.Find("LeftToolPanel/CameraTool/Focus/Slider_Speed").GetComponent<Slider>();           //镜头焦距滑动条
        // Unity's Slider clamps a value into its range, so the 0 set next ends up as 24, the
        // minimum.
        sliderFocus.minValue = 24;
        sliderFocus.maxValue = 70;
        sliderFocus.value = 0;

        //摄像机速度调节    
        btn_RotateDown = transform.Find("LeftToolPanel/CameraTool/CameraSpeed/Focus/Btn_Down").GetComponent<Button>();     //镜头速度缩小按钮
        textRotate = transform.Find("LeftToolPanel/CameraTool/CameraSpeed/Focus/InputField").GetComponent<InputField>();           //镜头速度文本
        // Both the lens speed and the camera speed start at 30 in the text field and on the
        // slider.
        textRotate.text = 30.ToString();
        btn_RotateUp = transform.Find("LeftToolPanel/CameraTool/CameraSpeed/Focus/Btn_Up").GetComponent<Button>();           //镜头速度放大按钮
        sliderRotate = transform.Find("LeftToolPanel/CameraTool/CameraSpeed/Slider_Speed").GetComponent<Slider>();         //镜头速度滑动条
        sliderRotate.value = 30;

        //机位速度调节
        btn_SpeedDown = transform.Find("LeftToolPanel/CameraTool/Speed/Focus/Btn_Down").GetComponent<Button>();    //机位速度缩小按钮
        btn_SpeedUp = transform.Find("LeftToolPanel/CameraTool/Speed/Focus/Btn_Up").GetComponent<Button>();        //机位速度放大按钮
        textSpeed = transform.Find("LeftToolPanel/CameraTool/Speed/Focus/InputField").GetComponent<InputField>();            //机位速度文本
        textSpeed.text = 30.ToString();
        sliderSpeed = transform.Find("LeftToolPanel/CameraTool/Speed/Slider_Speed").GetComponent<Slider>();          //机位速度滑动条
        sliderSpeed.value = 30;
        #endregion

        //2017-08-17新增切换画幅按钮
        btn_FrameUp = transform.Find("Frame/Focus/Btn_Up").GetComponent<Button>();
        btn_FrameDown = transform.Find("Frame/Focus/Btn_Down").GetComponent<Button>();
        txt_Frame = transform.Find("Frame/Focus/Text").GetComponent<Text>();
        // The 3D frame overlays sit under CameraParent next to this panel. Their phone frame holds
        // the two side panels that the colour methods recolour.
        mBigFrame = transform.parent.Find("CameraParent/LineFrame/BigFrame").gameObject;
        mSmallFrame = transform.parent.Find("CameraParent/LineFrame/SmallFrame").gameObject;
        phoneFrame = transform.parent.Find("CameraParent/LineFrame/PhoneFrame").gameObject;
        leftFramePanel = phoneFrame.transform.Find("Image/LeftFramePanel").gameObject;
        rightFramePanel = phoneFrame.transform.Find("Image/RightFramePanel").gameObject;

        //2升级
        twoDmBigFrame = transform.parent.parent.Find("BrushCanvas/LineFrame/BigFrame").gameObject;
        twoDmSmallFrame = transform.parent.parent.Find("BrushCanvas/LineFrame/SmallFrame").gameObject;
        twoDphoneFrame = transform.parent.parent.Find("BrushCanvas/LineFrame/PhoneFrame").gameObject;
        twoDleftFramePanel = twoDphoneFrame.transform.Find("Image/LeftFramePanel").gameObject;
        twoDrightFramePanel = twoDphoneFrame.transform.Find("Image/RightFramePanel").gameObject;

        //2017-08-21新增滤镜设置
        btn_FilterDown = transform.Find("Filter/Focus/Btn_Down").GetComponent<Button>();
        btn_FilterUp = transform.Find("Filter/Focus/Btn_Up").GetComponent<Button>();
        txt_Filter = transform.Find("Filter/Focus/Text").GetComponent<Text>();
               
        //2017-10-08新增分镜按钮
        btn_OpenNewPanel = transform.Find("SceneItemList/Viewport/GroupLayout/Btn_AddScene").GetComponent<Button>();
        leftbtn=transform.Find("LeftToolPanel/CameraTool/TouchCtrlPanel/Leftbtn").GetComponent<Button>();
        rightbtn= transform.Find("LeftToolPanel/CameraTool/TouchCtrlPanel/RightBtn").GetComponent<Button>();
        touchCtrl = transform.Find("LeftToolPanel/CameraTool/TouchCtrlPanel/TouchCtrl").gameObject;
    }
    #endregion-----------------

    #region 内部方法
    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        toggle_FocusDepth = transform.Find("LeftToolPanel/CameraTool/focusDepth").GetComponent<Toggle>();
    }
    #endregion

    #region API
    /// <summary>
    /// Sets the side panels of both the 3D and 2D phone frames to opaque black.
    /// </summary>
    public void SetPhoneFrameColorForTexture()
    {
        leftFramePanel.GetComponent<Image>().color = new Color32(0x00, 0x00, 0x00, 0xFF);
        rightFramePanel.GetComponent<Image>().color = new Color32(0x00, 0x00, 0x00, 0xFF);

        twoDleftFramePanel.GetComponent<Image>().color = new Color32(0x00, 0x00, 0x00, 0xFF);
        twoDrightFramePanel.GetComponent<Image>().color = new Color32(0x00, 0x00, 0x00, 0xFF);
    }
    /// <summary>
    /// Restores white side panels with alpha 0x64, that is 100 of 255 or about 39% opacity.
    /// </summary>
    public void SetPhoneFrameColorForTextureDef()
    {
        leftFramePanel.GetComponent<Image>().color = new Color32(0xFF, 0xFF, 0xFF, 0x64);
        rightFramePanel.GetComponent<Image>().color = new Color32(0xFF, 0xFF, 0xFF, 0x64);

        twoDleftFramePanel.GetComponent<Image>().color = new Color32(0xFF, 0xFF, 0xFF, 0x64);
        twoDrightFramePanel.GetComponent<Image>().color = new Color32(0xFF, 0xFF, 0xFF, 0x64);
    }
    /// <summary>
    /// Unity's bool test skips the call until InitViews has set the controller. In CustomAction
    /// mode the value moves the camera toward the object; otherwise it changes the camera speed
    /// with the same sign convention as the buttons.
    /// </summary>
    public void SetCameraSpeedInMouse(int value)
    {
        if (controller)
        {
            if (PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction)
            {
                controller.allCameraControl.MoveToObj(value);
            }
            else
            {
                controller.leftPanelControl.SetCameraSpeed(value,textSpeed,mSpeedTittleGroup,sliderSpeed);
            }
        }
    }

    /// <summary>
    /// The depth panel and the "more" panel are set to the same state. The default closes both.
    /// </summary>
    public void OnSetPanel(bool isSet = false)
    {
        FocusDepth.gameObject.SetActive(isSet);
        moreValue.gameObject.SetActive(isSet);
    }

    /// <summary>
    /// Adjusts the lens speed from a signed value, and does nothing until the controller is set.
    /// </summary>
    public void SetCameraRotateInMouse(int value)
    {
        if (controller)
        {
            controller.leftPanelControl.SetCameraRotate(value,textRotate,mSpeedTittleGroup,sliderRotate);
        }
    }

    void OnEnable()
    {
        // The page type is set back to ThreeD every time this panel is enabled.
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
    }

    /// <summary>
    /// Shows this panel with the 2D toolbar in place of the 3D one. It then turns off the depth
    /// toggle, which runs ShutFocusView through its listener if the toggle was on.
    /// </summary>
    public void TwoScene()
    {
        GameObjectExpansion.Show(gameObject);
        GameObjectExpansion.Hide(mLeftToolPanel);
        GameObjectExpansion.Show(mLeftTwoToolPanel);
        controller.view.leftPanel.toggle_FocusDepth.isOn = false;
    }

    public void ThreeScene()
    {
        GameObjectExpansion.Show(gameObject);
        GameObjectExpansion.Hide(mLeftTwoToolPanel);
        GameObjectExpansion.Show(mLeftToolPanel);
    }

    /// <summary>
    /// Hides both toolbars while leaving this panel's own object active.
    /// </summary>
    public void CloseLeftPanle()
    {
        GameObjectExpansion.Hide(mLeftTwoToolPanel);
        GameObjectExpansion.Hide(mLeftToolPanel);
    }

    public void showCameraSpeed(string value)
    {
        // Each of these three methods puts its own label before the value and shows it in the
        // shared title group.
        mSpeedTittleGroup.ShowContent("机位速度:" + value);
    }
    public void showRotateSpeed(string value)
    {
        mSpeedTittleGroup.ShowContent("镜头速度:" + value);
    }
    public void showCameraFocal(string value)
    {
        mSpeedTittleGroup.ShowContent("镜头焦段:" + value);
    }
    public void ShowFouceModeView()
    {
        // Skipped until InitViews has found the title group. Otherwise the group is shown with the
        // focus-mode message.
        if(mSpeedTittleGroup != null)
        {
            mSpeedTittleGroup.gameObject.SetActive(true);
            mSpeedTittleGroup.ShowContent("进入对焦模式");
        }
    }
    public void ShutFouceModeView()
    {
        if (mSpeedTittleGroup != null)
        {
            mSpeedTittleGroup.gameObject.SetActive(false);
        }
    }

    private Transform _mContentTrans;
    /// <summary>
    /// Found once under the scene list and cached, like the toolbar panel properties above.
    /// </summary>
    public Transform mContentTrans
    {
        get
        {
            if (!_mContentTrans)
            {
                _mContentTrans = transform.Find("SceneItemList/Viewport/GroupLayout");
            }
            return _mContentTrans;
        }
    }

    public void UpdateSceneName(string name,string sceneName)
    {
        // name must contain '_'. The part after the first '_' is the child name searched for. For
        // example, "Scene_3" gives "3", and a name with no '_' throws IndexOutOfRangeException.
        var index = name.Split('_')[1];

        foreach (Transform t in mContentTrans)
        {
            // Only the first child whose name matches gets the new scene name.
            if(t.name== index)
            {
                var txt = t.Find("Text").GetComponent<Text>();
                txt.text = sceneName;
                break;
            }
        }
    }

    /// <summary>
    /// 作用:设置镜头文本的显示
    /// </summary>
    /// <param name="text">文本值</param>
    public void SetFocusText(string text)
    {
        // Returns quietly if the label has not been found yet, so callers may invoke this before
        // InitViews.
        if (!txt_Focus) return;
        txt_Focus.text = text;
    }

    /// <summary>
    /// 作用:设置文本的显示
    /// </summary>
    /// <param name="text">文本值</param>
    void SetFramesText(string text)
    {
        // Shows the frame description that leftPanelControl returns.
        Debug.Log("画幅");
        txt_Frame.text = text;
    }

    /// <summary>
    /// 作用:设置文本的显示
    /// </summary>
    /// <param name="text">文本值</param>
    void SetFilterText(string text)
    {
        txt_Filter.text = text;
    }
    #endregion


    void Update()
    {
        // A right click clears the shared focus-depth flag on the frame it happens. This reads
        // controller, so it relies on InitViews having run.
        if (controller.inputControl.GetMouseButtonRightKeyDown)
        {
            PublicAttribute.isFocusDepth = false;
        }
    }

    /// <summary>
    /// 作用：镜头界面切换成文本显示
    /// </summary>
    public void EnterCameraMode()
    {
        // Text and icon turn black and the underline appears. ExitCameraMode reverses each change
        // and also turns ClickEffect back on.
        btn_CameraOnText.color = new Color(0, 0, 0, 1);
        btn_CameraOn.transform.Find("camera").gameObject.SetActive(true);
        btn_CameraOnImage.color = new Color32(0x00, 0x00, 0x00, 0xFF);
    }

    /// <summary>
    /// 作用：文本界面切换成镜头显示
    /// </summary>
    public void ExitCameraMode()
    {
        btn_CameraOnText.color = new Color(1, 1, 1, 1);
        btn_CameraOn.transform.Find("camera").gameObject.SetActive(false);
        btn_CameraOnImage.color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
        btn_CameraOn.GetComponent<ClickEffect>().enabled = true;
    }

    public void InterTwoDUIPanle()
    {
        // Swaps to the 2D toolbar, like TwoScene, but does not show this panel or touch the depth
        // toggle.
        mLeftToolPanel.gameObject.SetActive(false);
        mLeftTwoToolPanel.gameObject.SetActive(true);
    }
    
    public void LoadFouceSelect(int frameIndex)
    {
        Debug.Log("加载画幅" + frameIndex);
        // The saved frame index is applied only to the overlays of the current dimension. The
        // other dimension's overlays are looked up again and hidden, so only one set is visible.
        if (PublicAttribute.mDimension != EnumController.Dimension.TWO)
        {
            SetFramesText(controller.leftPanelControl.LoadFouceSelect(frameIndex, mSmallFrame, mBigFrame, phoneFrame));
            twoDmBigFrame = transform.parent.parent.Find("BrushCanvas/LineFrame/BigFrame").gameObject;
            twoDmSmallFrame = transform.parent.parent.Find("BrushCanvas/LineFrame/SmallFrame").gameObject;
            twoDphoneFrame = transform.parent.parent.Find("BrushCanvas/LineFrame/PhoneFrame").gameObject;

            GameObjectExpansion.Hide(twoDmSmallFrame);
            GameObjectExpansion.Hide(twoDmBigFrame);
            GameObjectExpansion.Hide(twoDphoneFrame);
        }
        else
        { 
            SetFramesText(controller.leftPanelControl.LoadFouceSelect(frameIndex, twoDmSmallFrame, twoDmBigFrame, twoDphoneFrame));
            mBigFrame = transform.parent.Find("CameraParent/LineFrame/BigFrame").gameObject;
            mSmallFrame = transform.parent.Find("CameraParent/LineFrame/SmallFrame").gameObject;
            phoneFrame = transform.parent.Find("CameraParent/LineFrame/PhoneFrame").gameObject;
            GameObjectExpansion.Hide(mSmallFrame);
            GameObjectExpansion.Hide(mBigFrame);
            GameObjectExpansion.Hide(phoneFrame);
        }
    }

    public void LoadSetFoucs(int foucsIndex)
    {
        // Restores a saved focus index. The rotate and speed fields and sliders are passed along
        // so they can be refreshed with it.
        controller.leftPanelControl.foucsConversion(foucsIndex, sliderFocus, textRotate, sliderRotate, textSpeed, sliderSpeed);
    }

    public void SetFocusDepthImage(bool ison)
    {
        if (btn_FocusDepth != null)
        {
            
            // The Image child marks focus mode. btn_FocusDepth's handler checks it right after
            // this call.
            btn_FocusDepth.transform.Find("Image").gameObject.SetActive(ison);
            if (ison)
            {
                // Loads Texture/Focus from Resources as the cursor, with the hotspot at the
                // texture's top-left corner. The null on the other branch brings back the default
                // cursor.
                var tex = Resources.Load("Texture/Focus") as Texture2D;
                Cursor.SetCursor(tex, Vector2.zero, CursorMode.Auto);
                if (focus_btn != null)
                {
                    // The close button is hidden while focus mode is on and shown again when it
                    // ends.
                    focus_btn.gameObject.SetActive(false);
                }
            }
            else
            {
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);                
                if (focus_btn)
                {
                    focus_btn.gameObject.SetActive(true);
                }
            }
        }
    }
    public void OnKey(int value,bool isKey =true)
    {
        // Every hint is hidden first, so at most one stays visible. With isKey false, all stay
        // hidden.
        for (int i = 0; i < keyList.Count; i++)
        {
            keyList[i].SetActive(false);
        }
        // value must be 0 to 5, matching the order in Awake. Any other value throws
        // ArgumentOutOfRangeException after the hints are already hidden.
        keyList[value].SetActive(isKey);
    }
    public void OnOpenKey(bool isOpen)
    {
        // The key hints and the up and down buttons are never shown together. Opening the hints
        // hides the buttons, and closing them shows the buttons.
        key.SetActive(isOpen);
        qe.SetActive(isOpen);
        if (isOpen)
        {
            btnDown.SetActive(false);
            btnUp.SetActive(false);

        }
        else
        {
            btnDown.SetActive(true);
            btnUp.SetActive(true);

        }

    }




    public void SetFocusTextVal(string content)
    {
        // Writes to the label under btn_CameraView, which InitViews finds, so calling this earlier
        // throws.
        txtFocusVal.text = content;
    }
}
