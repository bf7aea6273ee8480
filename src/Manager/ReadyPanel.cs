/*
 * Project start screen. On enable it sets the page type to 2D and fills a grid with one item for
 * each project record whose status is 1. Each item gets a thumbnail, an open handler and a
 * double-click rename field. On disable it destroys those items, so the next enable rebuilds them
 * from fresh data. Buttons switch between big and list cell sizes, open a name prompt for a new
 * project and pass the typed name to the new-project panel. Opening an existing or a new project
 * goes through ShowGamePanel, which hides this panel and shows the project, right and left panels.
 */
using UnityEngine;
using UnityEngine.UI;
using Manager;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;
using MVCS;

namespace Manager
{
    public class ReadyPanel : UIPanel
    {
        private Transform mListModelTrans;
        private Button btn_New;
        private Button btn_Open;
        private Button btn_BigModel;
        private Button btn_ListModel;
        private Button btn_Sure;
        private Button btn_Close;
        private InputField input_Search;
        private InputField input_ProjectName;
        private GameObject mImgBG;
        private GameObject img_ContextGo;
        private GridLayoutGroup layoutGroup;
        private GameObject mImag_ProjectNamePanel;
        private InputField mInput_ProjectName;
        private Button m_BtnSure;
        private Button m_BtnCancle;
        private Button m_BtnClose;
        private GameObject m_ProjectNameTips;
        private Button m_NameTipsBtnSure;
        private InputField mNewProjectPanelInputField;

        private void Awake()
        {
            // This is the grid content: items are parented here, and its GridLayoutGroup, read in
            // InitViews, sets their size and spacing.
            mListModelTrans = transform.Find("Scroll View_ListModel/Viewport/Content");
        }

        private void OnEnable()
        {
            GameManager.Instance.mPageType = PageType.TwoD;
            Init();
        }

