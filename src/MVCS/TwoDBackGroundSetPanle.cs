/*
 * Lets the user place and frame a background image for the 2D drawing board, in a horizontal
 * layout under BoxHolder or a vertical layout under VerticalBoxHolder, chosen by
 * PublicAttribute.changeScope. OnEnable locates the images, shows the matching holder and passes
 * the active background image to twoDBGControl.InitBGPanel. InitListener wires the buttons.
 * Confirming captures the framed region through ShotScreenBG, hands the resulting sprite to active
 * ObjectPool backgrounds and starts a brush-cache copy. FixedUpdate keeps sizing the background
 * while a sprite is present, and OnDisable resets both layouts and clears the open flags.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MVCS
{
    public class TwoDBackGroundSetPanle : UIPanel
    {
        /// <summary>
        /// Taken from the ControllerManager singleton in OnEnable, and used by the listeners and
        /// FixedUpdate after that.
        /// </summary>
        private ControllerManager controller;

        private Button but_Sure;

        private Button but_Cancel;

        /// <summary>
        /// The child named "mask", found in Awake and switched on or off only through
        /// IsOpenRightPanel.
        /// </summary>
        private GameObject rightPanelmask;

        private Image img_Background;

        /// <summary>
        /// Although public, it is replaced by a Find on every OnEnable, so any value set in the
        /// inspector is overwritten.
        /// </summary>
        public Image ver_img_Background;

        private Image img_Picture;

        public Image ver_img_Picture;
        /// <summary>
        /// The four lines and the title frame the vertical layout; boxholder and verticalboxholider
        /// are the two layout roots that OnEnable switches between.
        /// </summary>
        public GameObject line1, line2, line3, line4, title, boxholder, verticalboxholider;

        /// <summary>
        /// The rectangle that is captured in the vertical layout, in the same way that img_Picture
        /// is captured in the horizontal one.
        /// </summary>
        private Image ver_bgrange;
        /// <summary>
        /// Static, so every instance shares it; FixedUpdate compares it with the tag that OnEnable
        /// gives both background images.
        /// </summary>
        public static string tags = "";
        /// <summary>
        /// Shows the vertical frame: the lines become opaque light gray (201,201,201) and the title
        /// appears. OnEnable calls it only in the vertical layout.
        /// </summary>
        public void SetColor()
        {
            line1.gameObject.GetComponent<Image>().color = new Color32(201, 201, 201, 255);
            line2.gameObject.GetComponent<Image>().color = new Color32(201, 201, 201, 255);
            line3.gameObject.GetComponent<Image>().color = new Color32(201, 201, 201, 255);
            line4.gameObject.GetComponent<Image>().color = new Color32(201, 201, 201, 255);
            title.SetActive(true);
        }
        /// <summary>
        /// Hides the vertical frame by making each line fully transparent (alpha 0) and
        /// deactivating the title. The vertical confirm path calls it just before the capture
        /// starts.
        /// </summary>
        public void GetColor()
        {
            line1.gameObject.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
            line2.gameObject.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
            line3.gameObject.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
            line4.gameObject.GetComponent<Image>().color = new Color32(0, 0, 0, 0);
            title.SetActive(false);
        }
        private void Awake()
        {
            rightPanelmask = transform.Find("mask").gameObject;
        }

        #region 保存背景图设置子物体
        /// <summary>
        /// Gives the captured sprite and its file name to every direct child of ObjectPool that is
        /// named "Background" and is active itself. If ObjectPool is missing, or a match has no
        /// BGObject, the exception is swallowed, and children handled before the failure keep the
        /// new sprite.
        /// </summary>
        public void IsSaveBackground(Sprite desSprite, string shotPath)
        {
            try
            {
                Transform parentObject = GameObject.Find("ObjectPool").transform;
                if (parentObject.childCount > 0)
                {
                    for (int i = 0; i < parentObject.childCount; i++)
                    {
                        if (parentObject.GetChild(i).name == "Background" && parentObject.GetChild(i).gameObject.activeSelf)
                        {
                            parentObject.GetChild(i).GetComponent<BGObject>().SetBGSprite(desSprite, shotPath);
                        }
                    }
                }
            }
            catch (System.Exception)
            {

            }
        }
        #endregion

        protected override void InitListener()
        {
            but_Sure.onClick.AddListener(() =>
            {
                // One timestamped name per click, used both as the capture file name and to build
                // the source path for the brush cache below.
                TwoDBGControl.spritePath = TimeStamp.GetTimeStame() + ".jpg";
                if (!PublicAttribute.changeScope)
                {
                    // The horizontal layout crops the current background sprite to img_Picture's
                    // rect; the callback receives the cropped sprite.
                    StartCoroutine(controller.twoDBGControl.ShotScreenBG(img_Background.GetComponent<Image>().sprite, img_Picture.transform as RectTransform, TwoDBGControl.spritePath, (Sprite desSprite) =>
                    {
                        #region 保存背景图为子物体
                        IsSaveBackground(desSprite, TwoDBGControl.spritePath);
                        #endregion
                        //重新覆盖画板的历史数据
                        Debug.Log("从背景板设置当前画板缓存");
                        // The brush cache copy gets its own timestamped name, which is separate
                        // from the capture name.
                        TwoDBrushControl.brushpath = "BrushTexture_" + TimeStamp.GetTimeStame() + ".jpg";
                        //截取背景板快照保存到画板缓存区
                        StartCoroutine(controller.twoDBrushControl.SaveNowBGForBruseCache(Constant.CATCHPATH_CAPTURE + TwoDBGControl.spritePath, TwoDBrushControl.brushpath));
                        // The brush panel's LoadPicture is called right after
                        // SaveNowBGForBruseCache is started, not after that coroutine has
                        // finished.
                        if (controller.view.twoDBrushPanel.StartbrushToggle.isOn)
                        {
                            controller.view.twoDBrushPanel.LoadPicture(Constant.BrushCACHE + TwoDBrushControl.brushpath, true);
                        }
                    }));
                }

                if (PublicAttribute.changeScope)
                {
                    // Hides the vertical frame lines and title before this capture starts.
                    GetColor();
                    // The vertical layout crops to ver_bgrange instead of img_Picture; the
                    // callback steps are the same as in the horizontal branch.
                    StartCoroutine(controller.twoDBGControl.ShotScreenBG(ver_img_Background.GetComponent<Image>().sprite, ver_bgrange.transform as RectTransform, TwoDBGControl.spritePath, (Sprite desSprite) =>
                    {
                        #region 保存背景图为子物体
                        IsSaveBackground(desSprite, TwoDBGControl.spritePath);
                        #endregion
                        Debug.Log("从背景板设置当前画板缓存");

                        TwoDBrushControl.brushpath = "BrushTexture_" + TimeStamp.GetTimeStame() + ".jpg";
                        StartCoroutine(controller.twoDBrushControl.SaveNowBGForBruseCache(Constant.CATCHPATH_CAPTURE + TwoDBGControl.spritePath, TwoDBrushControl.brushpath));
                        if (controller.view.twoDBrushPanel.StartbrushToggle.isOn)
                        {
                            controller.view.twoDBrushPanel.LoadPicture(Constant.BrushCACHE + TwoDBrushControl.brushpath, true);
                        }
                    }));
                }
                // Set right after the captures are started, not inside their callbacks, so it does
                // not wait for the capture to finish.
                PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
                controller.allItemControl.nowOperatingType = EnumController.OperatingType.Unsetectitem;
            });
            but_Cancel.onClick.AddListener(() =>
            {
                // Lets the background control cancel first, then closes the masks and hides this
                // panel.
                controller.twoDBGControl.OnClickCancel();
                OnClickCancel();
                PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
                controller.allItemControl.nowOperatingType = EnumController.OperatingType.Unsetectitem;
            });
            btn_Refresh.onClick.AddListener(() =>
             {
                 // Refresh acts only on the background image of the active layout.
                 if (!PublicAttribute.changeScope) {
                     controller.twoDBGControl.OnClickRefresh(img_Background);
                 }
                 if (PublicAttribute.changeScope) {
                     controller.twoDBGControl.OnClickRefresh(ver_img_Background);
                 }
             });

        }
        //重置背景图片
        private void SetBGImageNow1()
        {
            // Puts scale, position and pivot back to the default values that OnDisable also uses.
            img_Background.GetComponent<RectTransform>().localScale = Vector3.one;
            img_Background.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2.5f, 0);
            img_Background.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            Debug.Log("重置");
        }
        /// <summary>
        /// Removes the left panel mask, deactivates the right-side mask and hides this panel;
        /// OnClickSure does the same steps.
        /// </summary>
        private void OnClickCancel()
        {
            controller.view.leftPanel.SetLeftPanleMask(false);
            IsOpenRightPanel(false);
            gameObject.Hide();
        }

        public void OnClickSure()
        {
            controller.view.leftPanel.SetLeftPanleMask(false);
            IsOpenRightPanel(false);
            gameObject.Hide();
        }

        private void OnEnable()
        {
            controller = Singleton<ControllerManager>.Instance;
            Debug.Log(PublicAttribute.changeScope);
            // Exactly one of the two layout roots is left active, and SetColor runs only for the
            // vertical one.
            if (!PublicAttribute.changeScope)
            {
                Debug.Log("打开");
                boxholder.gameObject.SetActive(true);
                verticalboxholider.gameObject.SetActive(false);
            }
            if (PublicAttribute.changeScope)
            {
                boxholder.gameObject.SetActive(false);
                verticalboxholider.gameObject.SetActive(true);
                SetColor();
            }

            // Both layouts' images are looked up on every enable, whatever the layout, so
            // OnDisable and FixedUpdate can reach both of them.
            img_Holder = transform.Find("BoxHolder").GetComponent<Image>();

            img_Background = img_Holder.transform.Find("Img_Background").GetComponent<Image>();
            //横画布
            ver_img_Background = transform.Find("VerticalBoxHolder/Img_Background_0").GetComponent<Image>();
            // This tag is the same string that FixedUpdate compares with tags.
            ver_img_Background.gameObject.tag = "ImageBGSet";
            ver_img_Background.enabled = true;

            ver_bgrange = transform.Find("VerticalBoxHolder/Img_Background_1").GetComponent<Image>();

            img_Background.gameObject.tag = "ImageBGSet";
            img_Background.enabled = true;

            // Only the background of the active layout is given to InitBGPanel.
            if (PublicAttribute.changeScope)
            {
                //画质变暗处理
                controller.twoDBGControl.InitBGPanel(ver_img_Background);
            }
            if (!PublicAttribute.changeScope)
            {
                controller.twoDBGControl.InitBGPanel(img_Background);
            }
            //背景板打开状态
            PublicAttribute.isOpenBGPanel = true;


            // Set to true while the panel is open; OnDisable sets it back to false.
            PublicAttribute.isSearch = true;
        }

        /// <summary>
        /// Resets both backgrounds regardless of layout, so this relies on OnEnable having found
        /// both images.
        /// </summary>
        private void OnDisable()
        {
            //设置关闭重置
            img_Background.GetComponent<RectTransform>().localScale = Vector3.one;
            img_Background.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2.5f, 0);
            img_Background.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            //设置关闭重置
            ver_img_Background.GetComponent<RectTransform>().localScale = Vector3.one;
            ver_img_Background.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 2.5f, 0);
            ver_img_Background.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            //背景板默认状态
            PublicAttribute.isOpenBGPanel = false;

            PublicAttribute.isSearch = false;
        }
        /// <summary>
        /// Reads img_Holder, which is assigned only in OnEnable, so this needs OnEnable to have run
        /// first.
        /// </summary>
        protected override void InitViews()
        {
            IsOpenRightPanel(true);
            mLimitHolder = transform.Find("BoxHolder/LimitHolder");
            btn_Refresh = transform.Find("Panel/Btn_Refresh").GetComponent<Button>();
            but_Cancel = transform.Find("Btn_Cancel").GetComponent<Button>();

            but_Sure = transform.Find("Btn_Sure").GetComponent<Button>();

            img_Picture = img_Holder.transform.Find("Img_Picture").GetComponent<Image>();

            //横版TwoDBGPanel--VerticalBoxHolder--Img_Picture 横画板
            ver_img_Picture = transform.Find("VerticalBoxHolder/Img_Picture").GetComponent<Image>();
        }
        public void IsOpenRightPanel(bool isOpen)
        {
            rightPanelmask.SetActive(isOpen);
        }
        private void FixedUpdate()
        {
            // Because && binds tighter than ||, this is true when tags matches and the horizontal
            // sprite is set, or whenever the vertical sprite is set. For example, with tags "" and
            // a vertical sprite it still resizes, and the layout then picks which image is sized.
            if (tags == "ImageBGSet" && img_Background.GetComponent<Image>().sprite != null || ver_img_Background.GetComponent<Image>().sprite != null)
            {
                if (!PublicAttribute.changeScope)
                {
                    controller.twoDBGControl.SetImageSize(img_Background.transform);
                }
                if (PublicAttribute.changeScope)
                {
                    controller.twoDBGControl.SetImageSize(ver_img_Background.transform);
                }
            }

        }
        //直接把图片赋值给背景图
        public void SetSprite(Sprite sprite)
        {
            Debug.Log("从快照加载的图片给背景板");
            // Assigns the sprite directly to the background image of the active layout, with no
            // resizing.
            if (!PublicAttribute.changeScope)
            {
                img_Background.GetComponent<Image>().sprite = sprite;
            }
            if (PublicAttribute.changeScope)
            {
                ver_img_Background.GetComponent<Image>().sprite = sprite;
            }
        }
        //从缓存中把背景图片加载而来
        public void LoadPicture(string bgpath)
        {
            //检查该地址是否存在bg，如果存在则加载为背景图片
            if (string.IsNullOrEmpty(bgpath))
            {
                //如果不存在则不做任何处理
                Debug.Log("缓存不存在该背景板");
                // A null or empty path returns without loading and leaves the current sprite
                // unchanged.
                return;
            }
            string path = "file:///" + bgpath;
            Debug.Log(path);
            // Loading is asynchronous, so the layout is checked when the sprite arrives, not when
            // LoadPicture is called.
            StartCoroutine(FileUtils.loadPicture(path, (Sprite sprite) =>
            {
                Debug.Log("从缓存加载的图片给背景板");
                if (!PublicAttribute.changeScope)
                {
                    img_Background.GetComponent<Image>().sprite = sprite;
                }
                else
                {
                    ver_img_Background.GetComponent<Image>().sprite = sprite;
                    // Only the vertical image is resized to the sprite's pixel size; the
                    // horizontal one keeps its current rect.
                    ver_img_Background.SetNativeSize();
                }

            }));
        }

        /// <summary>
        /// Found under "BoxHolder" in OnEnable; img_Background and img_Picture are looked up
        /// beneath it.
        /// </summary>
        private Image img_Holder;

        private Transform mLimitHolder;

        private Button btn_Refresh;
    }
}
