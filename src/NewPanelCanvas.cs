/*
 * Drives the chooser for creating a new scene or project. It switches between a 3D sample-scene
 * list, split into outside and inside categories, and a 2D picture-scene panel. Start runs
 * InitViews and then InitListener; InitViews fills the fields that the listeners attach to, so
 * that order is required. Awake must set controller first, because InitViews reads
 * controller.view. The shared field mCurrentSelectSceneItme holds the chosen list item:
 * CreatCustomThreeSceneForIn selects AddScene, the two create buttons read the selection, and
 * SelectSceneItemEnter and SelectProjectItemEnter act on it and then clear it. Most UI references
 * are found by hierarchy path and cached on first use.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MVCS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The new panel canvas.
/// </summary>
public class NewPanelCanvas : UIPanel
{
    /// <summary>
    /// 控制器
    /// </summary>
    public ControllerManager controller;
    /// <summary>
    /// 定义场景按钮面板
    /// </summary>
    private Transform mPrivateSampleSceneTrans;
    /// <summary>
    /// 定义项目按钮面板
    /// </summary>
    private Transform mPrivateSampleProjectTrans;
    /// <summary>
    /// 点击新建场景时出现的场景面板
    /// </summary>
    private GameObject mPrivateScenePanel;
    /// <summary>
    /// 新建项目面板
    /// </summary>
    private GameObject mPrivateProjectPanel;
    /// <summary>
    /// 样本场景
    /// </summary>
    private GameObject mSampleSceneAsset;
    private GameObject mSamplePanelSceneAsset;
    /// <summary>
    /// 样本场景内容
    /// </summary>
    private GameObject mSampleSceneContent;
    /// <summary>
    /// 关闭场景
    /// </summary>
    private Button btn_CloseSceneList;
    /// <summary>
    /// 新建二维场景
    /// </summary>
    private Button btn_ScenePanelNewScene2D;
    /// <summary>
    /// 新建三维场景
    /// </summary>
    private Button btn_ScenePanelNewSceneSet;
    //场景进入的三个按钮（户外，户内，特殊）
    private Button btn_OutSideButton;
    private Button btn_InSideButton;
    private Button btn_SpecialButton;
    //滚动条
    public Scrollbar scrollbar;
    /// <summary>
    /// 输入项目名称
    /// </summary>
    private InputField input_PrivateProjectName;
    /// <summary>
    /// StoresManager
    /// </summary>
    private StoresManager mNetwork;
    /// <summary>
    /// HttpDownLoad
    /// </summary>
    private HttpDownLoad mHttp;
    /// <summary>
    /// 数据库查询项目ID
    /// </summary>
    private DB_ResourceBean mBean;
    /// <summary>
    /// 默认场景内容父物体
    /// </summary>
    private Transform mSceneContent;
    /// <summary>
    /// 默认场景
    /// </summary>
    private GameObject mObjContent;
    /// <summary>
    /// 判断日志图片显示
    /// </summary>
    private bool mIsImage;
    /// <summary>
    /// 定义新建场景里面的按钮
    /// </summary>
    private Button mSceneButton;
    /// <summary>
    /// 判断按钮是否已经点击
    /// </summary>
    private bool mIsSceneButton;


    /// <summary>
    /// Filled in InitViews from hintCanvas/ProjectPanel/SceneTypeChoose/3DScene and added to
    /// SceneTypeChooseList with btn_2dSceneType, so BtnNewProjectDown can highlight one of the two.
    /// </summary>
    private Button btn_ThreeD;
    private Button btn_2dSceneType;
    /// <summary>
    /// 所有物件
    /// </summary>
    public Transform mProjectScenePanel;
    /// <summary>
    /// 双击新建场景
    /// </summary>
    public DoubleClikeButton AddScene;
    //场景介绍界面
    #region

    /// <summary>
    /// 现在选中的场景按钮
    /// </summary>
    [HideInInspector]
    public GameObject mCurrentSelectSceneItme;
    /// <summary>
    /// Backing fields for the lazily resolved properties below; each is found by path on first
    /// access and reused while the Unity object is alive.
    /// </summary>
    private Image mProjectSceneIntroducePictureOne;
    private Image mProjectSceneIntroducePictureTwo;
    private Image mProjectSceneIntroducePictureThree;
    private Text mProjectSceneIntroduceText;

    private Image mSceneIntroducePictureOne;
    private Image mSceneIntroducePictureTwo;
    private Image mSceneIntroducePictureThree;
    public Text mSceneIntroduceText;
    private Button mBtnSceneCreateEnter;
    //添加完场景创建按钮文本
    public Text mBtnSceneCreateEnterText;
    /// <summary>
    /// Public, but InitViews overwrites it with ProjectSceneIntroducePanel's
    /// Content/CreateProjectScene button.
    /// </summary>
    public Button mBtnProjectCreateEnter;

    /// <summary>
    /// Set in InitViews to the first Text found in mBtnProjectCreateEnter or its children.
    /// </summary>
    [HideInInspector]
    public Text btnText;
    #endregion

    private GameObject mProjectSceneIntroducePanel;
    private GameObject mSceneIntroducePanel;

    /// <summary>
    /// Resolved relative to this object's parent, not to hintCanvas. Unity's overloaded bool test
    /// also treats a destroyed object as missing and looks it up again. If the path is absent, Find
    /// returns null and reading .gameObject throws.
    /// </summary>
    public GameObject ProjectSceneIntroducePanel
    {
        get
        {
            if (!mProjectSceneIntroducePanel)
            {
                mProjectSceneIntroducePanel = transform.parent.Find("ReadyPanel/NewProjectPanel/ProjectScenePanel/ProjectSceneIntroducePanel").gameObject;
            }
            return mProjectSceneIntroducePanel;
        }
    }
    /// <summary>
    /// Two levels up, under hintCanvas. CreatCustomThreeSceneForIn shows this panel and
    /// SceneIntroduceSetInit hides it.
    /// </summary>
    public GameObject SceneIntroducePanel
    {
        get
        {
            if (!mSceneIntroducePanel)
            {
                mSceneIntroducePanel = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/SceneIntroducePanel").gameObject;
            }
            return mSceneIntroducePanel;
        }
    }
    #region
    /// <summary>
    /// Same cache-on-first-use pattern as the panels; every SceneIntroduce getter reads under
    /// hintCanvas/.../SceneIntroducePanel/Content.
    /// </summary>
    public Image SceneIntroducePictureOne
    {
        get
        {
            if (!mSceneIntroducePictureOne)
            {
                mSceneIntroducePictureOne = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/SceneIntroducePanel/Content/ScenePictureOne").
                    GetComponent<Image>();
            }
            return mSceneIntroducePictureOne;
        }
    }
    public Image SceneIntroducePictureTwo
    {
        get
        {
            if (!mSceneIntroducePictureTwo)
            {
                mSceneIntroducePictureTwo = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/SceneIntroducePanel/Content/ScenePictureTwo").
                    GetComponent<Image>();
            }
            return mSceneIntroducePictureTwo;
        }
    }
    public Image SceneIntroducePictureThree
    {
        get
        {
            if (!mSceneIntroducePictureThree)
            {
                mSceneIntroducePictureThree = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/SceneIntroducePanel/Content/ScenePictureThree").
                   GetComponent<Image>();
            }
            return mSceneIntroducePictureThree;
        }
    }
    /// <summary>
    /// Backed by the public field mSceneIntroduceText, so a reference assigned in the Inspector
    /// skips the Find entirely.
    /// </summary>
    public Text SceneIntroudceText
    {
        get
        {
            if (!mSceneIntroduceText)
            {
                mSceneIntroduceText = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/SceneIntroducePanel/Content/SceneIntroduceText").
                   GetComponent<Text>();
            }
            return mSceneIntroduceText;
        }
    }
    /// <summary>
    /// The ProjectSceneIntroduce getters resolve under this object's parent, in the
    /// ReadyPanel/NewProjectPanel branch, not under hintCanvas.
    /// </summary>
    public Image ProjectSceneIntroducePictureOne
    {
        get
        {
            if (!mProjectSceneIntroducePictureOne)
            {
                mProjectSceneIntroducePictureOne = transform.parent.Find("ReadyPanel/NewProjectPanel/ProjectScenePanel/ProjectSceneIntroducePanel/Content/PictureOne").
                    GetComponent<Image>();
            }
            return mProjectSceneIntroducePictureOne;
        }
    }
    public Image ProjectSceneIntroducePictureTwo
    {
        get
        {
            if (!mProjectSceneIntroducePictureTwo)
            {
                mProjectSceneIntroducePictureTwo = transform.parent.Find("ReadyPanel/NewProjectPanel/ProjectScenePanel/ProjectSceneIntroducePanel/Content/PictureTwo").
                    GetComponent<Image>();
            }
            return mProjectSceneIntroducePictureTwo;
        }
    }
    public Image ProjectSceneIntroducePictureThree
    {
        get
        {
            if (!mProjectSceneIntroducePictureThree)
            {
                // This path has no ProjectScenePanel segment and has an extra Panel segment,
                // unlike the sibling getters; it is used as written.
                mProjectSceneIntroducePictureThree = transform.parent.Find("ReadyPanel/NewProjectPanel/ProjectSceneIntroducePanel/Panel/Content/PictureThree").
                   GetComponent<Image>();
            }
            return mProjectSceneIntroducePictureThree;
        }
    }
    public Text ProjectSceneIntroduceText
    {
        get
        {
            if (!mProjectSceneIntroduceText)
            {
                mProjectSceneIntroduceText = transform.parent.Find("ReadyPanel/NewProjectPanel/ProjectScenePanel/ProjectSceneIntroducePanel/Content/SceneText").
                    GetComponent<Text>();
            }
            return mProjectSceneIntroduceText;
        }
    }
    #endregion

    /// <summary>
    /// 新建场景窗口
    /// </summary>
    private GameObject mScenePanel
    {
        // Looks only under this object's own transform, so NewScenePanel must be a direct child.
        get
        {
            if (!mPrivateScenePanel)
            {
                mPrivateScenePanel = transform.Find("NewScenePanel").gameObject;
            }
            return mPrivateScenePanel;
        }
    }
    /// <summary>
    /// 新建项目窗口
    /// </summary>
    public GameObject NewProjectPanel
    {
        // Resolves to hintCanvas/ProjectPanel. HidePanel and ShowScenePanel toggle it together
        // with this object.
        get
        {
            if (!mPrivateProjectPanel)
            {
                mPrivateProjectPanel = transform.parent.parent.Find("hintCanvas/ProjectPanel").gameObject;
            }
            return mPrivateProjectPanel;
        }
    }
    /// <summary>
    /// 输入项目名称
    /// </summary>
    private InputField input_ProjectName
    {
        get
        {
            if (!input_PrivateProjectName)
            {
                input_PrivateProjectName = transform.Find("NewProjectPanel/InputField_Project").
                    GetComponent<InputField>();
            }
            return input_PrivateProjectName;
        }
    }
    /// <summary>
    /// Content of the project list under this object's NewProjectPanel, which is a different branch
    /// from mSampleSceneTrans.
    /// </summary>
    public Transform mSampleProjectTrans
    {
        get
        {
            if (!mPrivateSampleProjectTrans)
            {
                mPrivateSampleProjectTrans = transform.
                    Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content");
            }
            return mPrivateSampleProjectTrans;
        }
    }
    /// <summary>
    /// 场景内容，显示新建的场景
    /// </summary>
    public Transform mSampleSceneTrans
    {
        // Parent that ShowSampleNewSceneData fills with sample scenes. AddScene (Btn_NewScene)
        // sits in this same Content.
        get
        {
            if (!mPrivateSampleSceneTrans)
            {
                mPrivateSampleSceneTrans = transform.
                    parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content");
            }
            return mPrivateSampleSceneTrans;
        }
    }


    /// <summary>
    /// 项目界面进入按钮
    /// </summary>
    public Button BtnProjectCreateEnter
    {
        // Returns the field without any lookup, so it is null until InitViews has run.
        get
        {
            return mBtnProjectCreateEnter;
        }
    }



    /// <summary>
    /// Inits the views.
    /// </summary>
    protected override void InitViews()
    {
        #region
        // Each lookup throws if its path is missing, so every path in InitViews must exist at
        // Start.
        btn_OutSideButton = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/OutSideButton").GetComponent<Button>();
        btn_InSideButton = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/InSideButton").GetComponent<Button>();
        btn_SpecialButton = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/SpecialButton").GetComponent<Button>();

        // The "Btn_NewScene" item in the 3D list. Its name is the marker that NewScene and
        // SelectSceneItemEnter test to choose the empty-scene branch.
        AddScene = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene").GetComponent<DoubleClikeButton>();
        btn_2dSceneType = transform.parent.parent.Find("hintCanvas/ProjectPanel/SceneTypeChoose/PlanarScene").GetComponent<Button>();

        // Only outside and inside are added, so SceneChooseList has two entries: index 0 is
        // outside and index 1 is inside. The SpecialButton case in SceneChooseBtnShow relies on
        // that index order.
        SceneChooseList.Add(btn_OutSideButton);
        SceneChooseList.Add(btn_InSideButton);
        #endregion

        btn_CloseSceneList = transform.parent.parent.Find("hintCanvas/ProjectPanel/Btn_Close").GetComponent<Button>();
        btn_ScenePanelNewScene2D = transform.Find("NewScenePanel/SceneType/2DScene").GetComponent<Button>();
        btn_ScenePanelNewSceneSet = transform.Find("NewScenePanel/SceneType/SetScene/Btn_NewScene").GetComponent<Button>();
        btn_ThreeD = transform.parent.parent.Find("hintCanvas/ProjectPanel/SceneTypeChoose/3DScene").GetComponent<Button>();

        // Must be set before the next line, because the scene create button is found under it.
        mProjectScenePanel = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel");

        mBtnSceneCreateEnter = mProjectScenePanel.Find("SceneIntroducePanel/Content/CreateScene").GetComponent<Button>();
        mBtnSceneCreateEnterText = mBtnSceneCreateEnter.transform.Find("Text").GetComponent<Text>();

        // Reading ProjectSceneIntroducePanel here triggers its lazy lookup.
        mBtnProjectCreateEnter = ProjectSceneIntroducePanel.transform.Find("Content/CreateProjectScene").GetComponent<Button>();

        btnText = mBtnProjectCreateEnter.GetComponentInChildren<Text>();

        BgPanel = transform.parent.Find("BGPanel").gameObject;

        #region 二维三维场景选择按钮
        // Order matters: index 0 is 3D and index 1 is 2D. The loop fills ScenePanelImages and
        // ScenePanelTextList in the same order, so index j means the same button in all three
        // lists. Running InitViews again would append duplicates.
        SceneTypeChooseList.Add(btn_ThreeD);
        SceneTypeChooseList.Add(btn_2dSceneType);
        for (int i = 0; i < SceneTypeChooseList.Count; i++)
        {
            ScenePanelImages.Add(SceneTypeChooseList[i].transform.Find("Image").gameObject);
            ScenePanelTextList.Add(SceneTypeChooseList[i].transform.Find("Text").GetComponent<Text>());
        }
        #endregion

        // Found through controller.view.hintCanvas, which needs controller set in Awake. Listeners
        // and OnDisable reset it to 1.
        scrollbar = controller.view.hintCanvas.transform.Find("ProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/Scrollbar Vertical").GetComponent<Scrollbar>();

        // The 2D branch: a panel with its own Btn_NewScene double-click item, a detail panel, and
        // that detail panel's confirm button.
        project2dSceneGo = transform.parent.parent.Find("hintCanvas/ProjectPanel/Project2dScenePanel").gameObject;
        btn_2dClick = transform.parent.parent.Find("hintCanvas/ProjectPanel/Project2dScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene").GetComponent<DoubleClikeButton>();
        TwoDPanelShow = transform.parent.parent.Find("hintCanvas/ProjectPanel/Project2dScenePanel/Panel").gameObject;
        TwDPanelNewCreatSceneBtn = TwoDPanelShow.transform.Find("Content/Button").gameObject.GetComponent<Button>();
        SceneSearchInputField = transform.parent.parent.Find("hintCanvas/ProjectPanel/ProjectScenePanel/InputField").GetComponent<InputField>();
    }

    /// <summary>
    /// Inits the listener.
    /// </summary>
    protected override void InitListener()
    {
        #region 进入二维自定义界面
        // Switches to 2D: shows the detail panel, highlights the 2D type button, and swaps the 3D
        // list panel for the 2D one.
        btn_2dSceneType.onClick.AddListener(() =>
        {
            Debug.Log("二维场景选择");
            GameObjectExpansion.Show(TwoDPanelShow);
            BtnNewProjectDown(btn_2dSceneType);
            GameObjectExpansion.Hide(mProjectScenePanel.gameObject);
            GameObjectExpansion.Show(project2dSceneGo);
        });
        // The global dimension is set to TWO before NewScene is called. The callback passed in
        // hides this panel and enters 2D editing. The 2D item in the NewScenePanel and the 2D
        // confirm button do the same thing.
        btn_2dClick.OnDoubleClick.AddListener(() =>
        {
            PublicAttribute.mDimension = EnumController.Dimension.TWO;
            controller.newScene.NewScene("图片场景", () =>
            {
                HidePanel();
                controller.newScene.enterTwoDEdit();
            });

        });
        // A single click only reveals the 2D detail panel; creation needs the double click or the
        // confirm button.
        btn_2dClick.onClick.AddListener(() =>
        {
            Debug.Log("场景内单击二维自定义按钮");
            GameObjectExpansion.Show(TwoDPanelShow);
        });
        #endregion

        #region 新建场景界面
        // Turns the mask off and clears PublicAttribute.SetMask so the flag matches, then hides
        // both panels.
        btn_CloseSceneList.onClick.AddListener(() =>
        {
            controller.view.Mask.SetActive(false);
            PublicAttribute.SetMask = false;
            HidePanel();

        });
        btn_ScenePanelNewScene2D.onClick.AddListener(() =>
        {
            Debug.Log("新建2D场景");
            PublicAttribute.mDimension = EnumController.Dimension.TWO;
            controller.newScene.NewScene("图片场景", () =>
            {
                HidePanel();
                controller.newScene.enterTwoDEdit();
            });
        });
        // Opens the new-scene window from the controller and hides this panel.
        btn_ScenePanelNewSceneSet.onClick.AddListener(() =>
        {
            controller.newScene.ShowNewSceneWindow();
            HidePanel();
        });

        #region 场景进入的三个按钮（户外，户内，特殊）
        //场景表显示单击事件
        btn_OutSideButton.onClick.AddListener(() =>
        {
            // Only the outside handler calls LoadSearchSceneDataNew before filling the list; the
            // inside handler skips it.
            controller.newScene.LoadSearchSceneDataNew();
            SceneBtnClick(btn_OutSideButton);
            scrollbar.value = 1;
            controller.newScene.ShowSampleNewSceneData(mSampleSceneTrans, EnumController.SceneType.OutSide, () =>
            {

            });
            SceneIntroduceSetInit();
            // The null is replaced at once by the next call, which selects AddScene, so after a
            // category click the empty-scene item is the selection.
            mCurrentSelectSceneItme = null;
            CreatCustomThreeSceneForIn();
        });
        btn_InSideButton.onClick.AddListener(() =>
        {
            SceneBtnClick(btn_InSideButton);
            controller.newScene.ShowSampleNewSceneData(mSampleSceneTrans, EnumController.SceneType.Inside, () =>
            {

            });
            SceneIntroduceSetInit();
            mCurrentSelectSceneItme = null;
            CreatCustomThreeSceneForIn();
        });
        btn_SpecialButton.onClick.AddListener(() =>
        {
            // Only tints the category buttons. SceneChooseList holds two entries, so the
            // SpecialButton case changes nothing, and both buttons end up light grey.
            SceneChooseBtnShow(true, "SpecialButton");
        });
        #endregion

        

        // Deactivates this object directly rather than calling HidePanel, so NewProjectPanel keeps
        // its state. The deactivation also triggers OnDisable.
        AddScene.OnDoubleClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
            controller.newScene.ShowNewSceneWindow();
        });
        // A single click makes the empty-scene item the current selection and shows its
        // introduction.
        AddScene.onClick.AddListener(() =>
        {
            Debug.Log("场景内新建三维自定义场景监控");
            CreatCustomThreeSceneForIn();
        });
        btn_ThreeD.onClick.AddListener(Btn_ThreeDScene);//三维按钮

        //进入创建场景按钮
        mBtnSceneCreateEnter.onClick.AddListener(() =>
        {
            Debug.Log("下方按钮");
            // With nothing selected, all of this is skipped, but the RightPanel below is still
            // shown. For example, in the AB build with a non-VIP user and a label outside the
            // three free names, SetIsUpdateVip is called and the mask and selection are left as
            // they were.
            if (mCurrentSelectSceneItme)
            {
                string SceneName = mCurrentSelectSceneItme.transform.Find("Txt_Name").
               GetComponent<Text>().text;
                //判断是否为聚合版
                if (PublicAttribute.isABVersions)
                {
                    //如果不是会员判断是不是免费的
                    if (!PublicAttribute.IsDredgeVip && SceneName != "城市场景" 
                        && SceneName != "办公室" && SceneName != "空场景")
                    {
                        //提示会员信息
                        controller.controllerCommon.SetIsUpdateVip(SceneName);
                    }
                    else
                    {
                        // SelectSceneItemEnter clears the selection; the mask and its flag are
                        // turned off afterwards.
                        SelectSceneItemEnter();
                        controller.controllerCommon.SetMask(false);
                        PublicAttribute.SetMask = false;
                    }
                }
                else
                {
                    SelectSceneItemEnter();
                    controller.controllerCommon.SetMask(false);
                    PublicAttribute.SetMask = false;
                }

            }
            // Runs on every click, whether or not an item was selected or the VIP check blocked
            // it.
            controller.view.ShowUIPanel(EnumController.UIPanelType.RightPanel);
        });
        #endregion

               #region 完成新建项目，创建项目
        // Same VIP check as the scene button, but the mask is not touched. SelectProjectItemEnter
        // then repeats the check itself.
        mBtnProjectCreateEnter.onClick.AddListener(() =>
        {
            Debug.Log("点击下方新建按钮   ");

            mBtnProjectCreateEnter.transform.Find("Text").
                GetComponent<Text>().color = Color.white;
            if (mCurrentSelectSceneItme)
            {
                string SceneName = mCurrentSelectSceneItme.transform.Find("Txt_Name").
                GetComponent<Text>().text;
                //判断是否为聚合版
                if (PublicAttribute.isABVersions)
                {

                    if (!PublicAttribute.IsDredgeVip && SceneName != "城市场景" 
                        && SceneName != "办公室" && SceneName != "空场景")
                    {
                        //提示会员信息
                        controller.controllerCommon.SetIsUpdateVip(SceneName);
                    }
                    else
                    {
                        SelectProjectItemEnter();
                    }
                }
                else
                {
                    SelectProjectItemEnter();
                }
            }
        });
        //二维模式确认按钮
        TwDPanelNewCreatSceneBtn.onClick.AddListener(() =>
        {
            // Same 2D creation as the double click on the 2D item: set the dimension, create, then
            // hide and enter 2D editing on the callback.
            PublicAttribute.mDimension = EnumController.Dimension.TWO;
            controller.newScene.NewScene("图片场景", () =>
            {
                HidePanel();
                controller.newScene.enterTwoDEdit();
            });

        });
        #endregion

        #region 场景搜索
        // Fires on every text change. Clearing the field restores the outside list, as the outside
        // button does, but without LoadSearchSceneDataNew or clearing the introduction; any other
        // text runs SearchSceneData.
        SceneSearchInputField.onValueChanged.AddListener((string value) =>
        {
            if (String.IsNullOrEmpty(value))
            {
                scrollbar.value = 1;
                SceneBtnClick(btn_OutSideButton);
                controller.newScene.ShowSampleNewSceneData(mSampleSceneTrans, EnumController.SceneType.OutSide, () =>
                {

                });
                CreatCustomThreeSceneForIn();
            }
            else
            {
                controller.newScene.SearchSceneData(value, false);

            }
        });
        #endregion
    }
    /// <summary>
    /// 定制场景
    /// </summary>
    public void CreatCustomThreeSceneForIn()
    {

        // IsShowLine works inverted: the selected item gets false and every other item gets true.
        // This line expects AddScene to carry a SceneItemEnterShow component.
        AddScene.GetComponent<SceneItemEnterShow>().IsShowLine = false;
        //清除其余的照亮状态
        for (int i = 0; i < controller.newScene.NewItemOutSideList.Count; i++)
        {
            // Resets each outside and inside item from controller.newScene: line flag on, Image
            // hidden, label white.
            controller.newScene.NewItemOutSideList[i].GetComponent<SceneItemEnterShow>().IsShowLine = true;
            controller.newScene.NewItemOutSideList[i].transform.Find("Image").gameObject.SetActive(false);
            controller.newScene.NewItemOutSideList[i].transform.Find("Txt_Name").GetComponent<Text>().color = Color.white;
        }
        for (int i = 0; i < controller.newScene.NewItemInSideList.Count; i++)
        {
            controller.newScene.NewItemInSideList[i].GetComponent<SceneItemEnterShow>().IsShowLine = true;
            controller.newScene.NewItemInSideList[i].transform.Find("Image").gameObject.SetActive(false);
            controller.newScene.NewItemInSideList[i].transform.Find("Txt_Name").GetComponent<Text>().color = Color.white;
        }
        //改变场景介绍信息
        GameObjectExpansion.Show(controller.view.newPanel.SceneIntroducePanel);
        // Goes through controller.view.newPanel instead of this. Renaming the selection to
        // "Btn_NewScene" makes the create handlers take the empty-scene branch.
        controller.view.newPanel.mCurrentSelectSceneItme = AddScene.gameObject;
        controller.view.newPanel.mCurrentSelectSceneItme.name = "Btn_NewScene";
        if (controller.view.newPanel.GetComponent<SceneItemEnterShow>())
        {
            controller.view.newPanel.GetComponent<SceneItemEnterShow>().IsShowLine = true;
        }
        // Marks AddScene as selected with its Image and a yellow label.
        AddScene.transform.Find("Image").gameObject.SetActive(true);
        AddScene.transform.Find("Txt_Name").GetComponent<Text>().color = Color.yellow;
        mBtnSceneCreateEnterText.text = "创建空场景";
        // Resources.Load returns null for a missing path and the as-cast keeps it null. Only
        // pictures one and two are set; picture three is left untouched.
        Sprite mOnePic = Resources.Load("Texture/one", typeof(Sprite)) as Sprite;
        Sprite mTwoPic = Resources.Load("Texture/two", typeof(Sprite)) as Sprite;
        controller.view.newPanel.SceneIntroducePictureOne.sprite = mOnePic;
        controller.view.newPanel.SceneIntroducePictureTwo.sprite = mTwoPic;
        controller.view.newPanel.SceneIntroudceText.text = "空场景：空白场景，用户可以根据自己的需求使用道具库素材自由组合所需场景";
    }
    /// <summary>
    /// 场景介绍里面数据的全部以及隐藏操作
    /// </summary>
    private void SceneIntroduceSetInit()
    {
        // Clears the introduction pictures and text and hides the panel. It is called whenever the
        // list changes or creation goes ahead.
        SceneIntroducePictureOne.sprite = null;
        SceneIntroducePictureTwo.sprite = null;
        SceneIntroducePictureThree.sprite = null;
        SceneIntroudceText.text = string.Empty;
        GameObjectExpansion.Hide(SceneIntroducePanel);
    }
    /// <summary>
    /// 场景介绍里面数据的填充
    /// </summary>
    private void SceneIntroduceSet()
    {

    }

    /// <summary>
    /// 项目进入场景创建按钮单击
    /// </summary>
    private void SelectProjectItemEnter()
    {
        // Runs the same VIP check as its callers. The selection is cleared at the end in every
        // case, including after a blocked VIP prompt, so the user must choose again.
        if (mCurrentSelectSceneItme)
        {
            Debug.Log("场景名" + mCurrentSelectSceneItme.name);
            string SceneName = mCurrentSelectSceneItme.transform.Find("Txt_Name").
               GetComponent<Text>().text;
            //判断是否为聚合版
            if (PublicAttribute.isABVersions)
            {
                //如果不是会员判断是不是免费的
                if (!PublicAttribute.IsDredgeVip && SceneName != "城市场景" 
                        && SceneName != "办公室" && SceneName != "空场景")
                {
                    //提示会员信息
                    controller.controllerCommon.SetIsUpdateVip(SceneName);

                }
                else
                {
                    NewScene();
                }
            }
            else
            {
                NewScene();
            }
        }
        mCurrentSelectSceneItme = null;
    }
    /// <summary>
    /// 新建场景窗口
    /// </summary>
    private void NewScene()
    {
        // Callers only reach this with a non-null selection. The "Btn_NewScene" name selects the
        // empty-project path; any other item runs its own callback.
        if (mCurrentSelectSceneItme.name == "Btn_NewScene")
        {
            // When Constant.isNewScene is set, a project is created at once without asking to
            // save.
            if (Constant.isNewScene)
            {
                //项目介绍面板默认隐藏的接口
                SceneIntroduceSetInit();
                controller.view.controller.ready.NewEstablishProject();
            }
            else if (Constant.CURRENT_PROJECTID > 0L && Constant.CURRENT_SCENEID != -1)
            {
                // Reached when a project id is above 0 and the scene id is not -1. ArchiveFile
                // gets two callbacks. The first shows loading and opens the project window. The
                // second hides loading and shows a three-action prompt: the first action calls
                // Conserve, sets THREE, plays FristVideo and opens the window; the second sets
                // THREE and opens the window; the third closes the prompt.
                controller.controllerCommon.ArchiveFile(() =>
                {
                    controller.view.hintCanvas.LoadingSchedule(true);
                    controller.newScene.ShowProjectWindow(() =>
                    {
                        SceneIntroduceSetInit();
                        controller.ready.NewEstablishProject();
                    });
                }, () =>
                {
                    controller.view.hintCanvas.LoadingSchedule(false);
                    controller.view.hintCanvas.HintWindo(true, () =>
                    {
                        controller.ready.Conserve(() =>
                        {
                            PublicAttribute.mDimension = EnumController.Dimension.THREE;
                            controller.video.FristVideo(controller.view.videoPanel.gameObject);
                            controller.newScene.ShowProjectWindow(() =>
                            {
                                SceneIntroduceSetInit();
                                controller.ready.NewEstablishProject();
                            });
                        });
                    }, () =>
                    {
                        PublicAttribute.mDimension = EnumController.Dimension.THREE;
                        controller.newScene.ShowProjectWindow(() =>
                        {
                            SceneIntroduceSetInit();
                            controller.ready.NewEstablishProject();
                        });
                    }, () =>
                    {
                        controller.view.hintCanvas.HintWindo(false);
                    }, "是否保存场景");
                });
            }
            else
            {
                // No open project, for example CURRENT_PROJECTID 0 or scene id -1, so the project
                // window opens directly.
                controller.newScene.ShowProjectWindow(() =>
                {
                    SceneIntroduceSetInit();
                    controller.ready.NewEstablishProject();
                });
            }
        }
        else
        {
            Debug.Log("新建场景");
            DoubleClikeButton mIndex = mCurrentSelectSceneItme.
                           GetComponent<DoubleClikeButton>();
            // Every item other than Btn_NewScene is expected to carry UISceneEvent; a null
            // callback does nothing.
            UISceneEvent mUISceneEvent = mCurrentSelectSceneItme.GetComponent<UISceneEvent>();
            if (mUISceneEvent.callback != null)
            {
                mUISceneEvent.callback();
            }
        }
    }
    /// <summary>
    /// 选中三维模式
    /// </summary>
    private void SelectSceneItemEnter()
    {

        // The empty-scene item opens the new-scene window; any other item runs its UISceneEvent
        // callback. The selection is cleared afterwards in all cases.
        if (mCurrentSelectSceneItme)
        {
            Debug.Log("场景名" + mCurrentSelectSceneItme.name);

            if (mCurrentSelectSceneItme.name == "Btn_NewScene")
            {
                controller.newScene.ShowNewSceneWindow();
                //项目介绍面板默认隐藏的接口
                SceneIntroduceSetInit();
            }
            else
            {
                Debug.Log("新建场景");
                DoubleClikeButton mIndex = mCurrentSelectSceneItme.
                               GetComponent<DoubleClikeButton>();
                UISceneEvent mUISceneEvent = mCurrentSelectSceneItme.GetComponent<UISceneEvent>();
                if (mUISceneEvent.callback != null)
                {
                    mUISceneEvent.callback();
                }
            }
        }
        mCurrentSelectSceneItme = null;
    }
    /// <summary>
    /// Runs before Start, so controller is ready when InitViews reads controller.view.
    /// </summary>
    void Awake()
    {
        controller = ControllerManager.Instance;
    }

    protected override void Start()
    {
        // InitViews must come first, because InitListener adds listeners to the buttons it
        // assigns.
        InitViews();
        InitListener();
    }
    private void Update()
    {
    }
    /// <summary>
    /// ShowScenePanel clears the selection and hides the introduction, then
    /// CreatCustomThreeSceneForIn re-selects AddScene and shows the introduction again, so the hide
    /// call here is undone right away.
    /// </summary>
    private void Btn_ThreeDScene()
    {
        BtnNewProjectDown(btn_ThreeD);
        mProjectScenePanel.gameObject.SetActive(true);
        ShowScenePanel();

        GameObjectExpansion.Hide(project2dSceneGo);
        GameObjectExpansion.Hide(SceneIntroducePanel);
        CreatCustomThreeSceneForIn();
    }
    /// <summary>
    /// Hides the hintCanvas project panel and this object together.
    /// </summary>
    public void HidePanel()
    {
        GameObjectExpansion.Hide(NewProjectPanel);
        GameObjectExpansion.Hide(gameObject);
    }

    /// <summary>
    /// Resets the 3D view to its default: both panels shown, 2D hidden, outside list loaded, 3D and
    /// outside highlighted, introduction and selection cleared.
    /// </summary>
    public void ShowScenePanel() {
        GameObjectExpansion.Show(gameObject);
        GameObjectExpansion.Show(NewProjectPanel);
        GameObjectExpansion.Show(mProjectScenePanel.gameObject);
        GameObjectExpansion.Hide(project2dSceneGo);
        //默认三维抽离出来的场景
        controller.newScene.ShowSampleNewSceneData(mSampleSceneTrans, EnumController.SceneType.OutSide, () =>
        {
        
        });
        BtnNewProjectDown(btn_ThreeD);
        SceneBtnClick(btn_OutSideButton);
        SceneIntroduceSetInit();
        mCurrentSelectSceneItme = null;
    }
    /// <summary>
    /// 新建场景按钮选择
    /// </summary>
    /// <param name="btn"></param>
    private void BtnNewProjectDown(Button btn = null)
    {
        // Matches buttons by name. For example, btn_2dSceneType turns entry 0 (3D) off and white
        // and entry 1 on and black; null turns both off.
        for (int j = 0; j < SceneTypeChooseList.Count; j++)
        {
            ScenePanelImages[j].SetActive(false);
            ScenePanelTextList[j].color = Color.white;
            if (null != btn && btn.name == SceneTypeChooseList[j].name)
            {
                ScenePanelImages[j].SetActive(true);
                ScenePanelTextList[j].color = Color.black;
            }
        }
        Debug.Log("新建场景按钮显示效果");
    }

    /// <summary>
    /// 场景按钮的点击
    /// </summary>
    /// <param name="ClickBtn"></param>
    private void SceneBtnClick(Button ClickBtn)
    {
        Debug.Log("三维按钮点击");
        // Every list entry needs SceneBtnEnter, because the loop does not check for it; the
        // clicked button is checked.
        for (int j = 0; j < SceneChooseList.Count; j++)
        {
            SceneChooseList[j].GetComponent<SceneBtnEnter>().IsShowLine = true;
            SceneChooseList[j].transform.Find("Image").gameObject.SetActive(false);
            SceneChooseList[j].transform.Find("Text").GetComponent<Text>().color = Color.white;
        }
        if (ClickBtn.gameObject.GetComponent<SceneBtnEnter>())
        {
            ClickBtn.GetComponent<SceneBtnEnter>().IsShowLine = false;
        }
        ClickBtn.transform.Find("Image").gameObject.SetActive(true);
        ClickBtn.transform.Find("Text").GetComponent<Text>().color = Color.black;
    }

    /// <summary>
    /// 场景按钮的选择显示
    /// </summary>
    /// <param name="isNeedChange"></param>
    /// <param name="Name"></param>
    private void SceneChooseBtnShow(bool isNeedChange, string Name)
    {
        #region 场景选择按钮
        for (int i = 0; i < SceneChooseList.Count; i++)
        {
            // Tints every category button light grey (211/255 for each channel, fully opaque),
            // then the named one white; the index comes from the add order in InitViews.
            SceneChooseList[i].GetComponent<Image>().color = new Color(211 / 255f, 211 / 255f, 211 / 255f, 255 / 255f);
        }

        if (isNeedChange)
        {
            switch (Name)
            {
                case "OutSideButton":
                    SceneChooseList[0].GetComponent<Image>().color = Color.white;
                    break;
                case "InSideButton":
                    SceneChooseList[1].GetComponent<Image>().color = Color.white;
                    break;
                case "SpecialButton":
                    if (SceneChooseList.Count > 2)
                    {
                        SceneChooseList[2].GetComponent<Image>().color = Color.white;
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
    }

    private GameObject BgPanel;
    /// <summary>
    /// Filled in InitViews with the outside and inside buttons only.
    /// </summary>
    private List<Button> SceneChooseList = new List<Button>();
    /// <summary>
    /// These three lists are index-aligned by the loop in InitViews: 3D first, then 2D.
    /// </summary>
    private List<Button> SceneTypeChooseList = new List<Button>();
    private List<GameObject> ScenePanelImages = new List<GameObject>();
    private List<Text> ScenePanelTextList = new List<Text>();
    public InputField SceneSearchInputField;


    private List<Transform> SceneBtnScaleList = new List<Transform>();
    private List<Transform> ProjectBtnScaleList = new List<Transform>();

    /// <summary>
    /// Runs whenever this object is deactivated, for example by SetActive(false) in the AddScene
    /// double-click.
    /// </summary>
    private void OnDisable()
    {
        scrollbar.value = 1;
    }

    #region 二维自定义场景
    /// <summary>
    /// The 2D picture-scene parts, all assigned in InitViews from
    /// hintCanvas/ProjectPanel/Project2dScenePanel.
    /// </summary>
    private GameObject project2dSceneGo;
    DoubleClikeButton btn_2dClick;
    private GameObject TwoDPanelShow;
    /// <summary>
    /// 二维新建按钮
    /// </summary>
    private Button TwDPanelNewCreatSceneBtn;
    #endregion
}
