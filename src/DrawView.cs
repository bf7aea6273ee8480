/*
 * Runs an image editor with four exclusive modes: move and zoom, background cutout, graffiti and
 * text. Buttons, the size slider and pointer enter and exit events all go through SetOptionType,
 * which turns every tool off and then enables only the chosen one. init must run first: it finds
 * the scene objects, registers listeners and installs the DrawMgr enable, disable and update
 * callbacks, and the update callback handles Escape, wheel zoom and the custom cursor each frame.
 * A background can come from a local file, a list item or saved data, and picUrl records the one
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MVCS;

public class DrawView : MonoBehaviour
{

    [SerializeField] Button btnTranslateScale;//平移缩放
    [SerializeField] Button btnImportPic;//导入图片
    [SerializeField] Button btnEditText;//编辑文字
    [SerializeField] Button btnEditBG;//编辑背景
    [SerializeField] Button btnGraffiti;//涂鸦
    [SerializeField] Button btnOK;
    [SerializeField] Button btnCancel;
    [SerializeField] Button btnRefresh;//重置
    [SerializeField] Button BtnUp;
    [SerializeField] Button BtnDown;

    [SerializeField] Slider sliderPicSize;
    [SerializeField] Slider sliderBGEditSize;
    [SerializeField] RawImage imgBackground;
    [SerializeField] GameObject editTextWrapper;
    [SerializeField] GameObject graffitiWrapper;
    [SerializeField] GameObject editBGWrapper;
    [SerializeField] Transform bgWrapperTrans;
    //功能脚本
    [SerializeField] DrawText drawText;//添加文本
    [SerializeField] GraffitiSettingView graffitiSettingView;
    [SerializeField] ChangeTexturePixel changeTexturePixel;
    [SerializeField] PictureDrag2Size pictureDrag2Size;//平移和缩放图片

    /// <summary>
    /// Size given to the custom cursor on every mode change, 28 by 28 units.
    /// </summary>
    private Vector2 cursorSize = new Vector2(28, 28);
    private DrawMgr _drawMgr;
    private RectTransform contentRectTrans;
    /// <summary>
    /// Hidden template for list items; clones are added beside it, and the disable callback
    /// destroys every other child of the content.
    /// </summary>
    private GameObject pictureItemGo;
    /// <summary>
    /// Path of the background now shown; a click on a list item with the same path does nothing.
    /// </summary>
    private string picUrl;

    [SerializeField] Image imgCursor;
    [SerializeField] Sprite spriteMove;
    [SerializeField] Sprite spriteBrush;
    [SerializeField] Sprite spriteEarser;
    [SerializeField] Sprite spriteBGEarser;
    [SerializeField] Sprite spriteNormalBtn;
    [SerializeField] Sprite spriteClickBtn;
    [SerializeField] UITriggerEvent painterTriggerEvent;
    [SerializeField] UITriggerEvent bgEditTriggerEvent;
    [SerializeField] VisibleEvent visibleEvent;

    private OptionType optionType;//当前的操作类型
    /// <summary>
    /// True while the pointer is over the background image; set by its UITriggerEvent.
    /// </summary>
    private bool enterView;

    public enum OptionType
    {
        TranslateAndScale,//平移图片
        BackgroundEdit,//背景编辑
        Graffiti,//涂鸦
        TextEdit,//文本
    }

    /// <summary>
    /// initView must come before initListener, because the listeners attach to fields that initView
    /// fills. optionType is set directly rather than through SetOptionType, so only
    /// pictureDrag2Size is switched on here and the other tools keep their existing enabled state.
    /// </summary>
    public void init(DrawMgr drawMgr)
    {
        _drawMgr = drawMgr;
        optionType = OptionType.TranslateAndScale;
        initView();
        initListener();
        ScreenShotPainter.instance.Init();
        pictureDrag2Size.enabled = true;
        //可以缩放和平移
        drawMgr.onEnableDelegate = delegate
        {
            // Each time the view is shown, position and scale are reset before DrawMgr refills the
            // picture list.
            imgBackground.rectTransform.anchoredPosition = Vector2.zero;
            imgBackground.rectTransform.localScale = Vector3.one;
            //加载成定制或者店铺绘画图片
            _drawMgr.LoadPicData(contentRectTrans, pictureItemGo);
        };

        drawMgr.onDisableDelegate = delegate
        {
            //清空上一次图片路径
            picUrl = string.Empty;
            // Object.Destroy takes effect at the end of the frame, so childCount and the indexes
            // stay stable during this loop and only the template survives.
            for (int i = 0; i < contentRectTrans.childCount; i++)
            {
                var child = contentRectTrans.GetChild(i).gameObject;
                if (child != pictureItemGo)
                {
                    GameObject.Destroy(child);
                }
            }
            drawText.OnResetView();
            imgBackground.texture = null;
            imgBackground.enabled = false;
            graffitiSettingView.OnResetView();
            // Returns to move mode; the same-mode toggle in SetOptionType never applies to
            // TranslateAndScale, so this always resets the tools.
            SetOptionType(OptionType.TranslateAndScale);
            SetImgCursor(false, Vector2.zero);
        };

        drawMgr.onUpdateDelegate = delegate
        {
            // Escape leaves any tool and returns to move mode.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SetOptionType(OptionType.TranslateAndScale);
            }
           
            //这里的情况包含所有绘画操作，在绘画操作下所有鼠标都在当前窗口操作 当前窗口中显示选中的模式鼠标。
            if (optionType == OptionType.TranslateAndScale)
            {
                if (enterView){
                    // The raw wheel value is added to the slider, whose onValueChanged rescales
                    // the board: an axis value of 0.1 takes scale 1 to 1.1, clamped to the
                    // slider's range.
                    var scrollValue = Input.GetAxisRaw("Mouse ScrollWheel");
                    if (scrollValue != 0)
                    {
                        sliderPicSize.value += scrollValue;
                    }
                }
                SetImgCursor(enterView,new Vector2(0.5f, 0.5f), spriteMove);
            }
            else if (optionType == OptionType.Graffiti)
            {

                if (enterView)
                {
                    // The brush or eraser cursor shows only while the painter is enabled, and the
                    // painter is paused while the pointer is over the painter panel, so the system
                    // cursor returns there.
                    var isEarser = ScreenShotPainter.instance.eraserFlag;
                    var isEnable = ScreenShotPainter.instance.IsEnable;
                    SetImgCursor(isEnable, Vector2.zero, isEarser ? spriteEarser : spriteBrush);
                }else
                {
                    SetImgCursor(false, Vector2.zero);
                }
                
            }
            else if (optionType == OptionType.TextEdit)
            {
                // Text mode follows drawText.enterTextView instead of enterView.
                SetImgCursor(drawText.enterTextView, new Vector2(0.5f, 0.5f), spriteMove);
            }
            else if (optionType == OptionType.BackgroundEdit)
            {
                if (enterView)
                {
                    SetImgCursor(changeTexturePixel.IsEnable, new Vector2(0.5f, 0.5f), spriteBGEarser);
                }
                else
                {
                    SetImgCursor(false, Vector2.zero);
                }
            }
            else
            {
                SetImgCursor(false, Vector2.zero);
            }
        };


        // The background image must carry a UITriggerEvent, or GetComponent returns null and these
        // calls throw.
        UITriggerEvent triggetEvent = imgBackground.GetComponent<UITriggerEvent>();
        triggetEvent.onEnter.AddListener(delegate {
            enterView = true;
        });
        triggetEvent.onExit.AddListener(delegate {
            enterView = false;
        });

        // Entering the painter panel pauses painting and leaving resumes it; the mode check stops
        // this from turning the painter on in other modes.
        painterTriggerEvent.onEnter.AddListener(delegate { 
            if(optionType == OptionType.Graffiti){
                ScreenShotPainter.instance.IsEnable = false;
            }
        });
        painterTriggerEvent.onExit.AddListener(delegate {
            if (optionType == OptionType.Graffiti)
            {
                ScreenShotPainter.instance.IsEnable = true;
            }
        });
        // Does the same for the cutout tool while the pointer is over the background edit panel.
        bgEditTriggerEvent.onEnter.AddListener(delegate {
            if (optionType == OptionType.BackgroundEdit)
            {
                changeTexturePixel.IsEnable = false;
            }
        });
        bgEditTriggerEvent.onExit.AddListener(delegate {
            if (optionType == OptionType.BackgroundEdit)
            {
                changeTexturePixel.IsEnable = true;
            }
        });
    }

    /// <summary>
    /// Finds controls by fixed hierarchy paths and overwrites any values set in the inspector; if
    /// an object is renamed, Find returns null and the next call throws.
    /// </summary>
    private void initView()
    {
        Transform btnWrapper = transform.Find("EditorPic");
        btnTranslateScale = btnWrapper.Find("BtnTranslateScale").GetComponent<Button>();
        btnImportPic = btnWrapper.Find("BtnImportPic").GetComponent<Button>();
        btnEditText = btnWrapper.Find("BtnFont").GetComponent<Button>();
        btnGraffiti = btnWrapper.Find("BtnGraffiti").GetComponent<Button>();
        btnEditBG = btnWrapper.Find("BtnBGEdit").GetComponent<Button>();

        Transform centerTrans = transform.Find("FuncWrapper");
        editTextWrapper = centerTrans.Find("TextHolder").gameObject;
        graffitiWrapper = centerTrans.Find("Painter").gameObject;
        editBGWrapper = centerTrans.Find("BGEditHolder").gameObject;

        Transform widgetTrans = transform.Find("UIWidget");
        BtnUp = widgetTrans.Find("BtnUp").GetComponent<Button>();
        BtnDown = widgetTrans.Find("BtnDown").GetComponent<Button>();
        btnOK = widgetTrans.Find("BtnSure").GetComponent<Button>();
        btnCancel = widgetTrans.Find("BtnCancel").GetComponent<Button>();
        btnRefresh = widgetTrans.Find("BtnRefresh").GetComponent<Button>();
        sliderPicSize = widgetTrans.Find("Slider").GetComponent<Slider>();

        //获取DrawText 和DrawGraffiti
        Transform targetTrans = transform.Find("Holder/BoxHolder/ImgWrapper/Img_Background_0");
        drawText = targetTrans.Find("DrawText").GetComponent<DrawText>();
        graffitiSettingView = targetTrans.Find("PaintView").GetComponent<GraffitiSettingView>();
        changeTexturePixel = targetTrans.GetComponent<ChangeTexturePixel>();
        pictureDrag2Size = targetTrans.GetComponent<PictureDrag2Size>();
        imgBackground = targetTrans.GetComponent<RawImage>();
        // The parent of the background is the object that OnSizeChange scales.
        bgWrapperTrans = targetTrans.parent;
        //获取滑动列表对象
        contentRectTrans = transform.Find("Scroll View_Asset/Viewport/Content") as RectTransform;
        pictureItemGo = contentRectTrans.Find("Btn_PictureItem").gameObject;
        // The template stays hidden; GeneratePictureItem shows each clone.
        pictureItemGo.Hide();

        //提示框经过时 状态
        visibleEvent.OnVisibleEvent.AddListener(delegate(bool visible)
        {
            // Each time the panel becomes visible, the background edit slider is reset to 20.
            if (visible)
            {
                sliderBGEditSize.value = 20;
            }
        });
    }

    private void initListener()
    {
        //获取本地图片
        btnImportPic.onClick.AddListener(delegate
        {
            SetOptionType(OptionType.TranslateAndScale);
            ToolUtils.OpenImageFile(delegate(string resUrl)
            {
                Debug.Log(resUrl);
                if (string.IsNullOrEmpty(resUrl))
                {
                    return;
                }

                // The path is stored before the image loads, so the row is written even if the
                // load fails.
                Singleton<ControllerManager>.Instance.sqliteHelper.InsertPictureData(resUrl);

                Singleton<ControllerManager>.Instance.imageLoader.LoadRawImageTexture(resUrl, imgBackground, delegate(int status)
                {
                    // Only status 200 counts as a successful load; any other status leaves the
                    // previous edits and list untouched.
                    if (status != 200)
                    {
                        return;
                    }
                    // A new background clears the cutout, the graffiti and the text so that none
                    // carry over.
                    changeTexturePixel.OnResetView();
                    ScreenShotPainter.instance.OnResetTexture();
                    drawText.OnResetView();
                    imgBackground.enabled = true;
                    var picGo = _drawMgr.GeneratePictureItem(contentRectTrans, pictureItemGo);
                    // Puts the new item second in the list, right after the first child.
                    picGo.transform.SetSiblingIndex(1);
                    DB_UserDataPicture data = new DB_UserDataPicture();
                    data.source_path = resUrl;
                    Singleton<ControllerManager>.Instance.sqliteHelper.SelectLastPictureData(ref data);
                    Image img = picGo.GetComponent<Image>();
                    // The thumbnail of the list item is built from the texture that was just
                    // loaded.
                    img.sprite = ToolUtils.CreateSprite(imgBackground.mainTexture as Texture2D);
                    // Setting the slider to 1 resets the board scale through OnSizeChange.
                    sliderPicSize.value = 1;
                    picUrl = resUrl;
                });
            });
        });
        //缩放和平移
        btnTranslateScale.onClick.AddListener(delegate { 
            
        });
        //编辑文字
        btnEditText.onClick.AddListener(delegate { 
            SetOptionType(OptionType.TextEdit);
        });
        //编辑涂鸦
        btnGraffiti.onClick.AddListener(delegate
        {
            SetOptionType(OptionType.Graffiti);
        });
        //编辑背景(抠图)
        btnEditBG.onClick.AddListener(delegate
        {
            SetOptionType(OptionType.BackgroundEdit);
        });
        btnOK.onClick.AddListener(delegate {
            // With no background loaded there is nothing to save, so the view just closes.
            if (imgBackground.texture == null)
            {
                base.gameObject.Hide();
                return;
            }
            // Gathers the cutout background, the graffiti layer and the text objects, and DrawMgr
            // combines them into the saved picture.
            Texture2D bgTexture = changeTexturePixel.GetBGTexture();//抠图图片
            Texture2D graffitiTexture = ScreenShotPainter.instance.GetGraffitiTexture();//涂鸦图片
            List<GameObject> textList = drawText.GetTextGoList();//获取当前文字列表
            _drawMgr.SavePicture(bgTexture, graffitiTexture, textList);
        });
        btnCancel.onClick.AddListener(delegate
        {
            base.gameObject.Hide();
        });
        BtnUp.onClick.AddListener(delegate
        {
            // Steps the slider by 1; the slider clamps to its range, and onValueChanged applies
            // the new scale.
            sliderPicSize.value--;
        });
        BtnDown.onClick.AddListener(delegate
        {
            sliderPicSize.value++;
        });
        btnRefresh.onClick.AddListener(delegate {
            // Refresh restores scale 1 and centres the image, undoing both zoom and drag.
            sliderPicSize.value = 1;
            imgBackground.rectTransform.anchoredPosition = Vector2.zero;
        });
        //改变图片大小
        sliderPicSize.onValueChanged.AddListener(delegate(float value) {
            OnSizeChange(value);
        });
    }

    //选择对应的操作
    void SetOptionType(OptionType optionType)
    {
        if (optionType != OptionType.TranslateAndScale && this.optionType == optionType){
            //相同模式重复发送 变成缩放模式
            SetOptionType(OptionType.TranslateAndScale);
            return;
        }

        Debug.Log(optionType);
        this.optionType = optionType;

        //初始化所有GameObject的状态和数据.使单一模式
        pictureDrag2Size.enabled = false;
        changeTexturePixel.enabled = false;
        drawText.enabled = false;
        graffitiSettingView.enabled = false;

        drawText.IsEnable = false;
        changeTexturePixel.IsEnable = false;
        ScreenShotPainter.instance.IsEnable = false;

        editTextWrapper.Hide();
        graffitiWrapper.Hide();
        editBGWrapper.Hide();

        btnGraffiti.image.sprite = spriteNormalBtn;
        btnEditBG.image.sprite = spriteNormalBtn;
        btnEditText.image.sprite = spriteNormalBtn;

        // The cursor scale goes back to 1 here, and background edit then sets it to the board
        // scale so the eraser cursor matches the zoom.
        imgCursor.rectTransform.localScale = Vector3.one;
        imgCursor.rectTransform.sizeDelta = cursorSize;

        //点击后看下选择的操作类型 设置UI状态
        if (optionType == OptionType.Graffiti)
        {
            ScreenShotPainter.instance.IsEnable = true;
            graffitiSettingView.enabled = true;
            graffitiWrapper.Show();
            btnGraffiti.image.sprite = spriteClickBtn;
            // The painter is enabled before SwitchOn is called.
            ScreenShotPainter.instance.SwitchOn();
        }
        else if (optionType == OptionType.BackgroundEdit)
        {
            changeTexturePixel.enabled = true;
            changeTexturePixel.IsEnable = true;
            editBGWrapper.Show();
            btnEditBG.image.sprite = spriteClickBtn;
            imgCursor.rectTransform.localScale = bgWrapperTrans.localScale;
        }
        else if (optionType == OptionType.TextEdit)
        {
            drawText.enabled = true;
            drawText.IsEnable = true;
            editTextWrapper.Show();
            btnEditText.image.sprite = spriteClickBtn;
        }
        else if (optionType == OptionType.TranslateAndScale)
        {
            pictureDrag2Size.enabled = true;
            // In move mode only the text flag is set; the DrawText component itself stays
            // disabled.
            drawText.IsEnable = true;
        }
    }

    //改变大小
    public void OnSizeChange(float value)
    {
        float orginScale = bgWrapperTrans.localScale.x;
        orginScale = value;
        Vector3 targetScale = new Vector3(orginScale, orginScale, 1);
        bgWrapperTrans.localScale = targetScale;
        if (optionType == OptionType.BackgroundEdit)
        {
            imgCursor.rectTransform.localScale = targetScale;
        }
        else
        {
            imgCursor.rectTransform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Clones the hidden template into the list, passing false to SetParent so the clone keeps its
    /// local layout values, and loads its thumbnail asynchronously. A click on it loads the URL as
    /// the background unless that URL is already shown.
    /// </summary>
    public GameObject GeneratePictureItem(string url)
    {
        GameObject picGo = GameObject.Instantiate(pictureItemGo);
        picGo.Show();
        picGo.transform.SetParent(contentRectTrans, false);
        //网络背景图处理
        AsyncImageLoader.shareInstance().loadImageCached(this, url, picGo.GetComponent<Image>(), null, null);
        Button picBtn = picGo.GetComponent<Button>();
        picBtn.onClick.AddListener(delegate
        {
            //选择按照 在编辑框绘制对应背景
            if (picUrl == url)
            {
                return;
            }
            // Unlike an import, this callback runs whatever the status; picUrl changes only on
            // 200, so a failed load can be retried with another click.
            Singleton<ControllerManager>.Instance.imageLoader.LoadRawImageTexture(url, imgBackground, delegate(int status)
            {
                imgBackground.enabled = true;
                changeTexturePixel.OnResetView();
                // After its reset the cutout tool is disabled and is turned back on only in
                // background edit mode, so other modes are not affected.
                changeTexturePixel.enabled = false;
                if (optionType == OptionType.BackgroundEdit)
                {
                    changeTexturePixel.enabled = true;
                }
                if (status == 200)
                {
                    picUrl = url;
                }
            });
        });
        return picGo;
    }

    //加载图片和文本数据
    public void LoadPictureData(string bgPath, string graPath, List<DrawTextData> dataList)
    {
        drawText.LoadTextData(dataList);
        ScreenShotPainter.instance.LoadGraffitiData(graPath);
        Singleton<ControllerManager>.Instance.imageLoader.LoadRawImageTexture(bgPath, imgBackground, delegate(int status)
        {
            picUrl = bgPath;
            imgBackground.enabled = true;
        });
    }

    /// <summary>
    /// While the image cursor is shown, the system cursor is hidden. The mouse screen position is
    /// turned into a world point on the cursor's rectangle, with a null camera as for a
    /// screen-space overlay canvas, and the cursor moves only when that conversion succeeds.
    /// </summary>
    private void SetImgCursor(bool isVisible, Vector2 pivot, Sprite sprite = null)
    {
        if (!isVisible)
        {
            Cursor.visible = true;
            imgCursor.gameObject.Hide();
        }
        else
        {
            Cursor.visible = false;
            imgCursor.gameObject.Show();
            imgCursor.rectTransform.pivot = pivot;
            imgCursor.sprite = sprite;
            Vector3 worldPos;
            if(RectTransformUtility.ScreenPointToWorldPointInRectangle(imgCursor.rectTransform, Input.mousePosition, null, out worldPos))
            {
                imgCursor.transform.position = worldPos;
            }
        }
    }
}
