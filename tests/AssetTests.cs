using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using MVCS;
using SuperTreeView;
using Tree = SuperTreeView.TreeView;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

[Collection("program")]
public class AssetTests
{
    static ControllerManager C { get { return ControllerManager.Instance; } }
    static Transform Panel { get { return C.view.rightPanelCanvas.transform; } }

    // Scenes and prefabs are not written: the right panel gets the buttons, toggles, scroll views and trees its
    // InitViews/InitListener and the tree views' Start look up, "DemoSceneScript" holds the tree views, and the
    // asset tile prefab "Prefabs/Img_Item" has the children RightPanelCommon and ResourceDownload find.
    internal static void Build()
    {
        if (C.rightPanel.mAssetDict.ContainsKey(EnumController.AssetType.OutsideView))
            return;
        Transform p = Panel;
        Ui(p, "Img_CustomAction", typeof(Button));
        Ui(p, "CustomActionsPanel/SwitchHodler/Btn_Quit", typeof(Button));
        Ui(p, "CustomActionsPanel/SwitchHodler/Btn_CollectAct", typeof(Button));
        foreach (string b in new[] { "Charactor", "Inside", "Outside", "Wall", "Action", "Face", "Item", "Effect", "Collect", "EditObj" })
            Ui(p, "MaterialBackground/Viewport/Content/Btn_" + b, typeof(SigleClickButton));
        foreach (string t in new[] { "Loaded", "UnLoaded", "All" })
            Ui(p, "MaterialBackground/TypeViewport/Content/" + t, typeof(Toggle));
        Ui(p, "ModelItem/InputField", typeof(InputField));
        Ui(p, "ModelItem/SearchBG", typeof(Button));
        foreach (string s in new[] { "Charactor", "InsideView", "OutsideView", "Effect", "Collect", "EditObj" })
        {
            Ui(p, "ModelItem/Background/Scroll View_" + s + "/Viewport/Content");
            Ui(p, "ModelItem/Background/Scroll View_" + s + "/Scroll View_Search/Viewport/Content/TreeScrollView/Viewport/TreeView", typeof(Tree));
        }
        Ui(p, "ModelItem/Background/Scroll View_Wall/Scroll View_Search/Viewport/Content");
        Ui(p, "ActionItem/Background/Scroll View_Action/Viewport/Content");
        Ui(p, "ActionItem/Background/Scroll View_Search/Viewport/Content/TreeScrollView/Viewport/TreeView", typeof(Tree));
        Ui(p, "FaceItem/Background/Scroll View_Action/Viewport/Content");
        GameObject views = new GameObject("DemoSceneScript");
        foreach (Type t in new[] { typeof(InsideView), typeof(outsideView), typeof(CharactorTreeView), typeof(ActionTreeView), typeof(EffectView), typeof(CollectView), typeof(EditObjView) })
            views.AddComponent(t);
        foreach (Type t in new[] { typeof(CollectView), typeof(EditObjView) })
            typeof(DemoScene2Script).GetField("mTreeView", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(views.GetComponent(t), Ui(p, "ModelItem/Background/Scroll View_" + t.Name.Replace("View", "") + "/Scroll View_Search/Viewport/Content/TreeScrollView/Viewport/TreeView").GetComponent<Tree>());

        GameObject tile = Prefab("Prefabs/Img_Item", typeof(RectTransform), typeof(Image), typeof(Button)).gameObject;
        Ui(tile.transform, "Select");
        tile.AddComponent<RightPanelItemClick>();
        Ui(tile.transform, "Text", typeof(Text));
        Ui(tile.transform, "Tip");
        Ui(tile.transform, "UILock", typeof(Button));
        Ui(tile.transform, "schedule", typeof(Image), typeof(Button));
        Ui(tile.transform, "schedule/Text", typeof(Text));

        C.view.ShowUIPanel(EnumController.UIPanelType.RightPanel);
        EngineLoop.Step();
        // Another test may have shown the panel before its parts were here, so its Start already ran and failed at
        // the first lookup: run it once more, as the scene load would with the parts in place.
        if (!C.rightPanel.mAssetDict.ContainsKey(EnumController.AssetType.OutsideView))
            typeof(MVCS.UIPanel).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(C.view.rightPanelCanvas, null);
        EngineLoop.Step();
    }

    static Transform Content(EnumController.AssetType type)
    {
        return C.rightPanel.mAssetDict[type].transform.Find("Viewport/Content");
    }

    static DB_ResourceBean Row(string url)
    {
        DB_ResourceBean row = null;
        C.mode.GetHttpDownload(StringUtils.AESEncrypt(url), r => row = r);
        return row;
    }

    // The props tab (its category button), then its tree: a row opens by its expand arrow and is chosen by a click.
    static void PropsTab()
    {
        Build();
        Panel.Find("MaterialBackground/Viewport/Content/Btn_Outside").GetComponent<SigleClickButton>().OnPointerClick(
            new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { button = UnityEngine.EventSystems.PointerEventData.InputButton.Left });
        EngineLoop.Step();
    }

    static TreeViewItem PropsRow(string label)
    {
        Tree tree = (Tree)typeof(DemoScene2Script).GetField("mTreeView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameObject.Find("DemoSceneScript").GetComponent<outsideView>());
        Func<System.Collections.Generic.IEnumerable<TreeViewItem>, System.Collections.Generic.IEnumerable<TreeViewItem>> all = null;
        all = rows => rows.SelectMany(r => new[] { r }.Concat(all(r.ChildTree.ChildTreeViewList)));
        return all(tree.ChildTreeViewList).First(r => r.GetComponent<ItemScript2>().mLabelText.text == label);
    }

    static void Open(string label)
    {
        TreeViewItem row = PropsRow(label);
        // Rows start open here: the arrow closes it first, then opens it.
        if (row.IsExpand)
            row.GetComponent<ItemScript2>().mExpandBtn.onClick.Invoke();
        row.GetComponent<ItemScript2>().mExpandBtn.onClick.Invoke();
    }

    // The tiles of a category still to download.
    static Transform[] Undownloaded(string category)
    {
        return C.rightPanel.OutsideDic1.ContainsKey(category) ? C.rightPanel.OutsideDic1[category].Where(t => t && t.GetComponent<RightPanelItemClick>().loadType == EnumController.AssetDownLoadType.Not).Select(t => t.transform).ToArray() : new Transform[0];
    }

    // Opening "建筑" and choosing a building kind in the props tree: the right panel lists the built-in assets and asks
    // the server for the packages not downloaded yet; each gets a tile with its download button.
    static Transform[] ListBuildingPackages(string kind, int count)
    {
        PropsTab();
        Open("建筑");
        Click(PropsRow(kind), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        ProgramBoot.RunUntil(() => Undownloaded(kind).Length >= count);
        return Undownloaded(kind);
    }

    // The packages the server lists are downloaded, decrypted, unpacked into their folders and recorded as
    // downloaded; each tile then shows as a local one, also on the next visit to its category.
    [Fact]
    public void DownloadPackagesFromTheServerList()
    {
        string host = ProgramBoot.Server.BaseUrl;
        Transform[] tiles = ListBuildingPackages("居民楼", 2);
        foreach (Transform tile in tiles)
            tile.Find("schedule").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => Row(host + "packages/Flat_2101.zip") != null && Row(host + "packages/Tower_2102.zip") != null);

        DB_ResourceBean flat = Row(host + "packages/Flat_2101.zip");
        Assert.Equal("Flat", flat.ResourceName);
        Assert.Equal("一栋楼", flat.Description);
        Assert.Equal(Constant.CATCHPATH_DECOMPRESSION + "Flat_2101/Flat.standalonewindows", flat.ResourcePath);
        Assert.True(File.Exists(flat.ResourcePath));
        Assert.False(File.Exists(Constant.CATCHPATH_RESOURCES + "Flat_2101.zip"));
        Assert.True(File.Exists(Constant.CATCHPATH_DECOMPRESSION + "Tower_2102/td.json"));
        EngineLoop.Step();
        Assert.All(tiles, t => Assert.True(t == null));
        Func<string[]> local = () => Content(EnumController.AssetType.OutsideView).Cast<Transform>()
            .Where(t => t.gameObject.activeSelf && t.GetComponent<RightPanelItemClick>().loadType == EnumController.AssetDownLoadType.Have).Select(t => t.Find("Text").GetComponent<Text>().text).ToArray();
        Assert.Contains("Flat", local());
        Click(PropsRow("建筑"), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        Click(PropsRow("居民楼"), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        Assert.Contains("Flat", local());
        Assert.Contains("Tower", local());
        Assert.Empty(Undownloaded("居民楼"));
    }

    // A package that does not decrypt is refused: it is neither unpacked nor recorded, and its tile stays undownloaded.
    [Fact]
    public void BrokenPackageIsRefused()
    {
        Directory.CreateDirectory(Path.Combine(ProgramBoot.DataRoot, "server", "packages"));
        File.WriteAllText(Path.Combine(ProgramBoot.DataRoot, "server", "packages", "Office_2103.zip"), "not an encrypted package");
        Transform tile = ListBuildingPackages("办公楼", 1)[0];
        tile.Find("schedule").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => tile.Find("schedule/Text").GetComponent<Text>().text == "解压中请稍后");
        EngineLoop.Run(5);
        Assert.Null(Row(ProgramBoot.Server.BaseUrl + "packages/Office_2103.zip"));
        Assert.False(Directory.Exists(Constant.CATCHPATH_DECOMPRESSION + "Office_2103"));
        Assert.Equal(EnumController.AssetDownLoadType.Not, tile.GetComponent<RightPanelItemClick>().loadType);
    }

    // The captions of the tiles a content shows.
    internal static string[] Shown(Transform content)
    {
        return content.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.Find("Text").GetComponent<Text>().text).ToArray();
    }

    // Choosing "植物" in the props tree lists the built-in assets of that category (the master database's) as tiles;
    // a row chooses the category its label names.
    [Fact]
    public void CategoryClickListsItsAssets()
    {
        PropsTab();
        Click(PropsRow("植物"), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        ProgramBoot.RunUntil(() => Shown(Content(EnumController.AssetType.OutsideView)).Contains("盆栽"));
        Assert.Equal("植物", C.view.rightPanelCanvas.ButStr);
        Click(PropsRow("其他食物"), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        Assert.Equal("其他食物", C.view.rightPanelCanvas.ButStr);
    }

    // The download-state toggles filter the listed chairs (a built-in one and the server's undownloaded one),
    // and the search field finds the built-in one by part of its name.
    [Fact]
    public void FilterByDownloadStateAndSearch()
    {
        PropsTab();
        Open("椅子");
        Click(PropsRow("家居椅"), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        Transform content = Content(EnumController.AssetType.OutsideView);
        Func<EnumController.AssetDownLoadType[]> kinds = () => content.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<RightPanelItemClick>().loadType).ToArray();
        ProgramBoot.RunUntil(() => Shown(content).Contains("餐椅") && kinds().Contains(EnumController.AssetDownLoadType.Not));
        Func<string, Toggle> toggle = n => Panel.Find("MaterialBackground/TypeViewport/Content/" + n).GetComponent<Toggle>();
        toggle("Loaded").isOn = true;
        Assert.Contains("餐椅", Shown(content));
        Assert.All(kinds(), k => Assert.Equal(EnumController.AssetDownLoadType.Have, k));
        toggle("UnLoaded").isOn = true;
        Assert.NotEmpty(kinds());
        Assert.All(kinds(), k => Assert.Equal(EnumController.AssetDownLoadType.Not, k));
        toggle("All").isOn = false;
        toggle("All").isOn = true;

        Panel.Find("ModelItem/InputField").GetComponent<InputField>().text = "餐";
        Panel.Find("ModelItem/SearchBG").GetComponent<Button>().onClick.Invoke();
        Transform found = Panel.Find("ModelItem/Background/Scroll View_SearchContent/Viewport/Content");
        ProgramBoot.RunUntil(() => Shown(found).Contains("餐椅"));
        Assert.Equal(EnumController.AssetType.Research, found.GetComponentInChildren<ItemDragEvent>().type);
    }

    // A cached category row ("建筑") chosen after another node was opened sets the level again, so the server is asked
    // for the villas under "建筑".
    [Fact]
    public void CachedCategoryRowSetsTheLevelOfTheNextRequest()
    {
        PropsTab();
        Click(PropsRow("植物"), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        Open("房屋软装");
        Click(PropsRow("建筑"), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        Click(PropsRow("别墅"), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        ProgramBoot.RunUntil(() => Undownloaded("别墅").Length == 1);
    }

    // A saved scene names a bundle that is not on this machine; opening it asks to download, and on "yes" the
    // package is fetched, unpacked into the folder the scene expects and recorded.
    [Fact]
    public void MissingBundleDownloadedWhenASceneOpens()
    {
        string url = ProgramBoot.Server.BaseUrl + "packages/Lamp_2201.zip";
        string bundle = Constant.CATCHPATH_DECOMPRESSION + "Lamp/Lamp.standalonewindows";
        Directory.CreateDirectory(Constant.CATCHPATH_DECOMPRESSION);
        SceneData.ABLoadSceneData("{\"name\":\"LampScene\",\"data\":[{\"itemName\":\"Lamp\",\"abPath\":\"" + bundle + "\",\"urlPath\":\"" + StringUtils.AESEncrypt(url) + "\"}]}");
        Transform hint = C.view.hintCanvas.transform.Find("hintPanel/newWindo");
        Assert.True(hint.gameObject.activeInHierarchy);
        hint.Find("btnConserve").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => Row(url) != null && File.Exists(bundle));
        Assert.Equal("Lamp", Row(url).ResourceName);
    }

    // "new" in the file menu lists the server's outdoor sample scenes not yet downloaded; double-clicking one
    // downloads it, unpacks it into its folder and records it as a scene.
    [Fact]
    public void SampleSceneDownloadedForANewProject()
    {
        ProgramBoot.SignInMember();   // sample scenes are for members (the A version)
        string url = ProgramBoot.Server.BaseUrl + "packages/Street_1101.zip";
        // Scenes and prefabs are not written: the new-project chooser's type and category buttons, empty-scene item and
        // scene introduction get the named children and components the "new" click looks up, the new panel its create
        // button and text (inspector references), and the prefab "Prefabs/Btn_SampleSceneItem" what ResourceDownload finds.
        Transform ready = C.view.readyPanel.transform;
        string chooser = "NewProjectPanel/ProjectScenePanel/Scroll View_ProjectList/ChooseScenePanel/", intro = "NewProjectPanel/ProjectScenePanel/ProjectSceneIntroducePanel/Content/";
        foreach (string b in new[] { "3DScene", "PlanarScene" })
            Ui(ready, "NewProjectPanel/SceneTypeChoose/" + b, typeof(ProjectBtnEnterShow));
        foreach (string b in new[] { "SceneBtnPanel/OutSideButton", "SceneBtnPanel/InSideButton", "Viewport/Content/Btn_NewScene" })
        {
            Ui(Ui(ready, chooser + b, b.EndsWith("Scene") ? typeof(SceneItemEnterShow) : typeof(SceneBtnEnter)), "Image");
            Ui(ready, chooser + b + (b.EndsWith("Scene") ? "/Txt_Name" : "/Text"), typeof(Text));
        }
        foreach (string p in new[] { "PictureOne", "PictureTwo" })
            Ui(ready, intro + p, typeof(Image));
        Ui(ready, intro + "SceneText", typeof(Text));
        C.view.newPanel.mBtnProjectCreateEnter = C.view.newPanel.mBtnProjectCreateEnter ?? Ui(ready, intro + "CreateProjectScene", typeof(Button)).GetComponent<Button>();
        C.view.newPanel.btnText = C.view.newPanel.btnText ?? Ui(ready, intro + "CreateProjectScene/Text", typeof(Text)).GetComponent<Text>();
        Transform item = Prefab("Prefabs/Btn_SampleSceneItem", typeof(RectTransform), typeof(DoubleClikeButton), typeof(SceneItemEnterShow), typeof(UISceneEvent));
        foreach (string c in new[] { "Img_Icon", "Image", "Txt_Name", "schedule", "schedule/Text" })
            Ui(item, c, c == "Img_Icon" || c == "schedule" ? typeof(Image) : c == "Image" ? typeof(RectTransform) : typeof(Text));

        C.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
        ready.Find("leftMune/new").GetComponent<Button>().onClick.Invoke();
        Func<Transform> street = () => C.view.readyPanel.mSampleProjectTrans.Cast<Transform>().Select(t => t.GetComponent<UISceneEvent>())
            .LastOrDefault(t => t && t.callback != null && t.GetComponent<SceneItemEnterShow>().scenesName == "Street")?.transform;
        ProgramBoot.RunUntil(() => street() != null);
        // 室内 after 室外 lists the indoor scenes alone; 室外 again for the street.
        Func<string[]> shown = () => C.view.readyPanel.mSampleProjectTrans.Cast<Transform>().Select(t => t.GetComponent<SceneItemEnterShow>().scenesName).ToArray();
        ready.Find(chooser + "SceneBtnPanel/InSideButton").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => shown().Contains("Classroom"));
        EngineLoop.Step();
        Assert.DoesNotContain("Street", shown());
        ready.Find(chooser + "SceneBtnPanel/OutSideButton").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => street() != null);
        EngineLoop.Step();
        Assert.Equal("双击下载", street().Find("schedule/Text").GetComponent<Text>().text);
        street().GetComponent<DoubleClikeButton>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { button = UnityEngine.EventSystems.PointerEventData.InputButton.Left, clickCount = 2 });
        ProgramBoot.RunUntil(() => Row(url) != null && File.Exists(Constant.CATCHPATH_DECOMPRESSION + "Street_1101/Street.standalonewindows"));
        Assert.Equal("6", Row(url).ResourceType);
        ProgramBoot.SignIn();
    }

    // An update build (ConfigurationTable's isResourceUpdate and isDeleteFiles) ships a fresh master database in
    // StreamingAssets. A user who downloaded a package starts it as the README's online start does (a program of its
    // own, in an application domain, on a copy of this data folder): the login window's start moves the database in
    // and removes the packages; the package's row goes once the user signs in and the local database opens.
    [Fact]
    public void DownloadedResourcesRemovedWhenAnUpdateStarts()
    {
        string url = ProgramBoot.Server.BaseUrl + "packages/Vase_2202.zip", root = DataRoot + "-update";
        C.resourceDownload.HttpAssets(url, "Vase", null);
        ProgramBoot.RunUntil(() => Row(url) != null && File.Exists(Constant.CATCHPATH_DECOMPRESSION + "Vase/Vase.standalonewindows"));
        foreach (string file in Directory.GetFiles(DataRoot, "*", SearchOption.AllDirectories).Where(f => !f.StartsWith(DataRoot + "/server")))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(root + file.Substring(DataRoot.Length)));
            File.Copy(file, root + file.Substring(DataRoot.Length));
        }
        Directory.CreateDirectory(root + "/Data/StreamingAssets/CatchFile");
        File.Copy(Constant.CATCH_DBMASTER, root + "/Data/StreamingAssets/master_v1.0.db");
        AppDomain update = ProgramBoot.Start(root, UpdateBuildStart);
        Assert.False((bool)update.GetData("package"));
        Assert.False((bool)update.GetData("row"));
    }

    static void UpdateBuildStart()
    {
        Program.Boot();
        // The update build's scene gives its ConfigurationTable these values.
        PublicAttribute.isResourceUpdate = PublicAttribute.isDeleteFiles = true;
        EngineLoop.Run(3);
        ProgramBoot.RunUntil(() => !File.Exists(Application.streamingAssetsPath + "/master_v1.0.db"));
        ProgramBoot.LogIn((string)AppDomain.CurrentDomain.GetData("phone"), Password);
        AppDomain.CurrentDomain.SetData("package", Directory.Exists(Constant.CATCHPATH_DECOMPRESSION + "Vase"));
        AppDomain.CurrentDomain.SetData("row", Row(InterfaceConstant.HOST + "packages/Vase_2202.zip") != null);
    }

    // The favourites: the scene holds a CollectViewController wired to the five collect trees, each with its right-click
    // menu (new/rename/delete buttons) and a VisibleEvent, and the add/move dialog's name field and OK/Cancel buttons.
    static CollectView BuildCollect()
    {
        Build();
        GameObject views = GameObject.Find("DemoSceneScript");
        if (CollectViewController.shareInstance != null)
            return views.GetComponent<CollectView>();
        BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
        SuperTreeView.CollectOptiontView option = C.view.collectOptiontView;
        typeof(DemoScene2Script).GetField("mTreeView", f).SetValue(option, Ui(option.transform, "TreeView", typeof(Tree)).GetComponent<Tree>());
        typeof(SuperTreeView.CollectOptiontView).GetField("inputFiledName", f).SetValue(option, Ui(option.transform, "InputField", typeof(InputField)).GetComponent<InputField>());
        typeof(SuperTreeView.CollectOptiontView).GetField("btnOk", f).SetValue(option, Ui(option.transform, "BtnOk", typeof(Button)).GetComponent<Button>());
        typeof(SuperTreeView.CollectOptiontView).GetField("btnCancel", f).SetValue(option, Ui(option.transform, "BtnCancel", typeof(Button)).GetComponent<Button>());
        GameObject holder = new GameObject("CollectViewController");
        holder.SetActive(false);
        CollectViewController cvc = holder.AddComponent<CollectViewController>();
        foreach (BaseCollectTreeView v in new BaseCollectTreeView[] { option, views.GetComponent<CharactorTreeView>(), views.GetComponent<ActionTreeView>(), views.GetComponent<CollectView>(), views.GetComponent<EditObjView>() })
        {
            Transform menu = Ui(Panel, "CollectMenu" + v.GetType().Name, typeof(CollectRightClickView));
            foreach (string b in new[] { "New", "Rename", "Delete" })
            {
                typeof(CollectRightClickView).GetField("btn" + b, f).SetValue(menu.GetComponent<CollectRightClickView>(), Ui(menu, b, typeof(Button)).GetComponent<Button>());
                typeof(CollectRightClickView).GetField("txt" + b, f).SetValue(menu.GetComponent<CollectRightClickView>(), Ui(menu, b + "/Text", typeof(Text)).GetComponent<Text>());
            }
            typeof(BaseCollectTreeView).GetField("rightClickView", f).SetValue(v, menu.GetComponent<CollectRightClickView>());
            typeof(BaseCollectTreeView).GetField("visibleEvent", f).SetValue(v, (v == option ? option.transform : Ui(v.transform, "Visible" + v.GetType().Name)).gameObject.AddComponent<VisibleEvent>());
            string field = v is SuperTreeView.CollectOptiontView ? "collecOptiontTreeView" : v is CharactorTreeView ? "charactorView" : v is ActionTreeView ? "actionView" : v is CollectView ? "collectTreeView" : "editObjView";
            typeof(CollectViewController).GetField(field, f).SetValue(cvc, v);
        }
        Transform tileMenu = Ui(Panel, "CollectItemMenu", typeof(CollectItemRightClickPanel));
        foreach (string b in new[] { "Move", "Rename", "Deleted" })
            typeof(CollectItemRightClickPanel).GetField("btn" + b, f).SetValue(tileMenu.GetComponent<CollectItemRightClickPanel>(), Ui(tileMenu, b, typeof(Button)).GetComponent<Button>());
        typeof(RightPanelCanvas).GetField("_collectItemRightClickPanel", f).SetValue(C.view.rightPanelCanvas, tileMenu.GetComponent<CollectItemRightClickPanel>());
        holder.SetActive(true);
        EngineLoop.Step();
        return views.GetComponent<CollectView>();
    }


    // The user's stored records of one type, as the server answers dataStore/list.
    static LitJson.JsonData Store(int type)
    {
        string reply = null;
        C.stores.DataStoreList(type, r => reply = r);
        ProgramBoot.RunUntil(() => reply != null);
        return LitJson.JsonMapper.ToObject(reply)["list"];
    }

    static void Click(TreeViewItem row, UnityEngine.EventSystems.PointerEventData.InputButton button)
    {
        row.GetComponent<ItemScript2>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { button = button });
    }

