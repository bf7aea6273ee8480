/*
 * Drives the file menu screen: a left menu whose buttons switch between sub-panels (recent list,
 * open panel, export, new project, template), plus a picker for creating 3D and 2D scenes. Awake
 * caches the view and controller. Start finds every child by hierarchy path in InitViews and only
 * then attaches click handlers in InitListener. Menu highlighting works through parallel lists
 * that share indices (buttons, images, texts), recoloured by BtnDown and its sibling helpers.
 * Scene creation goes through the controller's newScene and ready objects, with a save prompt when
 * a project and scene are already open, and OnEnable and OnDisable toggle
 * PublicAttribute.isreadyPanel and restore the editor panels.
 */
using System.Collections.Generic;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using EnumController;
using System;

public class ReadyPanel : UIPanel
{
    [HideInInspector]
    public ViewManager view;
    /// <summary>
    /// Set in Awake from ControllerManager.Instance, and set again from Instance in
    /// ThreeSceneFirstView.
    /// </summary>
    private ControllerManager controller;
    private StoresManager mNetwork;
    private HttpDownLoad mHttp;
    private Button btnRecently;
    private Button btnNewProject;
    private Button btnNewTemplate;
    private Button btnOpen;
    private Button btnPreserve;
    private Button newScene;
    private Button btnSaveAs;
    [HideInInspector]
    public Button btnExport;
    [HideInInspector]
    public Button btnExport_Suo;
    private Button btnReturn;
    private Button btnLocalFile;
    private Button btnPersonage;
    private Button btnGroup;
    private Transform mRecentlyPanel;
    private Transform mOpenPanel;
    private RectTransform mPanel;
    private Transform mStoryExportPanel;
    public Transform NewProjectPanel;
    public DoubleClikeButton Btn_NewScene;
    private DoubleClikeButton Btn_New2DScene;
    public GameObject mProject2DPanelGo;
    private Transform mProjectScenePanel;
    private Transform mTemplateCreate;
    private GameObject mTooltipPanel;
    private Button btnAddNewScene;
    private Button btn3DScene;
    private Button btnPlanarScene;
    private DoubleClikeButton btn_ProjectPanelNewScene;
    private Button btn_ProjectOutSideButton;
    private Button btn_NewScene;
    private Button btn_ProjectInsideButton;
    private Button btn_ProjectSpecailButtion;
    private Button twoD_CustomSceneBtn;
    private Button twoD_DefauitSceneBtn;
    private Button twoD_SpecialSceneBtn;
    public Transform listModelTrans;
    private Scrollbar listScrollbar;
    private Button btnListUp;
    private Button btnListDown;
    private Button btnListOpen;
    private Transform listModel;
    private GameObject img_ContextGo;
    private InputField mNewProjectPanelInputField;
    public Scrollbar scrollbar;
    private InputField input_PrivateProjectName;
    private GameObject TwoDShowBottompanel;
    private Button button2DCreat;
    private Transform mPrivateSampleProjectTrans;

    /// <summary>
    /// Found on first access and cached. Unity's bool conversion treats a destroyed component as
    /// missing, so in that case the lookup runs again.
    /// </summary>
    public InputField input_ProjectName
    {
        get
        {
            if (!input_PrivateProjectName)
            {
                input_PrivateProjectName = transform.Find("NewProjectPanel/InputField_Project").GetComponent<InputField>();
            }
            return input_PrivateProjectName;
        }
    }

    /// <summary>
    /// Same lazy lookup as input_ProjectName, returning the content root of the 3D scene list.
    /// </summary>
    public Transform mSampleProjectTrans
    {
        get
        {
            if (!mPrivateSampleProjectTrans)
            {
                mPrivateSampleProjectTrans = transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content");
            }
            return mPrivateSampleProjectTrans;
        }
    }

    #region 新建场景面板

    private Image mProjectSceneIntroducePictureOne;

    /// <summary>
    /// These lookups start from transform.parent and include the ReadyPanel name, so they resolve
    /// only while this object sits under that parent with that name.
    /// </summary>
    public Image ProjectSceneIntroducePictureOne
    {
        get
        {
            if (!mProjectSceneIntroducePictureOne)
            {
                mProjectSceneIntroducePictureOne = transform.parent.Find("ReadyPanel/NewProjectPanel/ProjectScenePanel/ProjectSceneIntroducePanel/Content/PictureOne").GetComponent<Image>();
            }
            return mProjectSceneIntroducePictureOne;
        }
    }

    private Image mProjectSceneIntroducePictureTwo;

    public Image ProjectSceneIntroducePictureTwo
    {
        get
        {
            if (!mProjectSceneIntroducePictureTwo)
            {
                mProjectSceneIntroducePictureTwo = transform.parent.Find("ReadyPanel/NewProjectPanel/ProjectScenePanel/ProjectSceneIntroducePanel/Content/PictureTwo").GetComponent<Image>();
            }
            return mProjectSceneIntroducePictureTwo;
        }
    }

    private Image mProjectSceneIntroducePictureThree;

    public Image ProjectSceneIntroducePictureThree
    {
        get
        {
            if (!mProjectSceneIntroducePictureThree)
            {
                mProjectSceneIntroducePictureThree = transform.parent.Find("ReadyPanel/NewProjectPanel/ProjectSceneIntroducePanel/Panel/Content/PictureThree").GetComponent<Image>();
            }
            return mProjectSceneIntroducePictureThree;
        }
    }

    private Text mProjectSceneIntroduceText;

    public Text ProjectSceneIntroduceText
    {
        get
        {
            if (!mProjectSceneIntroduceText)
            {
                mProjectSceneIntroduceText = transform.parent.Find("ReadyPanel/NewProjectPanel/ProjectScenePanel/ProjectSceneIntroducePanel/Content/SceneText").GetComponent<Text>();
            }
            return mProjectSceneIntroduceText;
        }
    }

    /// <summary>
    /// Sibling panel under the parent's NewPanel, found lazily and hidden by HidePanel.
    /// </summary>
    GameObject mScenePanel
    {
        get
        {
            if (!mPrivateScenePanel)
            {
                mPrivateScenePanel = transform.parent.Find("NewPanel/NewScenePanel").gameObject;
            }
            return mPrivateScenePanel;
        }
    }

