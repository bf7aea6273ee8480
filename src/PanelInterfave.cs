/*
 * Runs a Unity start-menu panel. A left menu of eight buttons picks which of five sub-panels is
 * visible and highlights the pressed button. A recent-projects list is built from stored project
 * records. The new-project choices lead into scene selection. Open, save and save-as go through
 * Windows file dialogs and read or write AES-encrypted JSON .td files, each with a sibling picture
 * folder. Awake resolves child references by hierarchy path, Start builds the list and wires
 * listeners, and OnEnable re-checks which buttons are enabled from Constant.CURRENT_PROJECTID and
 * the storyboard grid. Loading a project ends in ShowGamePanel, which hides this panel and shows
 * the editing panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using LitJson;
using Manager;
using UnityEngine;
using UnityEngine.UI;

public class PanelInterfave : UIPanel
{
	/// <summary>
	/// One highlight GameObject per entry in buttons, at the same index, filled in InitLetmBtn's
	/// loop.
	/// </summary>
	private List<GameObject> images = new List<GameObject>();

	/// <summary>
	/// Label Text of each entry in buttons, at the same index; BtnDown recolours these.
	/// </summary>
	private List<Text> texts = new List<Text>();

	/// <summary>
	/// Order matters: recently, new, newTemplate, open, preserve, saveAs, export, return. BtnDown
	/// greys indices above 3 when no project is loaded and treats index Count-3 (saveAs) specially.
	/// </summary>
	private List<Button> buttons = new List<Button>();

	private Button btnRecently;

	private Button btnNew;

	private Button btnNewTemplate;

	private Button btnOpen;

	private Button btnPreserve;

	private Button btnSaveAs;

	private Button btnExport;

	private Button btnReturn;

	/// <summary>
	/// The 3D and planar scene-type buttons. BtnNewProjectDown indexes newProjectImages and
	/// newProjectTextList in step with this list, so each button needs both an Image child and a
	/// Text.
	/// </summary>
	private List<Button> newProjectButtons = new List<Button>();

	/// <summary>
	/// Labels of the local file, personal and group buttons plus the two scene-type buttons.
	/// BtnDownPanel greys them all and blackens the one whose parent name matches.
	/// </summary>
	private List<Text> textList = new List<Text>();

	/// <summary>
	/// The five sub-panels that SetPanel switches between, with at most one active at a time.
	/// </summary>
	private List<GameObject> panelList = new List<GameObject>();

	private List<GameObject> newProjectImages = new List<GameObject>();

	private List<Text> newProjectTextList = new List<Text>();

	private Button btnLocalFile;

	private Button btnPersonage;

	private Button btnGroup;

	private GameObject mProject2DPanelGo;

	/// <summary>
	/// Cached by Instance and created on the first call while still null.
	/// </summary>
	private static PanelInterfave interfave;

	private Transform mRecentlyPanel;

	private Transform mOpenPanel;

	/// <summary>
	/// Its localPosition.y records which menu action opened the open panel: 0 for open, -55 for
	/// preserve, -107 for save-as. BtnLocalFile reads that value back to decide what to do.
	/// </summary>
	private RectTransform mPanel;

	private Transform mStoryExportPanel;

	private Transform NewProjectPanel;

	private Transform mProjectScenePanel;

	private Transform mTemplateCreate;

	private GameObject mTooltipPanel;

	/// <summary>
	/// Reused by OpenDirectory for each open-file dialog; the save paths build their own struct
	/// instead.
	/// </summary>
	private OpenFileName openFileName = new OpenFileName();

	private Button btnAddNewScene;

	/// <summary>
	/// Holds only the outside and inside buttons, so ProjectSceneChoose never resets the special
	/// button's highlight.
	/// </summary>
	private List<Button> mProjectChooseSceneBtns = new List<Button>();

	private DoubleClikeButton btn_ProjectPanelNewScene;

	private DoubleClikeButton btn_ProjectPanel2DScene;

	private Button btn_ProjectScene3DOutSide;

	private Button btn3DScene;

	private Button btnPlanarScene;

	private Button btn_ProjectOutSideButton;

	private Button btn_ProjectInsideButton;

	private Button btn_ProjectSpecailButtion;

	private Transform mListModelTrans;

	private Scrollbar listScrollbar;

	private Button btnListUp;

	private Button btnListDown;

	private Button btnListOpen;

	private GameObject img_ContextGo;

	private InputField mNewProjectPanelInputField;

	/// <summary>
	/// Sibling NewPanel, whose mCurrentSelectSceneItme is the scene tile currently picked in the
	/// new-project view.
	/// </summary>
	private NewPanel mNewPanel;

	private Button mBtnProjectCreateEnterScene;

	/// <summary>
	/// True when the current project's record has isThis "1". It drives save-as enabling in
	/// OnEnable and greying the save-as label in BtnDown.
	/// </summary>
	private bool isSave;

	/// <summary>
	/// Its child count decides whether export is enabled in IsShowTextColor.
	/// </summary>
	private Transform mStoryBoardGrid;

	private Text mExportText;

	private GameObject mProjectIntroducePanel;

	private RefreshStoryboard mRefreshStoryBoard;

	public PanelInterfave()
	{
	}

	/// <summary>
	/// Lazily creates the shared instance on first use and returns the same reference afterwards.
	/// </summary>
	public static PanelInterfave Instance()
	{
		if (null == interfave)
		{
			interfave = new PanelInterfave();
		}
		return interfave;
	}

	/// <summary>
	/// Awake runs before Start, so every reference resolved here is ready when Init and InitBtn use
	/// it.
	/// </summary>
	private void Awake()
	{
		InitLetmBtn();
	}

	/// <summary>
	/// Resolves every child by hierarchy path. Transform.Find returns null for a missing path, so a
	/// renamed object in the prefab fails here with a NullReferenceException at startup.
	/// </summary>
	private void InitLetmBtn()
	{
		Transform component = base.transform.Find("Scroll View_ListModel");
		mListModelTrans = component.Find("Viewport/Content");
		listScrollbar = component.Find("Scrollbar Vertical").GetComponent<Scrollbar>();
		btnListUp = listScrollbar.transform.Find("up").GetComponent<Button>();
		btnListDown = listScrollbar.transform.Find("down").GetComponent<Button>();
		btnListOpen = component.Find("open").GetComponent<Button>();
		mTooltipPanel = base.transform.Find("tooltipPanel").gameObject;
		mNewProjectPanelInputField = base.transform.Find("NewProjectPanel/InputField_Project").GetComponent<InputField>();
		// NewPanel and StoryboardPanel are looked up through the parent, so this panel must sit
		// beside them under one parent.
		mNewPanel = base.transform.parent.Find("NewPanel").GetComponent<NewPanel>();
		Transform leftMenu = base.transform.Find("leftMune");
		btnRecently = leftMenu.Find("recently").GetComponent<Button>();
		btnNew = leftMenu.Find("new").GetComponent<Button>();
		btnNewTemplate = leftMenu.Find("newTemplate").GetComponent<Button>();
		btnOpen = leftMenu.Find("open").GetComponent<Button>();
		btnPreserve = leftMenu.Find("preserve").GetComponent<Button>();
		btnSaveAs = leftMenu.Find("saveAs").GetComponent<Button>();
		btnExport = leftMenu.Find("export").GetComponent<Button>();
		btnReturn = leftMenu.Find("return").GetComponent<Button>();
		// Same transform as component above; the recent list is itself the scroll view.
		mRecentlyPanel = base.transform.Find("Scroll View_ListModel");
		mOpenPanel = base.transform.Find("openPanel");
		mPanel = mOpenPanel.Find("panel").GetComponent<RectTransform>();
		btnLocalFile = mPanel.Find("localFile").GetComponent<Button>();
		btnPersonage = mPanel.Find("personage").GetComponent<Button>();
		btnGroup = mPanel.Find("group").GetComponent<Button>();
		mStoryExportPanel = base.transform.Find("StoryExportPanel");
		NewProjectPanel = base.transform.Find("NewProjectPanel");
		mProjectScenePanel = base.transform.Find("NewProjectPanel/ProjectScenePanel");
		mBtnProjectCreateEnterScene = mProjectScenePanel.Find("ProjectSceneIntroducePanel/Content/CreateProjectScene").GetComponent<Button>();
		mTemplateCreate = base.transform.Find("templateCreate");
		mProject2DPanelGo = base.transform.Find("NewProjectPanel/Project2DScenePanel").gameObject;
		btn3DScene = NewProjectPanel.Find("SceneTypeChoose/3DScene").GetComponent<Button>();
		btnPlanarScene = NewProjectPanel.Find("SceneTypeChoose/PlanarScene").GetComponent<Button>();
		btn_ProjectPanelNewScene = base.transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene").GetComponent<DoubleClikeButton>();
		btn_ProjectPanel2DScene = base.transform.Find("NewProjectPanel/Project2DScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene").GetComponent<DoubleClikeButton>();
		btn_ProjectOutSideButton = base.transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/OutSideButton").GetComponent<Button>();
		btn_ProjectInsideButton = base.transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/InSideButton").GetComponent<Button>();
		btn_ProjectSpecailButtion = base.transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/SpecialButton").GetComponent<Button>();
		// The special button is deliberately left out of the choice list; only outside and inside
		// take part in the highlight reset.
		mProjectChooseSceneBtns.Add(btn_ProjectOutSideButton);
		mProjectChooseSceneBtns.Add(btn_ProjectInsideButton);
		mStoryBoardGrid = base.transform.parent.Find("StoryboardPanel/StoryPanelBG/StoryPanel/Panel/Panel/GridPanel");
		mRefreshStoryBoard = base.transform.parent.Find("StoryboardPanel").GetComponent<RefreshStoryboard>();
		mExportText = btnExport.transform.Find("Text").GetComponent<Text>();
		mProjectIntroducePanel = base.transform.Find("NewProjectPanel/ProjectScenePanel/ProjectSceneIntroducePanel").gameObject;
		panelList.Add(mRecentlyPanel.gameObject);
		panelList.Add(mOpenPanel.gameObject);
		panelList.Add(mStoryExportPanel.gameObject);
		panelList.Add(NewProjectPanel.gameObject);
		panelList.Add(mTemplateCreate.gameObject);
		buttons.Add(btnRecently);
		buttons.Add(btnNew);
		buttons.Add(btnNewTemplate);
		buttons.Add(btnOpen);
		buttons.Add(btnPreserve);
		buttons.Add(btnSaveAs);
		buttons.Add(btnExport);
		buttons.Add(btnReturn);
		// Builds images and texts in the same order as buttons, which keeps the three lists
		// index-aligned.
		for (int i = 0; i < buttons.Count; i++)
		{
			images.Add(buttons[i].transform.Find("Image").gameObject);
			texts.Add(buttons[i].GetComponentInChildren<Text>());
		}
		newProjectButtons.Add(btn3DScene);
		newProjectButtons.Add(btnPlanarScene);
		for (int j = 0; j < newProjectButtons.Count; j++)
		{
			// Only adds children that exist; a missing Image or Text would shift later indexes
			// used by BtnNewProjectDown.
			if (null != newProjectButtons[j].transform.Find("Image"))
			{
				newProjectImages.Add(newProjectButtons[j].transform.Find("Image").gameObject);
			}
			if (null != newProjectButtons[j].GetComponentInChildren<Text>())
			{
				newProjectTextList.Add(newProjectButtons[j].GetComponentInChildren<Text>());
			}
		}
		textList.Add(btnLocalFile.GetComponentInChildren<Text>());
		textList.Add(btnPersonage.GetComponentInChildren<Text>());
		textList.Add(btnGroup.GetComponentInChildren<Text>());
		textList.Add(btn3DScene.GetComponentInChildren<Text>());
		textList.Add(btnPlanarScene.GetComponentInChildren<Text>());
		// Same GameObject as btn_ProjectPanelNewScene, fetched as a plain Button so
		// AddNewSceneBtnInit can reset its look.
		btnAddNewScene = base.transform.Find("NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene").GetComponent<Button>();
	}

	/// <summary>
	/// Called once from Start. Calling it again would add a second copy of every listener, and each
	/// click would then run twice.
	/// </summary>
	private void InitBtn()
	{
		btnListUp.onClick.AddListener(delegate
		{
			SetScrollbar(listScrollbar);
		});
		btnListDown.onClick.AddListener(delegate
		{
			SetScrollbar(listScrollbar, false);
		});
		btnListOpen.onClick.AddListener(BtnListOpen);
		btnRecently.onClick.AddListener(BtnRecently);
		btnNew.onClick.AddListener(BtnNew);
		btnNewTemplate.onClick.AddListener(BtnNewTemplate);
		btnOpen.onClick.AddListener(BtnOpen);
		btnPreserve.onClick.AddListener(BtnPreserve);
		btnSaveAs.onClick.AddListener(BtnSaveAs);
		btnExport.onClick.AddListener(BtnExport);
		btnReturn.onClick.AddListener(BtnReturn);
		btnLocalFile.onClick.AddListener(BtnLocalFile);
		btnPersonage.onClick.AddListener(BtnPersonage);
		btnGroup.onClick.AddListener(BtnGroup);
		btn3DScene.onClick.AddListener(Btn3DScene);
		btnPlanarScene.onClick.AddListener(BtnPlanarScene);
		// A double-click on the new-scene tile opens the new-project window. On confirm, the name
		// typed here is copied into the ready panel before NewEstablishProject reads it.
		btn_ProjectPanelNewScene.OnDoubleClick.AddListener(delegate
		{
			mUIRootManager.ShowNewProjectWindow(delegate
			{
				MVCS.ControllerManager.Instance.view.readyPanel.input_ProjectName.text = mNewProjectPanelInputField.text;
				mNewPanel.NewEstablishProject();
			});
		});
		// A single click only hides the scene introduction panel; opening a scene needs a
		// double-click or the create button.
		btn_ProjectPanelNewScene.onClick.AddListener(delegate
		{
			SceneIntroduceSetInit();
		});
		btn_ProjectOutSideButton.onClick.AddListener(delegate
		{
			BtnOutSideScene();
		});
		btn_ProjectInsideButton.onClick.AddListener(delegate
		{
			BtnInSideScene();
		});
		btn_ProjectSpecailButtion.onClick.AddListener(delegate
		{
		});
		// The create button sets its label white, then acts on whatever tile NewPanel has
		// selected.
		mBtnProjectCreateEnterScene.onClick.AddListener(delegate
		{
			Debug.Log("创建场景");
			mBtnProjectCreateEnterScene.transform.Find("Text").GetComponent<Text>().color = Color.white;
			SelectSceneItemEnter();
		});
	}

	/// <summary>
	/// Loads every project record through a callback and adds one list item per record with status
	/// 1 and isThis "1", so deleted or unsaved projects never appear.
	/// </summary>
	private void Init()
	{
		GameManager.Instance.LoadProjectData(delegate(List<DB_ProjectBean> projectDbList)
		{
			// The prefab is loaded from Resources once and kept for later calls.
			if (!img_ContextGo)
			{
				img_ContextGo = Resources.Load<GameObject>("Prefabs/Img_Context");
			}
			foreach (DB_ProjectBean itemBean in projectDbList)
			{
				if (itemBean.status != 1)
				{
					continue;
				}
				if (!itemBean.isThis.Equals("1"))
				{
					continue;
				}
				GameObject itemGo = UnityEngine.Object.Instantiate(img_ContextGo);
				// Each item is named by the project id so it can be told apart in the hierarchy.
				itemGo.name = itemBean.id.ToString();
				itemGo.transform.SetParent(mListModelTrans, false);
				// Fetches the project's picture path. A non-empty result is loaded as a 192x108
				// thumbnail and tinted white; otherwise the prefab's default image stays.
				MVCS.ControllerManager.Instance.mode.SelectProjectPicture(itemBean.id, delegate(string result)
				{
					if (!string.IsNullOrEmpty(result))
					{
						Image image = itemGo.transform.Find("Image").GetComponent<Image>();
						image.sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(result, 192, 108));
						image.color = Color.white;
					}
				});
				itemGo.GetComponent<Button>().onClick.AddListener(delegate
				{
					// When the file still exists it is reopened through OpenJsonData. If it does
					// not, the item shows a red notice, the record is stored with status 0, and
					// the item hides after one second; the next Init then skips it because of the
					// status filter.
					if (itemBean.isThis.Equals("1"))
					{
						if (File.Exists(itemBean.project_patn))
						{
							OpenJsonData(itemBean.project_patn);
						}
						else
						{
							itemGo.GetComponentInChildren<Text>().color = Color.red;
							itemGo.GetComponentInChildren<Text>().text = "指定文件不存在！";
							itemBean.status = 0;
							GameManager.Instance.UpdateDataToProject(itemBean);
							StartDelayed(1f, delegate
							{
								itemGo.SetActive(false);
							});
						}
					}
					else
					{
						Constant.CURRENT_PROJECTID = itemBean.id;
						ShowGamePanel();
						List<SceneBean> list = JsonUtils.ParseSceneJson(itemBean.scene_name);
						if (list != null && list.Count > 0)
						{
							int sceneId = list[0].sceneId;
							Constant.CURRENT_SCENEID = sceneId;
							mUIRootManager.CreateItemScene(list);
							GameManager.Instance.LoadProjectData(itemBean);
							GameManager.Instance.LoadSceneData(itemBean.id, sceneId);
						}
						// The storyboard is cleared and reread whether or not a scene was found.
						mRefreshStoryBoard.DeleteData();
						mRefreshStoryBoard.ReadData();
					}
				});
				Transform contentButton = itemGo.transform.Find("Btn_Content");
				contentButton.Find("Text").GetComponent<Text>().text = itemBean.project_name;
				// A double-click on the name shows the item's InputField, pre-filled with the
				// project name, and gives it focus for renaming.
				contentButton.GetComponent<DoubleClikeButton>().OnDoubleClick.AddListener(delegate
				{
					GameObject inputFieldGo = itemGo.transform.Find("InputField").gameObject;
					inputFieldGo.Show();
					InputField inputField = inputFieldGo.GetComponent<InputField>();
					inputField.text = itemBean.project_name;
					inputField.ActivateInputField();
				});
			}
		});
	}

	/// <summary>
	/// Hides this whole panel and shows the project, right and left panels that make up the editing
	/// view.
	/// </summary>
	private void ShowGamePanel()
	{
		base.gameObject.SetActive(false);
		mUIRootManager.ShowUIPanel(UIPanelType.ProjectPanel);
		mUIRootManager.ShowUIPanel(UIPanelType.RightPanel);
		mUIRootManager.ShowUIPanel(UIPanelType.LeftPanel);
	}

	/// <summary>
	/// Runs each time the panel becomes active. Return and preserve are enabled only when a project
	/// id above 0 is current. Save-as follows the project's isThis flag, so with an id of 0 or -1
	/// save-as stays disabled.
	/// </summary>
	private void OnEnable()
	{
		Debug.Log("mStory" + mStoryBoardGrid.childCount);
		Debug.Log("ISTRUE:" + btnExport.interactable);
		Debug.Log("mexport:" + mExportText.transform.parent.name);
		IsShowTextColor();
		if (Constant.CURRENT_PROJECTID > 0)
		{
			SetButton(btnReturn, true);
			SetButton(btnPreserve, true);
			GameManager.Instance.GetDataToProject(Constant.CURRENT_PROJECTID, delegate(DB_ProjectBean project)
			{
				// isSave is set inside the callback, so it changes only once GetDataToProject
				// answers.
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
	}

	/// <summary>
	/// Export is enabled with a white label only when the storyboard grid holds at least one child;
	/// an empty grid gives a grey, disabled button.
	/// </summary>
	private void IsShowTextColor()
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

	/// <summary>
	/// Builds the recent list and listeners, then opens on the recent view with its menu button
	/// highlighted.
	/// </summary>
	private void Start()
	{
		Init();
		InitBtn();
		BtnDown(btnRecently);
		SetPanel(mRecentlyPanel.gameObject);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Enabled buttons get white text and disabled ones grey (100,100,100); the colour is set on
	/// the first Text found in the children.
	/// </summary>
	private void SetButton(Button btn, bool isInterac)
	{
		btn.interactable = isInterac;
		if (isInterac)
		{
			btn.GetComponentInChildren<Text>().color = Color.white;
		}
		else
		{
			btn.GetComponentInChildren<Text>().color = new Color32(100, 100, 100, byte.MaxValue);
		}
	}

	/// <summary>
	/// The create button is enabled only while the 3D scene panel is active and a tile is selected,
	/// and is disabled otherwise; it only writes when the state actually changes.
	/// </summary>
	private void IsSelectSceneItem()
	{
		if (mProjectScenePanel.gameObject.activeSelf)
		{
			if (mNewPanel.mCurrentSelectSceneItme != null)
			{
				if (!mBtnProjectCreateEnterScene.interactable)
				{
					mBtnProjectCreateEnterScene.interactable = true;
				}
			}
			else if (mBtnProjectCreateEnterScene.interactable)
			{
				mBtnProjectCreateEnterScene.interactable = false;
			}
		}
	}

	/// <summary>
	/// Does nothing when no tile is selected. The new-scene tile, recognised by the name
	/// Btn_NewScene, opens the new-project window; any other tile runs its UISceneEvent callback,
	/// if one is set.
	/// </summary>
	private void SelectSceneItemEnter()
	{
		if (mNewPanel.mCurrentSelectSceneItme != null)
		{
			if (mNewPanel.mCurrentSelectSceneItme.name == "Btn_NewScene")
			{
				mUIRootManager.ShowNewProjectWindow(delegate
				{
					MVCS.ControllerManager.Instance.view.readyPanel.input_ProjectName.text = mNewProjectPanelInputField.text;
					SceneIntroduceSetInit();
					mNewPanel.NewEstablishProject();
				});
			}
			else
			{
				DoubleClikeButton component = mNewPanel.mCurrentSelectSceneItme.GetComponent<DoubleClikeButton>();
				UISceneEvent sceneEvent = mNewPanel.mCurrentSelectSceneItme.GetComponent<UISceneEvent>();
				if (sceneEvent.callback != null)
				{
					sceneEvent.callback();
				}
			}
		}
	}

	private void FixedUpdate()
	{
	}

	private void BtnRecently()
	{
		BtnDown(btnRecently);
		SetPanel(mRecentlyPanel.gameObject);
	}

	/// <summary>
	/// Selects the 3D type, shows its scene panel, defaults to outside scenes, clears the tile
	/// selection and hides the intro. The export state is refreshed at the end.
	/// </summary>
	private void Btn3DScene()
	{
		BtnNewProjectDown(btn3DScene);
		mProjectScenePanel.gameObject.SetActive(true);
		mUIRootManager.ShowNewProjectPanel();
		ProjectSceneChoose(btn_ProjectOutSideButton);
		AddNewSceneBtnInit();
		mProject2DPanelGo.Hide();
		mNewPanel.mCurrentSelectSceneItme = null;
		SceneIntroduceSetInit();
		IsShowTextColor();
	}

	/// <summary>
	/// Returns the new-scene tile to its unselected look: hover line on, highlight image off, white
	/// name.
	/// </summary>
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
	/// First resets every choice button to unselected, then marks the clicked one with its Image
	/// shown, black text and no hover line, so exactly one appears chosen.
	/// </summary>
	private void ProjectSceneChoose(Button ClickBtn)
	{
		for (int i = 0; i < mProjectChooseSceneBtns.Count; i++)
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
	/// Loads the outside sample scenes into NewPanel, then resets the highlights and clears the
	/// selection so a tile from the previous list cannot stay selected.
	/// </summary>
	private void BtnOutSideScene()
	{
		mNewPanel.ChooseCommonSampleNewProjectSceneData(SceneType.OutSide);
		ProjectSceneChoose(btn_ProjectOutSideButton);
		AddNewSceneBtnInit();
		mNewPanel.mCurrentSelectSceneItme = null;
		SceneIntroduceSetInit();
	}

	private void BtnInSideScene()
	{
		mNewPanel.ChooseCommonSampleNewProjectSceneData(SceneType.Inside);
		ProjectSceneChoose(btn_ProjectInsideButton);
		AddNewSceneBtnInit();
		mNewPanel.mCurrentSelectSceneItme = null;
		SceneIntroduceSetInit();
	}

	private void BtnSpecailScene()
	{
	}

	/// <summary>
	/// Swaps the 3D scene panel for the 2D one without touching the tile selection.
	/// </summary>
	private void BtnPlanarScene()
	{
		BtnNewProjectDown(btnPlanarScene);
		mProjectScenePanel.gameObject.Hide();
		mProject2DPanelGo.Show();
	}

	/// <summary>
	/// Resets the left menu, shows the new-project panel, clears the open-panel and scene-type
	/// highlights, then picks 3D as the default through Btn3DScene.
	/// </summary>
	public void BtnNew()
	{
		BtnDown(btnNew);
		SetPanel(NewProjectPanel.gameObject);
		BtnDownPanel();
		BtnNewProjectDown();
		Btn3DScene();
	}

	private void SceneIntroduceSetInit()
	{
		mProjectIntroducePanel.Hide();
	}

	private void BtnNewTemplate()
	{
		BtnDown(btnNewTemplate);
		SetPanel(mTemplateCreate.gameObject);
	}

	/// <summary>
	/// When a project is current (id not -1), NewPanelBtn is called with an empty callback before
	/// the open panel shows. The panel is placed at y 0, which BtnLocalFile reads as open.
	/// </summary>
	private void BtnOpen()
	{
		if (Constant.CURRENT_PROJECTID != -1)
		{
			ApplicationNewPanel.Interfave().NewPanelBtn(delegate
			{
			});
		}
		BtnDown(btnOpen);
		SetPanel(mOpenPanel.gameObject);
		BtnDownPanel();
		mPanel.localPosition = new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Same open panel, placed at y -55 so that the local file button saves to the existing path.
	/// </summary>
	private void BtnPreserve()
	{
		BtnDown(btnPreserve);
		SetPanel(mOpenPanel.gameObject);
		BtnDownPanel();
		mPanel.localPosition = new Vector3(0f, -55f, 0f);
	}

	/// <summary>
	/// Same open panel, placed at y -107 so that the local file button runs save-as.
	/// </summary>
	private void BtnSaveAs()
	{
		BtnDown(btnSaveAs);
		SetPanel(mOpenPanel.gameObject);
		BtnDownPanel();
		mPanel.localPosition = new Vector3(0f, -107f, 0f);
	}

	public void BtnExport()
	{
		BtnDown(btnExport);
		SetPanel(mStoryExportPanel.gameObject);
	}

	private void BtnShop()
	{
	}

	/// <summary>
	/// Leaves the menu for the editing view, puts GameManager into item operation on the 3D page,
	/// and hides every sub-panel with SetPanel(). The menu resets to recent for the next visit.
	/// </summary>
	private void BtnReturn()
	{
		BtnDown(btnRecently);
		ShowGamePanel();
		GameManager instance = MonoSingleton<GameManager>.Instance;
		instance.mOperatingType = OperatingType.Item;
		instance.mPageType = PageType.ThreeD;
		BtnDownPanel();
		SetPanel();
	}

	/// <summary>
	/// Dispatches on the panel position set by the menu. For example, after BtnSaveAs y is -107 and
	/// PreservePath() runs. Exact float equality holds because the same literals are assigned in
	/// BtnOpen, BtnPreserve and BtnSaveAs.
	/// </summary>
	private void BtnLocalFile()
	{
		BtnDownPanel(btnLocalFile);
		if (mPanel.localPosition.y == 0f)
		{
			OpenDirectory();
		}
		else if (mPanel.localPosition.y == -55f)
		{
			PreserveDirectory();
		}
		else if (mPanel.localPosition.y == -107f)
		{
			PreservePath();
		}
	}

	private void BtnPersonage()
	{
		BtnDownPanel(btnPersonage);
	}

	private void BtnGroup()
	{
		BtnDownPanel(btnGroup);
	}

	private void BtnListOpen()
	{
	}

	/// <summary>
	/// Moves by one handle size per click. For example, size 0.25 and value 0.5 become 0.75 going
	/// up; Unity's Scrollbar keeps value within 0..1.
	/// </summary>
	private void SetScrollbar(Scrollbar scro, bool isAdd = true)
	{
		if (isAdd)
		{
			scro.value += scro.size;
		}
		else
		{
			scro.value -= scro.size;
		}
	}

	/// <summary>
	/// Resets every menu button, then highlights the one with the same name. With no project (id
	/// below 0), indexes 4 to 7 (preserve, save-as, export, return) are greyed and disabled. This
	/// method never re-enables them; SetButton and IsShowTextColor do that.
	/// </summary>
	private void BtnDown(Button btn)
	{
		for (int i = 0; i < buttons.Count; i++)
		{
			images[i].SetActive(false);
			texts[i].color = Color.white;
			if (buttons[i].name == btn.name)
			{
				images[i].SetActive(true);
				texts[i].color = new Color(0f, 0f, 0f, 1f);
			}
			if (Constant.CURRENT_PROJECTID < 0 && i > 3)
			{
				texts[i].color = new Color32(100, 100, 100, byte.MaxValue);
				buttons[i].interactable = false;
			}
		}
		// Without a file-backed project, the save-as label (index Count-3, so 5 of 8) is greyed
		// even when its button stays interactable.
		if (!isSave)
		{
			texts[texts.Count - 3].color = new Color32(100, 100, 100, byte.MaxValue);
		}
	}

	/// <summary>
	/// With no argument, every scene-type button is shown unselected; otherwise the one with a
	/// matching name gets its image and black text.
	/// </summary>
	private void BtnNewProjectDown(Button btn = null)
	{
		for (int i = 0; i < newProjectButtons.Count; i++)
		{
			newProjectImages[i].SetActive(false);
			newProjectTextList[i].color = Color.white;
			if (null != btn && btn.name == newProjectButtons[i].name)
			{
				newProjectImages[i].SetActive(true);
				newProjectTextList[i].color = Color.black;
			}
		}
	}

	/// <summary>
	/// Every label goes grey (161,161,161). Matching is by the Text's parent name, so a label whose
	/// parent is the passed button turns black.
	/// </summary>
	private void BtnDownPanel(Button btn = null)
	{
		foreach (Text text in textList)
		{
			text.color = new Color32(161, 161, 161, byte.MaxValue);
			if (null != btn && btn.name == text.transform.parent.name)
			{
				text.color = new Color(0f, 0f, 0f, 1f);
			}
		}
	}

	/// <summary>
	/// Hides all five sub-panels, then shows the given one; null leaves them all hidden.
	/// </summary>
	private void SetPanel(GameObject panel = null)
	{
		foreach (GameObject item in panelList)
		{
			item.SetActive(false);
		}
		if (null != panel)
		{
			panel.SetActive(true);
		}
	}

	protected override void InitViews()
	{
	}

	protected override void InitListener()
	{
	}

	/// <summary>
	/// The coroutine runs on GameManager rather than this panel, because Unity stops coroutines on
	/// a deactivated GameObject and several callers hide this panel right after.
	/// </summary>
	private void StartDelayed(float time, Action action)
	{
		MonoSingleton<GameManager>.Instance.StartCoroutine(Delayed(time, action));
	}

	private IEnumerator Delayed(float time, Action action)
	{
		yield return new WaitForSeconds(time);
		if (action != null)
		{
			action();
		}
	}

	/// <summary>
	/// Serialises the current project record to JSON. With saveAs the id is written as the stored
	/// id plus one, for example 7 becomes 8.
	/// </summary>
	private string GetData(bool saveAs = false)
	{
		DB_ProjectBean dataToProject = GameManager.Instance.GetDataToProject(Constant.CURRENT_PROJECTID);
		JsonData jsonData = new JsonData();
		if (saveAs)
		{
			jsonData["id"] = dataToProject.id + 1;
		}
		else
		{
			jsonData["id"] = dataToProject.id;
		}
		jsonData["create_time"] = dataToProject.create_time;
		jsonData["create_user"] = dataToProject.create_user;
		jsonData["update_time"] = dataToProject.update_time;
		jsonData["status"] = dataToProject.status;
		jsonData["scene_name"] = dataToProject.scene_name;
		jsonData["scene_id"] = dataToProject.scene_id;
		jsonData["project_name"] = dataToProject.project_name;
		jsonData["project_patn"] = dataToProject.project_patn;
		jsonData["isThis"] = dataToProject.isThis;
		// The data array is filled inside this callback, so it is in the returned string only if
		// the callback has run by the time ToJson is called.
		GameManager.Instance.GetPictrureBean(Constant.CURRENT_PROJECTID, delegate(List<DB_SigPictrureBean> beanList)
		{
			jsonData["data"] = new JsonData();
			jsonData["data"].SetJsonType(JsonType.Array);
			foreach (DB_SigPictrureBean item in beanList)
			{
				JsonData jsonData2 = new JsonData();
				jsonData2["id"] = item.id;
				jsonData2["project_id"] = item.project_id;
				jsonData2["shot_path_3d"] = item.shot_path_3d;
				jsonData2["scene_path_3d"] = item.scene_path_3d;
				jsonData2["create_time"] = item.create_time;
				jsonData2["create_user"] = item.create_user;
				jsonData2["update_time"] = item.update_time;
				jsonData2["status"] = item.status;
				jsonData2["scene_id"] = item.scene_ID;
				jsonData2["scene_name"] = item.scene_name;
				jsonData2["weight"] = item.weight;
				jsonData2["isLink"] = item.isLink;
				jsonData2["dimension"] = item.dimension;
				jsonData2["dispatch"] = item.dispatch;
				jsonData2["movement"] = item.movement;
				jsonData2["dialogue"] = item.dialogue;
				jsonData2["time"] = item.time;
				jsonData["data"].Add(jsonData2);
			}
		});
		return jsonData.ToJson();
	}

	/// <summary>
	/// Fills the Win32 open-file struct: a filter pair separated by \0, a 256-char path buffer and
	/// a 64-char title buffer, with the desktop as the starting folder. When the user confirms, the
	/// chosen .td file is loaded.
	/// </summary>
	private void OpenDirectory()
	{
		openFileName.structSize = Marshal.SizeOf(openFileName);
		openFileName.filter = "项目路径(*.td)\0*.td";
		openFileName.file = new string(new char[256]);
		openFileName.maxFile = openFileName.file.Length;
		openFileName.fileTitle = new string(new char[64]);
		openFileName.maxFileTitle = openFileName.fileTitle.Length;
		string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		openFileName.initialDir = folderPath;
		openFileName.title = "选择路径";
		openFileName.flags = 530952;
		if (LocalDialog.GetOpenFileName(openFileName))
		{
			Debug.Log("GetOpenFileName::" + openFileName.file);
			OpenJsonData(openFileName.file);
		}
	}

	/// <summary>
	/// Hides this panel first, then reads the file, AES-decrypts it and parses the JSON into a
	/// record whose path is the file just read and whose isThis is "1".
	/// </summary>
	private void OpenJsonData(string path)
	{
		base.gameObject.SetActive(false);
		string encryptedJson = File.ReadAllText(path, Encoding.Default);
		Debug.Log(encryptedJson);
		string json = Tools.EncryptionAES.AESDecrypts(encryptedJson, "dataSecretKey", string.Empty);
		Debug.Log(json);
		JsonData jsonData = JsonMapper.ToObject(json);
		DB_ProjectBean itemBean = new DB_ProjectBean();
		itemBean.id = long.Parse(jsonData["id"].ToString());
		itemBean.create_time = jsonData["create_time"].ToString();
		itemBean.create_user = jsonData["create_user"].ToString();
		itemBean.update_time = jsonData["update_time"].ToString();
		itemBean.status = int.Parse(jsonData["status"].ToString());
		itemBean.scene_name = jsonData["scene_name"].ToString();
		itemBean.scene_id = int.Parse(jsonData["scene_id"].ToString());
		itemBean.project_name = jsonData["project_name"].ToString();
		itemBean.project_patn = path;
		itemBean.isThis = "1";
		bool isLocal = false;
		// For a file path, Parent is its folder. For example, C:\P\a.td gives C:\P\picture\, or
		// C:\P\ itself when no picture folder exists.
		DirectoryInfo directoryInfo = new DirectoryInfo(path);
		string picturePath = directoryInfo.Parent.FullName + "/picture/";
		if (!Directory.Exists(picturePath))
		{
			picturePath = directoryInfo.Parent.FullName + "/";
		}
		// Matches a stored record by create_time. A record with the same update_time and
		// create_user counts as already local; a differing one causes the file's record to be
		// saved.
		GameManager.Instance.GetPojectID(itemBean.create_time, delegate(DB_ProjectBean dbBean)
		{
			if (dbBean != null)
			{
				if (itemBean.update_time.Equals(dbBean.update_time) && itemBean.create_user.Equals(dbBean.create_user))
				{
					Debug.Log("本地已有保存");
					isLocal = true;
				}
				else
				{
					Debug.Log("新增加保存");
					isLocal = false;
					GameManager.Instance.SaveDataToProject(itemBean);
				}
			}
		});
		// The second lookup takes the stored record's id. Unless the project is local, each
		// picture row is imported under that id and its image copied into the capture folder.
		GameManager.Instance.GetPojectID(itemBean.create_time, delegate(DB_ProjectBean dbBean)
		{
			Debug.Log("ID" + dbBean.id);
			itemBean.id = dbBean.id;
			if (!isLocal)
			{
				for (int j = 0; j < jsonData["data"].Count; j++)
				{
					DB_SigPictrureBean dB_SigPictrureBean = new DB_SigPictrureBean();
					dB_SigPictrureBean.id = int.Parse(jsonData["data"][j]["id"].ToString());
					dB_SigPictrureBean.project_id = dbBean.id;
					dB_SigPictrureBean.shot_path_3d = jsonData["data"][j]["shot_path_3d"].ToString();
					dB_SigPictrureBean.scene_path_3d = jsonData["data"][j]["scene_path_3d"].ToString();
					dB_SigPictrureBean.create_time = jsonData["data"][j]["create_time"].ToString();
					dB_SigPictrureBean.create_user = jsonData["data"][j]["create_user"].ToString();
					dB_SigPictrureBean.update_time = jsonData["data"][j]["update_time"].ToString();
					dB_SigPictrureBean.status = int.Parse(jsonData["data"][j]["status"].ToString());
					dB_SigPictrureBean.scene_ID = int.Parse(jsonData["data"][j]["scene_id"].ToString());
					dB_SigPictrureBean.scene_name = jsonData["data"][j]["scene_name"].ToString();
					dB_SigPictrureBean.weight = int.Parse(jsonData["data"][j]["weight"].ToString());
					dB_SigPictrureBean.isLink = int.Parse(jsonData["data"][j]["isLink"].ToString());
					dB_SigPictrureBean.dimension = int.Parse(jsonData["data"][j]["dimension"].ToString());
					dB_SigPictrureBean.dispatch = ToolsCommon.GetJsonString(jsonData["data"][j], "dispatch");
					dB_SigPictrureBean.movement = ToolsCommon.GetJsonString(jsonData["data"][j], "movement");
					dB_SigPictrureBean.dialogue = ToolsCommon.GetJsonString(jsonData["data"][j], "dialogue");
					dB_SigPictrureBean.time = ToolsCommon.GetJsonString(jsonData["data"][j], "time");
					GameManager.Instance.SaveSigPictureNullDB(dB_SigPictrureBean);
					// A name is copied only if it resolves inside both the picture folder and the
					// capture folder and the source file exists; a name such as ..\x.png fails
					// both checks.
					if (IsPathInFolder(picturePath, dB_SigPictrureBean.shot_path_3d) && IsPathInFolder(Constant.CATCHPATH_CAPTURE, dB_SigPictrureBean.shot_path_3d) && File.Exists(picturePath + dB_SigPictrureBean.shot_path_3d))
					{
						File.Copy(picturePath + dB_SigPictrureBean.shot_path_3d, Constant.CATCHPATH_CAPTURE + dB_SigPictrureBean.shot_path_3d);
					}
				}
			}
			// Makes the loaded project current, opens the editing view, loads its first scene and
			// rebuilds the storyboard.
			Constant.CURRENT_PROJECTID = dbBean.id;
			ShowGamePanel();
			List<SceneBean> list = JsonUtils.ParseSceneJson(itemBean.scene_name);
			if (list != null && list.Count > 0)
			{
				mUIRootManager.CreateItemScene(list);
				int sceneId = list[0].sceneId;
				Constant.CURRENT_SCENEID = sceneId;
				GameManager.Instance.LoadProjectData(itemBean);
				GameManager.Instance.LoadSceneData(dbBean.id, sceneId);
			}
			mRefreshStoryBoard.DeleteData();
			mRefreshStoryBoard.ReadData();
			jsonData.Clear();
		});
	}

	/// <summary>
	/// Save to the existing file: fetches the current record, then writes it through PreserveData.
	/// </summary>
	public void PreserveDirectory()
	{
		GameManager.Instance.GetDataToProject(Constant.CURRENT_PROJECTID, delegate(DB_ProjectBean project)
		{
			PreserveData(project);
		});
	}

	/// <summary>
	/// A project whose stored path does not point at an existing file ends in PreservePath, either
	/// here or through WriteData's own fallback.
	/// </summary>
	private void PreserveData(DB_ProjectBean project)
	{
		string data = GetData();
		if (project.project_patn == null || project.project_patn == string.Empty)
		{
			Debug.Log(project.project_patn);
			if (!File.Exists(project.project_patn))
			{
				PreservePath(project);
			}
			else
			{
				WriteData(project, data);
			}
		}
		else
		{
			WriteData(project, data);
		}
	}

	/// <summary>
	/// Overwrites an existing project file. A missing file hands off to the save dialog in
	/// PreservePath instead.
	/// </summary>
	private void WriteData(DB_ProjectBean project, string content)
	{
		Debug.Log(project.project_patn);
		if (File.Exists(project.project_patn))
		{
			File.Delete(project.project_patn);
		}
		else
		{
			PreservePath(project);
			return;
		}
		// The picture folder beside the file is deleted and recreated, so images no longer
		// referenced are removed before the current captures are copied in.
		DirectoryInfo directoryInfo = new DirectoryInfo(project.project_patn);
		string pictureDir = directoryInfo.Parent.FullName + "/picture/";
		if (Directory.Exists(pictureDir))
		{
			Directory.Delete(pictureDir, true);
		}
		Directory.CreateDirectory(pictureDir);
		List<string> picturePath = GameManager.Instance.GetPicturePath(content);
		foreach (string item in picturePath)
		{
			if (IsPathInFolder(Constant.CATCHPATH_CAPTURE, item) && IsPathInFolder(pictureDir, item) && File.Exists(Constant.CATCHPATH_CAPTURE + item))
			{
				File.Copy(Constant.CATCHPATH_CAPTURE + item, pictureDir + item);
			}
		}
		// The encrypted JSON is written as one UTF-8 line, then a tooltip shows for one second.
		string encrypted = Tools.EncryptionAES.AESEncrypts(content, "dataSecretKey", string.Empty);
		using (StreamWriter streamWriter = new StreamWriter(project.project_patn, false, Encoding.UTF8))
		{
			streamWriter.WriteLine(encrypted);
			streamWriter.Close();
		}
		mTooltipPanel.SetActive(true);
		StartDelayed(1f, delegate
		{
			mTooltipPanel.SetActive(false);
		});
	}

	/// <summary>
	/// Save dialog for a project without a file. The chosen name is used as a folder: C:\Out\Story
	/// gives C:\Out\Story/Story.td with pictures in C:\Out\Story/picture/.
	/// </summary>
	private void PreservePath(DB_ProjectBean project)
	{
		string data = GetData();
		OpenFileName openFileName = new OpenFileName();
		openFileName.structSize = Marshal.SizeOf(openFileName);
		openFileName.filter = "默认后缀(*.td)\0*.td";
		openFileName.file = new string(new char[256]);
		openFileName.maxFile = openFileName.file.Length;
		openFileName.fileTitle = new string(new char[64]);
		openFileName.maxFileTitle = openFileName.fileTitle.Length;
		string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		openFileName.initialDir = folderPath;
		openFileName.title = "选择路径";
		openFileName.flags = 530440;
		if (LocalDialog.GetSaveFileName(openFileName))
		{
			string projectName = openFileName.file.Split(new char[1]
			{
				'\\'
			})[openFileName.file.Split(new char[1]
			{
				'\\'
			}).Length - 1];
			string projectFilePath = openFileName.file + "/" + projectName + ".td";
			// If that .td already exists the method stops after logging, and nothing is written or
			// updated.
			if (File.Exists(projectFilePath))
			{
				Debug.Log("已有同名文件");
				return;
			}
			string pictureDir = openFileName.file + "/picture/";
			if (Directory.Exists(pictureDir))
			{
				Directory.Delete(pictureDir, true);
			}
			// Creating the picture folder also creates the project folder that the StreamWriter
			// below needs.
			Directory.CreateDirectory(pictureDir);
			List<string> picturePath = GameManager.Instance.GetPicturePath(data);
			foreach (string item in picturePath)
			{
				if (IsPathInFolder(Constant.CATCHPATH_CAPTURE, item) && IsPathInFolder(pictureDir, item) && File.Exists(Constant.CATCHPATH_CAPTURE + item))
				{
					File.Copy(Constant.CATCHPATH_CAPTURE + item, pictureDir + item);
				}
			}
			// The same record is updated with the new path and name, then the file is written and
			// reopened so the editing view loads from it.
			project.isThis = "1";
			project.project_patn = projectFilePath;
			project.project_name = projectName;
			GameManager.Instance.UpdateDataToProject(project);
			Debug.Log(data);
			string encrypted = Tools.EncryptionAES.AESEncrypts(data, "dataSecretKey", string.Empty);
			Debug.Log(encrypted);
			using (StreamWriter streamWriter = new StreamWriter(projectFilePath, false, Encoding.UTF8))
			{
				streamWriter.WriteLine(encrypted);
				streamWriter.Close();
			}
			OpenJsonData(projectFilePath);
		}
	}

	/// <summary>
	/// Save-as uses the same folder layout as PreservePath(project) but stores a new record through
	/// SaveDataToProject and writes GetData(true), whose id is the current id plus one.
	/// </summary>
	private void PreservePath()
	{
		GameManager.Instance.GetDataToProject(Constant.CURRENT_PROJECTID, delegate(DB_ProjectBean project)
		{
			string path = null;
			OpenFileName openFileName = new OpenFileName();
			openFileName.structSize = Marshal.SizeOf(openFileName);
			openFileName.filter = "默认后缀(*.td)\0*.td";
			openFileName.file = new string(new char[256]);
			openFileName.maxFile = openFileName.file.Length;
			openFileName.fileTitle = new string(new char[64]);
			openFileName.maxFileTitle = openFileName.fileTitle.Length;
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			openFileName.initialDir = folderPath;
			openFileName.title = "选择路径";
			openFileName.flags = 530440;
			if (LocalDialog.GetSaveFileName(openFileName))
			{
				string projectName = openFileName.file.Split(new char[1]
				{
					'\\'
				})[openFileName.file.Split(new char[1]
				{
					'\\'
				}).Length - 1];
				path = openFileName.file + "/" + projectName + ".td";
				if (File.Exists(path))
				{
					Debug.Log("已有同名文件");
					return;
				}
				string pictureDir = openFileName.file + "/picture/";
				if (Directory.Exists(pictureDir))
				{
					Directory.Delete(pictureDir, true);
				}
				Directory.CreateDirectory(pictureDir);
				List<string> picturePath = GameManager.Instance.GetPicturePath(GetData());
				foreach (string item in picturePath)
				{
					if (IsPathInFolder(Constant.CATCHPATH_CAPTURE, item) && IsPathInFolder(pictureDir, item) && File.Exists(Constant.CATCHPATH_CAPTURE + item))
					{
						File.Copy(Constant.CATCHPATH_CAPTURE + item, pictureDir + item);
					}
				}
				GameManager.Instance.SaveDataToProject(projectName, path, project.scene_name);
				string encrypted = Tools.EncryptionAES.AESEncrypts(GetData(true), "dataSecretKey", string.Empty);
				using (StreamWriter streamWriter = new StreamWriter(path, false, Encoding.UTF8))
				{
					streamWriter.WriteLine(encrypted);
					streamWriter.Close();
				}
				OpenJsonData(path);
			}
		});
	}

	/// <summary>
	/// Checks that name stays inside folder once resolved. The folder is normalised to a full path
	/// with one trailing separator, and an empty folder means the current directory. For example,
	/// C:\Cap with a.png gives C:\Cap\a.png (true), while ..\b.png gives C:\b.png (false).
	/// </summary>
	private static bool IsPathInFolder(string folder, string name)
	{
		// A null or empty name is rejected outright.
		if (string.IsNullOrEmpty(name))
		{
			return false;
		}
		try
		{
			string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(basePath + name);
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Returns path plus .td when no such file exists. Otherwise the candidate becomes path_01.td;
	/// for example, Story.td existing yields Story_01.td.
	/// </summary>
	private string SetPath(string path)
	{
		string text = path + ".td";
		if (File.Exists(text))
		{
			Debug.Log("已有同名文件");
			int result = 1;
			if (path.Split('_').Length < 0)
			{
				string text2 = path.Split('_')[path.Split('_').Length - 1];
				Debug.Log(text2);
				if (int.TryParse(text2, out result))
				{
					Debug.Log(result);
					result++;
				}
				else
				{
					Debug.Log(result);
				}
			}
			else
			{
				text = path + "_0" + result + ".td";
			}
			if (File.Exists(text))
			{
				SetPath(text);
			}
			else
			{
				return text;
			}
		}
		return text;
	}
}
