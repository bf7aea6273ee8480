/*
 * Runs the image-filter panel, where a user picks a style for the selected storyboard image, tunes
 * contrast and brightness, and starts single, all or preview renders. Awake finds the child
 * controls by hierarchy path and loads the starting slider values into the preview material.
 * InitListener then wires the buttons. A style click stores the button's name in mNowFiterBtn, and
 * GetFilterTypeByNowBtn later turns that name into a filter type. Each draw button resets the
 * counters, sets singleOrAlldraw and isStartDraw, and starts a coroutine on
 * controller.newFilterCommon. Every frame DrawUpdate sets button states, writes the loading text
 * and starts the follow-up coroutine once a render completes.
 */
using System;
using System.Collections.Generic;
using LitJson;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;
using SynlitecImageFilter;

/// <summary>
/// Most fields are public so that controller.newFilterCommon and the other controllers can read and
/// set the render state.
/// </summary>
public class NewFilterPanel : UIPanel
{
    /// <summary>
    /// Awake sets this to Null, and DrawUpdate keeps both draw buttons gray and disabled while it
    /// stays Null.
    /// </summary>
    [HideInInspector] public ImageFilterType2 filterType;

    /// <summary>
    /// Only colorContrast and colorBrightness have listeners here; each maps its value into the
    /// FilterCenter material.
    /// </summary>
    [HideInInspector] public Slider colorContrast;
    [HideInInspector] public Slider colorSaturation;
    [HideInInspector] public Slider colorBrightness;

    [HideInInspector] public Toggle colorEnable;

    [HideInInspector] public Slider lineContrast;
    [HideInInspector] public Slider lineSaturation;
    [HideInInspector] public Slider lineBrightness;
    [HideInInspector] public Slider lineStrength;

    [HideInInspector] public Button ReferParameter;

    [HideInInspector] public string fileName;
    [HideInInspector] public string saveName;

    [HideInInspector] public byte[] colorLayer;
    [HideInInspector] public byte[] lineLayer;

    [HideInInspector] public bool previewLoaded;

    [HideInInspector] public int lasteType = 0;

    /// <summary>
    /// 渲染进度
    /// </summary>
    [HideInInspector] public float progress;


    /// <summary>
    /// Works as a one-shot gate: each completion branch in DrawUpdate flips it to false, so its
    /// follow-up coroutine starts only once per render.
    /// </summary>
    [HideInInspector] public bool isStartDraw;

    private Button mCloseBtn;
    private Button mPreViewBtn;
    /// <summary>
    /// FormerlySerializedAs keeps references saved under the field's former name. ClickOri also
    /// uses this button's name as the selection for the original image.
    /// </summary>
    [FormerlySerializedAs("mOriBtn")] [HideInInspector] public Button mThreeDBtn;
    [HideInInspector] public Button mComicBtn;
    [HideInInspector] public Button mAncientBtn;
    [HideInInspector] public Button mWaterColorBtn;
    [HideInInspector] public Button mWhiteBlackBtn;


    private Button SingleDrawBtn;

    private Button AllDrawBtn;
    private Button OriginDrawBtn;

    /// <summary>
    /// Single, All or None (preview) chooses which completion branch runs in DrawUpdate and which
    /// total appears in the loading text.
    /// </summary>
    [HideInInspector] public EnumController.SingleOrAllDraw singleOrAlldraw;
    [HideInInspector] public Text mTextLoading;
    /// <summary>
    /// DrawUpdate compares this count of rendered images with the storyboard child count to detect
    /// the end of an all render.
    /// </summary>
    [HideInInspector] public int AllCount = 0;
    public int realFilterCount = 0;
    /// <summary>
    /// Closing the mask copies AllCount here, and every new render sets it back to 0.
    /// </summary>
    public int lastAllCount;
    private Button mFiterParameterBtn;
    [HideInInspector] public Transform parameterPanel;

    [HideInInspector] public string filterParameterStr;

    [HideInInspector] public FilterParamterInfo.Root filterRoot;

    /// <summary>
    /// Passed as the filter-type key to SaveFilterParameter and ParameterReset.
    /// </summary>
    [HideInInspector] public string mChooseFiterTypePre;
    [HideInInspector] public string mOriginFiterTypePre;

    /// <summary>
    /// The GameObject name of the last style button clicked. It decides the filter type and whether
    /// the balance check can be skipped ("ThreeDBtn").
    /// </summary>
    [HideInInspector] public string mNowFiterBtn;
    [HideInInspector] public string IsClickSameBtn;