    private GameObject mPrivateScenePanel;
    private GameObject mPrivateProjectPanel;
    /// <summary>
    /// Found two levels up under hintCanvas, outside this panel's own hierarchy; HidePanel hides it
    /// as well.
    /// </summary>
    GameObject NewProjectPanels
    {
        get
        {
            if (!mPrivateProjectPanel)
            {
                mPrivateProjectPanel = transform.parent.parent.Find("hintCanvas/ProjectPanel").gameObject;
            }
            return mPrivateProjectPanel;
        }
    }

    GameObject BgPanel;
    private Button mBtnProjectCreateEnterScene;

    #endregion


    /// <summary>
    /// Runs before Start, so view and controller are ready when InitViews calls view.HideUIPanel
    /// and view.controller.ready.
    /// </summary>
    private void Awake()
    {
        view = GetComponentInParent<ViewManager>();
        controller = ControllerManager.Instance;
    }

    /// <summary>
    /// InitViews must run first: InitListener adds handlers to buttons that are only assigned
    /// there, and it would hit null references otherwise.
    /// </summary>
    protected override void Start()
    {
         InitViews();
         InitListener();
    }

    /// <summary>
    /// Resolves every child by a fixed hierarchy path and fills the parallel lists used by the
    /// highlight helpers. It then opens the recent-projects view as the starting state and sets
    /// init, so later OnEnable calls run their reset.
    /// </summary>
    protected override void InitViews()
    {
        twoD_CustomSceneBtn = transform.Find("NewProjectPanel/Project2DScenePanel/Scroll View_ProjectList/ChooseScenePanel/ChoosePanel/CustomSceneBtn").GetComponent<Button>();
        twoD_DefauitSceneBtn = transform.Find("NewProjectPanel/Project2DScenePanel/Scroll View_ProjectList/ChooseScenePanel/ChoosePanel/DefauitSceneBtn").GetComponent<Button>();
        twoD_SpecialSceneBtn = transform.Find("NewProjectPanel/Project2DScenePanel/Scroll View_ProjectList/ChooseScenePanel/ChoosePanel/SpecialSceneBtn").GetComponent<Button>();
        // The three 2D category buttons, in the order custom, default, special. Index 0 gets the
        // highlight colour here, and again each time the planar tab is opened.
        twoDSwitchBtnList.Add(twoD_CustomSceneBtn);
        twoDSwitchBtnList.Add(twoD_DefauitSceneBtn);
        twoDSwitchBtnList.Add(twoD_SpecialSceneBtn);
        twoDSwitchBtnList[0].transform.Find("Image").GetComponent<Image>().color = new Color(0.99215686f, 0.81960785f, 0.0f, 1.0f);
        TwoDShowBottompanel = transform.Find("NewProjectPanel/Project2DScenePanel/Project2DSceneIntroducePanel").gameObject;
        button2DCreat = TwoDShowBottompanel.transform.Find("Content/Button").GetComponent<Button>();
        
        

        Transform leftMune = this.transform.Find("leftMune");

        btnRecently = leftMune.Find("recently").GetComponent<Button>();
        btnNewProject = leftMune.Find("new").GetComponent<Button>();
        btnNewTemplate = leftMune.Find("newTemplate").GetComponent<Button>();
        btnOpen = leftMune.Find("open").GetComponent<Button>();
        btnPreserve = leftMune.Find("preserve").GetComponent<Button>();
        newScene = leftMune.Find("newScene").GetComponent<Button>();
        btnSaveAs = leftMune.Find("saveAs").GetComponent<Button>();

        // Assigns btnExport and btnExport_Suo, which must exist before mExportText and the buttons
        // list below read btnExport.
        Init();

        btnReturn = leftMune.Find("return").GetComponent<Button>();

        mRecentlyPanel = this.transform.Find("Scroll View_ListModel");
        mOpenPanel = this.transform.Find("openPanel");
        mPanel = mOpenPanel.Find("panel").GetComponent<RectTransform>();
        btnLocalFile = mPanel.Find("localFile").GetComponent<Button>();
        btnPersonage = mPanel.Find("personage").GetComponent<Button>();
        btnGroup = mPanel.Find("group").GetComponent<Button>();
        mStoryExportPanel = this.transform.Find("StoryExportPanel");

        NewProjectPanel = this.transform.Find("NewProjectPanel");
        mProjectScenePanel = this.transform.Find("NewProjectPanel/ProjectScenePanel");
        mTemplateCreate = this.transform.Find("templateCreate");

        listModel = this.transform.Find("Scroll View_ListModel");
        listModelTrans = listModel.Find("Viewport/Content");
        listScrollbar = listModel.Find("Scrollbar Vertical").GetComponent<Scrollbar>();
        btnListUp = listScrollbar.transform.Find("up").GetComponent<Button>();
        btnListDown = listScrollbar.transform.Find("down").GetComponent<Button>();
        btnListOpen = listModel.Find("open").GetComponent<Button>();

        mTooltipPanel = transform.Find("tooltipPanel").gameObject;

        mNewProjectPanelInputField = transform.Find("NewProjectPanel/InputField_Project").GetComponent<InputField>();

        // Btn_NewScene, btn_ProjectPanelNewScene and btnAddNewScene all resolve to the same child
        // path, typed as DoubleClikeButton or Button.
        Btn_NewScene = transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene").GetComponent<DoubleClikeButton>();
        Btn_New2DScene = transform.Find("NewProjectPanel/Project2DScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene").GetComponent<DoubleClikeButton>();
        mProject2DPanelGo = transform.Find("NewProjectPanel/Project2DScenePanel").gameObject;
        
        btn3DScene = NewProjectPanel.Find("SceneTypeChoose/3DScene").GetComponent<Button>();
        btnPlanarScene = NewProjectPanel.Find("SceneTypeChoose/PlanarScene").GetComponent<Button>();
        btn_ProjectPanelNewScene = transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene").GetComponent<DoubleClikeButton>();
        scrollbar = transform.Find("NewProjectPanel/ProjectScenePanel/Scrollbar Vertical").GetComponent<Scrollbar>();
        SearchinputField = transform.Find("NewProjectPanel/ProjectScenePanel/InputField").GetComponent<InputField>();
        btn_ProjectOutSideButton = transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/OutSideButton").GetComponent<Button>();
        btn_ProjectInsideButton = transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/InSideButton").GetComponent<Button>();
        btn_ProjectSpecailButtion = transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/SpecialButton").GetComponent<Button>();
        // Only the outside and inside buttons go into this list, so ProjectSceneChoose never
        // resets the special button's look.
        mProjectChooseSceneBtns.Add(btn_ProjectOutSideButton);
        mProjectChooseSceneBtns.Add(btn_ProjectInsideButton);
        mStoryBoardGrid = transform.parent.Find("StoryboardPanel/StoryPanelBG/StoryPanel/Panel/Panel/GridPanel");
        // Export label text, greyed or whitened by IsShowTextColor depending on storyboard
        // content.
        mExportText = btnExport.transform.Find("Text").GetComponent<Text>();
        mProjectIntroducePanel = transform.Find("NewProjectPanel/ProjectScenePanel/ProjectSceneIntroducePanel").gameObject;

        // Background sibling under the parent, hidden together with this screen by HidePanel.
        BgPanel = transform.parent.Find("BGPanel").gameObject;

        // panelList is passed, along with the panel to show, to the ready controller's
        // BtnRecently, BtnNew, BtnNewTemplate and BtnExport.
        panelList.Add(mRecentlyPanel.gameObject);
        panelList.Add(mOpenPanel.gameObject);
        panelList.Add(mStoryExportPanel.gameObject);
        panelList.Add(NewProjectPanel.gameObject);
        panelList.Add(mTemplateCreate.gameObject);


        // Order matters, because BtnDown and BtnTextColor address entries by index: 0 recently, 1
        // new, 2 newTemplate, 3 open, 4 preserve, 5 saveAs, 6 export, 7 return, 8 newScene.
        buttons.Add(btnRecently);
        buttons.Add(btnNewProject);
        buttons.Add(btnNewTemplate);
        buttons.Add(btnOpen);
        buttons.Add(btnPreserve);
        buttons.Add(btnSaveAs);
        buttons.Add(btnExport);
        buttons.Add(btnReturn);
        buttons.Add(newScene);
        // images and texts are filled in the same order, so images[i] and texts[i] belong to
        // buttons[i]. Each button needs an Image child and a Text somewhere below it.
        for (int i = 0; i < buttons.Count; i++)
        {
            images.Add(buttons[i].transform.Find("Image").gameObject);
            texts.Add(buttons[i].GetComponentInChildren<Text>());
        }

        newProjectButtons.Add(btn3DScene);
        newProjectButtons.Add(btnPlanarScene);
        for (int i = 0; i < newProjectButtons.Count; i++)
        {
            // A button with no Image or Text is skipped here, which would shift later entries.
            // BtnNewProjectDown indexes newProjectTextList by button index, so both scene-type
            // buttons are expected to have a Text.
            if (null != newProjectButtons[i].transform.Find("Image"))
            {
                newProjectImages.Add(newProjectButtons[i].transform.Find("Image").gameObject);
            }
            if (null != newProjectButtons[i].GetComponentInChildren<Text>())
            {
                newProjectTextList.Add(newProjectButtons[i].GetComponentInChildren<Text>());
            }
        }

        // Texts of the open sub-panel's three buttons and of the two scene-type buttons.
        // BtnDownPanel recolours them, matching each Text to a button through its parent's name.
        textList.Add(btnLocalFile.GetComponentInChildren<Text>());
        textList.Add(btnPersonage.GetComponentInChildren<Text>());
        textList.Add(btnGroup.GetComponentInChildren<Text>());
        textList.Add(btn3DScene.GetComponentInChildren<Text>());
        textList.Add(btnPlanarScene.GetComponentInChildren<Text>());

        btnAddNewScene = transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene").GetComponent<Button>();

        // Starting state: the recent list is reloaded into listModelTrans, recently is highlighted
        // with its panel shown, and the bottom bar is hidden.
        ControllerManager.Instance.ready.Init(listModelTrans);
        BtnDown(btnRecently);
        view.controller.ready.BtnRecently(mRecentlyPanel.gameObject, panelList);
        view.HideUIPanel(EnumController.UIPanelType.BottomBar);
        // Marks the first setup as done. The first OnEnable runs before Start and finds init at 0,
        // so OnEnable's reset only happens on later activations.
        init = 1;
        PublicAttribute.isClickRecently = true;
    }

