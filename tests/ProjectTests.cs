using System;
using System.Collections.Generic;
using System.IO;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

/// <summary>
/// Projects and scenes from the ReadyPanel and the workspace, on the local database.
/// </summary>
[Collection("program")]
public class ProjectTests : IDisposable
{
    private static ControllerManager C { get { return ControllerManager.Instance; } }
    private const string Chooser = "NewProjectPanel/ProjectScenePanel/";
    private static GameObject holder;

    // Scenes and prefabs are not written: the scene's item root "ObjectPool", the workspace's scene list
    // and project tree (SceneItemList, SceneTreePanel.mTreeView and its row prefab), the new-project
    // chooser's intro and category parts, the depth-of-field controls saving reads, the inspector value
    // LeftPanel.controller and the sky button's lists a scene load clears get here what their code asks
    // for; the recent-list item prefab is registered.
    internal static void Workspace()
    {
        if (GameObject.Find("ObjectPool") == null)
        {
            new GameObject("ObjectPool");
        }
        Transform v = C.view.transform;
        Ui(v, "mainCanvas/LeftPanel/SceneItemList/Viewport/GroupLayout/Btn_AddScene", typeof(Button));
        Ui(v, "mainCanvas/LeftPanel/SceneItemList/Viewport/GroupLayout/SceneItem/Text", typeof(Text)).parent.gameObject.SetActive(false);
        SceneTreePanel tree = v.Find("mainCanvas/ProjectPanel/TreeScrollView").GetComponent<SceneTreePanel>();
        tree.mTreeView = tree.mTreeView ?? Ui(tree.transform, "Viewport/TreeView", typeof(SuperTreeView.TreeView)).GetComponent<SuperTreeView.TreeView>();
        if (tree.mTreeView.ItemPrefabList.Count == 0)
        {
            GameObject row = new GameObject("ItemPrefab1", typeof(RectTransform));
            row.SetActive(false);
            SuperTreeView.SuperTreeViewItem s = row.AddComponent<SuperTreeView.SuperTreeViewItem>();
            s.mExpandBtn = Ui(row.transform, "ExpandBtn", typeof(Button)).GetComponent<Button>();
            s.mExpandImg = Ui(row.transform, "ExpandBtn", typeof(Image)).GetComponent<Image>();
            s.mIcon = Ui(row.transform, "Icon", typeof(Image)).GetComponent<Image>();
            s.mLabelText = Ui(row.transform, "Icon/Text", typeof(Text)).GetComponent<Text>();
            s.mSelectImg = Ui(row.transform, "SelectImg", typeof(Image)).GetComponent<Image>();
            s.mLineHorizontal = Ui(row.transform, "LineH", typeof(Image)).GetComponent<Image>();
            s.mLineVertical = Ui(row.transform, "LineV", typeof(Image)).GetComponent<Image>();
            s.mLineVertical_2 = Ui(row.transform, "LineV2", typeof(Image)).GetComponent<Image>();
            Ui(row.transform, "ClickButton/ImageColor");
            Ui(row.transform, "InputField", typeof(InputField)).gameObject.SetActive(false);
            s.mBtnEx = Ui(row.transform, "ClickButton", typeof(ButtonEx), typeof(TreeSceneRightButton)).GetComponent<ButtonEx>();
            Transform rename = Ui(row.transform, "Icon/InputField", typeof(InputField), typeof(Manager.InputFieldEvent));
            rename.GetComponent<Manager.InputFieldEvent>().txt_Content = s.mLabelText;
            rename.gameObject.SetActive(false);
            tree.mTreeView.ItemPrefabList.Add(row);
        }
        LeftPanel left = C.view.leftPanel;
        left.controller = left.controller ?? C;
        left.sliderFocus = left.sliderFocus ?? Ui(v, "mainCanvas/LeftPanel/Focus", typeof(Slider)).GetComponent<Slider>();
        left.Slider_Foreground = left.Slider_Foreground ?? Ui(v, "mainCanvas/LeftPanel/Fore", typeof(Slider)).GetComponent<Slider>();
        left.toggle_FocusDepth = left.toggle_FocusDepth ?? Ui(v, "mainCanvas/LeftPanel/Depth", typeof(Toggle)).GetComponent<Toggle>();
        left.beautify = left.beautify ?? GameObject.Find("MainCamera").GetComponent<BeautifyEffect.Beautify>() ?? GameObject.Find("MainCamera").AddComponent<BeautifyEffect.Beautify>();
        Ui(v, "mainCanvas/NewPanel/NewScenePanel");
        Ui(v, "hintCanvas/ProjectPanel");
        foreach (string b in new[] { "Btn_Delete", "Btn_ResetName" })
            Ui(C.view.projectPanel.transform, "RightPanel/" + b, typeof(Button));
        C.view.projectPanel.transform.Find("RightPanel").gameObject.SetActive(false);
        Transform ready = C.view.readyPanel.transform;
        Ui(ready, Chooser + "Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene/Image");
        Ui(ready, Chooser + "Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene/Txt_Name", typeof(Text)).parent.gameObject.AddComponent<SceneItemEnterShow>();
        foreach (string b in new[] { "NewProjectPanel/SceneTypeChoose/3DScene", "NewProjectPanel/SceneTypeChoose/PlanarScene" })
            Ui(ready, b, typeof(ProjectBtnEnterShow));
        foreach (string b in new[] { "CustomSceneBtn", "DefauitSceneBtn", "SpecialSceneBtn" })
            Ui(ready, "NewProjectPanel/Project2DScenePanel/Scroll View_ProjectList/ChooseScenePanel/ChoosePanel/" + b + "/Image", typeof(Image));
        foreach (string b in new[] { "CustomSceneBtn", "DefauitSceneBtn", "SpecialSceneBtn" })
            Ui(ready, "NewProjectPanel/Project2DScenePanel/Scroll View_ProjectList/ChooseScenePanel/ChoosePanel/" + b + "/Text", typeof(Text));
        foreach (string b in new[] { "OutSideButton", "InSideButton" })
        {
            Ui(ready, Chooser + "Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/" + b + "/Text", typeof(Text));
            Ui(ready, Chooser + "Scroll View_ProjectList/ChooseScenePanel/SceneBtnPanel/" + b + "/Image").parent.gameObject.AddComponent<SceneBtnEnter>();
        }
        foreach (string p in new[] { "Content/PictureOne", "Content/PictureTwo" })
            Ui(ready, Chooser + "ProjectSceneIntroducePanel/" + p, typeof(Image));
        Ui(ready, Chooser + "ProjectSceneIntroducePanel/Content/SceneText", typeof(Text));
        C.view.newPanel.btnText = C.view.newPanel.btnText ?? Ui(ready, Chooser + "ProjectSceneIntroducePanel/Content/CreateProjectScene/Text", typeof(Text)).GetComponent<Text>();
        holder = holder ?? new GameObject("projectPrefabs");
        holder.SetActive(false);
        GameObject item = new GameObject("Img_Context", typeof(RectTransform), typeof(Button));
        item.transform.SetParent(holder.transform, false);
        Ui(item.transform, "Image", typeof(Image));
        Ui(item.transform, "Image1");
        Ui(item.transform, "InputField", typeof(InputField));
        Ui(item.transform, "Btn_Content/Text", typeof(Text)).parent.gameObject.AddComponent<DoubleClikeButton>();
        Resources.Register("Prefabs/Img_Context", item);
    }