    [HideInInspector] public GameObject mNowFilterTypePanel;
    private Button mResetBtn;
    public long CopyId;

    private bool isStart;

    [HideInInspector] public long IsSameID;

    [HideInInspector] public int AllFilterCount;
    private ControllerManager controller;

    /// <summary>
    /// The mask-close listener stops and clears these handles when they are non-null.
    /// </summary>
    [HideInInspector] public Coroutine SingleDraw;
    [HideInInspector] public Coroutine AllDraw;
    [HideInInspector] public Coroutine PreViewDraw;
    [HideInInspector] public Coroutine AllTransDraw;
    [HideInInspector] public Coroutine SingleFilterDraw;
    [HideInInspector] public Coroutine PreViewFilterDraw;
    /// <summary>
    /// FilterStyleBtnState toggles these as a group. Each entry needs a child named "Img" with an
    /// Image, plus a FilterOutLine component.
    /// </summary>
    [HideInInspector] public List<Button> filterBtn = new List<Button>();

    public GameObject FilterCenter;
    public Material FilterCenterMaterial;

    /// <summary>
    /// FilterEnterPreImg matches entries by GameObject name.
    /// </summary>
    public List<GameObject> EnterBigPreImg = new List<GameObject>();

    public Button btnDarkest;
    public Button btnDark;
    public Button btnDarker;
    public Button btnLightest;
    public Button btnLight;
    public Button btnLighter;

    /// <summary>
    /// Every lookup uses a fixed hierarchy path. Transform.Find returns null for a missing child,
    /// and the GetComponent call after it then throws.
    /// </summary>
    private void Awake()
    {
        controller = Singleton<ControllerManager>.Instance;
        isStartDraw = false;
        filterType = ImageFilterType2.Null;

        // The preview button returns early while this flag is true.
        PublicAttribute.isOriginal = true;
        parameterPanel = transform.Find("ParameterPanel");
        mResetBtn = parameterPanel.Find("ReferParameterBtn").GetComponent<Button>();
        colorSaturation = parameterPanel.Find("ColorSaturation").GetComponent<Slider>();
        FilterCenter = transform.Find("FilterCenter").gameObject;
        FilterCenterMaterial = FilterCenter.GetComponent<Image>().material;
        UIMaterialUtils.InitUIFilterMaterial(FilterCenterMaterial);
        colorContrast = parameterPanel.Find("ColorContrast").GetComponent<Slider>();
        colorBrightness = parameterPanel.Find("ColorBrightness").GetComponent<Slider>();
        // A slider value v becomes v*0.1+1, so 0 gives 1.0, 5 gives 1.5 and -10 gives 0.0.
        FilterCenterMaterial.SetFloat("_Contrast", colorContrast.value * 0.1f + 1);
        FilterCenterMaterial.SetFloat("_Brightness", colorBrightness.value * 0.1f + 1);
        Debug.Log("_Contrast" + FilterCenterMaterial.GetFloat("_Contrast"));
        Debug.Log("_Brightness" + FilterCenterMaterial.GetFloat("_Brightness"));
        lineSaturation = parameterPanel.Find("LineSaturation").GetComponent<Slider>();
        lineContrast = parameterPanel.Find("LineContrast").GetComponent<Slider>();
        lineBrightness = parameterPanel.Find("LineBrightness").GetComponent<Slider>();
        lineStrength = parameterPanel.Find("LineStrength").GetComponent<Slider>();
        colorEnable = parameterPanel.Find("Enable").GetComponent<Toggle>();
        mCloseBtn = parameterPanel.Find("CloseBtn").GetComponent<Button>();
        mPreViewBtn = transform.Find("BtnPanel/PreView").GetComponent<Button>();
        SingleDrawBtn = transform.Find("BtnPanel/SingleDrawBtn").GetComponent<Button>();
        AllDrawBtn = transform.Find("BtnPanel/AllDrawBtn").GetComponent<Button>();
        OriginDrawBtn = transform.Find("BtnPanel/OriginDrawBtn").GetComponent<Button>();
        // The loading text sits under the main canvas mask, not under this panel, so it is reached
        // through controller.view.
        mTextLoading = controller.view.transform.Find("mainCanvas/Windows/filterMask/LoadText")
            .GetComponent<Text>();

        btnDarkest = parameterPanel.Find("DefaultButtons/Darkest").GetComponent<Button>();
        btnDark = parameterPanel.Find("DefaultButtons/Dark").GetComponent<Button>();
        btnDarker = parameterPanel.Find("DefaultButtons/Darker").GetComponent<Button>();

        btnLighter = parameterPanel.Find("DefaultButtons/Lighter").GetComponent<Button>();
        btnLight = parameterPanel.Find("DefaultButtons/Light").GetComponent<Button>();
        btnLightest = parameterPanel.Find("DefaultButtons/Lightest").GetComponent<Button>();

        if (!FileUtils.IsFolderExist(Constant.CATCHPATH_CAPTUREALL))
        {
            FileUtils.CreateFolder(Constant.CATCHPATH_CAPTUREALL);
        }

        FileUtils.DeleteFolder(Constant.CATCHPATH_CAPTUREALL);

        if (!FileUtils.IsFileExist(Constant.CATCHPATH_CAPTURECACHE))
        {
            FileUtils.CreateFolder(Constant.CATCHPATH_CAPTURECACHE);
        }

        FileUtils.DeleteFolder(Constant.CATCHPATH_DELETECAPTURECACHE);
    }