    /// <summary>
    /// Deactivates every sub-panel and clears all menu highlights without selecting any entry; it
    /// relies on images and texts holding one entry per button.
    /// </summary>
    public void SetFilePane()
    {
        for (int i = 0; i < panelList.Count; i++)
        {
            panelList[i].SetActive(false);
        }
        for (int i = 0; i < buttons.Count; i++)
        {
            images[i].SetActive(false);
            texts[i].GetComponent<Text>().color = Color.white;
        }
    }

    /// <summary>
    /// Can run twice: once from InitViews, and again from UpdataReadyPanelLock if btnExport_Suo is
    /// not yet set, such as when that method is called before Start.
    /// </summary>
    private void Init()
    {
        Transform leftMune = this.transform.Find("leftMune");
        btnExport = leftMune.Find("export").GetComponent<Button>();
        btnExport_Suo = btnExport.transform.Find("OpenLock").GetComponent<Button>();
    }

    public void SetInitExport()
    {
    }

    /// <summary>
    /// isvip true hides the lock overlay on the export button; false shows it.
    /// </summary>
    public void UpdataReadyPanelLock(bool isvip)
    {
        if (!btnExport_Suo)
        {
            Init();
        }
        if (isvip)
        {
            GameObjectExpansion.Hide(btnExport_Suo.gameObject);
        }
        else
        {
            GameObjectExpansion.Show(btnExport_Suo.gameObject);
        }
    }

