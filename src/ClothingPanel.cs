/*
 * Drives the dressing screen. It finds its widgets by fixed hierarchy paths and routes every
 * button to peopleDessControl on the controller singleton, keeping highlights and visible strips
 * in step. A left button picks a main clothing type and shows that type's strip of top buttons,
 * which narrow the request to a small type; both kinds first call RecycleSearch to leave any
 * search. Search text goes to SearchCloth per keystroke, on the search button or on Return, and
 * hides the main list, while emptying the field restores the starting view. InitViews must run
 * before InitListener, which wires the buttons it found.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClothingPanel : MVCS.UIPanel
{
    /// <summary>
    /// Singleton fetched in Awake; every action on this panel goes through its peopleDessControl.
    /// </summary>
    MVCS.ControllerManager controller;

    [HideInInspector]
    public Transform uiCamera;

    private Button btnSuit, btnHead, btnClothes, btnHand, btnPants, btnFoot, btnOn, btnCancel, btnCollect;

    /// <summary>
    /// Main item list; it is hidden while search results are shown and made visible again when the
    /// search field is emptied.
    /// </summary>
    [HideInInspector]
    public Transform ScrollView;

    [HideInInspector]
    public Transform btnPanel;

    [HideInInspector]
    public Transform btnSearchPanel;

    [HideInInspector]
    public Scrollbar scrollbar;

    //获取左侧Button
    // 0 示西 1 头饰 2 衣服 3 首饰 4 裤子(裙子 长裙 其他) 5 鞋子(袜子)
    public List<Button> LeftButtons = new List<Button>();
    /// <summary>
    /// Left button whose Image child is lit, or null when none is selected; it is set only through
    /// ShowLeftButton.
    /// </summary>
    public Button currentLeftbtn;

    /// <summary>
    /// Last top-strip button highlighted by ShowTopButton. Only this one is cleared on the next
    /// choice, so the strip relies on it being the single lit button.
    /// </summary>
    public Button currentTopbtn;
    public Button btnHairStyle, btnCap, btnMakeup, btnGlasses;
    public Button btnShortSleeve, btnLongSleeve, btnCoat, btnElseClothes;
    public Button btnShorts, btn_Pants, btnLongDress, btnElsePants;
    public Button btnGlove, btnOrnament, btnStageProperty, btnheadOther;
    public Button btnFlats, btnHighShoes, btnSocks, btnfootOther;

    private Transform headPanel, clothesPanel, pantsPanel, handPanel, footPanel;
    /// <summary>
    /// One strip of top buttons per main type except suit, and EnabledClassify shows at most one of
    /// them. The order here (head, clothes, pants, hand, foot) differs from LeftButtons, and
    /// nothing indexes into this list.
    /// </summary>
    private List<Transform> classifyList = new List<Transform>();

    //搜索
    InputField SearchInputField;
    /// <summary>
    /// True once the last mouse press selected the search field; Update uses it to decide what
    /// Return does.
    /// </summary>
    public bool isSearch;
    Button btn_Search;
    public Text TipsText;//搜索匹配物品失败提示文字

    void Awake()
    {
        uiCamera = transform.Find("UICamera");

        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
    }

    void Update()
    {
        // isSearch is recomputed only while the left button is held, so it keeps its value between
        // presses. Clicking the search field sets it, and any later press on another object or on
        // empty space (no selected object) clears it.
        if (Input.GetMouseButton(0))
        {
            GameObject obj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            isSearch = false;
            if (obj)
            {
                if (obj.name == "SearchInputField")
                {
                    isSearch = true;
                }
            }
        }

        // While the search field was the last thing clicked, Return searches with the field text
        // and hides the main list; otherwise Return confirms the outfit.
        if (isSearch)
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                controller.peopleDessControl.SearchCloth(SearchInputField.text);
                ScrollView.gameObject.SetActive(false);
            }
        }
        else if (!isSearch && Input.GetKeyDown(KeyCode.Return))
            controller.peopleDessControl.OnConfirmBtn();

        // Escape cancels in either mode, after the Return handling of the same frame.
        if (Input.GetKeyDown(KeyCode.Escape))
            controller.peopleDessControl.OnCancelBtn();
    }

    /// <summary>
    /// All lookups use fixed paths under the backdrop child. A missing or renamed node makes Find
    /// return null and the chained call throw, so the scene hierarchy must match these names.
    /// </summary>
    protected override void InitViews()
    {
        Transform backdroptrans = transform.Find("backdrop");
        ScrollView = backdroptrans.Find("btnPanel/Scroll View");
        btnPanel = backdroptrans.Find("btnPanel/Scroll View/Viewport/Content");
        btnSearchPanel = backdroptrans.Find("btnPanel/SearchScroll View/Viewport/Content");
        // The scrollbar is taken from the main scroll view, not the search one.
        scrollbar = backdroptrans.Find("btnPanel/Scroll View/Scrollbar Vertical").GetComponent<Scrollbar>();

        //左侧面板
        Transform leftMenttrans = backdroptrans.Find("leftMent");
        btnSuit = leftMenttrans.Find("suit").GetComponent<Button>();
        btnHead = leftMenttrans.Find("head").GetComponent<Button>();
        btnClothes = leftMenttrans.Find("clothes").GetComponent<Button>();
        btnHand = leftMenttrans.Find("hand").GetComponent<Button>();
        btnPants = leftMenttrans.Find("pants").GetComponent<Button>();
        btnFoot = leftMenttrans.Find("foot").GetComponent<Button>();

        //底部menu
        Transform downMenttrans = backdroptrans.Find("downMent");
        btnOn = downMenttrans.Find("btnOn").GetComponent<Button>();
        btnCancel = downMenttrans.Find("btnCancel").GetComponent<Button>();
        btnCollect = downMenttrans.Find("btnCollect").GetComponent<Button>();

        //头饰panel
        headPanel = backdroptrans.Find("upMent/head");
        btnHairStyle = headPanel.Find("btnHairStyle").GetComponent<Button>();
        btnCap = headPanel.Find("btnCap").GetComponent<Button>();
        btnMakeup = headPanel.Find("btnMakeup").GetComponent<Button>();
        btnGlasses = headPanel.Find("btnGlasses").GetComponent<Button>();

        //衣服panel
        clothesPanel = backdroptrans.Find("upMent/clothes");
        btnShortSleeve = clothesPanel.Find("btnShortSleeve").GetComponent<Button>();
        btnLongSleeve = clothesPanel.Find("btnLongSleeve").GetComponent<Button>();
        btnCoat = clothesPanel.Find("btnCoat").GetComponent<Button>();
        btnElseClothes = clothesPanel.Find("btnElseClothes").GetComponent<Button>();

        //裤子panel
        pantsPanel = backdroptrans.Find("upMent/pants");
        btnShorts = pantsPanel.Find("btnShorts").GetComponent<Button>();
        btn_Pants = pantsPanel.Find("btnPants").GetComponent<Button>();
        btnLongDress = pantsPanel.Find("btnLongDress").GetComponent<Button>();
        btnElsePants = pantsPanel.Find("btnElsePants").GetComponent<Button>();

        //手饰panel
        handPanel = backdroptrans.Find("upMent/hand");
        btnGlove = handPanel.Find("btnGlove").GetComponent<Button>();
        btnOrnament = handPanel.Find("btnOrnament").GetComponent<Button>();
        btnStageProperty = handPanel.Find("btnStageProperty").GetComponent<Button>();
        btnheadOther = handPanel.Find("btnheadOther").GetComponent<Button>();

        //脚panel
        footPanel = backdroptrans.Find("upMent/foot");
        btnFlats = footPanel.Find("btnFlats").GetComponent<Button>();
        btnHighShoes = footPanel.Find("btnHighShoes").GetComponent<Button>();
        btnSocks = footPanel.Find("btnSocks").GetComponent<Button>();
        btnfootOther = footPanel.Find("btnfootOther").GetComponent<Button>();

        //搜索
        SearchInputField = backdroptrans.Find("Search/SearchInputField").GetComponent<InputField>();
        btn_Search = backdroptrans.Find("Search/SearchButton").GetComponent<Button>();
        // The tip text sits in the search scroll view, so it belongs to search results; clearing
        // the field hides it again.
        TipsText = backdroptrans.Find("btnPanel/SearchScroll View/TipsText").GetComponent<Text>();

        // This order gives indexes 0 to 5 as btnSuit, btnHead, btnClothes, btnHand, btnPants,
        // btnFoot, matching the index note on LeftButtons; ShowLeftButton clears the Image
        // highlight on each of these.
        LeftButtons.Add(btnSuit);
        LeftButtons.Add(btnHead);
        LeftButtons.Add(btnClothes);
        LeftButtons.Add(btnHand);
        LeftButtons.Add(btnPants);
        LeftButtons.Add(btnFoot);

        // The suit button has no strip here, which is why the suit path passes null to
        // EnabledClassify.
        classifyList.Add(headPanel);
        classifyList.Add(clothesPanel);
        classifyList.Add(pantsPanel);
        classifyList.Add(handPanel);
        classifyList.Add(footPanel);
    }

    protected override void InitListener()
    {
        // Suit leaves search and goes through InitClothingPanelSuit instead of a strip, so no top
        // buttons are shown for it.
        btnSuit.onClick.AddListener(() =>
        {
            //退出搜索
            controller.peopleDessControl.RecycleSearch();
            InitClothingPanelSuit();
        });

        // Each main-type handler follows the same order: leave search, highlight the left button,
        // show its strip, then request all items of that main type. A top-strip highlight from an
        // earlier choice is not cleared here.
        btnHead.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowLeftButton(btnHead);
            EnabledClassify(headPanel);
            controller.peopleDessControl.OnPeoPleDressAll(EnumController.ClothesType.Hair);
        });

        btnClothes.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowLeftButton(btnClothes);
            EnabledClassify(clothesPanel);
            controller.peopleDessControl.OnPeoPleDressAll(EnumController.ClothesType.Cloth);
        });

        btnPants.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowLeftButton(btnPants);
            EnabledClassify(pantsPanel);
            controller.peopleDessControl.OnPeoPleDressAll(EnumController.ClothesType.Pant);
        });

        btnHand.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowLeftButton(btnHand);
            EnabledClassify(handPanel);
            controller.peopleDessControl.OnPeoPleDressAll(EnumController.ClothesType.Jewelry);
        });

        btnFoot.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowLeftButton(btnFoot);
            EnabledClassify(footPanel);
            controller.peopleDessControl.OnPeoPleDressAll(EnumController.ClothesType.Shoes);
        });

        btnOn.onClick.AddListener(() =>
        {
            controller.peopleDessControl.OnConfirmBtn();
        });
        btnCancel.onClick.AddListener(() =>
        {
            controller.peopleDessControl.OnCancelBtn();
            // Cancel also sets the UI camera's field of view to 25, which needs a Camera component
            // on uiCamera.
            uiCamera.GetComponent<Camera>().fieldOfView = 25;
        });
        btnCollect.onClick.AddListener(() =>
        {
        });

        #region 头饰
        // Top-strip handlers leave search, move the top highlight and request items by main type
        // plus small type; the left highlight and the visible strip stay as they are.
        btnHairStyle.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnHairStyle);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Hair, EnumController.SmallType.HairStyle);
        });

        btnCap.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnCap);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Hair, EnumController.SmallType.Cap);
        });

        btnMakeup.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnMakeup);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Hair, EnumController.SmallType.Makeup);
        });

        btnGlasses.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnGlasses);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Hair, EnumController.SmallType.Glasses);
        });
        #endregion 头饰

        #region 衣服
        btnShortSleeve.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnShortSleeve);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Cloth, EnumController.SmallType.ShortSleeve);
        });

        btnLongSleeve.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnLongSleeve);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Cloth, EnumController.SmallType.LongSleeve);
        });

        btnCoat.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnCoat);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Cloth, EnumController.SmallType.Coat);
        });

        btnElseClothes.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnElseClothes);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Cloth, EnumController.SmallType.ElseClothes);

        });
        #endregion

        #region 裤子
        btnShorts.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnShorts);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Pant, EnumController.SmallType.Shorts);

        });

        btn_Pants.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btn_Pants);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Pant, EnumController.SmallType.Pants);
        });

        btnLongDress.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnLongDress);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Pant, EnumController.SmallType.LongDress);
        });

        btnElsePants.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnElsePants);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Pant, EnumController.SmallType.ElsePants);
        });
        #endregion

        #region 首饰
        // Glove, ornament and stage-property items are requested under the Jewelry main type, as
        // they sit on the hand strip.
        btnGlove.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnGlove);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Jewelry, EnumController.SmallType.Glove);
        });

        btnOrnament.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnOrnament);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Jewelry, EnumController.SmallType.Ornament);
        });

        btnStageProperty.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnStageProperty);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Jewelry, EnumController.SmallType.StageProperty);
        });

        btnheadOther.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnheadOther);
        });
        #endregion

        #region 脚
        btnFlats.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnFlats);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Shoes, EnumController.SmallType.Flats);
        });

        btnHighShoes.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnHighShoes);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Shoes, EnumController.SmallType.HighShoes);
        });

        btnSocks.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnSocks);
            controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Shoes, EnumController.SmallType.Socks);
        });

        btnfootOther.onClick.AddListener(() =>
        {
            controller.peopleDessControl.RecycleSearch();
            ShowTopButton(btnfootOther);
        });
        #endregion

        // Same action as pressing Return while the search field is selected in Update.
        btn_Search.onClick.AddListener(() =>
        {
            controller.peopleDessControl.SearchCloth(SearchInputField.text);
            ScrollView.gameObject.SetActive(false);
        });

        // Runs on every edit, so typing searches per keystroke. Entering "ab" calls
        // SearchCloth("a") and then SearchCloth("ab"), and deleting back to "" rebuilds the
        // starting view, shows the main list and hides the tip text.
        SearchInputField.onValueChanged.AddListener((value) =>
        {
            if (string.IsNullOrEmpty(value))
            {
                InitClothingPanel();
                ScrollView.gameObject.SetActive(true);
                TipsText.gameObject.SetActive(false);
            }
            else
            {
                controller.peopleDessControl.SearchCloth(value);
                ScrollView.gameObject.SetActive(false);
            }
        });

        // Leaves the panel in its starting state once the listeners are attached, with no strip
        // shown and no left highlight.
        InitClothingPanel();
    }


    /// <summary>
    /// Starting view: hides every strip, sets the camera site to Player, then calls RecycleJpg,
    /// OnPeopleDress and OnPeoPleAllCloth in that order, and finally clears the left highlight. The
    /// top highlight is left alone.
    /// </summary>
    public void InitClothingPanel()
    {
        EnabledClassify(null);

        controller.peopleDessControl.OnUICameraSite(EnumController.CameraSiteType.Player);

        controller.peopleDessControl.RecycleJpg();
        controller.peopleDessControl.OnPeopleDress();
        controller.peopleDessControl.OnPeoPleAllCloth();

        ShowLeftButton(null);
    }

    /// <summary> 我的模特搜衣服界面 </summary>
    public void InitClothingPanelSuit()
    {
        // Highlights suit first, hides all strips and sets the camera site, then sends the
        // Suit/Suit request before the parameterless OnPeopleDress call.
        ShowLeftButton(btnSuit);

        EnabledClassify(null);

        controller.peopleDessControl.OnUICameraSite(EnumController.CameraSiteType.Player);

        controller.peopleDessControl.OnPeopleDress(EnumController.ClothesType.Suit, EnumController.SmallType.Suit);

        controller.peopleDessControl.OnPeopleDress();
    }

    /// <summary>
    /// Hides every strip, then shows the given one; null leaves all of them hidden. Unity's bool
    /// conversion also treats a destroyed Transform as absent.
    /// </summary>
    void EnabledClassify(Transform panel)
    {
        foreach (var item in classifyList)
            item.gameObject.SetActive(false);
        if (panel)
            panel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the Image child on all six left buttons before lighting the chosen one, so at most
    /// one is lit; each left button needs a direct child named Image. Null only clears them and
    /// leaves currentLeftbtn null.
    /// </summary>
    public void ShowLeftButton(Button button)
    {
        currentLeftbtn = button;

        foreach (Button btn in LeftButtons)
        {
            btn.transform.Find("Image").gameObject.SetActive(false);
        }

        if (button == null)
            return;
        currentLeftbtn.transform.Find("Image").gameObject.SetActive(true);
    }

    /// <summary> 设备当前点击的分类button </summary>
    public void ShowTopButton(Button button)
    {
        // Only the previous button is cleared, not the whole strip. The button must be non-null,
        // since its Image child is lit unconditionally; choosing the same button twice clears it
        // and then lights it again.
        if (currentTopbtn)
            currentTopbtn.transform.Find("Image").gameObject.SetActive(false);
        currentTopbtn = button;
        currentTopbtn.transform.Find("Image").gameObject.SetActive(true);
    }
}