    /// <summary>
    /// When isShotAES is set, captures go to the cache path instead of the plain capture path.
    /// </summary>
    protected override void InitViews()
    {
        if (PublicAttribute.isShotAES)
        {
            saveName = Constant.CATCHPATH_CAPTURECACHE;
        }
        else
        {
            saveName = Constant.CATCHPATH_CAPTURE;
        }
    }

    protected override void InitListener()
    {
        // Resets the parameters for the filter type currently stored in mChooseFiterTypePre.
        mResetBtn.onClick.AddListener(() => { controller.filterTypeCommon.ParameterReset(controller.view.newFilterPanel.mChooseFiterTypePre); });

        // Each style button passes its own type panel and itself to FilterClickCommon. The filter
        // type then comes from the button's GameObject name, not from the field it is stored in.
        mThreeDBtn.onClick.AddListener(() =>
        {
            FilterClickCommon(controller.view.filterTypePanel.mComicTypePanel, mThreeDBtn);
        });

        //动漫
        mComicBtn.onClick.AddListener(() =>
        {
            FilterClickCommon(controller.view.filterTypePanel.mComicTypePanel, mComicBtn);
        });
        mAncientBtn.onClick.AddListener(() =>
        {
            FilterClickCommon(controller.view.filterTypePanel.mAncientTypePanel, mAncientBtn);
        });
        mWaterColorBtn.onClick.AddListener(() =>
        {
            FilterClickCommon(controller.view.filterTypePanel.mWaterColorTypePanel, mWaterColorBtn);
        });
        mWhiteBlackBtn.onClick.AddListener(() =>
        {
            FilterClickCommon(controller.view.filterTypePanel.mWhiteBlackTypePanel, mWhiteBlackBtn);
        });

        // Moving either slider turns the single-draw button back on and pushes the mapped value
        // into the material, using the same v*0.1+1 rule as Awake.
        colorContrast.onValueChanged.AddListener((float value) =>
        {
            SetFilterBtnState(true, Color.white);

            float tempValue = value * 0.1f + 1;

            FilterCenterMaterial.SetFloat("_Contrast", tempValue);
        });

        colorBrightness.onValueChanged.AddListener((float value) =>
        {
            SetFilterBtnState(true, Color.white);
            float tempValue = value * 0.1f + 1;

            FilterCenterMaterial.SetFloat("_Brightness", tempValue);
        });

        // The filter type is resolved first. The balance check then decides inside its callback
        // whether drawing may start.
        SingleDrawBtn.onClick.AddListener(() =>
        {
            Debug.Log("单独渲染new");
            Debug.Log("mNowFiterBtn::" + mNowFiterBtn);
            filterType = GetFilterTypeByNowBtn();
            Debug.Log("filterType::" + filterType);
            controller.newFilterCommon.CheckImageAIBalanceTime2((iscontinue, info) =>
            {
                // A refused check blocks drawing unless the 3D button is chosen. A null info shows
                // the charge panel, and anything else is shown as a toast.
                if (!iscontinue && mNowFiterBtn != "ThreeDBtn")
                {
                    if (info == null)
                        controller.view.hintCanvas.SetFilterChargeTipPanelActive(true);
                    else controller.view.hintCanvas.ToastPanel(info, 2);
                }
                else
                {
                    // The selected thumbnail's GameObject name is parsed as the picture id, so
                    // long.Parse throws if the name is not a number.
                    if (StoryBoardPanel.NowSelectGameObj)
                    {
                        long tempId = long.Parse(StoryBoardPanel.NowSelectGameObj.name);
                        CopyId = tempId;

                        // Parameters are saved first, and the record is then read back so that
                        // filterParameterStr comes from the stored picture.
                        if (controller.controllerCommon.dataItemPairs.ContainsKey(tempId))
                        {
                            Debug.Log("SaveFilterParameter");
                            controller.controllerCommon.SaveFilterParameter(
                                controller.view.filterTypePanel.btnTypeList,
                                tempId, controller.view.newFilterPanel.mChooseFiterTypePre, true,
                                controller.view.newFilterPanel.mChooseFiterTypePre, false, true);
                        }

                        var temp = controller.mode.SelectSigPictureFromID(tempId);
                        filterParameterStr = temp.fiterParameter;
                    }

                    // These counters are zeroed so that the completion checks in DrawUpdate count
                    // only this render.
                    lastAllCount = 0;
                    AllCount = 0;
                    realFilterCount = 0;
                    singleOrAlldraw = EnumController.SingleOrAllDraw.Single;
                    PublicAttribute.isStopFilter = false;
                    StartCoroutine(controller.newFilterCommon.SingleDraw());
                    isStartDraw = true;
                    mTextLoading.text = 0.ToString();
                }
            });
        });

        // This button does not draw. It counts the storyboard children, shows that number on a
        // confirm panel, and leaves drawing to StartAllDraw.
        AllDrawBtn.onClick.AddListener(() =>
        {
            Debug.Log("mNowFiterBtn::" + mNowFiterBtn);
            filterType = GetFilterTypeByNowBtn();
            Debug.Log("filterType::" + filterType);
            // Stays 0 for any storyboard type other than Image or Shooting.
            int allCount = 0;
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Image)
            {
                allCount = controller.view.storyGridPanel.childCount;
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                allCount = controller.view.mStoryShootContent.childCount;
            }

            Debug.Log("AllCount::" + allCount);
            controller.view.hintCanvas.UpdateFilterAllConfirmText(allCount);
            controller.view.hintCanvas.SetFilterAllConfirmPanelActive(true);
        });