    private void twoDSwitchBtnChange(Button t)
    {
        for (int i = 0; i < twoDSwitchBtnList.Count; i++)
        {
            if (twoDSwitchBtnList[i] == t)
            {
                continue;
            }
        }
    }

    /// <summary>
    /// Each handler pairs a controller call with local recolouring. The new-project and new-scene
    /// handlers share a reset sequence: highlight the 3D tab, show the 3D list, select the outside
    /// category, hide the 2D panel and the introduction, refresh the export state and select the
    /// blank-scene item.
    /// </summary>
    protected override void InitListener()
    {
        twoD_CustomSceneBtn.onClick.AddListener(() => {
            twoDSwitchBtnChange(twoD_CustomSceneBtn);
        });
        twoD_DefauitSceneBtn.onClick.AddListener(() => {
            twoDSwitchBtnChange(twoD_DefauitSceneBtn);
        });
        twoD_SpecialSceneBtn.onClick.AddListener(() => {
            twoDSwitchBtnChange(twoD_SpecialSceneBtn);
        });

        btnRecently.onClick.AddListener(() =>
        {
            // The recent list is reloaded on every click, not only at startup.
            ControllerManager.Instance.ready.Init(listModelTrans);
            BtnDown(btnRecently);
            view.controller.ready.BtnRecently(mRecentlyPanel.gameObject, panelList);
        });

        btnNewProject.onClick.AddListener(() =>
        {
            BtnDown(btnNewProject);
            // isNewScene false marks this path as a new project, while the newScene entry sets it
            // true. The double-click and 2D create handlers branch on this flag.
            Constant.isNewScene = false;
            view.controller.ready.BtnNew(NewProjectPanel.gameObject, panelList);
            BtnDownPanel();
            BtnNewProjectDown();
            // Calling without an argument clears both tabs; calling again with btn3DScene leaves
            // only the 3D tab highlighted.
            BtnNewProjectDown(btn3DScene);
            mProjectScenePanel.gameObject.SetActive(true);
            mProject2DPanelGo.SetActive(false);
            ProjectSceneChoose(btn_ProjectOutSideButton);
            AddNewSceneBtnInit();
            GameObjectExpansion.Hide(mProject2DPanelGo);
            SceneIntroduceSetInit();
            IsShowTextColor();
            ThreeSceneFirstView();
        });

        btnNewTemplate.onClick.AddListener(() =>
        {
            BtnDown(btnNewTemplate);
            view.controller.ready.BtnNewTemplate(btnNewTemplate.gameObject, panelList);
        });

        btnOpen.onClick.AddListener(() =>
        {
            view.readyPanel.OpenWindowsFile();
            BtnDown(btnOpen);
            BtnDownPanel();
            // The open sub-panel is moved to a vertical offset for each entry: 0 for open, -55 for
            // preserve, -107 for save as.
            mPanel.localPosition = new Vector3(0, 0, 0);
        });

        btnPreserve.onClick.AddListener(() =>
        {
            controller.ready.Conserve(null);
            BtnDown(btnPreserve);
            BtnDownPanel();
            mPanel.localPosition = new Vector3(0, -55, 0);
        });

        newScene.onClick.AddListener(() =>
        {
            BtnDown(newScene);
            Constant.isNewScene = true;
            view.controller.ready.BtnNew(NewProjectPanel.gameObject, panelList);
            BtnDownPanel();
            BtnNewProjectDown();
            BtnNewProjectDown(btn3DScene);
            mProjectScenePanel.gameObject.SetActive(true);
            mProject2DPanelGo.SetActive(false);
            ProjectSceneChoose(btn_ProjectOutSideButton);
            GameObjectExpansion.Hide(mProject2DPanelGo);
            SceneIntroduceSetInit();
            IsShowTextColor();
            ThreeSceneFirstView();
        });

        btnSaveAs.onClick.AddListener(() =>
        {
            // Save as runs as a chain of callbacks. Default scene data is saved first, then the
            // current project is fetched by id and passed to Preserve with false.
            controller.controllerCommon.SaveDefaultSceneData(() => {
                controller.mode.GetDataToProject(Constant.CURRENT_PROJECTID, (project) =>
                {
                    controller.saveOpen.Preserve(project, false, null);
                });
            });

            BtnDown(btnSaveAs);
            BtnDownPanel();
            mPanel.localPosition = new Vector3(0, -107, 0);
        });

        btnExport.onClick.AddListener(() =>
        {
            // Records the entry in user-behaviour tracking before the export panel is shown.
            view.controller.userBehavior.StoryBoardInterface("导出入口选择", "文件菜单页面进入", "-");
            view.controller.ready.BtnExport(mStoryExportPanel.gameObject, panelList);
            BtnDown(btnExport);
        });

        btnExport_Suo.onClick.AddListener(() =>
        {
            view.controller.personalCenter.DredgeUpdateVip(view.controller.SetFunctionText(1));
        });

        btnReturn.onClick.AddListener(() =>
        {
            // Recently is highlighted before hiding, so the menu shows it on the next opening.
            // Deactivating this object also runs OnDisable, which restores the editor panels.
            BtnDown(btnRecently);
            gameObject.SetActive(false);
            PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
            BtnDownPanel();
            view.controller.controllerCommon.InitScenceView();
        });

        btn3DScene.onClick.AddListener(() =>
        {
            Debug.Log("3D场景监测事件");
            view.controller.ready.Btn3DScene();
            BtnNewProjectDown(btn3DScene);
            mProjectScenePanel.gameObject.SetActive(true);
            ProjectSceneChoose(btn_ProjectOutSideButton);
            AddNewSceneBtnInit();
            GameObjectExpansion.Hide(mProject2DPanelGo);
            SceneIntroduceSetInit();
            IsShowTextColor();
            ThreeSceneFirstView();
        });

        btnPlanarScene.onClick.AddListener(() =>
        {
            // Opening the planar tab resets the 2D category buttons: index 0 gets the highlight
            // colour with black text, and the others get the dark colour with grey text.
            TwoDShowBottompanel.SetActive(true);
            Debug.Log("平面场景监测事件");
            for (int i = 0; i < twoDSwitchBtnList.Count; i++)
            {
                if (i == 0)
                {
                    twoDSwitchBtnList[i].transform.Find("Image").GetComponent<Image>().color = new Color(0.99215686f, 0.81960785f, 0.0f, 1.0f);
                    twoDSwitchBtnList[i].transform.Find("Text").GetComponent<Text>().color = Color.black;
                }
                else
                {
                    twoDSwitchBtnList[i].transform.Find("Image").GetComponent<Image>().color = new Color(0.10980392f, 0.13725491f, 0.16470589f, 1.0f);
                    twoDSwitchBtnList[i].transform.Find("Text").GetComponent<Text>().color = Color.gray;
                }
            }
            BtnNewProjectDown(btnPlanarScene);
            GameObjectExpansion.Hide(mProjectScenePanel.gameObject);
            GameObjectExpansion.Show(mProject2DPanelGo);
        });

        btn_ProjectOutSideButton.onClick.AddListener(() =>
        {
            // A scrollbar value of 1 scrolls the scene list back to the top before the category is
            // switched.
            scrollbar.value = 1;
            ProjectSceneChoose(btn_ProjectOutSideButton);
            view.controller.ready.BtnOutSideScene();
        });
        btn_ProjectInsideButton.onClick.AddListener(() =>
        {
            scrollbar.value = 1;
            ProjectSceneChoose(btn_ProjectInsideButton);
            view.controller.ready.BtnInSideScene();
        });

        btn_ProjectSpecailButtion.onClick.AddListener(() =>
        {
            view.controller.ready.BtnSpecailScene();
        });

        btnLocalFile.onClick.AddListener(() =>
        {
            // Highlights the local file text among the sub-panel texts, then hands the sub-panel
            // to the controller.
            BtnDownPanel(btnLocalFile);
            view.controller.ready.BtnLocalFile(mPanel);
        });

        btnPersonage.onClick.AddListener(() =>
        {
        });

        btnGroup.onClick.AddListener(() =>
        {
        });

        btnListOpen.onClick.AddListener(() =>
        {
        });

        //单击双击的监听
        Btn_NewScene.OnDoubleClick.AddListener(() =>
        {
            // Three cases. A fresh scene inside the open project is created at once. An open
            // project with a valid scene first goes through ArchiveFile. In any other case the
            // project window is shown, and creation runs from its callback.
            if (Constant.isNewScene)
            {
                SceneIntroduceSetInit();
                view.controller.ready.NewEstablishProject();
            }

            else if (Constant.CURRENT_PROJECTID > 0 && Constant.CURRENT_SCENEID != -1)
            {
                // ArchiveFile gets two callbacks. The first shows the loading indicator, then the
                // project window. The second hides loading and asks through HintWindo whether to
                // save.
                controller.controllerCommon.ArchiveFile(() =>
                {
                    controller.view.hintCanvas.LoadingSchedule(true);
                    view.controller.newScene.ShowProjectWindow(() =>
                    {
                        string name = mNewProjectPanelInputField.text;
                        SceneIntroduceSetInit();
                        view.controller.ready.NewEstablishProject();
                    });


                }, () =>
                {
                    controller.view.hintCanvas.LoadingSchedule(false);
                    // HintWindo gets three actions. The first saves with Conserve, then sets 3D,
                    // starts the first video and opens the project window. The second skips saving
                    // and opens the window. The third closes the prompt.
                    controller.view.hintCanvas.HintWindo(true, () =>
                    {
                        controller.ready.Conserve(() =>
                        {
                            PublicAttribute.mDimension = EnumController.Dimension.THREE;
                            controller.video.FristVideo(controller.view.videoPanel.gameObject);
                            view.controller.newScene.ShowProjectWindow(() =>
                            {
                                string name = mNewProjectPanelInputField.text;
                                SceneIntroduceSetInit();
                                view.controller.ready.NewEstablishProject();
                            });
                        }); 
                    }, () =>
                    {
                        
                        PublicAttribute.mDimension = EnumController.Dimension.THREE;
                        view.controller.newScene.ShowProjectWindow(() =>
                        {
                            string name = mNewProjectPanelInputField.text;
                            SceneIntroduceSetInit();
                            view.controller.ready.NewEstablishProject();
                        });
                    }, () =>
                    {
                        controller.view.hintCanvas.HintWindo(false, null);
                    },"是否保存场景");
                });
            }
            else
            {
                view.controller.newScene.ShowProjectWindow(() =>
                {
                    string name = mNewProjectPanelInputField.text;
                    SceneIntroduceSetInit();
                    view.controller.ready.NewEstablishProject();
                });
            }
        });

        // A single click only selects the blank-scene item and shows its introduction; creating
        // the scene needs the double click.
        Btn_NewScene.onClick.AddListener(() =>
        {
            ThreeSceneFirstView();
        });

        // 2D creation from the list item always goes straight to the project window, without the
        // save prompt used by the create button.
        Btn_New2DScene.OnDoubleClick.AddListener(() =>
        {
            view.controller.newScene.ShowProjectWindow(()=>
            {
                string name = mNewProjectPanelInputField.text;
                view.controller.ready.New2DEstablishProject();
            });
            
        });

        Btn_New2DScene.onClick.AddListener(() =>
        {
            // A single click on the 2D list item shows the 2D introduction and marks the item with
            // its image and a yellow name.
            TwoDShowBottompanel.SetActive(true);
            Btn_New2DScene.transform.Find("Image").gameObject.SetActive(true);
            Btn_New2DScene.transform.Find("Txt_Name").GetComponent<Text>().color = Color.yellow;
            Debug.Log("二维自定义场景 说明");
        });

        //二维场景新建按钮
        button2DCreat.onClick.AddListener(SetNew2DSceneByNewCreatBtn);

        // Clearing the search box restores the default outside list with the blank item selected.
        // Any other text is passed to SearchSceneData with true.
        SearchinputField.onValueChanged.AddListener((string value) => 
        {
            if (string.IsNullOrEmpty(value))
            {
                scrollbar.value = 1;
                ProjectSceneChoose(btn_ProjectOutSideButton);
                view.controller.ready.BtnOutSideScene();
                controller.view.readyPanel.ThreeSceneFirstView();
            }
            else
            {
                controller.newScene.SearchSceneData(value, true);
            }
        });
    }

