/*
 * Central registry of this scene's UI. In Awake it makes itself the static instance, then resolves
 * many components by fixed hierarchy paths under its own transform into public fields. It also
 * fills button and panel lists on the filter panels. Start registers a subset of those panels in
 * mPanelDict by UIPanelType, and ShowUIPanel and HideUIPanel look panels up there. It also records
 * the marquee image's starting position so SetMarquee() can put it back.
 */
using System.Collections.Generic;
using MVCS;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class ViewManager : MonoBehaviour
{
	
	/// <summary>
	/// Taken from the sibling named Controller under this object's parent, so the hierarchy must
	/// place this object next to it.
	/// </summary>
	[HideInInspector]
	public ControllerManager controller;

	[HideInInspector]
	public LoginCanvas loginCanvas;

	[HideInInspector]
	public CustomActionsPanel customActionsPanel;

	[HideInInspector]
	public RightPanelCanvas rightPanelCanvas;

	[HideInInspector]
	public ToolBarPanel toolBarPanel;

	[HideInInspector]
	public HintCanvas hintCanvas;

    /// <summary>
    /// Keeps values serialized under the old name testCanvas. Awake still loads this field from the
    /// child object named testCanvas.
    /// </summary>
    [FormerlySerializedAs("testCanvas")]
    [HideInInspector]
    public TestCanvas lightCanvas;

	[HideInInspector]
	public ReadyPanel readyPanel;

	[HideInInspector]
	public ProjectPanelCanvas projectPanel;

	/// <summary>
	/// Refers to the same Content transform as QuickTrans.
	/// </summary>
	[HideInInspector]
	public RectTransform mRecyleContentTrans;

	[HideInInspector]
	public GameObject Cursor;

	[HideInInspector]
	public RectTransform mCameraPartent;

	[HideInInspector]
	public RecycleBinPanel recyleBinPanel;

	[HideInInspector]
	public StoryBoardPanel storyBoardPanel;

	/// <summary>
	/// The same GridPanel object that textNum is read from.
	/// </summary>
	[HideInInspector]
	public Transform storyGridPanel;

	[HideInInspector]
	public Transform mStoryShootContent;

	[HideInInspector]
	public Image mStoryEdior;

	[HideInInspector]
	public Transform ItemInitPartent;

	[HideInInspector]
	public ExportPanel mExportPanel;

	[HideInInspector]
	public LeftPanel leftPanel;

	[HideInInspector]
	public FocusPressPanel focusPressPanel;

	[HideInInspector]
	public GameObject speedTittleGroup;

	[HideInInspector]
	public UserInfoPanel userInfo;

	[HideInInspector]
	public PersonalCenterUI personal;

	[HideInInspector]
	public SceneItemList sceneItemList;

	[HideInInspector]
	public BottomBarView bottomToolBar;

	[HideInInspector]
	public EasyTouchView easyTouchView;

	[HideInInspector]
	public SceneTreePanel sceneTreePanel;

	[HideInInspector]
	public NewPanelCanvas newPanel;

	[HideInInspector]
	public TwoDUIPanel twoDUIPanel;

	[HideInInspector]
	public TwoDBrushPanel twoDBrushPanel;
	
	[HideInInspector]
	public TwoDPicturePanel twoDPicturePanel;

	[HideInInspector]
	public PopupWindow popupWindow;

	[HideInInspector]
	public RightClickPanel rightClickPanel;

	[HideInInspector]
	public ClothingPanel clothingPanel;

	/// <summary>
	/// Shown in the Inspector, but Awake overwrites any value set there with the TextNum found on
	/// GridPanel.
	/// </summary>
	public TextNum textNum;

	[HideInInspector]
	public FilterPanel filterPanel;

	[HideInInspector]
	public NewFilterPanel newFilterPanel;

	[HideInInspector]
	public FilterTypePanel filterTypePanel;

	/// <summary>
	/// Shown in the Inspector but replaced in Awake by the VideoPanel found under hintCanvas.
	/// </summary>
	public VideoPanel videoPanel;

	[HideInInspector]
	public GameObject filterMask;

	[HideInInspector]
	public Button filterMaskClose;


	/// <summary>
	/// Backing field for Mask, filled on first access.
	/// </summary>
	private GameObject mask;

	[HideInInspector]
	public GameObject areaTrans;

	[HideInInspector]
	public GameObject BrushCanvas;

	[HideInInspector]
	public GameObject area;

	[HideInInspector]
	public TwoDBackGroundSetPanle twoDBackGroundSetPanel;

	[HideInInspector]
	public WindorOnDrag windorOnDrag;

	[HideInInspector]
	public GameObject logShowPanel;

	[HideInInspector]
	public PresetPanel preset;

	[HideInInspector]
	public SuperTreeView.CollectOptiontView collectOptiontView;

	/// <summary>
	/// Awake never assigns this field, so it keeps only what is set in the Inspector.
	/// </summary>
	public SuperTreeView.ActionTreeView actionTreeView;

	/// <summary>
	/// Shown in the Inspector but replaced in Awake by the SkyBoxManager on
	/// RightPanel/SkyBoxButton.
	/// </summary>
	public SkyBoxManager skyBox;


	[HideInInspector]
	public SigleClickButton actionBtn;

	[HideInInspector]
	public Text actionText;

	[HideInInspector]
	public SigleClickButton faceBtn;

	[HideInInspector]
	public Text faceText;

	[HideInInspector]
	public ButtonGroup btnGroup;

	[HideInInspector]
	public SigleClickButton btnCharactor;

	/// <summary>
	/// Read in Awake, and its position is captured into v3Marquee in Start.
	/// </summary>
	private Transform imgMarquee;

	private Text txtMarquee;

	/// <summary>
	/// Stays the zero vector until Start runs.
	/// </summary>
	private Vector3 v3Marquee;

	[HideInInspector]
	public Transform QuickTrans;

	[HideInInspector]
	public GameObject mExportMuchShotBtnIsVip;

	[HideInInspector]
	public Transform mExportMuchShotBtn;

	[HideInInspector]
	public GameObject mExportSingleShotBtnIsVip;

	[HideInInspector]
	public Transform mExportSingleShotBtn;

	[HideInInspector]
	public GameObject mWaterMark;

	/// <summary>
	/// Shown in the Inspector but replaced in Awake by the component under hintCanvas.
	/// </summary>
	public ExportToPayPanel exportToPayPanel;

	[HideInInspector]
	public Transform mGroupLayout;

	/// <summary>
	/// Like faceItem, shown in the Inspector but replaced in Awake by the child of RightPanel.
	/// </summary>
	public GameObject actionItem;

	public GameObject faceItem;


	public GameObject Mask
	{
		get
		{
			// Unity's bool conversion is false for a destroyed object as well, so the lookup
			// repeats after BGPanel is destroyed.
			if (!mask)
			{
				mask = transform.Find("mainCanvas/BGPanel").gameObject;
			}
			return mask;
		}
	}


	/// <summary>
	/// Filled once in Start. Panels held in fields but not added here, such as hintCanvas or
	/// lightCanvas, only produce an error log when passed to ShowUIPanel or HideUIPanel.
	/// </summary>
	public Dictionary<EnumController.UIPanelType, UIPanel> mPanelDict=new Dictionary<EnumController.UIPanelType, UIPanel>();
	/// <summary>
	/// Set in Awake, so shareInstance returns null before that. If several ViewManagers wake, the
	/// one that woke last is kept.
	/// </summary>
	private static ViewManager instance;

	public static ViewManager shareInstance()
	{
		return instance;
	}

	/// <summary>
	/// Each Find uses a fixed path. If a path is missing, Find returns null and the next
	/// GetComponent or gameObject access throws, which stops the rest of Awake. The steps depend on
	/// order: later lookups search under objects found earlier, such as rightPanelCanvas,
	/// storyBoardPanel, leftPanel, mExportPanel, hintCanvas, faceBtn, btnGroup, newFilterPanel and
	/// filterTypePanel.
	/// </summary>
	void Awake()
	{
		instance = this;
		controller = transform.parent.Find("Controller").GetComponent<ControllerManager>();

		exportToPayPanel = transform.Find("hintCanvas/ExportToPayPanel").GetComponent<ExportToPayPanel>();

		mGroupLayout = transform.Find("mainCanvas/LeftPanel/SceneItemList/Viewport/GroupLayout");
		mWaterMark = transform.Find("mainCanvas/Watermark").gameObject;
		BrushCanvas = transform.Find("BrushCanvas").gameObject;
		loginCanvas = transform.Find("loginCanvas").GetComponent<LoginCanvas>();
		rightPanelCanvas = transform.Find("mainCanvas/RightPanel").GetComponent<RightPanelCanvas>();
		// Fills a field on the right panel from outside, so that panel's code sees the value only
		// after this Awake has run.
		rightPanelCanvas.mResearchContent = rightPanelCanvas.transform.Find("ModelItem/Background/Scroll View_SearchContent/Viewport/Content");
		toolBarPanel = transform.Find("mainCanvas/ToolBar").GetComponent<ToolBarPanel>();
		hintCanvas = transform.Find("hintCanvas").GetComponent<HintCanvas>();
        lightCanvas = transform.Find("testCanvas").GetComponent<TestCanvas>();
		projectPanel      = transform.Find("mainCanvas/ProjectPanel").GetComponent<ProjectPanelCanvas>();
		recyleBinPanel    = transform.Find("hintCanvas/RecycleBinPanel").GetComponent<RecycleBinPanel>();
		storyBoardPanel   = transform.Find("mainCanvas/StoryboardPanel").GetComponent<StoryBoardPanel>();
		storyBoardPanel.mShootModeBtn = storyBoardPanel.transform.Find("TopPanel/Mode/ShootMode").GetComponent<Button>();
		storyGridPanel = transform.Find("mainCanvas/StoryboardPanel/StoryPanelBG/StoryPanel/Panel/Panel/GridPanel").transform;
		mStoryEdior = transform.Find("mainCanvas/StoryboardPanel/EdiotrPanelBG/StoryEditor").GetComponent<Image>();
		ItemInitPartent = transform.Find("mainCanvas/StoryboardPanel/EdiotrPanelBG/StoryEditor/ItemInitPartent");
		readyPanel        = transform.Find("mainCanvas/ReadyPanel").GetComponent<ReadyPanel>();
		sceneTreePanel    = transform.Find("mainCanvas/ProjectPanel/TreeScrollView").GetComponent<SceneTreePanel>();
		leftPanel         = transform.Find("mainCanvas/LeftPanel").GetComponent<LeftPanel>();
		focusPressPanel   = leftPanel.transform.Find("LeftToolPanel/CameraTool/focus").GetComponent<FocusPressPanel>();
		personal          = transform.Find("mainCanvas/PersonalCenter").GetComponent<PersonalCenterUI>();
		bottomToolBar     = transform.Find("mainCanvas/BottomBar").GetComponent<BottomBarView>();
		easyTouchView     = transform.Find("mainCanvas/LeftPanel/LeftToolPanel/CameraTool/TouchCtrlPanel/TouchCtrl").GetComponent<EasyTouchView>();
		sceneItemList     = transform.Find("mainCanvas/LeftPanel/SceneItemList").GetComponent<SceneItemList>();
		mCameraPartent    = transform.Find("mainCanvas/CameraParent") as RectTransform;
		newPanel          = transform.Find("mainCanvas/NewPanel").GetComponent<NewPanelCanvas>();
		speedTittleGroup  = transform.Find("mainCanvas/LeftPanel/SpeedTittleGroup").gameObject;
		Cursor			  = transform.Find("mainCanvas/ProjectPanel/Cursor").gameObject;
		// Same Content object that QuickTrans gets later on.
		mRecyleContentTrans = transform.Find("mainCanvas/ProjectPanel/Background/Scroll View_QuickPicList/Viewport/Content").transform as RectTransform;

		mExportPanel = transform.Find ("mainCanvas/ReadyPanel/StoryExportPanel").GetComponent<ExportPanel> ();
		mExportMuchShotBtn = mExportPanel.transform.Find ("ExportSetPanel/ExportType/MuchShotBtn").transform;
		// Each export button's IsVipBg child is stored separately so it can be toggled on its own.
		mExportMuchShotBtnIsVip = mExportMuchShotBtn.Find ("IsVipBg").gameObject;
		mExportSingleShotBtn = mExportPanel.transform.Find ("ExportSetPanel/ExportType/SingleShotBtn").transform;
		mExportSingleShotBtnIsVip = mExportSingleShotBtn.Find ("IsVipBg").gameObject;

		customActionsPanel = transform.Find("mainCanvas/RightPanel/CustomActionsPanel").GetComponent<CustomActionsPanel>();
		skyBox = transform.Find("mainCanvas/RightPanel/SkyBoxButton").GetComponent<SkyBoxManager>();
		
		popupWindow = transform.Find ("mainCanvas/Windows").GetComponent<PopupWindow> ();

		

		areaTrans = transform.Find("mainCanvas/AreaTrans").gameObject;

        

		twoDUIPanel = transform.Find ("mainCanvas/LeftPanel/LeftToolTwoPanel").GetComponent<TwoDUIPanel> ();
		twoDBrushPanel = transform.Find ("mainCanvas/LeftPanel/LeftToolTwoPanel/Controller/OpenBrush").GetComponent<TwoDBrushPanel> ();

		twoDPicturePanel = transform.Find ("mainCanvas/ImportPicturePanel").GetComponent<TwoDPicturePanel> ();

		rightClickPanel = transform.Find ("mainCanvas/RightClickActionPanel").GetComponent<RightClickPanel> ();

		clothingPanel = transform.Find ("mainCanvas/Windows/clothingPanel").GetComponent<ClothingPanel> ();

		// Reads the same GridPanel object that storyGridPanel points to.
		textNum = transform.Find ("mainCanvas/StoryboardPanel/StoryPanelBG/StoryPanel/Panel/Panel/GridPanel").GetComponent<TextNum> ();
		filterPanel = transform.Find ("mainCanvas/StoryboardPanel/OtherPanel").GetComponent<FilterPanel> ();

		newFilterPanel = transform.Find ("mainCanvas/StoryboardPanel/NewFilterPanel").GetComponent<NewFilterPanel> ();

		// This path from storyBoardPanel reaches the same NewFilterPanel object as the lookup
		// above, so the buttons belong to newFilterPanel.
		Transform newFilterPanelTrans = storyBoardPanel.transform.Find ("NewFilterPanel/FilterPanel/FiltetType/FilterContent");
		newFilterPanel.mThreeDBtn = newFilterPanelTrans.Find("ThreeDBtn").GetComponent<Button>();
		newFilterPanel.mComicBtn = newFilterPanelTrans.Find("ComicBtn").GetComponent<Button>();
		newFilterPanel.mAncientBtn = newFilterPanelTrans.Find("AncientBtn").GetComponent<Button>();
		newFilterPanel.mWaterColorBtn = newFilterPanelTrans.Find("WaterColorBtn").GetComponent<Button>();
		newFilterPanel.mWhiteBlackBtn = newFilterPanelTrans.Find("WhiteBlackBtn").GetComponent<Button>();
		// Appends without clearing, so filterBtn must already exist. If it starts empty it ends in
		// this order: ThreeD at 0, Comic at 1, Ancient at 2, WaterColor at 3, WhiteBlack at 4.
		newFilterPanel.filterBtn.Add (newFilterPanel.mThreeDBtn);
		newFilterPanel.filterBtn.Add (newFilterPanel.mComicBtn);
		newFilterPanel.filterBtn.Add (newFilterPanel.mAncientBtn);
		newFilterPanel.filterBtn.Add (newFilterPanel.mWaterColorBtn);
		newFilterPanel.filterBtn.Add (newFilterPanel.mWhiteBlackBtn);

		filterMask = transform.Find ("mainCanvas/Windows/filterMask").gameObject;
		filterMaskClose = filterMask.transform.Find ("ExPortTip/Close").GetComponent<Button> ();
		filterTypePanel = newFilterPanel.transform.Find ("FilterTypePanel").GetComponent<FilterTypePanel> ();
		// Only four type panels exist, with none for ThreeD. If the list starts empty, Comic lands
		// at index 0 here but at index 1 in filterBtn, and WhiteBlack at 3 versus 4.
		filterTypePanel.mComicTypePanel = filterTypePanel.transform.Find ("ComicTypePanel").gameObject;
		filterTypePanel.mAncientTypePanel = filterTypePanel.transform.Find ("AncientTypePanel").gameObject;
		filterTypePanel.mWaterColorTypePanel = filterTypePanel.transform.Find ("WaterColorTypePanel").gameObject;
		filterTypePanel.mWhiteBlackTypePanel = filterTypePanel.transform.Find ("WhiteBlackTypePanel").gameObject;
		filterTypePanel.filterTypePanel.Add (filterTypePanel.mComicTypePanel);
		filterTypePanel.filterTypePanel.Add (filterTypePanel.mAncientTypePanel);
		filterTypePanel.filterTypePanel.Add (filterTypePanel.mWaterColorTypePanel);
		filterTypePanel.filterTypePanel.Add (filterTypePanel.mWhiteBlackTypePanel);

		filterTypePanel.mComicBtn = filterTypePanel.mComicTypePanel.transform.Find ("Content/Comic").GetComponent<Button> ();
		filterTypePanel.mComic_OneBtn = filterTypePanel.mComicTypePanel.transform.Find ("Content/Comic_One").GetComponent<Button> ();
		filterTypePanel.mComic_TwoBtn = filterTypePanel.mComicTypePanel.transform.Find ("Content/Comic_Two").GetComponent<Button> ();
		filterTypePanel.mComic_ThreeBtn = filterTypePanel.mComicTypePanel.transform.Find ("Content/Comic_Three").GetComponent<Button> ();
		// btnTypeList gets four buttons per style, base first and then One, Two, Three. Starting
		// from empty, that gives Comic 0 to 3, Ancient 4 to 7, WaterColor 8 to 11 and WhiteBlack
		// 12 to 15.
		filterTypePanel.btnTypeList.Add (filterTypePanel.mComicBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mComic_OneBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mComic_TwoBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mComic_ThreeBtn);

		filterTypePanel.mAncientBtn = filterTypePanel.mAncientTypePanel.transform.Find ("Content/Ancient").GetComponent<Button> ();
		filterTypePanel.mAncient_OneBtn = filterTypePanel.mAncientTypePanel.transform.Find ("Content/Ancient_One").GetComponent<Button> ();
		filterTypePanel.mAncient_TwoBtn = filterTypePanel.mAncientTypePanel.transform.Find ("Content/Ancient_Two").GetComponent<Button> ();
		filterTypePanel.mAncient_ThreeBtn = filterTypePanel.mAncientTypePanel.transform.Find ("Content/Ancient_Three").GetComponent<Button> ();
		filterTypePanel.btnTypeList.Add (filterTypePanel.mAncientBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mAncient_OneBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mAncient_TwoBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mAncient_ThreeBtn);

		filterTypePanel.mWaterColorBtn = filterTypePanel.mWaterColorTypePanel.transform.Find ("Content/WaterColor").GetComponent<Button> ();
		filterTypePanel.mWaterColor_OneBtn = filterTypePanel.mWaterColorTypePanel.transform.Find ("Content/WaterColor_One").GetComponent<Button> ();
		filterTypePanel.mWaterColor_TwoBtn = filterTypePanel.mWaterColorTypePanel.transform.Find ("Content/WaterColor_Two").GetComponent<Button> ();
		filterTypePanel.mWaterColor_ThreeBtn = filterTypePanel.mWaterColorTypePanel.transform.Find ("Content/WaterColor_Three").GetComponent<Button> ();
		filterTypePanel.btnTypeList.Add (filterTypePanel.mWaterColorBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mWaterColor_OneBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mWaterColor_TwoBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mWaterColor_ThreeBtn);

		filterTypePanel.mWhiteBlackBtn = filterTypePanel.mWhiteBlackTypePanel.transform.Find ("Content/WhiteBlack").GetComponent<Button> ();
		filterTypePanel.mWhiteBlackBtn_OneBtn = filterTypePanel.mWhiteBlackTypePanel.transform.Find ("Content/WhiteBlack_One").GetComponent<Button> ();
		filterTypePanel.mWhiteBlackBtn_TwoBtn = filterTypePanel.mWhiteBlackTypePanel.transform.Find ("Content/WhiteBlack_Two").GetComponent<Button> ();
		filterTypePanel.mWhiteBlackBtn_ThreeBtn = filterTypePanel.mWhiteBlackTypePanel.transform.Find ("Content/WhiteBlack_Three").GetComponent<Button> ();
		filterTypePanel.btnTypeList.Add (filterTypePanel.mWhiteBlackBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mWhiteBlackBtn_OneBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mWhiteBlackBtn_TwoBtn);
		filterTypePanel.btnTypeList.Add (filterTypePanel.mWhiteBlackBtn_ThreeBtn);



		area = transform.Find ("mainCanvas/Area").gameObject;
		actionBtn = transform.Find ("mainCanvas/RightPanel/MaterialBackground/Viewport/Content/Btn_Action").GetComponent<SigleClickButton> ();
		actionText = actionBtn.transform.Find ("Text").GetComponent <Text> ();
		faceBtn = transform.Find ("mainCanvas/RightPanel/MaterialBackground/Viewport/Content/Btn_Face").GetComponent<SigleClickButton> ();
		faceText = faceBtn.transform.Find ("Text").GetComponent <Text> ();

		actionItem = transform.Find ("mainCanvas/RightPanel/ActionItem").gameObject;
		faceItem = transform.Find ("mainCanvas/RightPanel/FaceItem").gameObject;

		// The ButtonGroup sits on faceBtn's parent, the same Content object that holds Btn_Action.
		// Btn_Charactor is then looked up under it.
		btnGroup = faceBtn.transform.parent.GetComponent<ButtonGroup> ();

		btnCharactor = btnGroup.transform.Find ("Btn_Charactor").GetComponent<SigleClickButton> ();

		twoDBackGroundSetPanel = transform.Find ("mainCanvas/BackGroundSetPanle").GetComponent<TwoDBackGroundSetPanle> ();

		QuickTrans = transform.Find ("mainCanvas/ProjectPanel/Background/Scroll View_QuickPicList/Viewport/Content").GetComponent<Transform> ();
		mStoryShootContent = transform.Find("mainCanvas/StoryboardPanel/StoryShotBg/ShotPanel/Viewport/Content").transform;

		// Must come after hintCanvas is assigned, because the search starts from it.
		videoPanel = hintCanvas.transform.Find("VideoPlayer").transform.GetComponent<VideoPanel>();

		logShowPanel = transform.Find("mainCanvas/LogShowPanel").gameObject;

		preset= hintCanvas.transform.Find ("FocusPanel").transform.GetComponent<PresetPanel> ();

		// Resets the shared storyboard type each time this view wakes.
		PublicAttribute.storyBoardType = EnumController.StoryBoardType.StoryBoard;

		imgMarquee = transform.Find("mainCanvas/imgMarquee");

		// GetComponentInChildren also checks imgMarquee itself and returns the first Text it
		// finds.
		txtMarquee = imgMarquee.GetComponentInChildren<Text>();

		collectOptiontView = transform.Find("mainCanvas/TreeView").GetComponent<SuperTreeView.CollectOptiontView> ();
	}

	
	/// <summary>
	/// Runs after this object's Awake, so every field used here is already resolved. Dictionary.Add
	/// throws if a key is repeated, which holds because Start runs once per instance.
	/// </summary>
	void Start()
	{
		mPanelDict.Add(EnumController.UIPanelType.ReadyPanel,         readyPanel);
		mPanelDict.Add(EnumController.UIPanelType.Toolbar,            toolBarPanel);
		mPanelDict.Add(EnumController.UIPanelType.ProjectPanel,       projectPanel);
		mPanelDict.Add(EnumController.UIPanelType.RecycleBinPanel,    recyleBinPanel);
		mPanelDict.Add(EnumController.UIPanelType.StoryboardPanel,    storyBoardPanel);
		mPanelDict.Add(EnumController.UIPanelType.RightPanel,         rightPanelCanvas);
		mPanelDict.Add(EnumController.UIPanelType.NewPanel,           newPanel);
		mPanelDict.Add(EnumController.UIPanelType.LeftPanel,          leftPanel);
		mPanelDict.Add (EnumController.UIPanelType.BottomBar,	      bottomToolBar);
		mPanelDict.Add (EnumController.UIPanelType.EasyTouch,	      easyTouchView);
		mPanelDict.Add (EnumController.UIPanelType.TwoDUIPanel,	      twoDUIPanel);
		mPanelDict.Add (EnumController.UIPanelType.TwoDPicturePanel,  twoDPicturePanel);
		mPanelDict.Add (EnumController.UIPanelType.UserInfoPanel,     personal);
		mPanelDict.Add (EnumController.UIPanelType.PeopleHousePanel, clothingPanel);
		mPanelDict.Add (EnumController.UIPanelType.TwoDBackGroundSetPanle,twoDBackGroundSetPanel);
		mPanelDict.Add (EnumController.UIPanelType.TwoDBrushPanel,twoDBrushPanel);
		// Captures the marquee's world position before anything moves it. The parameterless
		// SetMarquee restores this value.
		v3Marquee = imgMarquee.position;
	}

	


	void Update() 
	{
		
	}

	/// <summary>
	/// Only changes the text. It returns the image's transform so the caller can move it, and
	/// SetMarquee() later puts it back.
	/// </summary>
	public Transform SetMarquee(string txtValue)
	{
		txtMarquee.text = txtValue;
		return imgMarquee;
	}

	/// <summary>
	/// Before Start has run, this moves the marquee to the world origin, because v3Marquee is still
	/// zero.
	/// </summary>
	public void SetMarquee()
	{
		imgMarquee.position = v3Marquee;
	}


	/// <summary>
	/// Activates only the requested panel and leaves all others as they are. If the panel's
	/// transform is not a RectTransform, the cast yields null and SetActive throws.
	/// </summary>
	public void ShowUIPanel(EnumController.UIPanelType panelType)
	{
		if (mPanelDict.ContainsKey(panelType))
		{
			RectTransform panelTrans = mPanelDict[panelType].transform as RectTransform;
			panelTrans.gameObject.SetActive(true);

			if (panelTrans.name == "ReadyPanel")
			{
			}
		}
		else
		{
			// Unregistered types are only logged, not thrown, so callers continue after a failed
			// lookup.
			Debug.LogErrorFormat("字典中找不到对应的key:{0}", panelType);
		}
	}
	

	/// <summary>
	/// Looks up the panel the same way as ShowUIPanel, but calls Hide on its GameObject. Unknown
	/// types are only logged here as well.
	/// </summary>
	public void HideUIPanel(EnumController.UIPanelType panelType)
	{
		if (mPanelDict.ContainsKey(panelType))
		{
			RectTransform panelTrans = mPanelDict[panelType].transform as RectTransform;

			panelTrans.gameObject.Hide();
		}
		else
		{
			Debug.LogErrorFormat("字典中找不到对应的key:{0}", panelType);
		}
	}

}