        // Renders the original image. ClickOri first saves and selects the 3D button, then the
        // single-draw steps run without any balance check.
        OriginDrawBtn.onClick.AddListener(() =>
        {
            ClickOri();
            PublicAttribute.isOriginal = true;
            if (StoryBoardPanel.NowSelectGameObj)
            {
                long tempId = long.Parse(StoryBoardPanel.NowSelectGameObj.name);
                CopyId = tempId;

                if (controller.controllerCommon.dataItemPairs.ContainsKey(tempId))
                {
                    Debug.Log("tag");
                    controller.controllerCommon.SaveFilterParameter(
                        controller.view.filterTypePanel.btnTypeList,
                        tempId, controller.view.newFilterPanel.mChooseFiterTypePre, true,
                        controller.view.newFilterPanel.mChooseFiterTypePre, false, true);
                }

                var temp = controller.mode.SelectSigPictureFromID(tempId);
                filterParameterStr = temp.fiterParameter;
            }

            lastAllCount = 0;
            AllCount = 0;
            realFilterCount = 0;
            singleOrAlldraw = EnumController.SingleOrAllDraw.Single;
            PublicAttribute.isStopFilter = false;
            StartCoroutine(controller.newFilterCommon.SingleDraw());
            isStartDraw = true;
            mTextLoading.text = 0.ToString();
        });

        // Preview is skipped while the original is selected. It uses mode None, so its text shows
        // "/1" and its completion runs PreViewLoad.
        mPreViewBtn.onClick.AddListener(() =>
        {
            if (PublicAttribute.isOriginal) return;
            singleOrAlldraw = EnumController.SingleOrAllDraw.None;
            lastAllCount = 0;
            AllCount = 0;
            realFilterCount = 0;
            isStartDraw = true;
            mTextLoading.text = 0.ToString();
            PublicAttribute.isStopFilter = false;
            PreViewDraw = StartCoroutine(controller.newFilterCommon.PreViewInit());
        });

        mCloseBtn.onClick.AddListener(() => { parameterPanel.gameObject.Hide(); });

        #region 新加