    /// <summary>
    /// Makes the blank-scene item the current selection. Every outside and inside item is reset to
    /// its unselected look, and Btn_NewScene gets the highlight. newPanel's introduction is then
    /// filled with two sprites loaded from Resources and a fixed text.
    /// </summary>
    public void ThreeSceneFirstView()
    {
        PublicAttribute.isFocusDepth = false;
        Btn_NewScene.GetComponent<SceneItemEnterShow>().IsShowLine = false;
        Debug.Log("三维自定义单击");
        controller = ControllerManager.Instance;
        // The name is set to Btn_NewScene because SelectSceneItemEnter tells the blank item apart
        // from listed scenes by that name.
        controller.view.newPanel.mCurrentSelectSceneItme = Btn_NewScene.gameObject;
        controller.view.newPanel.mCurrentSelectSceneItme.name = "Btn_NewScene";
        for (int i = 0; i < controller.newScene.itemGoOutSideList.Count; i++)
        {
            controller.newScene.itemGoOutSideList[i].GetComponent<SceneItemEnterShow>().IsShowLine = true;
            controller.newScene.itemGoOutSideList[i].transform.Find("Image").gameObject.SetActive(false);
            controller.newScene.itemGoOutSideList[i].transform.Find("Txt_Name").GetComponent<Text>().color = Color.white;
        }
        for (int i = 0; i < controller.newScene.itemGoInSideList.Count; i++)
        {
            controller.newScene.itemGoInSideList[i].GetComponent<SceneItemEnterShow>().IsShowLine = true;
            controller.newScene.itemGoInSideList[i].transform.Find("Image").gameObject.SetActive(false);
            controller.newScene.itemGoInSideList[i].transform.Find("Txt_Name").GetComponent<Text>().color = Color.white;
        }
        Btn_NewScene.transform.Find("Image").gameObject.SetActive(true);
        Btn_NewScene.transform.Find("Txt_Name").GetComponent<Text>().color = Color.yellow;
        // Resources.Load gives null when no sprite exists at the path, and the cast keeps it null,
        // so the image would then get no sprite.
        Sprite one = Resources.Load("Texture/one", typeof(Sprite)) as Sprite;
        Sprite two = Resources.Load("Texture/two", typeof(Sprite)) as Sprite;
        controller.view.newPanel.btnText.text = "创建空场景";
        controller.view.newPanel.ProjectSceneIntroducePictureOne.sprite = one;
        controller.view.newPanel.ProjectSceneIntroducePictureTwo.sprite = two;
        controller.view.newPanel.ProjectSceneIntroduceText.text = "空场景：空白场景，用户可以根据自己的需求使用道具库素材自由组合所需场景";
        GameObjectExpansion.Show(controller.view.newPanel.ProjectSceneIntroducePanel.gameObject);
    }