    static string PeopleTree()
    {
        string data = Store(0).Cast<LitJson.JsonData>().First(t => t["name"].ToString() == "2")["data"].ToString();
        return data == "" ? "" : string.Join(",", MenuBeanTools.ParseFromJson(data).Select(m => m.Name));
    }

    // In the favourites tree a signed-in user makes a folder under "人物", names it, renames it and deletes it;
    // every change is saved on the server and a reload shows the saved tree.
    [Fact]
    public void FavouriteFoldersSavedOnTheServer()
    {
        SignInNew();
        try
        {
            Folders();
        }
        finally
        {
            // The boot's user signs in again, as the user-centre tests leave the program.
            ProgramBoot.SignIn();
        }
    }

    static void Folders()
    {
        CollectView view = BuildCollect();
        Tree tree = (Tree)typeof(DemoScene2Script).GetField("mTreeView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
        ProgramBoot.RunUntil(() => tree.ItemCount >= 3);
        TreeViewItem people = tree.ChildTreeViewList.Last(r => r.Id == "2");
        Transform menu = Panel.Find("CollectMenuCollectView");

        Click(people, UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        Click(people, UnityEngine.EventSystems.PointerEventData.InputButton.Right);
        Assert.True(menu.gameObject.activeSelf);
        menu.Find("New").GetComponent<Button>().onClick.Invoke();
        TreeViewItem folder = people.ChildTree.ChildTreeViewList.Single();
        folder.transform.Find("InputField").GetComponent<InputField>().onEndEdit.Invoke("服装");
        ProgramBoot.RunUntil(() => PeopleTree() == "服装");
        Assert.StartsWith("2-", folder.Id);

        // The folder lists its own category's favourites, also when another category's root was clicked last.
        string added = null;
        C.stores.DataStoreAdd((int)CollectType.People, "战士", "{}", folder.Id, new System.Collections.Generic.Dictionary<string, byte[]> { { "cover.jpg", new byte[] { 1 } } }, r => added = r);
        ProgramBoot.RunUntil(() => added != null);
        Click(tree.ChildTreeViewList.Last(r => r.Id == ((int)CollectType.Action).ToString()), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        ProgramBoot.Settle();
        Click(folder, UnityEngine.EventSystems.PointerEventData.InputButton.Left);
        ProgramBoot.RunUntil(() => Content(EnumController.AssetType.Collect).Find(LitJson.JsonMapper.ToObject(added)["result"].ToString()) != null);

        Click(folder, UnityEngine.EventSystems.PointerEventData.InputButton.Right);
        menu.Find("Rename").GetComponent<Button>().onClick.Invoke();
        folder.transform.Find("InputField").GetComponent<InputField>().onEndEdit.Invoke("戏服");
        ProgramBoot.RunUntil(() => PeopleTree() == "戏服");

        view.ReloadTreeData();
        ProgramBoot.RunUntil(() => people.ChildTree.ItemCount == 1 && people.ChildTree.GetItemByIndex(0) != folder);
        Assert.Equal("戏服", people.ChildTree.GetItemByIndex(0).Name);

        Click(people.ChildTree.GetItemByIndex(0), UnityEngine.EventSystems.PointerEventData.InputButton.Right);
        menu.Find("Delete").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => PeopleTree() == "");
        Assert.True(people.ChildTree.IsEmpty);
    }

    // A favourite character listed under "人物" is renamed on its tile, moved into the "人物" folder through the
    // folder dialog, and deleted from the tile's menu; the server holds each change. (It is stored through the
    // program's own dataStore/add call: the capture path of CollectData needs a posed character on the stage.)
    [Fact]
    public void FavouriteRenamedMovedAndDeleted()
    {
        SignInNew();
        try
        {
            BuildCollect();
            string added = null;
            C.stores.DataStoreAdd((int)CollectType.People, "战士", "{}", "", new System.Collections.Generic.Dictionary<string, byte[]> { { "cover.jpg", new byte[] { 1 } } }, r => added = r);
            ProgramBoot.RunUntil(() => added != null);
            string id = LitJson.JsonMapper.ToObject(added)["result"].ToString();
            CollectViewController.shareInstance.LoadCollectDataWithType(CollectType.People, r => C.rightPanel.LoadCollectView(CollectType.People, CollectBeanTools.ParseCollectBean(r)));
            ProgramBoot.RunUntil(() => Content(EnumController.AssetType.Collect).Find(id) != null);
            UserDataStoreViewItem tile = Content(EnumController.AssetType.Collect).Find(id).GetComponent<UserDataStoreViewItem>();
            Func<LitJson.JsonData> stored = () => Store((int)CollectType.People).Cast<LitJson.JsonData>().Single();

            tile.endEditCallback("勇士", int.Parse(id));
            ProgramBoot.RunUntil(() => stored()["name"].ToString() == "勇士");

            Transform menu = Panel.Find("CollectItemMenu");
            tile.mouseRightClickCallback();
            menu.Find("Move").GetComponent<Button>().onClick.Invoke();
            Tree tree = (Tree)typeof(DemoScene2Script).GetField("mTreeView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(C.view.collectOptiontView);
            ProgramBoot.RunUntil(() => tree.ItemCount == 1 && tree.GetItemByIndex(0).Id == "2");
            Click(tree.GetItemByIndex(0), UnityEngine.EventSystems.PointerEventData.InputButton.Left);
            C.view.collectOptiontView.transform.Find("BtnOk").GetComponent<Button>().onClick.Invoke();
            ProgramBoot.RunUntil(() => stored()["tag"].ToString() == "2");
            Assert.Equal("勇士", stored()["name"].ToString());

            tile.mouseRightClickCallback();
            menu.Find("Deleted").GetComponent<Button>().onClick.Invoke();
            ProgramBoot.RunUntil(() => !tile.gameObject.activeSelf);
            Assert.Equal(0, Store((int)CollectType.People).Count);
        }
        finally
        {
            ProgramBoot.SignIn();
        }
    }
}
