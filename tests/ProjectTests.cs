using System;
using System.Collections.Generic;
using System.IO;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J10–J16, J19–J21: projects and scenes from the ReadyPanel and the workspace, on the local database.
/// </summary>
[Collection("program")]
public class ProjectTests
{
    private static ControllerManager C { get { return ControllerManager.Instance; } }
    private const string Chooser = "NewProjectPanel/ProjectScenePanel/";

    // Scenes and prefabs are not written: the scene's item root "ObjectPool", the workspace's scene list
    // and project tree (SceneItemList, SceneTreePanel.mTreeView and its row prefab), the new-project
    // chooser's intro and category parts, the depth-of-field controls saving reads and the inspector value
    // LeftPanel.controller get here what their Find/GetComponent calls ask for; the recent-list item
    // prefab is registered.
    private static void Workspace()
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
        GameObject item = new GameObject("Img_Context", typeof(RectTransform), typeof(Button));
        item.SetActive(false);
        Ui(item.transform, "Image", typeof(Image));
        Ui(item.transform, "Image1");
        Ui(item.transform, "InputField", typeof(InputField));
        Ui(item.transform, "Btn_Content/Text", typeof(Text)).parent.gameObject.AddComponent<DoubleClikeButton>();
        Resources.Register("Prefabs/Img_Context", item);
    }

    private static Transform Ui(Transform root, string path, params Type[] components)
    {
        Transform node = root;
        foreach (string name in path.Split('/'))
        {
            Transform child = node.Find(name);
            if (child == null)
            {
                child = new GameObject(name, typeof(RectTransform)).transform;
                child.SetParent(node, false);
            }
            node = child;
        }
        foreach (Type t in components)
            if (!Array.Exists(node.GetComponents<Component>(), c => t.IsInstanceOfType(c)))
                node.gameObject.AddComponent(t);
        return node;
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
    private static long NewProject(string name)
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
}