    /// <summary>
    /// Mirrors the 3D double-click flow for 2D. Inside an open project it creates a scene directly
    /// and enters 2D editing. With an open project and scene it goes through ArchiveFile and the
    /// save prompt. Otherwise it opens the project window and calls New2DEstablishProject.
    /// </summary>
    public void SetNew2DSceneByNewCreatBtn()
    {
        if (Constant.isNewScene)
        {
            PublicAttribute.mDimension = EnumController.Dimension.TWO;
            // The scene name passed to NewScene is a fixed string. Once the scene is made, the
            // ready screen is hidden and 2D editing starts.
            controller.newScene.NewScene("图片场景", () =>
            {
                HidePanel();
                controller.newScene.enterTwoDEdit();
            });
            // The return keeps the project-level flow below from running as well.
            return;
        }
        Debug.Log(Constant.CURRENT_PROJECTID + " :: " + Constant.CURRENT_SCENEID);
        // Both conditions are needed: a project id above 0 and a scene id other than -1. With an
        // id of 0, or with no scene, the plain project-window path runs.
        if (Constant.CURRENT_PROJECTID > 0 && Constant.CURRENT_SCENEID != -1)
        {
            controller.controllerCommon.ArchiveFile(() =>
            {
                controller.view.hintCanvas.LoadingSchedule(true);
                view.controller.newScene.ShowProjectWindow(() =>
                {
                    string name = mNewProjectPanelInputField.text;
                    view.controller.ready.New2DEstablishProject();
                });
                ToolsCommon.DelayedTime(2f, () =>
                {
                });
                Debug.Log("二维下方新建按钮");
            }, () =>
            {
                controller.view.hintCanvas.LoadingSchedule(false);
                controller.view.hintCanvas.HintWindo(true, () =>
                {
                    controller.ready.Conserve(() =>
                    {
                        PublicAttribute.mDimension = EnumController.Dimension.TWO;
                        view.controller.newScene.ShowProjectWindow(() =>
                        {
                            string name = mNewProjectPanelInputField.text;
                            view.controller.ready.New2DEstablishProject();
                        });
                        controller.video.FristVideo(controller.view.videoPanel.gameObject);
                    });
                }, () =>
                {
                    PublicAttribute.mDimension = EnumController.Dimension.TWO;
                    view.controller.newScene.ShowProjectWindow(() =>
                    {
                        string name = mNewProjectPanelInputField.text;
                        view.controller.ready.New2DEstablishProject();
                    });
                }, () =>
                {
                    controller.view.hintCanvas.HintWindo(false, null);
                }, "是否保存场景");
            });
        }
        else
        {
            view.controller.newScene.ShowProjectWindow(() =>
            {
                string name = mNewProjectPanelInputField.text;
                view.controller.ready.New2DEstablishProject();
            });
        }
    }

