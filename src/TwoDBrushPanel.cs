/*
 * Runs an eraser board over the 2D background: Awake finds the child controls by path and resets
 * them to hidden and off, with brush size 50, and InitListener then wires the toggles, the size
 * controls and the save button. The outer StartbrushToggle opens erase mode, which loads the
 * cached background into twoDTopRawImage only when an active Background exists under ObjectPool.
 * The inner brushToggle enters brush mode, and switching it off writes the last snapshot in
 * eraseMask.colorList to a PNG through TwoDBrushControl. State is shared through static
 * PublicAttribute flags and TwoDBrushControl paths, which GetRawImageForSceneData reads when a
 * scene is loaded.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using MVCS;

/// <summary>
/// 二维背景面板
/// </summary>
public class TwoDBrushPanel : UIPanel
{
    #region ##### INSPECTOR EXPOSED FIELDS #####
    /// <summary>
    /// Opens and closes erase mode; it is interactable only when SetStartBrushTroggleState gets
    /// true, and otherwise the OpenSuoBg lock overlay is shown on it.
    /// </summary>
    public Toggle StartbrushToggle;
    /// <summary>
    /// While on, the board takes raycasts so it can be painted; turning it off writes the current
    /// erase result to the cache.
    /// </summary>
    public Toggle brushToggle;
    ControllerManager controller;
    public GameObject brushSet;
    /// <summary>
    /// Found under the view's BrushCanvas, not under this panel; it shows the image being erased
    /// and carries the EraseMask.
    /// </summary>
    public Transform twoDTopRawImage;
    /// <summary>
    /// Its visibility also acts as a flag: IsCanTakePicture returns false while it is shown.
    /// </summary>
    public Button saveBursh;
    public EraseMask eraseMask;
    #endregion

    #region ##### NON-SERIALIZED FIELDS #####
    [HideInInspector]
    public InputField brushInputField;
    Button brushNumUpbtn, brushNumDownbtn;
    [HideInInspector]
    public Slider brushSlider;
    /// <summary>
    /// Set to true while scene data is loading, so the StartbrushToggle handler does not load the
    /// cached background itself in ShowBrushModle.
    /// </summary>
    public bool ischange = false;
    [HideInInspector]
    public Color[] nowColor;
    /// <summary>
    /// The item selected in allItemControl at the moment erase mode was switched on.
    /// </summary>
    GameObject nowGameObg;
    private Button lockBtn;
    #endregion


    #region ##### MONOBEHAVIOURS #####
    /// <summary>
    /// Finds and resets the controls here so the fields are filled before any listener or public
    /// method uses them.
    /// </summary>
    private void Awake()
    {
        controller = Singleton<ControllerManager>.Instance;
        GetBrushStates();
    }
    /// <summary>
    /// Clamps typed brush sizes and keeps the slider in step; writing brushInputField.text inside
    /// onValueChanged fires the listener again with the clamped text.
    /// </summary>
    void RotateTextSet()
    {
        brushInputField.contentType = InputField.ContentType.IntegerNumber;
        brushInputField.onValueChanged.AddListener(delegate (string value)
        {
            if (value.Length > 0)
            {
                // For example, typing 120 rewrites the field to 95.
                if (Convert.ToInt32(value) > 95)
                {
                    brushInputField.text = 95.ToString();
                }
                // Zero or a negative entry such as -3 becomes 5, not 0.
                if (Convert.ToInt32(value) <= 0)
                {
                    brushInputField.text = 5.ToString();
                }
                brushSlider.value = Convert.ToInt32(brushInputField.text);
            }

        });
        brushInputField.onEndEdit.AddListener(delegate (string value)
        {

            // Catches entries that onValueChanged let through: "0050" parses as 50 but has four
            // characters, so end of editing forces it to 95.
            if (brushInputField.text.Length > 3)
            {
                brushInputField.text = 95.ToString();
                brushSlider.value = Convert.ToInt32(brushInputField.text);
            }
            if (brushInputField.text.Length <= 0)
            {
                brushInputField.text = 5.ToString();
                brushSlider.value = Convert.ToInt32(brushInputField.text);
            }

        });
    }
    #endregion
    protected override void InitViews()
    {

    }

    /// <summary>
    /// 获取擦除板面板组件
    /// </summary>
    void GetBrushStates()
    {
        Debug.Log("初始化擦除面板状态");
        StartbrushToggle = transform.Find("IsErasure").GetComponent<Toggle>();
        brushSet = transform.Find("BrushSet").gameObject;
        brushToggle = brushSet.transform.Find("IsBrush").GetComponent<Toggle>();
        lockBtn = StartbrushToggle.transform.Find("OpenSuoBg").GetComponent<Button>();
        twoDTopRawImage = Singleton<ControllerManager>.Instance.view.transform.Find("BrushCanvas/TwoDTopRawImage");
        brushNumUpbtn = transform.Find("BrushSet/SetShowNum/ButtonUp").GetComponent<Button>();
        brushNumDownbtn = transform.Find("BrushSet/SetShowNum/ButtonDown").GetComponent<Button>();
        brushSlider = transform.Find("BrushSet/ChangeSlider").GetComponent<Slider>();
        brushInputField = transform.Find("BrushSet/SetShowNum/InputField").GetComponent<InputField> ();
        eraseMask = twoDTopRawImage.GetComponent<EraseMask>();
        StartbrushToggle.isOn = false;
        brushToggle.isOn = false;
        eraseMask.isEndEraser = true;
        twoDTopRawImage.GetComponent<RawImage>().raycastTarget = false;
        twoDTopRawImage.GetComponent<RawImage>().texture = null;
        twoDTopRawImage.gameObject.SetActive(false);
        brushInputField.text = "50";
        brushSlider.value = 50;
        // Static start value shared with TwoDBrushControl, kept equal to the field and slider
        // values.
        TwoDBrushControl.brushInitValue = 50;
    }

    /// <summary>
    /// Each call adds listeners again, so running this twice would fire every handler twice;
    /// SetStartbrushToggle needs lockBtn, which GetBrushStates has already found.
    /// </summary>
    protected override void InitListener()
    {
        SetStartbrushToggle();
        RotateTextSet();
        SetBrushStates();
        SetBrushSize();
        Savebrush();
    }

    /// <summary>
    /// 重置擦除板，覆盖存档
    /// </summary>
    public void ResetRawImage()
    {
        // Acts only while erase mode is on; setting isOn to false also fires the Startbrush
        // off-handler, which runs ShutDownBrushMode.
        if (StartbrushToggle.isOn)
        {
            eraseMask.isEndEraser = true;
            twoDTopRawImage.GetComponent<RawImage>().raycastTarget = false;
            twoDTopRawImage.GetComponent<RawImage>().texture = null;
            twoDTopRawImage.gameObject.SetActive(false);
            StartbrushToggle.isOn = false;
        }
    }

    /// <summary>
    /// Hides the board and the save button whenever this panel is disabled.
    /// </summary>
    private void OnDisable()
    {
        SetBrushPanelState(false);
    }

    /// <summary>
    /// 设置擦除板面板状态
    /// </summary>
    /// <param name="onoroff"></param>
    public void SetBrushPanelState(bool onoroff)
    {
        // While the storyboard panel is open, the board's visibility is left unchanged.
        if (PublicAttribute.isStoryBoardPanel)
        {
            return;
        }
        twoDTopRawImage.gameObject.SetActive(onoroff);
        saveBursh.gameObject.SetActive(onoroff);
    }

    /// <summary>
    /// 加载场景读档执行此方法，设置擦除板属性
    /// </summary>
    /// <param name="changedbrushpath"></param>
    /// <param name="oldbrushpath"></param>
    /// <param name="TextValue"></param>
    public void GetRawImageForSceneData(string changedbrushpath,string oldbrushpath, int TextValue)
    {
        Debug.Log("加载画板数据: 被改背景路径："+changedbrushpath + "旧背景路径：" + oldbrushpath+"画刷大小："+ TextValue+PublicAttribute.isOpenErasureTriggle);
        twoDTopRawImage.GetComponent<RawImage>().texture = null;
        // With only an original path, it is loaded at once, which also sets the Background sprite,
        // before the erase flag is checked.
        if (oldbrushpath!=null && changedbrushpath==null)
        {
            LoadPicture(Constant.BrushCACHE + oldbrushpath);
        }
        if (PublicAttribute.isOpenErasureTriggle==true)
        {
            Debug.Log("设置擦除板可见");
            // Finds the RawImage again from the view, since scene loading can rebuild it.
            twoDTopRawImage = controller.view.transform.Find("BrushCanvas/TwoDTopRawImage");
            twoDTopRawImage.gameObject.SetActive(false);
            brushSet.SetActive(true);
            // No edited image: ischange stays true while the toggle turns on, so its handler skips
            // loading, and the original is loaded here with the save button shown.
            if (changedbrushpath==null)
            {
                ischange = true;
                Debug.Log("从背景加载擦除面板");
                StartbrushToggle.isOn = PublicAttribute.isOpenErasureTriggle;
                if (oldbrushpath!=null)
                {
                    LoadPicture(Constant.BrushCACHE + oldbrushpath,true);
                    ischange = false;
                    return;
                }
            }
            // An edited image is loaded from the changed-image folder instead of the original.
            if (changedbrushpath!=null)
            {
                ischange = true;
                StartbrushToggle.isOn = PublicAttribute.isOpenErasureTriggle;
                Debug.Log("存档加载被改变的图片数据给RawImage");
                LoadCacheBrushTexture(changedbrushpath);
                ischange = false;
                return;
            }
        }
        // Erasing off: the size goes back to the default 50, matching GetBrushStates.
        if (PublicAttribute.isOpenErasureTriggle==false)
        {
            Debug.Log("擦出开关关闭");
            StartbrushToggle.isOn = false;
            brushInputField.text = "50";
            brushSlider.value = 50;
        }

    }

    /// <summary>
    /// 用于新建场景，画刷面板的初始化状态
    /// </summary>
    public void SetDefTwoLeftPanelDataForNewBuildScene()
    {
        Debug.Log("新建场景  擦除重置功能");
        GetBrushStates();
    }

    /// <summary>
    /// 点击保存执行的方法
    /// </summary>
    void Savebrush()
    {
        saveBursh.onClick.AddListener(() =>
        {
            SaveFaillyBrushTexForCache(true);
        });
    }

    /// <summary>
    /// 将被修改过的图片缓存到新的文件夹中
    /// </summary>
    /// <param name="savepath"></param>
    void SaveFaillyBrushTexForCache( bool savepath)
    {
        if (savepath)
        {
            SetTwoDBrushMask(false);
            eraseMask.SetImageState(false);
            SetBrushPanelColor(false);
            saveBursh.gameObject.SetActive(false);
            brushToggle.isOn = false;
            eraseMask.isEndEraser = true;
        }
     
        // Count - 1 needs at least one snapshot; an empty colorList throws here.
        nowColor = eraseMask.colorList[eraseMask.colorList.Count - 1];
        // The timestamped name goes in a static field so the scene save can record which edited
        // image belongs to it.
        TwoDBrushControl.changedbrushpath = "nowBrushTexture_" + TimeStamp.GetTimeStame() + ".png";
        // Sized from the current texture, so SetPixels needs exactly width times height colours,
        // for example 2,073,600 for 1920x1080.
        Texture2D mask = new Texture2D(twoDTopRawImage.GetComponent<RawImage>().mainTexture.width, twoDTopRawImage.GetComponent<RawImage>().mainTexture.height, TextureFormat.RGBA32, false);
        mask.SetPixels(eraseMask.colorList[eraseMask.colorList.Count - 1], 0);
        mask.GetPixels();
        // Apply uploads the pixels before the coroutine encodes and saves them.
        mask.Apply();
        ///主要先保持几个图片的旧路径和缓存该图片到新的路径
        StartCoroutine(controller.twoDBrushControl.SaveBrushImg(mask, TwoDBrushControl.changedbrushpath));
        // Puts the operating mode back to no selection once the save is queued.
        PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
    }
   /// <summary>
   /// 设置画刷大小的滑动条
   /// </summary>
    void SetBrushSize()
    {
        brushSlider.onValueChanged.AddListener(delegate (float value)
        {
            controller.twoDBrushControl.BrushSliderSet(value, brushInputField, eraseMask, eraseMask.cursorTexture.transform);
        });
        brushNumUpbtn.onClick.AddListener(() => {
            RectTransform brushscale = controller.view.hintCanvas.transform.Find("TwoDBrushDotFormat").GetComponent<RectTransform>();
            brushscale.localScale += new Vector3(0.05f, 0.05f, 0);
            int brushNum = controller.twoDBrushControl.SetBrushNum(1);
            brushInputField.text = brushNum.ToString();
            brushSlider.value = brushNum;
            // Integer division: sizes 50 to 54 all give brushSize 10, and 55 gives 11.
            eraseMask.brushSize = brushNum / 5;
        });
        brushNumDownbtn.onClick.AddListener(() => {
            RectTransform brushscale = controller.view.hintCanvas.transform.Find("TwoDBrushDotFormat").GetComponent<RectTransform>();
            brushscale.localScale -= new Vector3(0.05f, 0.05f, 0);
            int brushNum = controller.twoDBrushControl.SetBrushNum(-1);
           
            brushInputField.text = brushNum.ToString();
            brushSlider.value = brushNum;
            eraseMask.brushSize = brushNum / 5;
        });
    }

    public void SetBrushChangeImageSize()
    {
    }

    /// <summary>
    /// 设置背景透明度
    /// </summary>
    /// <param name="isopen"></param>
    public void SetBrushPanelColor(bool isopen)
    {
        if (isopen)
        {
            controller.view.twoDBrushPanel.twoDTopRawImage.GetComponent<RawImage>().color = new Color32(45, 45, 45, 138);

        }
        else
        {
            controller.view.twoDBrushPanel.twoDTopRawImage.GetComponent<RawImage>().color =new Color32(255, 255, 255, 255);

        }
    }

    /// <summary>
    /// 启用或者关闭屏蔽操作界面
    /// </summary>
    /// <param name="ison"></param>
    private void SetTwoDBrushMask(bool ison)
    {
        Debug.Log("关闭遮罩");
        controller.view.popupWindow.transform.Find("TwoDBrushMask").gameObject.SetActive(ison);
    }

    /// <summary>
    /// 设置画刷状态
    /// </summary>
    void SetBrushStates()
    {

        brushToggle.onValueChanged.AddListener(delegate (bool value) {
            if (value)
            {
                SetTwoDBrushMask(true);
                twoDTopRawImage.gameObject.SetActive(true);
                PublicAttribute.isOpenBrushTriggle = true;
                Debug.Log("关闭人物调整");
                PublicAttribute.mOperatingType = EnumController.OperatingType.BrushMode;
                eraseMask.isEndEraser = false;
                eraseMask.StartWorkForBrush();
                eraseMask.brushModelDlag = true;
                twoDTopRawImage.GetComponent<RawImage>().raycastTarget = true;
                SetBrushPanelColor(true);
                saveBursh.gameObject.SetActive(true);
                controller.allItemControl.EnabledOutline(controller.allItemControl.SelectItemGo, false, true);
            }
            if (!value)
            {
                SetBrushPanelColor(false);
                saveBursh.gameObject.SetActive(false);
                eraseMask.SetImageState(false);
                SetTwoDBrushMask(false);
                PublicAttribute.isOpenBrushTriggle = false;
                eraseMask.isEndEraser = true;
                // Saves with false, because the UI teardown has already been done just above.
                SaveFaillyBrushTexForCache(false);
                twoDTopRawImage.GetComponent<RawImage>().raycastTarget = false;
            }
        } );
    }

    /// <summary>
    /// In 2D, Space or Esc leaves brush mode; setting brushToggle.isOn to false runs its
    /// off-handler, which also saves the image.
    /// </summary>
    void Update()
    {
        if (PublicAttribute.mDimension==EnumController.Dimension.TWO)
        {
            if (controller.inputControl.SpaceKey||controller.inputControl.Esc)
            {
                if (brushToggle.isOn)
                {
                    eraseMask.SetImageState(false);
                    Debug.Log("空格回车退出擦除模式");
                    brushToggle.isOn = false;
                    PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
                    SetTwoDBrushMask(false);
                }

            }
        }

    }

    /// <summary>
    /// 设置添加背景属性按钮状态
    /// </summary>
   
    void SetStartbrushToggle()
    {
        SetStartBrushTroggleState(PublicAttribute.IsDredgeVip);
        Startbrush();
        lockBtn.onClick.AddListener(() => {
            controller.personalCenter.DredgeUpdateVip(controller.SetFunctionText(4));
        });
        
    }
    /// <summary>
    /// 设置添加背景属性按钮状态
    /// </summary>
    /// <param name="isvip"></param>
    public void SetStartBrushTroggleState(bool isvip)
    {
        if (!StartbrushToggle)
        {
            StartbrushToggle = transform.Find("IsErasure").GetComponent<Toggle>();
        }
        StartbrushToggle.interactable = isvip;
        StartbrushToggle.transform.Find("OpenSuoBg").gameObject.SetActive(!isvip);
    }
    /// <summary>
    /// 加载背景属性Toggle可点击
    /// </summary>
    public void SetNowBrushTroggleProperty()
    {
        StartbrushToggle.transform.Find("OpenSuoBg").gameObject.SetActive(false);
        StartbrushToggle.interactable = true;
    }

    /// <summary>
    /// 启动擦除板
    /// </summary>
    void Startbrush()
    {
        StartbrushToggle.onValueChanged.AddListener(delegate (bool value) {
            if (value)
            {
                //二维导入图片后
                nowGameObg = controller.allItemControl.SelectItemGo;
                eraseMask.brushModelDlag = false;
                PublicAttribute.mOperatingType = EnumController.OperatingType.BrushMode;
                // Passes ischange, so a toggle switched on during scene loading does not reload
                // the cached background.
                ShowBrushModle(ischange);
            }
            if (!value)
            {
                SetTwoDBrushMask(false);
                PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
                ShutDownBrushMode();
            }
        });
    }

    /// <summary>
    /// 打开擦除模式
    /// </summary>
    private void ShowBrushModle( bool path)
    {
        
        Debug.Log("擦出按钮监听事件，打开擦除模式"+path);
        PublicAttribute.isOpenErasureTriggle = true;
        brushToggle.isOn = false;
        //二维下才会显示擦出板
        if (IsSaveBackground())
        {
            // Renders the board through the main camera while erasing; ShutDownBrushMode puts it
            // back to overlay.
            controller.view.BrushCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            controller.view.BrushCanvas.GetComponent<Canvas>().worldCamera = Camera.main;
            twoDTopRawImage.gameObject.SetActive(true);
            if (!path)
            {
                Debug.Log("单纯的打开擦除按钮加载图片");
                LoadPicture(Constant.BrushCACHE+TwoDBrushControl.brushpath, path);
                saveBursh.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.Log("无背景 关闭擦出");
            PublicAttribute.isOpenErasureTriggle = false;
            twoDTopRawImage.gameObject.SetActive(false);
            StartbrushToggle.isOn = PublicAttribute.isOpenErasureTriggle;
            controller.view.hintCanvas.ToastPanelAction("请先导入背景！！！");
        }
        
    }

    /// <summary>
    /// 关闭擦除模式
    /// </summary>
    private void ShutDownBrushMode()
    {
        Debug.Log("关闭擦除模式");
        PublicAttribute.isOpenErasureTriggle = false;
        twoDTopRawImage.GetComponent<RawImage>().texture = null;
        twoDTopRawImage.gameObject.SetActive(false);
        saveBursh.gameObject.SetActive(false);
        brushSet.SetActive(false);
        controller.view.BrushCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
    }

    /// <summary>
    /// 删除擦除板存档时候的原文件背景
    /// </summary>
    /// <param name="changedbrushpath"></param>
    void DeletChangedTex(string changedbrushpath)
    {
        string abspath = "file:///" + Constant.BrushChANGECACHE + changedbrushpath;
        if (string.IsNullOrEmpty(abspath))
        {
            Debug.Log("缓存不存在该擦除板背景");
            return;
        }
        if (!FileUtils.IsFolderExist(Constant.BrushChANGECACHE))
        {
            Debug.Log("缓存不存在该擦除板背景");
            return;
        }

        if (File.Exists(abspath))
        {
            Debug.Log("删除存档文件");
            File.Delete(abspath);
        }
        Debug.Log("file:///" + Constant.BrushChANGECACHE + changedbrushpath + "删出完成");

    }

    /// <summary>
    /// 有背景 ：True
    /// 无背景 ：False
    /// </summary>
    /// <returns></returns>
    public bool IsSaveBackground()
    {
        Transform mBackground = GameObject.Find("ObjectPool").transform;
        if (mBackground.childCount > 0)
        {
            for (int i = 0; i < mBackground.childCount; i++)
            {
                if (mBackground.GetChild(i).name == "Background")
                {
                    if (mBackground.GetChild(i).gameObject.activeInHierarchy)
                    {
                        Debug.Log("有背景");
                        return true;
                    }
                }
            }

        }
        Debug.Log("无背景");
        return false;
    }
   /// <summary>
   /// 判断是否可以截屏
   /// </summary>
   /// <returns></returns>
    public bool IsCanTakePicture()
    {
        if (saveBursh!=null&&saveBursh.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 加载一张图片到RawImage
    /// </summary>
    /// <param name="bgpath"></param>
    /// <param name="path"></param>
    public void LoadPicture(string bgpath, bool path=true)
    {
        if (string.IsNullOrEmpty(bgpath))
        {
            Debug.Log("缓存不存在该擦除板背景");
            return;
        }
        string abspath = "file:///" + bgpath;
        ToolsCommon.DelayedTimeForBrush(0,delegate () {
            StartCoroutine(FileUtils.loadPicture(abspath, delegate (Sprite sprite) {
                GameObject.Find("ObjectPool/Background").GetComponent<SpriteRenderer>().sprite = sprite;
                twoDTopRawImage.GetComponent<RawImage>().texture = sprite.texture;
                twoDTopRawImage.GetComponent<RawImage>().SetNativeSize();
                Vector2 nowimageSize = twoDTopRawImage.GetComponent<RectTransform>().rect.size;
                Vector2 sreensize = controller.view.areaTrans.GetComponent<RectTransform>().rect.size;
                float width = sreensize.x;
                float height = sreensize.y;
                Debug.Log("SetNativeSize真实大小为" + nowimageSize);
                Debug.Log("屏幕宽:" + width + "屏幕高：" + height);
                // Stretches to fill the area on each axis; for example, a 1024x512 image in a
                // 1920x1080 area gets a scale of (1.875, 2.109, 1).
                Vector3 sets = new Vector3(Mathf.Abs(width / nowimageSize.x), Mathf.Abs(height / nowimageSize.y), 1);
                twoDTopRawImage.GetComponent<RectTransform>().localScale = sets;
                Debug.Log("当前缩放" + twoDTopRawImage.GetComponent<RectTransform>().localScale);
                twoDTopRawImage.gameObject.SetActive(true);
                eraseMask.StartWork();
                saveBursh.gameObject.SetActive(true);
                if (!path)
                {
                    saveBursh.gameObject.SetActive(false);
                }
                SetBrushPanelColor(true);
                brushSet.SetActive(true);
            }));
        });
        // Activated at once, before the delayed load finishes; the callback activates it again
        // when the texture is set.
        twoDTopRawImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// 加载缓存文件中的图片
    /// </summary>
    /// <param name="chanagebrushpath"></param>
    public void LoadCacheBrushTexture(string chanagebrushpath)
    {
        if (string.IsNullOrEmpty(chanagebrushpath))
        {
            Debug.Log("缓存不存在该擦除板背景");
            return;
        }
        string abspath = "file:///" + Constant.BrushChANGECACHE + chanagebrushpath;
        Debug.Log(abspath);
        ToolsCommon.DelayedTimeForBrush(0, delegate () {
            StartCoroutine(FileUtils.loadPicture(abspath, delegate (Sprite sprite) {
                Debug.Log("加载被改变的图片");
                SetChangedBrushTex(sprite);
            }));
        });
        twoDTopRawImage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Uses the same stretch-to-fill scaling as LoadPicture, but starts the EraseMask before the
    /// texture is assigned.
    /// </summary>
    void SetChangedBrushTex(Sprite sprite)
    {
        eraseMask.StartWork();
        twoDTopRawImage.GetComponent<RawImage>().texture = sprite.texture;
        twoDTopRawImage.GetComponent<RawImage>().SetNativeSize();
        Vector2 nowimageSize = twoDTopRawImage.GetComponent<RectTransform>().rect.size;
        Vector2 sreensize = controller.view.areaTrans.GetComponent<RectTransform>().rect.size;
        float width = sreensize.x;
        float height = sreensize.y;
        Debug.Log("SetNativeSize真实大小为" + nowimageSize);
        Debug.Log("屏幕宽:" + width + "屏幕高：" + height);
        Vector3 sets = new Vector3(Mathf.Abs(width / nowimageSize.x), Mathf.Abs(height / nowimageSize.y), 1);
        twoDTopRawImage.GetComponent<RectTransform>().localScale = sets;
        Debug.Log("当前缩放" + twoDTopRawImage.GetComponent<RectTransform>().localScale);
        twoDTopRawImage.gameObject.SetActive(true);
        saveBursh.gameObject.SetActive(false);
        SetBrushPanelColor(false);
        brushSet.SetActive(true);
    }




}