        // Each preset button carries a FilterParameter2 component, and its contrast and brightness
        // are copied into the sliders.
        btnDarkest.onClick.AddListener(() =>
        {
            FilterParameter2 fp = btnDarkest.GetComponent<FilterParameter2>();
            SetFilterParameters(fp);
        });

        btnDark.onClick.AddListener(() =>
        {
            FilterParameter2 fp = btnDark.GetComponent<FilterParameter2>();
            SetFilterParameters(fp);
        });

        btnDarker.onClick.AddListener(() =>
        {
            FilterParameter2 fp = btnDarker.GetComponent<FilterParameter2>();
            SetFilterParameters(fp);
        });

        btnLighter.onClick.AddListener(() =>
        {
            FilterParameter2 fp = btnLighter.GetComponent<FilterParameter2>();
            SetFilterParameters(fp);
        });

        btnLight.onClick.AddListener(() =>
        {
            FilterParameter2 fp = btnLight.GetComponent<FilterParameter2>();
            SetFilterParameters(fp);
        });

        btnLightest.onClick.AddListener(() =>
        {
            FilterParameter2 fp = btnLightest.GetComponent<FilterParameter2>();
            SetFilterParameters(fp);
        });

        #endregion

        // Closing the mask sets isStopFilter first and records how many images were done in
        // lastAllCount. It then stops any coroutine whose handle is set.
        controller.view.filterMaskClose.onClick.AddListener(() =>
        {
            controller.view.filterMask.gameObject.Hide();
            PublicAttribute.isStopFilter = true;
            lastAllCount = AllCount;
            if (null != PreViewDraw)
            {
                StopCoroutine(PreViewDraw);
                Debug.Log("停掉预览");
            }

            // Any exception from stopping the all-render coroutine is logged and does not stop the
            // close handler.
            try
            {
                if (null != AllTransDraw)
                {
                    StopCoroutine(AllTransDraw);
                    Debug.Log("停掉全部渲染");
                }
            }
            catch (Exception e)
            {
                Debug.LogFormat("停掉渲染协成{0}", e);
            }


            if (null != SingleFilterDraw)
            {
                StopCoroutine(SingleFilterDraw);
                Debug.Log("停掉单独渲染");
            }

            // The handles are cleared so that later null checks treat these coroutines as stopped.
            AllTransDraw = null;
            SingleFilterDraw = null;
            // When a filtered (not original) render is cancelled, AllTransDrawByCancel starts.
            if (!PublicAttribute.isOriginal)
                StartCoroutine(controller.newFilterCommon.AllTransDrawByCancel());
        });
    }

    /// <summary>
    /// Takes the two values from a preset component and sends them to the int overload.
    /// </summary>
    public void SetFilterParameters(FilterParameter2 parameter2)
    {
        // 设置传入的滤镜参数
        int p_contrast = parameter2.contrast;
        int p_brightness = parameter2.brightness;
        SetFilterParameters(p_contrast, p_brightness);
    }

    public void SetFilterParameters(int contrast, int brightness)
    {
        // Integer division drops the remainder toward zero, so 25 gives 2 and -15 gives -1.
        // Setting Slider.value fires onValueChanged when the value changes, which updates the
        // material.
        colorContrast.value = contrast / 10;
        colorBrightness.value = brightness / 10;
    }

    /// <summary>
    /// Runs the all-images render after the same balance check and refusal handling as single draw.
    /// It also sets isOriginal false and uses mode All.
    /// </summary>
    public void StartAllDraw()
    {
        Debug.Log("全部渲染new");
        controller.newFilterCommon.CheckImageAIBalanceTime2((iscontinue, info) =>
        {
            if (!iscontinue && mNowFiterBtn != "ThreeDBtn")
            {
                Debug.Log("原图渲染不需要次数校验");
                if (info == null)
                    controller.view.hintCanvas.SetFilterChargeTipPanelActive(true);
                else controller.view.hintCanvas.ToastPanel(info, 2);
            }
            else
            {
                PublicAttribute.isOriginal = false;
                if (StoryBoardPanel.NowSelectGameObj)
                {
                    long tempId = long.Parse(StoryBoardPanel.NowSelectGameObj.name);
                    Debug.Log("  id   " + tempId);
                    // This branch only logs. Unlike single draw, SaveFilterParameter below runs
                    // whether or not the id is in dataItemPairs.
                    if (controller.controllerCommon.dataItemPairs.ContainsKey(tempId))
                    {
                        Debug.Log("SaveFilterParameter");
                    }

                    controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList,
                        tempId, controller.view.newFilterPanel.mChooseFiterTypePre, true,
                        controller.view.newFilterPanel.mChooseFiterTypePre, false, true);
                    var temp = controller.mode.SelectSigPictureFromID(tempId);
                    CopyId = tempId;
                    filterParameterStr = temp.fiterParameter;
                    Debug.Log("filterStr::" + filterParameterStr);
                }

                AllCount = 0;
                lastAllCount = 0;
                realFilterCount = 0;
                singleOrAlldraw = EnumController.SingleOrAllDraw.All;
                PublicAttribute.isStopFilter = false;
                // DrawUpdate ends this render once AllCount reaches the storyboard child count.
                StartCoroutine(controller.newFilterCommon.AllDraw());
                isStartDraw = true;
                mTextLoading.text = 0.ToString();
            }
        });
    }

    private void OnTypeChange(int value)
    {
    }

    /// <summary>
    /// Selects the original image: it marks the 3D button as current and saves the selected picture
    /// with the reset-style flags. It then hides the parameter and type panels and moves the
    /// outline to the 3D button.
    /// </summary>
    public void ClickOri()
    {
        PublicAttribute.isOriginal = true;
        isStartDraw = false;
        mNowFiterBtn = mThreeDBtn.name;
        Debug.Log("mNowFiterBtn::" + mNowFiterBtn);
        if (StoryBoardPanel.NowSelectGameObj)
        {
            long tempId = long.Parse(StoryBoardPanel.NowSelectGameObj.name);
            if (controller.controllerCommon.dataItemPairs.ContainsKey(tempId))
            {
                Debug.Log("tag");
            }

            controller.controllerCommon.SaveFilterParameter(
                controller.view.filterTypePanel.btnTypeList,
                tempId, mChooseFiterTypePre, false, null, true, false);
        }


        parameterPanel.gameObject.Hide();
        controller.filterTypeCommon.ClickTypePanelClose(controller.view.filterTypePanel.filterTypePanel);
        controller.newFilterCommon.ClickBtnOutLine(mThreeDBtn);
        controller.filterTypeCommon.ClickOutLineClose(controller.view.filterTypePanel.btnTypeList);
    }

    /// <summary>
    /// 点击分类按钮通用方法
    /// </summary>
    /// <param name="showPanel"></param>
    private void FilterClickCommon(GameObject showPanel, Button nowFilterBtn)
    {
        
        PublicAttribute.isOriginal = false;

        mNowFiterBtn = nowFilterBtn.name;
        Debug.Log("mNowFiterBtn::" + mNowFiterBtn);
        isStartDraw = false;

        if (StoryBoardPanel.NowSelectGameObj)
        {
            long tempId = long.Parse(StoryBoardPanel.NowSelectGameObj.name);
            if (controller.controllerCommon.dataItemPairs.ContainsKey(tempId) &&
                mNowFiterBtn == controller.controllerCommon.dataItemPairs[tempId].NowFilterBtn)
            {
                Debug.Log("tag");
                controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, tempId,
                    mChooseFiterTypePre, true, null, false, false);
            }
            else
            {
                Debug.Log("tag");
                controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, tempId,
                    mChooseFiterTypePre, true, null, true, false);
                controller.filterTypeCommon.ClickOutLineClose(controller.view.filterTypePanel.btnTypeList);
            }
        }


        parameterPanel.gameObject.Hide();

        // Records the clicked name separately from mNowFiterBtn.
        IsClickSameBtn = nowFilterBtn.name;

        controller.newFilterCommon.ClickBtnOutLine(nowFilterBtn);
        // Button names map to filter types: WhiteBlack to Pencil, Comic to ColorPencil, Ancient
        // to Cartoon and WaterColor to WaterColor.
        switch (mNowFiterBtn)
        {
            case "ThreeDBtn":
                controller.view.newFilterPanel.filterType = ImageFilterType2.ThreeD;
                controller.filterTypeCommon.FilterTypeBtnClick(mThreeDBtn, controller.view.filterTypePanel.btnTypeList);
                break;
            case "WhiteBlackBtn":
                controller.view.newFilterPanel.filterType = ImageFilterType2.Pencil;
                controller.filterTypeCommon.FilterTypeBtnClick(mWhiteBlackBtn, controller.view.filterTypePanel.btnTypeList);
                break;
            case "ComicBtn":
                controller.view.newFilterPanel.filterType = ImageFilterType2.ColorPencil;
                controller.filterTypeCommon.FilterTypeBtnClick(mComicBtn, controller.view.filterTypePanel.btnTypeList);
                break;
            case "AncientBtn":
                controller.view.newFilterPanel.filterType = ImageFilterType2.Cartoon;
                controller.filterTypeCommon.FilterTypeBtnClick(mAncientBtn, controller.view.filterTypePanel
                    .btnTypeList);

                break;
            case "WaterColorBtn":
                controller.view.newFilterPanel.filterType = ImageFilterType2.WaterColor;
                controller.filterTypeCommon.FilterTypeBtnClick(mWaterColorBtn, controller.view.filterTypePanel.btnTypeList);
                break;
        }
    }

    /// <summary>
    /// Only the first entry with a matching name is shown or hidden. With no match, nothing
    /// changes.
    /// </summary>
    public void FilterEnterPreImg(string Name, bool isShow)
    {
        for (int i = 0; i < EnterBigPreImg.Count; i++)
        {
            if (Name == EnterBigPreImg[i].name)
            {
                EnterBigPreImg[i].SetActive(isShow);
                break;
            }
        }
    }

    private void Update()
    {
        DrawUpdate();
    }

    /// <summary>
    /// isStart becomes true 0.2 seconds after enable. Until then DrawUpdate leaves the style
    /// buttons alone and does not enable the draw buttons.
    /// </summary>
    private void OnEnable()
    {
        ToolsCommon.DelayedTime(0.2f, () => { isStart = true; });
    }

    private void OnDisable()
    {
        isStart = false;
    }

    /// <summary>
    /// Uses the same name-to-type mapping as the switch in FilterClickCommon, because the draw
    /// buttons call this again instead of reading filterType.
    /// </summary>
    public ImageFilterType2 GetFilterTypeByNowBtn()
    {
        // Any unmatched or null button name falls back to ThreeD.
        ImageFilterType2 imagefiltertype = ImageFilterType2.ThreeD;
        switch (mNowFiterBtn)
        {
            case "ThreeDBtn":
                imagefiltertype = ImageFilterType2.ThreeD;
                break;
            case "WhiteBlackBtn":
                imagefiltertype = ImageFilterType2.Pencil;
                break;
            case "ComicBtn":
                imagefiltertype = ImageFilterType2.ColorPencil;
                break;
            case "AncientBtn":
                imagefiltertype = ImageFilterType2.Cartoon;
                break;
            case "WaterColorBtn":
                imagefiltertype = ImageFilterType2.WaterColor;
                break;
        }

        return imagefiltertype;
    }

    /// <summary>
    /// Sets whether the single-draw button can be clicked and tints it.
    /// </summary>
    private void SetFilterBtnState(bool Istrue, Color color)
    {
        SingleDrawBtn.interactable = Istrue;
        SingleDrawBtn.GetComponent<Image>().color = color;
    }

    /// <summary>
    /// Sets whether the all-draw button can be clicked and tints it.
    /// </summary>
    private void SetFilterAllBtnState(bool Istrue, Color color)
    {
        AllDrawBtn.interactable = Istrue;
        AllDrawBtn.GetComponent<Image>().color = color;
    }

    /// <summary>
    /// Returns true as soon as any filter type panel is active.
    /// </summary>
    private bool IsShowFilterTypePanel()
    {
        for (int i = 0; i < controller.view.filterTypePanel.filterTypePanel.Count; i++)
        {
            if (controller.view.filterTypePanel.filterTypePanel[i].gameObject.activeSelf)
                return true;
        }

        return false;
    }

    private void FilterStyleBtnState(bool Istrue, Color color)
    {
        for (int i = 0; i < filterBtn.Count; i++)
        {
            filterBtn[i].interactable = Istrue;
            filterBtn[i].transform.Find("Img").GetComponent<Image>().color = color;
            filterBtn[i].GetComponent<FilterOutLine>().enabled = Istrue;
        }
    }

    /// <summary>
    /// Escape closes one layer per press: the parameter panel if it is open, otherwise any open
    /// filter type panels.
    /// </summary>
    private void PanelHide()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (IsShowFilterTypePanel() && parameterPanel.gameObject.activeSelf)
                parameterPanel.gameObject.Hide();
            else if (parameterPanel.gameObject.activeSelf)
                parameterPanel.gameObject.Hide();
            else if (IsShowFilterTypePanel()) controller.filterTypeCommon.ClickTypePanelClose(controller.view.filterTypePanel.filterTypePanel);
        }
    }

    /// <summary>
    /// Runs every frame. It handles Escape, sets button states from the current selection, updates
    /// the loading text and starts completion work.
    /// </summary>
    private void DrawUpdate()
    {
        PanelHide();

        // With no picture selected, single draw is always disabled, and the style buttons are
        // grayed once isStart is set.
        if (!StoryBoardPanel.NowSelectGameObj)
        {
            SetFilterBtnState(false, Color.gray);
            if (isStart)
                FilterStyleBtnState(false, Color.gray);
        }
        else
        {
            if (isStart)
            {
                FilterStyleBtnState(true, Color.white);
                if (filterType != ImageFilterType2.Null)
                {
                    SetFilterBtnState(true, Color.white);
                    SetFilterAllBtnState(true, Color.white);
                }
                else
                {
                    SetFilterBtnState(false, Color.gray);
                    SetFilterAllBtnState(false, Color.gray);
                }
            }
        }

        // While the mask is shown, single and preview renders show a total of 1, and an all render
        // shows the live child count of the current storyboard.
        if (controller.view.filterMask.activeSelf)
        {
            if (singleOrAlldraw == EnumController.SingleOrAllDraw.Single ||
                singleOrAlldraw == EnumController.SingleOrAllDraw.None)
            {
                mTextLoading.text = "已渲染:" + AllCount + "/1";
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Image &&
                     singleOrAlldraw == EnumController.SingleOrAllDraw.All)
            {
                mTextLoading.text = "已渲染:" + AllCount + "/" + controller.view.storyGridPanel.childCount;
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting &&
                     singleOrAlldraw == EnumController.SingleOrAllDraw.All)
            {
                mTextLoading.text = "已渲染:" + AllCount + "/" + controller.view.mStoryShootContent.childCount;
            }
        }

        //全部渲染下每张分镜图都渲染完成时执行的步骤
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Image &&
            AllCount == controller.view.storyGridPanel.childCount &&
            singleOrAlldraw == EnumController.SingleOrAllDraw.All && isStartDraw &&
            PublicAttribute.isFilterSucceed)
        {
            StartCoroutine(controller.newFilterCommon.AllTransDraw());
            progress = 0;
            isStartDraw = !isStartDraw;
            ToolsCommon.DelayedTime(2f, () =>
            {
                controller.view.hintCanvas.UpdateFilterTipText(AllCount, realFilterCount);
                controller.view.hintCanvas.SetFixTipPanelActive(true);
            });
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting &&
                 AllCount == controller.view.mStoryShootContent.childCount &&
                 singleOrAlldraw == EnumController.SingleOrAllDraw.All && isStartDraw &&
                 PublicAttribute.isFilterSucceed)
        {
            StartCoroutine(controller.newFilterCommon.AllTransDraw());
            progress = 0;
            isStartDraw = !isStartDraw;
            ToolsCommon.DelayedTime(2f, () =>
            {
                controller.view.hintCanvas.UpdateFilterTipText(AllCount, realFilterCount);
                controller.view.hintCanvas.SetFixTipPanelActive(true);
            });
        }

        // A single render finishes once progress equals exactly 1 and the filter reports success.
        // SingleFilterDraw then starts, and the same one-shot gate and delayed tip follow.
        if (progress == 1 && singleOrAlldraw == EnumController.SingleOrAllDraw.Single && isStartDraw &&
            PublicAttribute.isFilterSucceed)
        {
            StartCoroutine(controller.newFilterCommon.SingleFilterDraw());
            progress = 0;
            isStartDraw = !isStartDraw;
            ToolsCommon.DelayedTime(2f, () =>
            {
                controller.view.hintCanvas.UpdateFilterTipText(AllCount, realFilterCount);
                controller.view.hintCanvas.SetFixTipPanelActive(true);
            });
        }

        // A preview finishes under the same test with mode None, which starts PreViewLoad.
        if (progress == 1 && singleOrAlldraw == EnumController.SingleOrAllDraw.None && isStartDraw &&
            PublicAttribute.isFilterSucceed)
        {
            StartCoroutine(controller.newFilterCommon.PreViewLoad());
            progress = 0;
            isStartDraw = !isStartDraw;
            ToolsCommon.DelayedTime(2f, () =>
            {
                controller.view.hintCanvas.UpdateFilterTipText(AllCount, realFilterCount);
                controller.view.hintCanvas.SetFixTipPanelActive(true);
            });
        }
    }
}
