/*
 * Drives the 2D background-picture editor: it finds its buttons, size slider, orientation dropdown
 * and the two background frames (horizontal and vertical), and passes nearly every action to
 * controller.twoDPictureControl together with those references. The static
 * PublicAttribute.changeScope flag selects the orientation (false horizontal, true vertical). Each
 * method that places or sizes a picture branches on that flag, and the dropdown listener is the
 * place in this panel that sets it. Opening the panel fills the picture list and adopts the
 * scene's active background; closing it destroys the list and resets the frames through SetStatus.
 * Saving captures the framed picture in a coroutine, sends it to the storyboard database or back
 * to the background, caches it for the brush panel and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Stopwatch = System.Diagnostics.Stopwatch;
using SynlitecImageFilter;
using EnumType = EnumController;
using LitJson;

namespace MVCS
{
    /// <summary>
    /// Panel whose wiring happens in the UIPanel overrides InitViews and InitListener, while Awake,
    /// OnEnable, OnDisable and FixedUpdate handle lifecycle work.
    /// </summary>
    public class TwoDPicturePanel : UIPanel
    {
        #region 参数监听
        private Button btnEditPic;
        private GameObject editWrapper;
        /// <summary>
        /// Of the fields in this region, only btnEditPic and editWrapper are assigned or read in
        /// this class.
        /// </summary>
        private Button btnFont;
        private Button btnBGEdit;
        private Button btnGraffiti;
        private GameObject fontView;
        private GameObject bgEditView;
        private GameObject graffitiView;

        #endregion

        /// <summary>
        /// Shared ControllerManager singleton, assigned in Awake; InitViews already reads
        /// controller.view, so Awake must run first.
        /// </summary>
        private ControllerManager controller;

        /// <summary>
        /// The four images and four lines that SetImgColor paints opaque black and GetImgColor
        /// paints translucent black and light gray.
        /// </summary>
        public Image Img1, Img2, Img3, Img4;
        public GameObject line1, line2, line3, line4;

        /// <summary>
        /// Slider change per Up/Down press; Up passes +0.5 and Down passes -0.5 to OnSizeChange.
        /// </summary>
        public const float stepValue = 0.5f;
        /// <summary>
        /// maxSize and minSize become the slider's range in InitViews, so the background scale
        /// stays between 0.1 and 5, starting at 1.
        /// </summary>
        private float maxSize = 5;
        private float minSize = 0.1f;

        //General
        private Button btn_Up;
        private Button btn_Down;
        private Button btn_Refresh;
        private Button btn_Save;
        private Button btn_Cancel;
        private Button btn_Import;

        //Horizontal BG
        private Image img_Holder;
        private Image img_Background_1;
        [HideInInspector]
        public Image img_Background_0;
        private Image img_Picture;
        /// <summary>
        /// Drag-and-size component on the horizontal background image; verpictureDrag is the
        /// matching component on the vertical one.
        /// </summary>
        private PictureDrag2Size pictureDrag;
        private Transform mLimitHolder;

        //Vertical BG
        [HideInInspector]
        public Image verimg_Background_0;
        private Image verticalBoxHolder;
        private Image verimg_Picture;
        private Transform ver_mLimitHolder;

        //Slider 
        private Slider slider_Size;

        private PictureDrag2Size verpictureDrag;

        private PictureListFuncPanel funcPanel;

        /// <summary>
        /// Passed to OnSavePictureClick and set to null by ClosePanel.
        /// </summary>
        private Action<Sprite, string> callback;

        /// <summary>
        /// List container for picture items; every child except the pictureItemGo template is
        /// destroyed in OnDisable.
        /// </summary>
        private Transform mContentTrans;
        private GameObject pictureItemGo;

        public Transform bgPos;

        private Dropdown dropdown;
        /// <summary>
        /// FixedUpdate compares this with "ImageBGSet", the tag InitViews gives both background
        /// images.
        /// </summary>
        public static string bgtags;
        private void Awake()
        {
            funcPanel = transform.Find("BG/Scroll View_Asset/FuncPanel").GetComponent<PictureListFuncPanel>();
            mContentTrans = transform.Find("BG/Scroll View_Asset/Viewport/Content");
            // The template item stays in the list hidden, and the same object is handed to
            // GetUserData and LoadShowpicture.
            pictureItemGo = mContentTrans.Find("Btn_PictureItem").gameObject;
            pictureItemGo.Hide();
            controller = Singleton<ControllerManager>.Instance;
            bgPos = controller.view.mCameraPartent.transform;

        }

        /// <summary>
        /// The condition groups as (bgtags is "ImageBGSet" and the horizontal image has a sprite)
        /// or (the vertical image has a sprite). The vertical case therefore triggers without the
        /// tag check, and SetImageSize then runs on every physics step for the frame the
        /// orientation flag selects.
        /// </summary>
        private void FixedUpdate()
        {
            //在首次加载背景图的时候动态调节原始大小和缩放的比例差
            if (((bgtags == "ImageBGSet") && ((img_Background_0.GetComponent<Image>().sprite != null)) || ((verimg_Background_0.GetComponent<Image>().sprite != null))))
            {
                if (!PublicAttribute.changeScope)
                {
                    controller.twoDBGControl.SetImageSize(img_Background_0.transform);
                }
                if (PublicAttribute.changeScope)
                {
                    controller.twoDBGControl.SetImageSize(verimg_Background_0.transform);
                }
            }
        }
        /// <summary>
        /// 设置材质颜色
        /// </summary>
        public void SetImgColor()
        {
            // All eight elements become fully opaque black.
            line1.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            line2.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            line3.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            line4.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            Img1.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            Img2.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            Img3.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            Img4.GetComponent<Image>().color = new Color32(0, 0, 0, 255);
        }
        /// <summary>
        /// 获取材质颜色
        /// </summary>
        public void GetImgColor()
        {
            // Lines turn light gray (201,201,201) and the images turn black at alpha 70, a faded
            // look; OnEnable and the vertical dropdown branch apply it.
            line1.GetComponent<Image>().color = new Color32(201, 201, 201, 255);
            line2.GetComponent<Image>().color = new Color32(201, 201, 201, 255);
            line3.GetComponent<Image>().color = new Color32(201, 201, 201, 255);
            line4.GetComponent<Image>().color = new Color32(201, 201, 201, 255);
            Img1.GetComponent<Image>().color = new Color32(0, 0, 0, 70);
            Img2.GetComponent<Image>().color = new Color32(0, 0, 0, 70);
            Img3.GetComponent<Image>().color = new Color32(0, 0, 0, 70);
            Img4.GetComponent<Image>().color = new Color32(0, 0, 0, 70);
        }
        private void OnEnable()
        {
            Debug.Log("2dOnEnable");
            this.gameObject.SetActive(true);
            GetImgColor();
            // Gives the list container and the template to GetUserData. OnDisable destroys the
            // list each time, so it is built again on every opening.
            controller.twoDPictureControl.GetUserData(mContentTrans, pictureItemGo);

            funcPanel.gameObject.Hide();

            PublicAttribute.isOpenBGPanel = true;
            PublicAttribute.isSearch = true;
            dropdown = transform.Find("Dropdown").GetComponent<Dropdown>();

            // Setting dropdown.value fires the dropdown listener when the value changes. That
            // resets the frame and clears the other orientation's sprite before SetBackground
            // applies the scene background.
            if (!PublicAttribute.changeScope)
            {
                dropdown.value = 0;

                Sprite sprite = IsGetBackground();
                if (sprite != null)
                {
                    SetBackground(null, sprite);
                }
            }
            if(PublicAttribute.changeScope)
            {
                dropdown.value = 1;

                // IsGetBackground returns null when no active "Background" object exists, and the
                // frame is then left as the dropdown listener set it.
                Sprite sprite = IsGetBackground();

                if (sprite != null)
                {
                    SetBackground(null,sprite);
                }
            }
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        private void OnDisable()
        {
            funcPanel.gameObject.Hide();
            // Unity's Destroy takes effect at the end of the frame, so childCount and the indices
            // stay stable while this loop runs.
            for (int i = 0; i < mContentTrans.childCount; i++)
            {
                GameObject child = mContentTrans.GetChild(i).gameObject;
                if (child != pictureItemGo)
                {
                    Destroy(child);
                }
            }
            // Hands every frame reference to SetStatus with false and white, so the controller can
            // reset the slider and images before the next opening.
            controller.twoDPictureControl.SetStatus(false, Color.white, slider_Size, img_Picture, verimg_Picture, img_Holder, img_Background_0, verimg_Background_0);
            PublicAttribute.isOpenBGPanel = false;
            PublicAttribute.isSearch = false;
        }

        /// <summary>
        /// 初始化视图
        /// </summary>
        protected override void InitViews()
        {
            btn_Up = transform.Find("BG/Btn_Up").GetComponent<Button>();
            btn_Down = transform.Find("BG/Btn_Down").GetComponent<Button>();
            btn_Refresh = transform.Find("BG/Btn_Refresh").GetComponent<Button>();
            btn_Save = transform.Find("BG/Btn_Sure").GetComponent<Button>();
            btn_Cancel = transform.Find("BG/Btn_Cancel").GetComponent<Button>();
            btn_Import = transform.Find("Btn_Import").GetComponent<Button>();


            img_Holder = transform.Find("BG/Holder/BoxHolder").GetComponent<Image>();
            // Both orientation frames have the same child names (Img_Background_0, Img_Picture,
            // LimitHolder) under different holders; the horizontal one alone also has
            // Img_Background_1.
            img_Background_0 = img_Holder.transform.Find("Img_Background_0").GetComponent<Image>();
            img_Background_1 = img_Holder.transform.Find("Img_Background_1").GetComponent<Image>();
            img_Picture = img_Holder.transform.Find("Img_Picture").GetComponent<Image>();

            //转竖屏
            verticalBoxHolder = transform.Find("BG/Holder/VerticalBoxHolder").GetComponent<Image>();
            verimg_Background_0 = verticalBoxHolder.transform.Find("Img_Background_0").GetComponent<Image>();
            verimg_Picture = verticalBoxHolder.transform.Find("Img_Picture").GetComponent<Image>();
            ver_mLimitHolder = transform.Find("BG/Holder/VerticalBoxHolder/LimitHolder");
            slider_Size = transform.Find("BG/Slider").GetComponent<Slider>();

            mLimitHolder = transform.Find("BG/Holder/BoxHolder/LimitHolder");

            pictureDrag = img_Background_0.GetComponent<PictureDrag2Size>();

            verpictureDrag = verimg_Background_0.GetComponent<PictureDrag2Size>();

            dropdown = transform.Find("Dropdown").GetComponent<Dropdown>();

            slider_Size.maxValue = maxSize;
            slider_Size.minValue = minSize;
            // Setting the range before the value keeps 1 inside 0.1–5.
            slider_Size.value = 1;

            // The tag that FixedUpdate's check of bgtags relies on.
            img_Background_0.gameObject.tag = "ImageBGSet";
            verimg_Background_0.gameObject.tag = "ImageBGSet";

            btnEditPic = transform.Find("Btn_EditPic").GetComponent<Button>();
            // The whiteboard, which the popup's EditPic opens too.
            editWrapper = controller.view.GetComponentInChildren<DrawMgr>(true).gameObject;


        }
        /// <summary>
        /// 添加点击事件
        /// </summary>
        protected override void InitListener()
        {
            btn_Up.onClick.AddListener(() =>
            {
                // Up and Down differ only in the sign of stepValue; the controller receives both
                // orientations' images and drag components and acts on whichever applies.
                controller.twoDPictureControl.OnSizeChange(slider_Size, stepValue, img_Background_0, verimg_Background_0, pictureDrag, verpictureDrag);
            });
            btn_Down.onClick.AddListener(() =>
            {
                controller.twoDPictureControl.OnSizeChange(slider_Size, -stepValue, img_Background_0, verimg_Background_0, pictureDrag, verpictureDrag);
            });
            btn_Refresh.onClick.AddListener(() =>
            {
                // Reset hands the slider, both drag components and both limit holders to
                // OnResetClick.
                controller.twoDPictureControl.OnResetClick(slider_Size, pictureDrag, verpictureDrag, mLimitHolder, ver_mLimitHolder);
            });
            btn_Save.onClick.AddListener(() =>
            {
                // An empty name (no picture) aborts before any screenshot is taken.
                string name = controller.twoDPictureControl.OnSavePictureClick(img_Background_0, verimg_Background_0, img_Picture, callback);
                if(string.IsNullOrEmpty(name))
                {
                    Debug.Log("获取不到图片名称");
                    return;
                }
                Debug.Log(name);
                // The capture takes both picture rects with the chosen name, and the lambda runs
                // when the coroutine delivers the result sprite, which may be null.
                StartCoroutine(controller.twoDPictureControl.ShotScreenCoroutine(
                    img_Picture.transform as RectTransform, verimg_Picture.transform as RectTransform
                    , name, (Sprite desSprite) =>
                         {
                             if(desSprite != null)
                             {
                                Debug.Log("保存图片" + desSprite.name);
                             }
                             else
                             {
                                Debug.Log("无图片");
                            }
                             // In the storyboard case the picture is stored in the database by
                             // name, and ImportPicInit runs inside SaveImportSigPictureDB's
                             // callback with the saved bean.
                             if (PublicAttribute.isStoryBoardPanel)
                             {
                                 desSprite = null;
                                 if (null != desSprite)
                                 {
                                     return;
                                 }
                                 controller.mode.SaveImportSigPictureDB(name, (DB_SigPictrureBean bean) =>
                                 {
                                     controller.controllerCommon.ImportPicInit(name, bean);
                                 });
                             }
                             else
                             {
                                controller.twoDPictureControl.ReturnPanelShowBG(desSprite, name);
                            }
                             // The storyboard branch sets desSprite to null, so this brush-cache
                             // step runs only when the picture went back to the background and the
                             // capture produced a sprite.
                             if (desSprite != null)
                             {
                                 // The brush file name joins "BrushTexture_", the timestamp and
                                 // ".jpg". The same static path is the cache target here and the
                                 // load source below.
                                 TwoDBrushControl.brushpath = "BrushTexture_" + TimeStamp.GetTimeStame() + ".jpg";
                                 Debug.Log(TwoDBrushControl.brushpath);
                                 StartCoroutine(controller.twoDBrushControl.SaveNowBGForBruseCache(Constant.BGPANELCACHE + name, TwoDBrushControl.brushpath));
                                 if (controller.view.twoDBrushPanel.StartbrushToggle.isOn)
                                 {
                                     controller.view.twoDBrushPanel.LoadPicture(Constant.BrushCACHE + TwoDBrushControl.brushpath,true);
                                 }
                             }
                             // Closing and clearing the operating type happen after the capture
                             // result, whichever branch was taken.
                             ClosePanel();
                             PublicAttribute.mOperatingType = EnumType.OperatingType.Unsetectitem;
                             controller.allItemControl.nowOperatingType = EnumType.OperatingType.Unsetectitem;
                         }));
            });
            btn_Cancel.onClick.AddListener(() =>
            {
                ClosePanel();
                // ClosePanel already hides the panel and clears the callback, and the operating
                // type resets just as it does after a save.
                gameObject.Hide();
                PublicAttribute.mOperatingType = EnumType.OperatingType.Unsetectitem;
                controller.allItemControl.nowOperatingType = EnumType.OperatingType.Unsetectitem;
            });
            //UpDown
            slider_Size.onValueChanged.AddListener((value) =>
            {
                // Every slider change, from the user, the Up/Down buttons or code such as
                // SetBackground, resizes through SetBGSize.
                controller.twoDPictureControl.SetBGSize(value, pictureDrag, verpictureDrag, mLimitHolder, ver_mLimitHolder);
            });
            btn_Import.onClick.AddListener(() =>
            {
                // Import gives the controller the list container, opens the import panel, then
                // passes this panel and all frame references to LoadShowpicture.
                controller.twoDPictureControl.GetTrans(mContentTrans);
                controller.twoDPictureControl.openImportPanelCallback();
                controller.twoDPictureControl.LoadShowpicture(this, img_Background_0, verimg_Background_0, slider_Size, pictureDrag, verpictureDrag, mLimitHolder, ver_mLimitHolder, img_Picture, verimg_Picture, img_Holder, mContentTrans, pictureItemGo);
            });
            dropdown.onValueChanged.AddListener((value) =>
            {
                // Value 0 is horizontal and 1 is vertical. Each branch shows its own holder, hides
                // the other, clears the other orientation's sprite, sets changeScope, and resets
                // scale, a fixed size and position before disabling the Image until a sprite is
                // set.
                if (value == 0)
                {
                    Debug.Log("显示横幅");
                    this.img_Holder.gameObject.SetActive(true);
                    this.verticalBoxHolder.gameObject.SetActive(false);
                    this.verimg_Background_0.GetComponent<Image>().sprite = null;
                    
                    PublicAttribute.changeScope = false;
                    img_Background_0.GetComponent<RectTransform>().localScale = Vector3.one;
                    img_Background_0.GetComponent<RectTransform>().sizeDelta = new Vector2(737, 362.28f);
                    img_Background_0.GetComponent<PictureDrag2Size>().ResetPosition(img_Background_0.rectTransform);
                    img_Background_0.GetComponent<Image>().enabled = false;
                }
                if (value == 1)
                {
                    Debug.Log("显示竖幅");
                    this.img_Background_0.GetComponent<Image>().sprite = null;

                    // The faded colors are applied when switching to vertical; the horizontal
                    // branch leaves the colors unchanged.
                    GetImgColor();

                    this.img_Holder.gameObject.SetActive(false);
                    this.verticalBoxHolder.gameObject.SetActive(true);
                    verimg_Background_0.GetComponent<RectTransform>().localScale = Vector3.one;
                    verimg_Background_0.GetComponent<RectTransform>().sizeDelta = new Vector2(333, 360.5f);
                    verimg_Background_0.GetComponent<PictureDrag2Size>().ResetPosition(verimg_Background_0.rectTransform);

                    PublicAttribute.changeScope = true;

                    verimg_Background_0.GetComponent<Image>().enabled =false;
                }
            });

            btnEditPic.onClick.AddListener(() =>
            {
                editWrapper.Show();
            });
        }

        /// <summary>
        /// 关闭画板（上一级画板）
        /// </summary>
        public void ClosePanel()
        {
            // Drops the callback before hiding, so a later open does not reuse it; the left
            // panel's mask is removed too.
            if (null != callback)
            {
                callback = null;
            }
            controller.view.leftPanel.SetLeftPanleMask(false);
            gameObject.Hide();
        }

        public void SetBackgrounds(PictureItem pictureItem, Sprite sprite)
        {
            // Routes the whole placement to the controller, unlike SetBackground below, which
            // places the sprite in this panel.
            controller.twoDPictureControl.SetBackground(pictureItem, sprite, img_Background_0, verimg_Background_0, verimg_Background_0, slider_Size, pictureDrag, verpictureDrag, mLimitHolder, ver_mLimitHolder, img_Picture, verimg_Picture, img_Holder);
        }

        public void ShowFuncPanel(PictureItem item)
        {
            funcPanel.Show(item);
        }
        /// <summary>
        /// 设置背景
        /// </summary>
        /// <param name="pictureItem"></param>
        public void SetBackground(PictureItem pictureItem, Sprite sprite)
        {
            Debug.Log("设置背景");
            // The selected item, which may be null when the sprite came from the scene or a cache
            // file, is stored on the controller before onSelectCallback receives all frame
            // references.
            controller.twoDPictureControl.selectPictureItem = pictureItem;
            controller.twoDPictureControl.onSelectCallback(slider_Size, pictureDrag, verpictureDrag, mLimitHolder, ver_mLimitHolder, img_Picture, verimg_Picture, img_Holder, img_Background_0, verimg_Background_0);
            if (!PublicAttribute.changeScope)
            {
                // The sprite is shown at its native pixel size, centered with a pivot of 0.5 and a
                // 2.5 upward offset, and unscaled. Scaling then comes from the slider.
                img_Background_0.sprite = sprite;
                img_Background_0.SetNativeSize();
                img_Background_0.gameObject.GetComponent<RectTransform>().localPosition = Vector3.zero;
                img_Background_0.GetComponent<RectTransform>().localScale = Vector3.one;
                img_Background_0.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2.5f, 0);

                img_Background_0.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            }

            if (PublicAttribute.changeScope)
            {
                Debug.Log("竖屏设置背景图片");
                verimg_Background_0.sprite = sprite;
                verimg_Background_0.SetNativeSize();
                verimg_Background_0.gameObject.GetComponent<RectTransform>().localPosition = Vector3.zero;
                verimg_Background_0.GetComponent<RectTransform>().localScale = Vector3.one;

                verimg_Background_0.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2.5f, 0);
                verimg_Background_0.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            }


            // Putting the slider back to 1 fires SetBGSize when the value changes, keeping the
            // drag component's scale in step with the reset transform.
            slider_Size.value = 1;
        }


        /// <summary>
        /// 判断是否获取背景
        /// </summary>
        /// <returns></returns>
        public Sprite IsGetBackground()
        {
            // Returns the sprite of the first child of "ObjectPool" that is named "Background" and
            // active itself. Inactive children with that name are skipped, and null means none
            // matched.
            Transform parent = GameObject.Find("ObjectPool").transform;
            if (parent.childCount > 0)
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    if (parent.GetChild(i).name == "Background" && parent.GetChild(i).gameObject.activeSelf)
                    {
                        return parent.GetChild(i).GetComponent<SpriteRenderer>().sprite;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 加载背板缓存图
        /// </summary>
        public void LoadPicture(string bgpath)
        {
            if (string.IsNullOrEmpty(bgpath))
            {
                Debug.Log("缓存不存在该背景板");
                return;
            }
            string url = "file:///" + bgpath;
            Debug.Log(url);
            StartCoroutine(FileUtils.loadPicture(url, (Sprite sprite) =>
            {
                Debug.Log("从缓存加载的图片给背景板");
                // As in OnEnable, the dropdown is set to the current orientation first so the
                // frame is reset, then a non-null sprite is placed; a null sprite only resets the
                // frame.
                if (!PublicAttribute.changeScope)
                {
                    dropdown.value = 0;
                    if (sprite != null)
                    {
                        SetBackground(null, sprite);
                    }
                }
                if (PublicAttribute.changeScope)
                {
                    dropdown.value = 1;
                    if (sprite != null)
                    {
                        SetBackground(null, sprite);
                    }
                }
            }));
        }

    }
}