    private static void Click(Transform root, string path, int clicks = 1)
    {
        root.Find(path).GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = clicks });
    }

    private static List<DB_SigPictrureBean> Rows(long project)
    {
        List<DB_SigPictrureBean> rows = null;
        C.mode.GetPictrureBean(project, list => rows = list);
        return rows;
    }

    // The user opens "new" in the file menu (ReadyPanel), types the name and double-clicks the empty 3D scene.
    internal static long NewProject(string name)
    {
        Workspace();
        Constant.CURRENT_PROJECTID = -1;
        Constant.CURRENT_SCENEID = -1;
        ReadyPanel ready = C.view.readyPanel;
        C.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
        Click(ready.transform, "leftMune/new");
        ready.input_ProjectName.text = name;
        Click(ready.transform, Chooser + "Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene", 2);
        EngineLoop.Run(2);
        return Constant.CURRENT_PROJECTID;
    }

    [Fact]
    public void NewThreeDProject()
    {
        long id = NewProject("三维项目");
        DB_ProjectBean project = C.mode.GetDataToProject(id);
        Assert.Equal("三维项目", project.project_name);
        List<SceneBean> scenes = JsonUtils.ParseSceneJson(project.scene_name);
        Assert.Single(scenes);
        Assert.Equal(Constant.CURRENT_SCENEID, scenes[0].sceneId);
        DB_SigPictrureBean staging = Rows(id).Find(r => r.status == 10);
        Assert.Equal(1, staging.dimension);
        Assert.False(C.view.readyPanel.gameObject.activeSelf);
    }

    [Fact]
    public void NewTwoDPictureProjectIsTwoD()
    {
        Workspace();
        Constant.CURRENT_PROJECTID = -1;
        ReadyPanel ready = C.view.readyPanel;
        C.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
        Click(ready.transform, "leftMune/new");
        Click(ready.transform, "NewProjectPanel/SceneTypeChoose/PlanarScene");
        ready.input_ProjectName.text = "图片项目";
        Click(ready.transform, "NewProjectPanel/Project2DScenePanel/Project2DSceneIntroducePanel/Content/Button");
        long id = Constant.CURRENT_PROJECTID;
        Assert.Equal("图片项目", C.mode.GetDataToProject(id).project_name);
        Assert.Equal(EnumController.Dimension.TWO, PublicAttribute.mDimension);
        Assert.True(Camera.main.orthographic);
        Assert.Equal(2, Rows(id).Find(r => r.status == 10).dimension);
    }

    // Scenes are not written: the left panel's camera tool and depth-of-field controls that loading sets
    // (as CameraTests gives them, with the lens preset group and the foreground slider's label)
    // and the scene's item prefabs (Resources/Prefabs/Item).
    private static void Props()
    {
        CameraTests.Workspace();
        Ui(C.view.leftPanel.Slider_Foreground.transform, "Text", typeof(Text));
        GameObject preset = C.view.leftPanel.presetPanelGo;
        if (!preset.GetComponent<ButtonGroup>())
            preset.AddComponent<ButtonGroup>();
        if (Resources.Load<GameObject>("Prefabs/Item/Table") != null)
            return;
        GameObject table = new GameObject("Table", typeof(ItemStatesControl));
        new GameObject("Leg", typeof(ItemStatesControl)).transform.SetParent(table.transform, false);
        table.SetActive(false);
        Resources.Register("Prefabs/Item/Table", table);
        GameObject light = new GameObject("default_cj_DirectionalLight");
        foreach (string n in new[] { "Main", "Vice", "Fill" })
            new GameObject(n, typeof(Light)).transform.SetParent(light.transform, false);
        light.AddComponent<ItemLight>();
        light.SetActive(false);
        Resources.Register("Prefabs/Item/default_cj_DirectionalLight", light);
        foreach (string n in new[] { "Floor", "PreSetCameraPosDefault" })
        {
            GameObject prop = new GameObject(n);
            prop.SetActive(false);
            Resources.Register("Prefabs/Item/" + n, prop);
        }
    }

    // After each test the default scene's preset-camera holder is taken out of the shared item root
    // (CameraTests places its own there).
    public void Dispose()
    {
        if (GameObject.Find("ObjectPool") == null)
            return;
        foreach (Transform t in GameObject.Find("ObjectPool").GetComponentsInChildren<Transform>(true))
            if (t && t.name == "PreSetCameraPosDefault")
                UnityEngine.Object.DestroyImmediate(t.gameObject);
        C.controllerCommon.RecycleAllItemClearCatch();
    }

    private static void ClickScene(long project, int scene)
    {
        Row(project, scene).GetComponent<SuperTreeView.SuperTreeViewItem>().mBtnEx.onClick.Invoke();
        EngineLoop.Run(2);
    }

    // The scene is saved into its status-10 row when the user opens another scene, and
    // loaded back with its items, camera, lights and depth of field when the user clicks it in the tree.
    [Fact]
    public void SceneSavedAndLoadedBack()
    {
        long id = NewProject("存取项目");
        Props();
        int first = Constant.CURRENT_SCENEID;
        C.controllerCommon.RecycleAllItemClearCatch();
        GameObject table = C.objectPool.Allocate("Table");
        table.transform.position = new Vector3(1, 0, 2);
        table.transform.Find("Leg").position = new Vector3(1, 5, 2);
        GameObject light = C.objectPool.Allocate("default_cj_DirectionalLight");
        light.GetComponent<ItemLight>().MainLight.intensity = 1.5f;
        Camera.main.transform.position = new Vector3(3, 4, 5);
        Click(C.view.transform, "mainCanvas/LeftPanel/LeftToolPanel/CameraTool/focus/Btn_Focus");
        Click(C.view.transform, "mainCanvas/more/85");
        C.view.leftPanel.toggle_FocusDepth.isOn = true;
        C.view.leftPanel.beautify.depthOfFieldDistance = 7;

        C.newScene.ShowNewSceneWindow();
        Assert.NotEqual(first, Constant.CURRENT_SCENEID);
        Assert.False(table.activeSelf);
        Assert.Contains("Table", Rows(id).Find(r => r.status == 10 && r.scene_ID == first).scene_path_3d);

        Assert.Equal(60, Camera.main.fieldOfView);
        ClickScene(id, first);
        Assert.Equal(first, Constant.CURRENT_SCENEID);
        GameObject back = GameObject.Find("ObjectPool").transform.Find("Table").gameObject;
        Assert.True(back.activeSelf);
        Assert.Equal(new Vector3(1, 0, 2), back.transform.position);
        Assert.Equal(new Vector3(1, 5, 2), back.transform.Find("Leg").position);
        Assert.Equal(new Vector3(3, 4, 5), Camera.main.transform.position);
        Assert.Equal(20, Camera.main.fieldOfView);
        Assert.Equal(1.5f, C.lights.currentLight.GetComponent<ItemLight>().MainLight.intensity);
        Assert.True(C.view.leftPanel.toggle_FocusDepth.isOn);
        Assert.Equal(7, C.view.leftPanel.beautify.depthOfFieldDistance);
    }

    // A project saved to a project file earlier: its row, its file (written unless gone) and one shot
    // with a 4x2 picture in the capture folder.
    private static long SavedProject(string name, bool gone = false)
    {
        string file = Path.Combine(ProgramBoot.DataRoot, name + ".sbm");
        if (!gone)
            File.WriteAllText(file, Tools.EncryptionAES.AESEncrypts("{}", "dataSecretKey", string.Empty));
        string now = TimeStamp.GetTimeStame();
        string scenes = JsonUtils.GetSceneJson(new List<SceneBean> { new SceneBean("场景1", 1) });
        C.mode.SaveDataToProject(new DB_ProjectBean(now, Constant.USER_ID.ToString(), now, 1, scenes, 1, name, file, "1"));
        long id = C.mode.GetMaxProjectId();
        Directory.CreateDirectory(Constant.CATCHPATH_CAPTURE);
        File.WriteAllBytes(Constant.CATCHPATH_CAPTURE + name + ".png", new Texture2D(4, 2).EncodeToPNG());
        C.mode.InsertToSigPicture(new DB_SigPictrureBean
        {
            project_id = id, scene_ID = 1, weight = 0, status = 1, dimension = 1, update_time = now,
            shot_path_3d = name + ".png", scene_path_3d = "{\"name\":\"场景1\",\"data\":[]}"
        });
        return id;
    }

    private static Transform Recent(long id)
    {
        Workspace();
        C.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
        Click(C.view.readyPanel.transform, "leftMune/recently");
        return C.view.readyPanel.transform.Find("Scroll View_ListModel/Viewport/Content/" + id);
    }

    // The file menu's recent list shows the projects whose file exists, each with its first shot.
    [Fact]
    public void RecentProjectsShowTheirFirstPicture()
    {
        long id = SavedProject("最近项目");
        long gone = SavedProject("丢失项目", true);
        Transform item = Recent(id);
        Assert.Equal("最近项目", item.Find("Btn_Content/Text").GetComponent<Text>().text);
        Image thumb = item.Find("Image").GetComponent<Image>();
        Assert.Equal(4, thumb.sprite.texture.width);
        Assert.Equal(Color.white, thumb.color);
        Assert.Null(C.view.readyPanel.transform.Find("Scroll View_ListModel/Viewport/Content/" + gone));

        // The file goes after the list was shown: the click marks the item and drops the project.
        File.Delete(C.mode.GetDataToProject(id).project_patn);
        Constant.CURRENT_PROJECTID = -1;
        item.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("指定文件不存在！", item.GetComponentInChildren<Text>().text);
        Assert.Equal(0, C.mode.GetDataToProject(id).status);
        Assert.Equal(-1, Constant.CURRENT_PROJECTID);
    }

    // Opening a recent project while an unsaved one is open asks to save first; "no" opens it.
    [Fact]
    public void LeavingAnUnsavedProjectAsksToSave()
    {
        long target = SavedProject("目标项目");
        NewProject("未保存项目");
        Recent(target).GetComponent<Button>().onClick.Invoke();
        Transform window = C.view.hintCanvas.transform.Find("hintPanel/newWindo");
        Assert.True(window.gameObject.activeSelf);
        Assert.Equal("是否保存场景", window.Find("WarningText").GetComponent<Text>().text);
        Click(window, "btnCancel");
        Assert.Equal(target, Constant.CURRENT_PROJECTID);
        Assert.Equal(1, Constant.CURRENT_SCENEID);
    }

    // "yes" on a project never saved asks for its file, writes it, then opens what the user asked for.
    [Fact]
    public void YesSavesANewProjectToItsFileThenOpensTheChosenOne()
    {
        long target = SavedProject("要开的项目");
        NewProject("先存的项目");
        PlayerPrefs.SetInt("Video", 10);   // the tutorial video ("yes" shows it) was closed for good before
        SFB.StandaloneFileBrowser.NextAnswer = new[] { Path.Combine(ProgramBoot.DataRoot, "先存的项目.sbm") };
        Recent(target).GetComponent<Button>().onClick.Invoke();
        Click(C.view.hintCanvas.transform, "hintPanel/newWindo/btnConserve");
        ProgramBoot.RunUntil(() => Constant.CURRENT_PROJECTID == target);
        Assert.True(File.Exists(Path.Combine(ProgramBoot.DataRoot, "先存的项目/先存的项目.sbm")));
        EngineLoop.Run(70);   // nothing reopens the saved file afterwards
        Assert.Equal(target, Constant.CURRENT_PROJECTID);
    }

    // A double-click on the empty scene with no name typed leaves the open project as it was (after "no"
    // to saving it), and the next named project is made whole.
    [Fact]
    public void AnEmptyProjectNameLeavesEverythingAsItWas()
    {
        long open = NewProject("开着的项目");
        int scene = Constant.CURRENT_SCENEID;
        long max = C.mode.GetMaxProjectId();
        ReadyPanel ready = C.view.readyPanel;
        C.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
        Click(ready.transform, "leftMune/new");
        ready.input_ProjectName.text = "";
        Click(ready.transform, Chooser + "Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene", 2);
        Click(C.view.hintCanvas.transform, "hintPanel/newWindo/btnCancel");
        Assert.Equal(max, C.mode.GetMaxProjectId());
        Assert.Equal(open, Constant.CURRENT_PROJECTID);
        Assert.Equal(scene, Constant.CURRENT_SCENEID);

        ready.input_ProjectName.text = "后来的项目";
        Click(ready.transform, Chooser + "Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene", 2);
        Click(C.view.hintCanvas.transform, "hintPanel/newWindo/btnCancel");
        Assert.Equal(max + 1, Constant.CURRENT_PROJECTID);
        Assert.Single(JsonUtils.ParseSceneJson(C.mode.GetDataToProject(max + 1).scene_name));
    }

    // The file menu's "new scene" and a double-click on the empty 3D scene add a scene to the open
    // project: no project row, and the scene left keeps its items.
    [Fact]
    public void FileMenuNewSceneAddsABlankSceneToTheOpenProject()
    {
        long id = NewProject("加场景项目");
        Props();
        int first = Constant.CURRENT_SCENEID;
        C.objectPool.Allocate("Table");
        long max = C.mode.GetMaxProjectId();
        C.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
        Click(C.view.readyPanel.transform, "leftMune/newScene");
        Click(C.view.readyPanel.transform, Chooser + "Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene", 2);
        Assert.Equal(max, C.mode.GetMaxProjectId());
        Assert.Equal(id, Constant.CURRENT_PROJECTID);
        Assert.Equal(new[] { first, Constant.CURRENT_SCENEID }, JsonUtils.ParseSceneJson(C.mode.GetDataToProject(id).scene_name).ConvertAll(b => b.sceneId));
        Assert.Contains("Table", Rows(id).Find(r => r.status == 10 && r.scene_ID == first).scene_path_3d);
    }

    // A library drop in a new project: the new empty scene's light is the current light, so a drop from the library
    // (the editing tests' drag of their library entry) goes through to the sky's list.
    [Fact]
    public void ALibraryDropWorksInANewProject()
    {
        Props();
        C.lights.currentLight = null;   // as in a boot that has loaded no scene yet
        NewProject("放置项目");
        Assert.Equal(GameObject.Find("ObjectPool").transform, C.lights.currentLight.transform.parent);
        EditingTests.Build();
        GameObject chair = EditingTests.Drag("Chair", new Vector3(2, 0, 3));
        Assert.Equal("Chair", chair.name);
        Assert.Contains(chair, C.view.skyBox.CurrentObjects);
    }

    private static Transform Row(long project, int scene = 0)
    {
        foreach (Transform row in C.view.sceneTreePanel.transform.Find("Viewport/TreeView"))
            if (row.GetComponent<SuperTreeViewData>().projectID == project)
                return scene == 0 ? row : row.Find("ChildTree/" + project + "_" + scene);
        return null;
    }

    // The user ends editing a tree row's name field (shown by the row's menu or a double-click).
    private static void Rename(long project, int scene, string name)
    {
        EngineLoop.Step();
        InputField field = Row(project, scene).Find("Icon/InputField").GetComponent<InputField>();
        Assert.True(field.gameObject.activeInHierarchy);
        field.text = name;
        field.DeactivateInputField();
    }

    // A scene is renamed from its tree row's right-click menu, the project by double-clicking its
    // row; deleting another scene drops it from the project and its shots from the order; deleting
    // the open scene makes its neighbour the current one.
    [Fact]
    public void RenameAndDeleteScenes()
    {
        long id = NewProject("改名项目");
        Props();
        int first = Constant.CURRENT_SCENEID;
        C.newScene.ShowNewSceneWindow();
        int second = Constant.CURRENT_SCENEID;
        foreach (int scene in new[] { first, second })
            C.mode.InsertToSigPicture(new DB_SigPictrureBean { project_id = id, scene_ID = scene, weight = scene - first, status = 1, dimension = 1, update_time = "1", shot_path_3d = scene + ".png" });
        EngineLoop.Step();
        PointerEventData right = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right };
        Row(id, first).Find("ClickButton").GetComponent<TreeSceneRightButton>().OnPointerClick(right);
        Click(C.view.projectPanel.transform, "RightPanel/Btn_Delete");
        Click(C.view.hintCanvas.transform, "hintPanel/newWindo/btnConserve");
        List<SceneBean> scenes = JsonUtils.ParseSceneJson(C.mode.GetDataToProject(id).scene_name);
        Assert.Equal(second, Assert.Single(scenes).sceneId);
        Assert.Equal(0, Assert.Single(Rows(id).FindAll(r => r.status == 1)).weight);

        EngineLoop.Step();
        Row(id, second).Find("ClickButton").GetComponent<TreeSceneRightButton>().OnPointerClick(right);
        Click(C.view.projectPanel.transform, "RightPanel/Btn_ResetName");
        Rename(id, second, "外景");
        Assert.Equal("外景", JsonUtils.ParseSceneJson(C.mode.GetDataToProject(id).scene_name)[0].sceneName);

        EngineLoop.Step();
        Click(Row(id), "ClickButton", 2);
        Rename(id, 0, "新项目名");
        Assert.Equal("新项目名", C.mode.GetDataToProject(id).project_name);
        Assert.Equal(second, Constant.CURRENT_SCENEID);

        C.newScene.ShowNewSceneWindow();
        int third = Constant.CURRENT_SCENEID;
        EngineLoop.Step();
        TreeSceneRightButton open = Row(id, third).Find("ClickButton").GetComponent<TreeSceneRightButton>();
        open.OnPointerClick(right);   // the menu, still open from the rename, closes
        open.OnPointerClick(right);
        Click(C.view.projectPanel.transform, "RightPanel/Btn_Delete");
        Click(C.view.hintCanvas.transform, "hintPanel/newWindo/btnConserve");
        Assert.Equal(second, Constant.CURRENT_SCENEID);
    }

    // On quit the engine calls QuitGame.QuitSaveData (GameManager.OnApplicationQuit's first step):
    // bound groups give their items back to the scene's item root, so the saved scene holds them;
    // a second quit-time save does the same for new groups. (The test does not quit the shared program.)
    [Fact]
    public void QuitPutsBoundItemsBack()
    {
        Workspace();
        Transform pool = GameObject.Find("ObjectPool").transform;
        foreach (string item in new[] { "绑定甲", "绑定乙" })
        {
            GameObject group = new GameObject("BindPartent");
            group.transform.SetParent(pool, false);
            new GameObject(item).transform.SetParent(group.transform, false);
            QuitGame.Instance.QuitSaveData();
            Assert.Equal(pool, pool.Find(item).parent);
            Assert.Null(pool.Find("BindPartent"));
        }
    }

    // The settings menu's "project folder" opens the folder window; its "OK" hands the typed folder to a new
    // ProjectPath (whose Windows Forms folder dialog needs a display: the tests run under xvfb-run): it is kept
    // in PlayerPrefs "ProjectPath" with the project-path record file in it; a folder that does not exist is
    // refused with a toast.
    [Fact]
    public void ChooseTheProjectFolder()
    {
        HintCanvas hint = C.view.hintCanvas;
        Transform root = hint.transform.Find("hintPanel/rootWindo");
        C.view.toolBarPanel.transform.Find("Btn_Setting/Img_SettingBG/Btn_SetRoot").GetComponent<Button>().onClick.Invoke();
        Assert.True(root.gameObject.activeSelf);
        string missing = Path.Combine(ProgramBoot.DataRoot, "no-such-folder");
        root.Find("InputField").GetComponent<InputField>().text = missing;
        root.Find("btnOn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("项目路径无效！", hint.transform.Find("ToastPanel/Text").GetComponent<Text>().text);
        Assert.NotEqual(missing, PlayerPrefs.GetString("ProjectPath"));

        string folder = Directory.CreateDirectory(Path.Combine(ProgramBoot.DataRoot, "projects")).FullName;
        root.Find("InputField").GetComponent<InputField>().text = folder;
        root.Find("btnOn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(folder, PlayerPrefs.GetString("ProjectPath"));
        Assert.True(File.Exists(Path.Combine(folder, PublicAttribute.preservePathName)));
        Assert.False(root.gameObject.activeSelf);

        // once the chosen folder is gone, another one can still be chosen
        Directory.Delete(folder, true);
        string other = Directory.CreateDirectory(Path.Combine(ProgramBoot.DataRoot, "projects-moved")).FullName;
        C.view.toolBarPanel.transform.Find("Btn_Setting/Img_SettingBG/Btn_SetRoot").GetComponent<Button>().onClick.Invoke();
        root.Find("InputField").GetComponent<InputField>().text = other;
        root.Find("btnOn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(other, PlayerPrefs.GetString("ProjectPath"));
    }

    // A 2D picture scene added to a 3D project (what the new-scene panel's 2D button runs; the
    // panel's ~25 looked-up parts are not given here) gets the next scene id, a place in the project's
    // scene list and a 2D staging row, and the editor turns 2D.
    [Fact]
    public void TwoDSceneAdded()
    {
        long id = NewProject("混合项目");
        int first = Constant.CURRENT_SCENEID;
        PublicAttribute.mDimension = EnumController.Dimension.TWO;
        C.newScene.NewScene("图片场景", C.newScene.enterTwoDEdit);
        int picture = Constant.CURRENT_SCENEID;
        Assert.Equal(C.mode.GetMaxSceneId(), picture);
        Assert.True(picture > first);
        Assert.Equal(new[] { first, picture }, JsonUtils.ParseSceneJson(C.mode.GetDataToProject(id).scene_name).ConvertAll(b => b.sceneId));
        Assert.Equal(2, Rows(id).Find(r => r.status == 10 && r.scene_ID == picture).dimension);
        Assert.True(Camera.main.orthographic);
    }
}