    /// <summary>
    /// Acts on newPanel's current selection. The blank item opens the project window; any other
    /// item runs its UISceneEvent callback if one is set; with no selection nothing happens.
    /// </summary>
    private void SelectSceneItemEnter()
    {
        if (view.newPanel.mCurrentSelectSceneItme)
        {
            if(view.newPanel.mCurrentSelectSceneItme.name == "Btn_NewScene")
            {
                view.controller.newScene.ShowProjectWindow(() =>
                {
                    string name = mNewProjectPanelInputField.text;
                    SceneIntroduceSetInit();
                    view.controller.ready.NewEstablishProject();
                });
            }
            else
            {
                DoubleClikeButton btn = view.newPanel.mCurrentSelectSceneItme.GetComponent<DoubleClikeButton>();
                UISceneEvent uiSceneEvent = view.newPanel.mCurrentSelectSceneItme.GetComponent<UISceneEvent>();
                
                if(null != uiSceneEvent.callback)
                {
                    uiSceneEvent.callback();
                }
            }
        }
    }

    /// <summary>
    /// Hides this screen and shows the project, right and left panels.
    /// </summary>
    private void ShowGamePanel()
    {
        this.gameObject.SetActive(false);
        view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
        view.ShowUIPanel(EnumController.UIPanelType.RightPanel);
        view.ShowUIPanel(EnumController.UIPanelType.LeftPanel);
    }

    /// <summary>
    /// Export is enabled, with white text, only when the storyboard of the current type has at
    /// least one child. Custom checks the storyboard grid; shooting checks mStoryShootContent.
    /// Other storyboard types leave the button as it is.
    /// </summary>
    void IsShowTextColor()
    {
        if (PublicAttribute.storyBoardType == StoryBoardType.Custom)
        {
            if (mStoryBoardGrid.childCount != 0)
            {
                btnExport.interactable = true;
                mExportText.color = Color.white;
            }
            else if (mStoryBoardGrid.childCount == 0)
            {
                btnExport.interactable = false;
                mExportText.color = Color.grey;
            }
        }
        else if (PublicAttribute.storyBoardType == StoryBoardType.Shooting)
        {
            if (ControllerManager.Instance.view.mStoryShootContent.childCount != 0)
            {
                btnExport.interactable = true;
                mExportText.color = Color.white;
            }
            else
            {
                btnExport.interactable = false;
                mExportText.color = Color.grey;
            }
        }
    }