        private void Init()
        {
            // The project list arrives through a callback, so the items are built inside it.
            GameManager.Instance.LoadProjectData(projectDbList => {
                if (!img_ContextGo)
                {
                    // The item prefab is loaded on the first fill and kept for later enables.
                    img_ContextGo = Resources.Load<GameObject>("Prefabs/Img_Context");
                }
                foreach (var itemBean in projectDbList)
                {
                    // Records with any other status get no item.
                    if (itemBean.status == 1)
                    {
                        GameObject itemGo = GameObject.Instantiate(img_ContextGo);
                        // The item's name is set to the project id.
                        itemGo.name = itemBean.id.ToString();
                        itemGo.transform.SetParent(mListModelTrans, false);
                        
                        // 图片
                    
                        ControllerManager.Instance.mode.SelectProjectPicture(itemBean.id, (result) =>
                        {
                            // A null or empty picture path leaves the prefab's default look.
                            // Otherwise the file is loaded at 192x108 and the colour is set to
                            // white so the sprite shows untinted.
                            if (!string.IsNullOrEmpty(result))
                            {
                                Image image = itemGo.GetComponent<Image>();
                                image.sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(result, 192, 108));
                                image.color = Color.white;
                            }
                        });
                        

                        // 打开
                        itemGo.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // The project id is made current before ShowGamePanel loads that
                            // project.
                            Constant.CURRENT_PROJECTID = itemBean.id;
                            
                            ShowGamePanel((int)itemBean.id);
                            // The scene list is stored as JSON in scene_name. When it has scenes,
                            // scene buttons are created and the first scene is loaded and made
                            // current; an empty or null list loads no scene.
                            List<SceneBean> sceneList = JsonUtils.ParseSceneJson(itemBean.scene_name);
                            mImag_ProjectNamePanel.SetActive(false);
                            m_ProjectNameTips.SetActive(false);
                            if (sceneList != null && sceneList.Count > 0)
                            {
                                mUIRootManager.CreateItemScene(sceneList);
                                var sceneId = sceneList[0].sceneId;
                                GameManager.Instance.LoadSceneData(itemBean.id,sceneId);
                                Constant.CURRENT_SCENEID = sceneId;
                            }
                        });

                        // 修改名称
                        Transform btnContent = itemGo.transform.Find("Btn_Content");
                        // The project name is shown on the item's label.
                        btnContent.Find("Text").GetComponent<Text>().text = itemBean.project_name;
                        // A double-click shows the item's own InputField, fills it with the
                        // current name and focuses it for editing.
                        btnContent.GetComponent<DoubleClikeButton>().OnDoubleClick.AddListener(() => {

                            GameObject inputTextGo = itemGo.transform.Find("InputField").gameObject;
                            inputTextGo.Show();
                            InputField inputField = inputTextGo.GetComponent<InputField>();
                            inputField.text = itemBean.project_name;
                            inputField.ActivateInputField();
                        });
                    }
                }
            });
        }

        protected override void InitListener()
        {
            btn_New.onClick.AddListener(() =>
            {
                // New opens the name prompt instead of creating a project straight away.
                ImgProjectIsShow(true);
            });
            btn_Open.onClick.AddListener(OnOpenClick);
            btn_Sure.onClick.AddListener(OnSureClick);
            btn_Close.onClick.AddListener(() =>
            {
                // Close hides the Img_BG dialog, which is the one OnSureClick uses.
                mImgBG.Hide();
                mUIRootManager.HideCloseButton();
            });
            btn_BigModel.onClick.AddListener(() =>
            {
                // The big mode uses 192x108 cells, which matches the thumbnail load size. The list
                // mode uses 115.2x64.8, which is 0.6 of that (192 x 0.6 = 115.2, 108 x 0.6 =
                // 64.8).
                SetItemSize(new Vector2(192, 108), new Vector2(25, 35));
            });

            btn_ListModel.onClick.AddListener(() =>
            {
                SetItemSize(new Vector2(115.2f, 64.8f), new Vector2(15, 25));
            });
            // Img_BG is looked up here rather than in InitViews, and it starts hidden.
            mImgBG = transform.Find("Img_BG").gameObject;
            mImgBG.Hide();

            m_BtnClose.onClick.AddListener(() => {
                ImgProjectIsShow(false);
            });
            m_BtnCancle.onClick.AddListener(() =>
            {
                ImgProjectIsShow(false);
            });
            m_BtnSure.onClick.AddListener(OnNewProjectClick);

            // The OK button on the empty-name tip brings the name prompt back.
            m_NameTipsBtnSure.onClick.AddListener(PanelShow);
        }

        protected override void InitViews()
        {
            btn_New = transform.Find("Btn_New").GetComponent<Button>();
            btn_Open = transform.Find("Btn_Open").GetComponent<Button>();
            btn_BigModel = transform.Find("Btn_BigModel").GetComponent<Button>();
            btn_ListModel = transform.Find("Btn_ListModel").GetComponent<Button>();
            btn_Sure = transform.Find("Img_BG/Btn_Sure").GetComponent<Button>();
            btn_Close = transform.Find("Img_BG/Btn_Close").GetComponent<Button>();
            input_Search = transform.Find("InputField_Search").GetComponent<InputField>();
            input_ProjectName = transform.Find("Img_BG/InputField_ProjectName").GetComponent<InputField>();
            layoutGroup = mListModelTrans.GetComponent<GridLayoutGroup>();

            mImag_ProjectNamePanel = transform.Find("Img_ProjectName").gameObject;
            mInput_ProjectName = transform.Find("Img_ProjectName/InputField_ProjectName").GetComponent<InputField>();
            m_BtnSure = transform.Find("Img_ProjectName/Btn_Sure").GetComponent<Button>();
            m_BtnCancle = transform.Find("Img_ProjectName/Btn_Cancle").GetComponent<Button>();
            m_BtnClose = transform.Find("Img_ProjectName/Btn_Close").GetComponent<Button>();

            m_ProjectNameTips = transform.Find("ProjectNameTips").gameObject;
            m_NameTipsBtnSure = transform.Find("ProjectNameTips/Btn_Sure").GetComponent<Button>();

            // Reaches into the sibling NewPanel under the same parent so the name typed here can
            // prefill that panel's project field.
            mNewProjectPanelInputField = transform.parent.Find("NewPanel/NewProjectPanel/InputField_Project").GetComponent<InputField>();
        }

        private void PanelShow()
        {
            mImag_ProjectNamePanel.SetActive(true);
            m_ProjectNameTips.SetActive(false);
        }

        /// <summary>
        /// Changes the active state only when it differs from the requested one.
        /// </summary>
        private void ImgProjectIsShow(bool isShow)
        {
            if (isShow)
            {
                if (!mImag_ProjectNamePanel.activeSelf)
                {
                    mImag_ProjectNamePanel.SetActive(true);
                }
            }
            else

            {
                if (mImag_ProjectNamePanel.activeSelf)
                {
                    mImag_ProjectNamePanel.SetActive(false);
                }
            }
        }

        public void OnNewProjectClick()
        {
            // An empty name swaps the prompt for the tip, whose OK button calls PanelShow to swap
            // them back. A name of only spaces passes this check.
            if (mInput_ProjectName.GetComponent<InputField>().text == string.Empty)
            {
                m_ProjectNameTips.SetActive(true);
                mImag_ProjectNamePanel.SetActive(false);
                return;
            }

            if (mImag_ProjectNamePanel)
            {
                mImag_ProjectNamePanel.SetActive(false);
            }
            // The new-project panel is shown first, and its name field is filled from the prompt
            // afterwards.
            mUIRootManager.ShowNewProjectPanel();

            mNewProjectPanelInputField.text = mInput_ProjectName.GetComponent<InputField>().text;
        }

        void OnOpenClick()
        {
        }

        public void LoadProjectFile()
        {

        }

        public void OnSureClick()
        {
            // The new id is the largest existing id plus one; for example, a maximum of 7 gives 8.
            // It is set before NewProject so the callback opens that id.
            Constant.CURRENT_PROJECTID = GameManager.Instance.GetMaxProjectId() + 1;
            mUIRootManager.NewProject(input_ProjectName.text, () =>
            {
                ShowGamePanel((int)Constant.CURRENT_PROJECTID);
                mUIRootManager.ShowUIPanel(UIPanelType.NewPanel);
            }
            );
            // The dialog is hidden right after the request, without waiting for the callback.
            mImgBG.SetActive(false);
        }

        private void SetItemSize(Vector2 cellSize, Vector2 spacing)
        {
            // The new size and spacing apply to every item in the grid at once.
            layoutGroup.cellSize = cellSize;
            layoutGroup.spacing = spacing;
        }

        private void ShowGamePanel(int projectId)
        {
            // Deactivating this panel runs OnDisable, which destroys the list items.
            gameObject.SetActive(false);
            mUIRootManager.ShowUIPanel(UIPanelType.ProjectPanel);
            mUIRootManager.ShowUIPanel(UIPanelType.RightPanel);
            mUIRootManager.ShowUIPanel(UIPanelType.LeftPanel);

            // This overload takes one project id, unlike the callback overload used in Init for
            // the whole list.
            GameManager.Instance.LoadProjectData(projectId);
        }

        private void OnSearchClick()
        {

        }

        private void OnDisable()
        {
            // Destroy takes effect at the end of the frame, so the children stay in place while
            // this loop runs over them.
            foreach (Transform context in mListModelTrans)
            {
                Destroy(context.gameObject);
            }
        }

    }
}
