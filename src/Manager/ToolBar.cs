/*
 * Drives the editor's top menu bar. InitViews, run from the base Start, finds every menu button,
 * submenu background, dialog and hint image by hierarchy path, and InitListener then wires the
 * buttons to project, scene, save and user-info actions on UIRootManager, GameManager and
 * SaveManager. New projects and new scenes both end by loading the same fixed default scene layout
 * once the root manager has created the scene. Each frame, Update syncs hint images with the ready
 * panel and the current selection, and closes the submenu tracked in lastUI on an outside click.
 */
using System;

using DG.Tweening;

using MVCS;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Manager
{
    /// <summary>
    /// Implements IUpdateUserData, so calling UpdateUserData re-reads the signed-in user's icon and
    /// nickname into the bar.
    /// </summary>
    public class ToolBar : UIPanel, IUpdateUserData
    {
        private Button btn_File;
        private Button btn_Project;
        private Button btn_ModeSelect;
        private Button btn_Editor;
        private Button btn_Camera;
        private Button btn_Character;
        private Button btn_Asset;
        private Button btn_StoryBoard;
        private Button btn_Help;
        private Button btn_Tool;
        private Button btn_NewScene;
        private Button btn_NewProject;
        private Button btn_ProjectSure;
        private Button btn_SceneSure;
        private Button btn_OpenProject;
        private Button btn_SaveScene;
        private Button btn_CanelScene;
        private Button btn_SaveProject;
        private Button btn_SaveAsProject;
        private Button btn_UserInfo;
        private Image AssetImg;
        private Image CameraImg;
        private Image CharacterImg;

        private Image CharacterHomeImg;
        private Image CharacterCustomImg;
        private Image CharacterActionImg;
        private Image CharacterFaceImg;
        private Image EditorImg;
        private Button btn_CloseScenePanel;
        private Button btn_CloseProjectPanel;
        private InputField input_SceneName;
        private InputField input_ProjectName;
        private GameObject mFileGo;
        private GameObject mEditorGo;
        private GameObject mProject;
        private GameObject mModeSelect;
        private GameObject mCharacter;
        private GameObject mCamera;
        private GameObject mAssetGo;
        private GameObject mStoryBoard;
        private GameObject mHelp;
        private GameObject mToolGo;

        private GameObject mImgProjectBG;
        private GameObject mImgSceneBG;
        private GameObject mImgSaveSceneGO;

        private GameObject mUserIconGo;
        private GameObject OtherPanel;
        private Image img_Icon;
        private Text txt_Name;
        /// <summary>
        /// Sibling index of the toolbar under its parent, read in InitViews; dialog handlers pass
        /// it back to SetSiblingIndex so the bar returns to its starting draw order.
        /// </summary>
        private int childIndex;
        private GameObject m_ProjectNameTips;
        private GameObject m_Img_ProjectName;
        private GameObject m_BtnEditorStoryBoard;

        /// <summary>
        /// Submenu host whose last child is the open popup; CloseImg hides that child and clears
        /// this field on an outside click, and this class only reads and clears it.
        /// </summary>
        public GameObject lastUI;
        /// <summary>
        /// Callback kept by ShowOrHideSavePanel; a null argument there leaves the earlier value in
        /// place.
        /// </summary>
        public Action callBack;
        /// <summary>
        /// One-shot callback for project creation: the confirm flows invoke it at most once and
        /// then set it to null, so a later confirm without a new callback skips creating a project.
        /// </summary>
        public Action newProjectCallback;

        private static Action cbh, cbi;

        /// <summary>
        /// Runs after InitViews (see UIPanel.Start), so every button used here is already resolved;
        /// it ends by filling in the user icon and name.
        /// </summary>
        protected override void InitListener()
        {
            btn_File.onClick.AddListener(OnFileClick);
            // New project: closes the File submenu and opens the project view with the
            // project-name image shown and the name tip hidden.
            btn_NewProject.onClick.AddListener(() =>
                {
                    mFileGo.Hide();
                    mUIRootManager.HideCloseButton();
                    mUIRootManager.OpenProject();
                    m_Img_ProjectName.SetActive(true);
                    m_ProjectNameTips.SetActive(false);
                });
            btn_SaveProject.onClick.AddListener(SaveSceneData);
            // Confirm in the new-project dialog: clears all scene items and recycles UI first so
            // the project starts empty, then creates a project only if a callback is pending.
            btn_ProjectSure.onClick.AddListener(() =>
                {
                    //清楚模型
                    MonoSingleton<GameManager>.Instance.RecycleAllItemClearCatch();
                    mUIRootManager.RecycleUIElement();
                    if (newProjectCallback != null)
                    {
                        // The new project's id is one above the highest existing id, e.g. a
                        // maximum of 7 gives 8.
                        Constant.CURRENT_PROJECTID = MonoSingleton<GameManager>.Instance.GetMaxProjectId() + 1;
                        newProjectCallback();
                        newProjectCallback = null;
                        // Once the root manager has created the scene named from the input field,
                        // the project's data is loaded and the scene is filled from a fixed JSON
                        // layout holding a floor, a camera preset, a directional light and the
                        // main camera.
                        mUIRootManager.NewScene(input_ProjectName.text, () =>
                            {
                                MonoSingleton<GameManager>.Instance.LoadProjectData((int)Constant.CURRENT_PROJECTID);
                                SaveManager.LoadSceneData("{\"name\":\"\",\"status\":1,\"face\":0,\"size\":4,\"data\":[{\"itemName\":\"Floor\",\"position\":\"(0,2.9999,0)\",\"rotation\":\"(0,0,0)\",\"scale\":\"(1000,1000,1000)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"PreSetCameraPosDefault\",\"position\":\"(-28.90479,1.697015,2.353918)\",\"rotation\":\"(0,0,0)\",\"scale\":\"(1,1,1)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"default_cj_DirectionalLight\",\"position\":\"(0,8.7628,0)\",\"rotation\":\"(68.00001,325.689,338.748)\",\"scale\":\"(1,1,1)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"MainCamera\",\"position\":\"(0,6.24,0)\",\"rotation\":\"(0,0,0)\",\"fieldOfView\":60}]}");
                            });
                    }
                    // Runs even when no callback was pending, so the dialog always closes and the
                    // bar goes back to its recorded sibling index.
                    mImgProjectBG.SetActive(false);
                    transform.SetSiblingIndex(childIndex);
                });
            // Confirm in the new-scene dialog: creates a scene with the typed name and loads the
            // same default layout as a new project, without clearing items or changing the project
            // id.
            btn_SceneSure.onClick.AddListener(() =>
                {
                    mUIRootManager.NewScene(input_SceneName.text, () =>
                        {
                            mImgSceneBG.SetActive(false);
                            SaveManager.LoadSceneData("{\"name\":\"\",\"status\":1,\"face\":0,\"size\":4,\"data\":[{\"itemName\":\"Floor\",\"position\":\"(0,2.9999,0)\",\"rotation\":\"(0,0,0)\",\"scale\":\"(1000,1000,1000)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"PreSetCameraPosDefault\",\"position\":\"(-28.90479,1.697015,2.353918)\",\"rotation\":\"(0,0,0)\",\"scale\":\"(1,1,1)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"default_cj_DirectionalLight\",\"position\":\"(0,8.7628,0)\",\"rotation\":\"(68.00001,325.689,338.748)\",\"scale\":\"(1,1,1)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"MainCamera\",\"position\":\"(0,6.24,0)\",\"rotation\":\"(0,0,0)\",\"fieldOfView\":60}]}");
                        });

                    mImgSceneBG.SetActive(false);
                    transform.SetSiblingIndex(childIndex);
                });
            // Differs from the new-project handler only in hiding the project-name image.
            btn_OpenProject.onClick.AddListener(() =>
                {
                    mFileGo.Hide();
                    mUIRootManager.HideCloseButton();
                    mUIRootManager.OpenProject();
                    m_Img_ProjectName.SetActive(false);
                    m_ProjectNameTips.SetActive(false);
                });
            // Both close buttons hide their own dialog and tell the root manager to hide its
            // shared close button.
            btn_CloseScenePanel.onClick.AddListener(() =>
                {
                    mImgSceneBG.Hide();
                    mUIRootManager.HideCloseButton();
                });
            btn_CloseProjectPanel.onClick.AddListener(() =>
                {
                    mImgProjectBG.Hide();
                    mUIRootManager.HideCloseButton();
                });
            btn_UserInfo.onClick.AddListener(() =>
                {
                    ShowUserInfoPanel();
                });
            ShowUserInfo();
        }

        /// <summary>
        /// 显示用户信息面板
        /// </summary>
        private void ShowUserInfoPanel()
        {
            mUIRootManager.ShowUIPanel(UIPanelType.UserInfoPanel);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void InitViews()
        {
            //获得此节点在父节点中的索引
            childIndex = transform.GetSiblingIndex();
            //获得导航条菜单子菜单
            btn_File = transform.Find("Btn_File").GetComponent<Button>();
            // Find returns null for a missing child, and the GetComponent call on it then throws,
            // so these names must match the scene hierarchy exactly.
            btn_Project = transform.Find("Btn_Project").GetComponent<Button>();
            btn_ModeSelect = transform.Find("Btn_SelectMode").GetComponent<Button>();
            btn_Editor = transform.Find("Btn_Editor").GetComponent<Button>();
            btn_Camera = transform.Find("Btn_Camera").GetComponent<Button>();
            btn_Character = transform.Find("Btn_Character").GetComponent<Button>();
            btn_Asset = transform.Find("Btn_Asset").GetComponent<Button>();
            btn_StoryBoard = transform.Find("Btn_StoryBoard").GetComponent<Button>();
            btn_Help = transform.Find("Btn_Help").GetComponent<Button>();
            btn_Tool = transform.Find("Btn_Tool").GetComponent<Button>();
            //获得菜单子级背景面板
            mFileGo = btn_File.transform.Find("Img_FileBG").gameObject;
            mProject = btn_Project.transform.Find("Img_ProjectBG").gameObject;
            mModeSelect = btn_ModeSelect.transform.Find("Img_SelectMode").gameObject;
            mEditorGo = btn_Editor.transform.Find("Img_EditorBG").gameObject;
            mCamera = btn_Camera.transform.Find("Img_CameraBG").gameObject;
            mCharacter = btn_Character.transform.Find("Img_CharacterBG").gameObject;
            mAssetGo = btn_Asset.transform.Find("Img_AssetBG").gameObject;
            mStoryBoard = btn_StoryBoard.transform.Find("Img_StoryBoardBG").gameObject;
            mHelp = btn_Help.transform.Find("Img_HelpBG").gameObject;
            mToolGo = btn_Tool.transform.Find("Img_ToolBG").gameObject;
            //菜单打开弹窗背景面板
            mImgProjectBG = transform.Find("Img_BG_Project").gameObject;
            mImgSceneBG = transform.Find("Img_BG_Scene").gameObject;
            mImgSaveSceneGO = transform.Find("Img_BG_SaveScene").gameObject;
            //菜单打开弹窗子级按钮
            this.btn_NewProject = mFileGo.transform.Find("Btn_NewProject").GetComponent<Button>();
            //ProjectBG
            btn_ProjectSure = mImgProjectBG.transform.Find("Btn_Sure").GetComponent<Button>();
            //SceneBG
            btn_SceneSure = mImgSceneBG.transform.Find("Btn_Sure").GetComponent<Button>();
            btn_OpenProject = mFileGo.transform.Find("Btn_OpenProject").GetComponent<Button>();
            btn_SaveProject = mFileGo.transform.Find("Btn_SaveProject").GetComponent<Button>();
            btn_SaveAsProject = mFileGo.transform.Find("Btn_SaveAsProject").GetComponent<Button>();
            btn_CloseScenePanel = mImgSceneBG.transform.Find("Btn_Close").GetComponent<Button>();
            btn_CloseProjectPanel = mImgProjectBG.transform.Find("Btn_Close").GetComponent<Button>();
            //Button_SaveScene
            btn_CanelScene = mImgSaveSceneGO.transform.Find("Btn_CancelSave").GetComponent<Button>();
            btn_SaveScene = mImgSaveSceneGO.transform.Find("Btn_SaveScene").GetComponent<Button>();
            //newProject_InputField
            input_ProjectName = mImgProjectBG.transform.Find("InputField_ProjectName").GetComponent<InputField>();
            //newScene_InputField
            input_SceneName = mImgSceneBG.transform.Find("InputField_SceneName").GetComponent<InputField>();
            //用户信息区域
            mUserIconGo = transform.Find("UserIcon").gameObject;
            btn_UserInfo = mUserIconGo.GetComponent<Button>();
            img_Icon = mUserIconGo.transform.Find("Img_Icon").GetComponent<Image>();
            txt_Name = mUserIconGo.transform.Find("Txt_Name").GetComponent<Text>();

            // ReadyPanel and ProjectPanel are siblings of the toolbar under the same parent;
            // ReadyPanel's active flag drives the hint images in ShowAsset.
            OtherPanel = transform.parent.Find("ReadyPanel").gameObject;
            AssetImg = transform.Find("AssetImg").GetComponent<Image>();
            CameraImg = transform.Find("CameraImg").GetComponent<Image>();
            CharacterImg = transform.Find("CharacterImg").GetComponent<Image>();

            // The four character overlay images sit under their submenu buttons; ShowCharActer
            // toggles them together.
            CharacterHomeImg = transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterHome/CharacterHomeImg").GetComponent<Image>();
            CharacterCustomImg = transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterCustom/CharacterCustomImg").GetComponent<Image>();
            CharacterActionImg = transform.Find("Btn_Character/Img_CharacterBG/Btn_Action/CharacterActionImg").GetComponent<Image>();
            CharacterFaceImg = transform.Find("Btn_Character/Img_CharacterBG/Btn_Face/CharacterFaceImg").GetComponent<Image>();
            EditorImg = transform.Find("EditorImg").GetComponent<Image>();

            m_ProjectNameTips = transform.parent.Find("ReadyPanel/ProjectNameTips").gameObject;
            m_Img_ProjectName = transform.parent.Find("ReadyPanel/Img_ProjectName").gameObject;
            m_BtnEditorStoryBoard = transform.parent.Find("ProjectPanel/Btn_EditorStroyboard").gameObject;
        }

        /// <summary>
        /// Each frame: sync hint images with the ready panel, update the character overlays from
        /// the current selection, and close the open submenu on an outside click.
        /// </summary>
        private void Update()
        {
            ShowAsset();
            ShowCharActer();
            CloseImg();
            EditorImgShow();
        }

        /// <summary>
        /// 菜单栏按钮-文件打开事件
        /// </summary>
        private void OnFileClick()
        {
            //指定显示模式
            GameManager mgr = MonoSingleton<GameManager>.Instance;
            // Forces item operation and 3D page mode, then saves the current scene before the root
            // manager opens the project view.
            mgr.mOperatingType = OperatingType.Item;
            mgr.mPageType = PageType.ThreeD;
            mUIRootManager.SaveScene();
            // Moves the File button to index 0 among the toolbar's children, which UGUI draws
            // first, beneath its siblings.
            btn_File.transform.SetAsFirstSibling();
            mUIRootManager.FileOpenProject();
            m_Img_ProjectName.SetActive(false);
            m_ProjectNameTips.SetActive(false);
            MonoSingleton<GameManager>.Instance.ResetItem();
            // Turns on the project panel's tree view.
            MonoSingleton<CommonVariable>.Instance.mProjectPanel.SetDendrogram(true);
        }

        //导出分镜
        public void StoryBoardExport()
        {
            //指定显示模式
            GameManager mgr = MonoSingleton<GameManager>.Instance;
            // Same sequence as OnFileClick, except that the root manager opens the export variant
            // of the project view and the storyboard data is saved last.
            mgr.mOperatingType = OperatingType.Item;
            mgr.mPageType = PageType.ThreeD;
            mUIRootManager.SaveScene();
            btn_File.transform.SetAsFirstSibling();
            mUIRootManager.ExporyOpenProject();
            m_Img_ProjectName.SetActive(false);
            m_ProjectNameTips.SetActive(false);
            MonoSingleton<GameManager>.Instance.ResetItem();
            MonoSingleton<CommonVariable>.Instance.mProjectPanel.SetDendrogram(true);
            ControllerManager.Instance.storyBoardCommon.SaveStoryBoardData();
        }

        /// <summary>
        /// 菜单栏按钮-编辑事件
        /// </summary>
        private void OnEditorClick()
        {
        }

        /// <summary>
        /// 显示或隐藏保存面板
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowOrHideSavePanel(bool isShow, Action callBack)
        {
            // SetActive is called only when the state differs; Unity's null check also skips an
            // unassigned or destroyed panel.
            if (mImgSaveSceneGO && mImgSaveSceneGO.activeSelf != isShow)
            {
                mImgSaveSceneGO.SetActive(isShow);
            }
            if (callBack != null)
            {
                this.callBack = callBack;
            }
        }

        /// <summary>
        /// 保存场景数据
        /// </summary>
        public void SaveSceneData()
        {
            mUIRootManager.SaveScene();
        }

        /// <summary>
        /// 展示创建场景面板
        /// </summary>
        public void ShowNewSceneWindow()
        {
            // Creates a new scene directly without the scene dialog: switches to UGUI operation,
            // uses a fixed default name and loads the default layout once the scene exists.
            mUIRootManager.SetOpearteType(OperatingType.UGUI);
            input_SceneName.text = "空场景1";

            mUIRootManager.NewScene(input_SceneName.text, () =>
                {
                    mImgSceneBG.SetActive(false);
                    SaveManager.LoadSceneData("{\"name\":\"\",\"status\":1,\"face\":0,\"size\":4,\"data\":[{\"itemName\":\"Floor\",\"position\":\"(0,2.9999,0)\",\"rotation\":\"(0,0,0)\",\"scale\":\"(1000,1000,1000)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"PreSetCameraPosDefault\",\"position\":\"(-28.90479,1.697015,2.353918)\",\"rotation\":\"(0,0,0)\",\"scale\":\"(1,1,1)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"default_cj_DirectionalLight\",\"position\":\"(0,8.7628,0)\",\"rotation\":\"(68.00001,325.689,338.748)\",\"scale\":\"(1,1,1)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"MainCamera\",\"position\":\"(0,6.24,0)\",\"rotation\":\"(0,0,0)\",\"fieldOfView\":60}]}");
                });

            // BGPanel is optional; it is hidden only when found under the same parent.
            var openProjectGo = transform.parent.Find("BGPanel");
            if (openProjectGo)
            {
                openProjectGo.gameObject.Hide();
            }
            transform.SetSiblingIndex(childIndex);
        }

        /// <summary>
        /// 展示创建工程面板
        /// </summary>
        public void ShowProjectWindow(Action callback)
        {
            // The callback is stored and consumed in the same call, so the id bump and scene
            // creation below run only when the caller passes a non-null callback; items are
            // cleared either way.
            newProjectCallback = callback;
            input_ProjectName.text = "空场景1";
            mUIRootManager.SetOpearteType(OperatingType.UGUI);

            //清楚模型
            MonoSingleton<GameManager>.Instance.RecycleAllItemClearCatch();
            mUIRootManager.RecycleUIElement();
            if (newProjectCallback != null)
            {
                // Same rule as the dialog confirm: the new id is the highest existing id plus one.
                Constant.CURRENT_PROJECTID = MonoSingleton<GameManager>.Instance.GetMaxProjectId() + 1;
                newProjectCallback();
                newProjectCallback = null;
                mUIRootManager.NewScene(input_ProjectName.text, () =>
                    {
                        MonoSingleton<GameManager>.Instance.LoadProjectData((int)Constant.CURRENT_PROJECTID);
                        SaveManager.LoadSceneData("{\"name\":\"\",\"status\":1,\"face\":0,\"size\":4,\"data\":[{\"itemName\":\"Floor\",\"position\":\"(0,2.9999,0)\",\"rotation\":\"(0,0,0)\",\"scale\":\"(1000,1000,1000)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"PreSetCameraPosDefault\",\"position\":\"(-28.90479,1.697015,2.353918)\",\"rotation\":\"(0,0,0)\",\"scale\":\"(1,1,1)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"default_cj_DirectionalLight\",\"position\":\"(0,8.7628,0)\",\"rotation\":\"(68.00001,325.689,338.748)\",\"scale\":\"(1,1,1)\",\"ikData\":\"\",\"ikSkeleton\":\"\",\"wallPath\":\"\"},{\"itemName\":\"MainCamera\",\"position\":\"(0,6.24,0)\",\"rotation\":\"(0,0,0)\",\"fieldOfView\":60}]}");
                    });
            }
            // Puts the bar back at the sibling index recorded in InitViews.
            transform.SetSiblingIndex(childIndex);
        }

        #region 显示用户信息

        private void ShowUserInfo()
        {
            // With no user bean, the current name and icon are left unchanged.
            if (Constant.USER_BEAN == null)
            {
                Debug.Log("用户信息为空");
                return;
            }
            // An empty image value keeps the current icon; otherwise the image is loaded
            // asynchronously through a cache into img_Icon.
            if (!string.IsNullOrEmpty(Constant.USER_BEAN.userData.Img))
            {
                AsyncImageLoader.shareInstance().loadImageCached(this, Constant.USER_BEAN.userData.Img, img_Icon);
            }
            txt_Name.text = Constant.USER_BEAN.userData.NickName;
        }
        #endregion
        public void UpdateUserData()
        {
            ShowUserInfo();
        }

        //底部拉出菜单栏
        private void NavigationBar(GameObject go, Button btn)
        {
            // Moves the menu button to the first sibling slot and has the root manager show its
            // close button for the given submenu.
            btn.transform.SetAsFirstSibling();
            mUIRootManager.ShowCloseButton(go);
        }

        //根据准备面板的显示状态显示或隐藏提示图片
        private void ShowAsset()
        {
            // The three hint images follow ReadyPanel's own active flag, so they are shown exactly
            // while that panel is active.
            CharacterImg.gameObject.SetActive(OtherPanel.activeSelf);
            AssetImg.gameObject.SetActive(OtherPanel.activeSelf);
            CameraImg.gameObject.SetActive(OtherPanel.activeSelf);
        }

        //编辑状态下   判断当前是否有选中模型/场景
        private void EditorImgShow()
        {
            GameManager game = MonoSingleton<GameManager>.Instance;
            if (game.mSelectItemGo)
            {
                BaseItem item = game.mSelectItemGo.GetComponent<BaseItem>();
                if (item)
                {
                }
            }
        }

        //编辑状态下   判断当前是否有选中人物   不是选中人物则点击人物图片无效
        private void ShowCharActer()
        {
            CharacterItem charac = null;
            GameManager game = MonoSingleton<GameManager>.Instance;
            if (game.mSelectItemGo)
            {
                ItemStatesControl go = game.mSelectItemGo.GetComponent<ItemStatesControl>();
                // Exact type comparison: only a component whose runtime type is CharacterItem
                // counts, not a subclass. The overlays are hidden while such a character is
                // selected and shown for any other selection or none.
                if (go && go.GetType() == typeof(CharacterItem))
                {
                    charac = go as CharacterItem;
                    CharacterHomeImg.gameObject.SetActive(false);
                    CharacterCustomImg.gameObject.SetActive(false);
                    CharacterActionImg.gameObject.SetActive(false);
                    CharacterFaceImg.gameObject.SetActive(false);
                }
                else
                {
                    CharacterHomeImg.gameObject.SetActive(true);
                    CharacterCustomImg.gameObject.SetActive(true);
                    CharacterActionImg.gameObject.SetActive(true);
                    CharacterFaceImg.gameObject.SetActive(true);
                }
            }
            else
            {
                CharacterHomeImg.gameObject.SetActive(true);
                CharacterCustomImg.gameObject.SetActive(true);
                CharacterActionImg.gameObject.SetActive(true);
                CharacterFaceImg.gameObject.SetActive(true);
            }
            // The action button's EnterEventEffect is disabled while its overlay is shown and
            // enabled while it is hidden; the button must carry that component, or setting enabled
            // throws.
            if (CharacterActionImg.gameObject.activeSelf)
            {
                CharacterActionImg.transform.parent.GetComponent<EnterEventEffect>().enabled = false;
            }
            if (!CharacterActionImg.gameObject.activeSelf)
            {
                CharacterActionImg.transform.parent.GetComponent<EnterEventEffect>().enabled = true;
            }
        }

        //关闭图片显示方法
        private void CloseImg()
        {
            // The ray is used only when the pointer is not over UI.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Left click over UI: every UI raycast hit at the mouse is collected, and the first
            // result is the frontmost element.
            if (EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButtonDown(0))
            {
                PointerEventData eventSystem = new PointerEventData(EventSystem.current);
                eventSystem.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                var GrphicResults = new System.Collections.Generic.List<RaycastResult>();
                EventSystem.current.RaycastAll(eventSystem, GrphicResults);
                if (GrphicResults.Count != 0)
                {
                    // A click on anything not under an InputToolbar hides the last child of
                    // lastUI, clears lastUI and resets the ChildToolBar flag; lastUI needs at
                    // least one child.
                    if (!GrphicResults[0].gameObject.GetComponentInParent<InputToolbar>() && lastUI)
                    {
                        lastUI.transform.GetChild(lastUI.transform.childCount - 1).gameObject.SetActive(false);
                        lastUI = null;
                        ChildToolBar.ToolBar = false;
                        Debug.Log("nihao");
                    }
                }
            }
            // Left click off the UI: the hit and miss branches do the same thing, so any such
            // click closes the open popup.
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
                {
                    if (lastUI)
                    {
                        lastUI.transform.GetChild(lastUI.transform.childCount - 1).gameObject.SetActive(false);
                        lastUI = null;
                        ChildToolBar.ToolBar = false;
                    }
                }
                else if (!Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0))
                {
                    if (lastUI)
                    {
                        lastUI.transform.GetChild(lastUI.transform.childCount - 1).gameObject.SetActive(false);
                        lastUI = null;
                        ChildToolBar.ToolBar = false;
                    }
                }
            }
        }
    }
}