    /// <summary>
    /// Re-enables menu entries from index 4 on for an open project. Save as (index 5) is skipped
    /// unless the project's isThis is "1". For example, with isThis "0", entries 4, 6, 7 and 8 are
    /// enabled and 5 keeps its state.
    /// </summary>
    public void BtnTextColor()
    {
        if (Constant.CURRENT_PROJECTID == -1)
        {
            return;
        }

        string isSava = view.controller.mode.GetDataToProject(Constant.CURRENT_PROJECTID).isThis;
        if (Constant.CURRENT_PROJECTID > -1)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (i > 3)
                {
                    if (i == 5)
                    {
                        if (!isSava.Equals("1"))
                        {
                            continue;
                        }
                    }
                    buttons[i].interactable = true;
                    // PublicAttribute.btnOn is the enabled text colour here, whereas SetButton
                    // uses white.
                    texts[i].color = PublicAttribute.btnOn;
                }
            }
        }
    }

    private void SceneIntroduceSetInit()
    {
        GameObjectExpansion.Hide(mProjectIntroducePanel);
    }

    private void AddNewSceneBtnInit()
    {
        if (btnAddNewScene)
        {
            btnAddNewScene.GetComponent<SceneItemEnterShow>().IsShowLine = true;
            btnAddNewScene.transform.Find("Image").gameObject.SetActive(false);
            btnAddNewScene.transform.Find("Txt_Name").GetComponent<Text>().color = Color.white;
        }
    }

    /// <summary>
    /// Resets the outside and inside category buttons to the unselected look, then gives ClickBtn
    /// its image, black text and no hover line. ClickBtn needs a SceneBtnEnter component and Image
    /// and Text children.
    /// </summary>
    private void ProjectSceneChoose(Button ClickBtn)
    {
        for(int i = 0; i < mProjectChooseSceneBtns.Count; i++)
        {
            mProjectChooseSceneBtns[i].GetComponent<SceneBtnEnter>().IsShowLine = true;
            mProjectChooseSceneBtns[i].transform.Find("Image").gameObject.SetActive(false);
            mProjectChooseSceneBtns[i].transform.Find("Text").GetComponent<Text>().color = Color.white;
        }
        ClickBtn.GetComponent<SceneBtnEnter>().IsShowLine = false;    
        ClickBtn.transform.Find("Image").gameObject.SetActive(true);
        ClickBtn.transform.Find("Text").GetComponent<Text>().color = Color.black;
    }

    /// <summary>
    /// With no argument, every scene-type tab is reset to white with its hover line. With a button,
    /// the tab whose name matches turns yellow and loses the line; matching is by GameObject name,
    /// so tabs with the same name would all highlight.
    /// </summary>
    private void BtnNewProjectDown(Button btn = null)
    {
        for (int i = 0; i < newProjectButtons.Count; i++)
        {
            newProjectTextList[i].color = Color.white;
            newProjectButtons[i].GetComponent<ProjectBtnEnterShow>().isShowLine = true;
            if (null != btn && btn.name == newProjectButtons[i].name)
            {
                newProjectTextList[i].color = Color.yellow;
                newProjectButtons[i].GetComponent<ProjectBtnEnterShow>().isShowLine = false;
            }
        }
    }

    /// <summary>
    /// 其他按键变白，点击按钮高亮
    /// </summary>
    /// <param name="button"></param>
    public void BtnDown(Button button)
    {
        // The clicked button is matched by name against buttons. Without an open project (id below
        // 0), entries from index 4 on are greyed and disabled after the highlight is applied, so
        // their text stays grey even when clicked.
        for (int i = 0; i < buttons.Count; i++)
        {
            images[i].SetActive(false);
            texts[i].GetComponent<Text>().color = Color.white;

            if (buttons[i].name == button.name)
            {
                images[i].SetActive(true);
                texts[i].GetComponent<Text>().color = new Color(0, 0, 0, 1);
            }
            if (Constant.CURRENT_PROJECTID < 0)
            {
                if (i > 3)
                {
                    texts[i].color = new Color32(100, 100, 100, 255);
                    buttons[i].interactable = false;
                    continue;
                }
            }
        }
        // With nine buttons, texts.Count - 3 is 6, the export entry, which is greyed when isSave
        // is false. The template entry at index 2 is then always greyed and disabled.
        if (!isSave)
        {
            texts[texts.Count - 3].color = new Color32(100, 100, 100, 255);
        }
        texts[2].color = new Color32(100, 100, 100, 255);
        buttons[2].interactable = false;
    }

    /// <summary>
    /// Greys every sub-panel and scene-type text, then turns black the one whose parent GameObject
    /// has btn's name. With no argument nothing is highlighted.
    /// </summary>
    private void BtnDownPanel(Button btn=null)
    {
        foreach (Text text in textList)
        {
            text.color = new Color32(161, 161, 161, 255);

            if (null!=btn)
            {
                if (btn.name == text.transform.parent.name)
                {
                    text.color = new Color(0, 0, 0, 1);
                }
            }
        }
    }

    /// <summary>
    /// Hides the new-scene panel, the hint canvas project panel, this screen and the background
    /// panel.
    /// </summary>
    public void HidePanel()
    {
        GameObjectExpansion.Hide(mScenePanel);
        GameObjectExpansion.Hide(NewProjectPanels);
        GameObjectExpansion.Hide(gameObject);
        GameObjectExpansion.Hide(BgPanel);
    }

    /// <summary>
    /// Disabled buttons get the same grey (100, 100, 100) that BtnDown uses.
    /// </summary>
    void SetButton(Button btn, bool isInterac)
    {
        btn.interactable = isInterac;
        if (isInterac)
        {
            btn.GetComponentInChildren<Text>().color = Color.white;
        }
        else
        {
            btn.GetComponentInChildren<Text>().color = new Color32(100, 100, 100, 255);
        }
    }

    /// <summary>
    /// Set in OnEnable from the current project's isThis flag and read by BtnDown; it stays false
    /// until a project sets it.
    /// </summary>
    bool isSave;

    /// <summary>
    /// Resets the scene-list scroll, hides the related panels and brings back the editor panels
    /// through PanelController. isreadyPanel true marks this screen as closed for other code.
    /// </summary>
    void OnDisable()
    {
        scrollbar.value = 1;
        view.readyPanel.HidePanel();
        PanelController();
        PublicAttribute.isreadyPanel = true;
    }

    /// <summary>
    /// In storyboard mode only the project panel and bottom bar return, and the tree view is turned
    /// off. Otherwise the left and right panels are shown too, and the tree is turned on.
    /// </summary>
    public void PanelController()
    {
        if (PublicAttribute.isStoryBoardPanel)
        {
            view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
            view.ShowUIPanel(EnumController.UIPanelType.BottomBar);
            view.projectPanel.SetDendrogram(false);
        }
        else
        {
            view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
            view.ShowUIPanel(EnumController.UIPanelType.RightPanel);
            view.ShowUIPanel(EnumController.UIPanelType.LeftPanel);
            view.ShowUIPanel(EnumController.UIPanelType.BottomBar);
            view.projectPanel.SetDendrogram(true);
        }
    }

    int init;

    Transform mStoryBoardGrid;
    Text mExportText;

    GameObject mProjectIntroducePanel;

    /// <summary>
    /// On reactivation after setup, selects the new-project entry and the 3D outside list, then
    /// sets button states from the current project. The save-as state is applied inside the
    /// GetDataToProject callback, so it takes effect whenever that callback runs.
    /// </summary>
    void OnEnable()
    {
        PublicAttribute.isClickRecently = true;

        if (init == 1)
        {
            BtnDown(btnNewProject);
            BtnDownPanel();
            BtnNewProjectDown(btn3DScene);
            mProjectScenePanel.gameObject.SetActive(true);
            ProjectSceneChoose(btn_ProjectOutSideButton);
            view.HideUIPanel(EnumController.UIPanelType.BottomBar);
            // Return, preserve and new scene are enabled only when the project id is above 0.
            if (Constant.CURRENT_PROJECTID > 0)
            {
                SetButton(btnReturn, true);
                SetButton(btnPreserve, true);
                SetButton(newScene, true);
                view.controller.mode.GetDataToProject(Constant.CURRENT_PROJECTID, (project) =>
                {
                    if (project.isThis.Equals("1"))
                    {
                        isSave = true;
                        SetButton(btnSaveAs, isSave);
                    }
                    else
                    {
                        isSave = false;
                        SetButton(btnSaveAs, isSave);
                    }
                });
            }
            else
            {
                isSave = false;
                SetButton(btnSaveAs, isSave);
            }
            IsShowTextColor();
        }
        PublicAttribute.isreadyPanel = false;
    }

    public InputField SearchinputField;
    public bool isSearch = false;
    /// <summary>
    /// Starts the controller's screen-capture coroutine on this MonoBehaviour, so Unity stops it if
    /// this object is deactivated.
    /// </summary>
    public void OpenWindowsFile() {
        ControllerManager controller = ControllerManager.Instance;
        StartCoroutine(controller.controllerCommon.ShotScreenCoroutine());
    }

    /// <summary>
    /// The 2D category buttons, filled in InitViews in the order custom, default, special.
    /// </summary>
    private List<Button> twoDSwitchBtnList = new List<Button>();
    /// <summary>
    /// images, texts and buttons are parallel lists: index i in each refers to the same menu entry.
    /// </summary>
    private List<GameObject> images = new List<GameObject>();
    private List<Text> texts = new List<Text>();
    private List<Button> buttons = new List<Button>();
    private List<Button> newProjectButtons = new List<Button>();
    private List<Text> textList = new List<Text>();
    /// <summary>
    /// Sub-panels that the ready controller switches between; public, so other code can read it.
    /// </summary>
    public List<GameObject> panelList = new List<GameObject>();
    private List<GameObject> newProjectImages = new List<GameObject>();
    private List<Text> newProjectTextList = new List<Text>();
    private List<Button> mProjectChooseSceneBtns = new List<Button>();

    private Button btn_Search;
    public Text TipsText;
}
