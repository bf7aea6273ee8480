using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

[Collection("program")]
public class TwoDTests : IDisposable
{
    // each test leaves the 3D page the other tests start from
    public void Dispose()
    {
        C.controllerCommon.enterThreeEdit();
    }

    static bool built;
    static ControllerManager C { get { return ControllerManager.Instance; } }
    static TwoDPicturePanel Panel { get { return C.view.twoDPicturePanel; } }

    // Scenes and prefabs are not written: the picture panel gets the named children and components its
    // Awake/InitViews/OnEnable look up, the left panel its mask, the pool its "Background" item prefab.
    static void Build()
    {
        if (built)
            return;
        built = true;
        Transform v = C.view.transform;
        Ui(v, "mainCanvas/LeftPanel/Panel");   // the left panel's mask
        C.view.leftPanel.toggle_FocusDepth = C.view.leftPanel.toggle_FocusDepth ?? Ui(v, "mainCanvas/LeftPanel/Depth", typeof(Toggle)).GetComponent<Toggle>();
        Transform p = Panel.transform;
        Ui(p, "BG/Scroll View_Asset/FuncPanel/Btn_Delete", typeof(Button));
        Ui(p, "BG/Scroll View_Asset/FuncPanel", typeof(PictureListFuncPanel));
        Ui(p, "BG/Scroll View_Asset/Viewport/Content/Btn_PictureItem", typeof(Image), typeof(Button), typeof(PictureItem));
        foreach (string b in new[] { "BG/Btn_Up", "BG/Btn_Down", "BG/Btn_Refresh", "BG/Btn_Sure", "BG/Btn_Cancel", "Btn_Import", "Btn_EditPic" })
            Ui(p, b, typeof(Button));
        Ui(p, "BG/Slider", typeof(Slider));
        Ui(p, "Dropdown", typeof(Dropdown));
        foreach (string h in new[] { "BG/Holder/BoxHolder", "BG/Holder/VerticalBoxHolder" })
        {
            Ui(p, h + "/LimitHolder/LeftTopPoint");
            Ui(p, h + "/LimitHolder/RightBottomPoint");
            Ui(p, h, typeof(Image));
            Ui(p, h + "/Img_Background_0", typeof(Image), typeof(PictureDrag2Size)).GetComponent<PictureDrag2Size>().limitHolderTrans = p.Find(h + "/LimitHolder") as RectTransform;
            Ui(p, h + "/Img_Background_1", typeof(Image));
            Ui(p, h + "/Img_Picture", typeof(Image));
        }
        Ui(p, "BG/Holder/BoxHolder/Img_Picture/RightTop").localPosition = new Vector3(160, 90, 0);
        Ui(p, "BG/Holder/BoxHolder/Img_Picture/LeftBottom");
        Panel.Img1 = Panel.Img2 = Panel.Img3 = Panel.Img4 = Ui(p, "Corner", typeof(Image)).GetComponent<Image>();
        Panel.line1 = Panel.line2 = Panel.line3 = Panel.line4 = Ui(p, "Line", typeof(Image)).gameObject;
        C.objectPool.mParent.ToString();   // the pool root that a project's scene holds
        // The 2D tool panel (TwoDUIPanel) and its brush panel (TwoDBrushPanel) in the left panel, the brush
        // canvas's image with its eraser, cursor and save button, the editing area's size.
        Transform two = Ui(v, "mainCanvas/LeftPanel/LeftToolTwoPanel"), brush = Ui(two, "Controller/OpenBrush");
        Ui(two, "TwoDDirectionalLight", typeof(Light));
        foreach (string b in new[] { "Btn_Save", "Btn_Top", "Btn_Bottom", "Btn_Up", "Btn_Down", "Btn_Import", "Btn_Reset" })
            Ui(Ui(two, "Controller/" + b, typeof(Button)), "Text", typeof(Text));
        Ui(two, "Controller/Btn_Save/Image", typeof(Image));
        Ui(two, "Controller/Btn_Save", typeof(Image), typeof(ClickEffect));
        Ui(brush, "IsErasure", typeof(Toggle));
        Ui(brush, "BrushSet/IsBrush", typeof(Toggle));
        foreach (string b in new[] { "IsErasure/OpenSuoBg", "BrushSet/SetShowNum/ButtonUp", "BrushSet/SetShowNum/ButtonDown" })
            Ui(brush, b, typeof(Button));
        Ui(brush, "BrushSet/ChangeSlider", typeof(Slider)).GetComponent<Slider>().maxValue = 100;
        Ui(brush, "BrushSet/SetShowNum/InputField", typeof(InputField));
        C.view.BrushCanvas.AddComponent<Canvas>();
        EraseMask mask = Ui(v, "BrushCanvas/TwoDTopRawImage", typeof(RawImage), typeof(EraseMask)).GetComponent<EraseMask>();
        mask.cursorTexture = Ui(v, "BrushCanvas/Cursor").gameObject;
        C.view.twoDBrushPanel.saveBursh = Ui(v, "BrushCanvas/SaveBrush", typeof(Button)).GetComponent<Button>();
        C.view.twoDBrushPanel.saveBursh.gameObject.SetActive(false);
        // the background-setting panel: its mask, both layouts' holders, images and capture corners, its buttons
        TwoDBackGroundSetPanle set = C.view.twoDBackGroundSetPanel;
        Transform sp = set.transform;
        Ui(sp, "mask");
        set.boxholder = Ui(sp, "BoxHolder", typeof(Image)).gameObject;
        set.verticalboxholider = Ui(sp, "VerticalBoxHolder", typeof(Image)).gameObject;
        foreach (string i in new[] { "BoxHolder/Img_Background", "BoxHolder/Img_Picture", "VerticalBoxHolder/Img_Background_0", "VerticalBoxHolder/Img_Background_1", "VerticalBoxHolder/Img_Picture" })
            Ui(sp, i, typeof(Image));
        Ui(sp, "BoxHolder/LimitHolder");
        Ui(sp, "BoxHolder/Img_Picture/LeftBottom").localPosition = new Vector3(-80, -45, 0);
        Ui(sp, "BoxHolder/Img_Picture/RightTop").localPosition = new Vector3(80, 45, 0);
        foreach (string b in new[] { "Panel/Btn_Refresh", "Btn_Cancel", "Btn_Sure" })
            Ui(sp, b, typeof(Button));
        ((RectTransform)C.view.areaTrans.transform).sizeDelta = new Vector2(32, 18);
        // another test may have shown the left panel before these parts existed: they load again
        CameraTests.Reload(two.gameObject, C.view.twoDUIPanel, C.view.twoDBrushPanel);

        Transform bg = Prefab("Prefabs/Item/Background", typeof(SpriteRenderer), typeof(BGObject));
        new GameObject("ForwardBackGround", typeof(SpriteRenderer)).transform.SetParent(bg, false);
    }

    static string Png(Color color)
    {
        Texture2D t = new Texture2D(32, 18);
        t.SetPixels(Enumerable.Repeat(color, 32 * 18).ToArray());
        string path = Path.Combine(ProgramBoot.DataRoot, "pic-" + Guid.NewGuid().ToString("N") + ".png");
        File.WriteAllBytes(path, t.EncodeToPNG());
        return path;
    }

    static Button PanelButton(string path)
    {
        return Panel.transform.Find(path).GetComponent<Button>();
    }

    static PictureItem[] Items()
    {
        return Panel.transform.Find("BG/Scroll View_Asset/Viewport/Content").Cast<Transform>()
            .Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<PictureItem>()).ToArray();
    }

    static System.Collections.Generic.List<DB_UserDataPicture> Rows()
    {
        var rows = new System.Collections.Generic.List<DB_UserDataPicture>();
        C.sqliteHelper.SelectFullPictureData(rows);
        return rows;
    }

    static PictureItem Import(string path)
    {
        int count = Items().Length;
        SFB.StandaloneFileBrowser.NextAnswer = new[] { path };
        PanelButton("Btn_Import").onClick.Invoke();
        ProgramBoot.RunUntil(() => Items().Length == count + 1);
        PictureItem item = Items().First(i => i.GetSourcePath() == path);
        // the item then loads its own sprite from the stored record: a second request for the file ends with that load
        bool loaded = false;
        AsyncImageLoader.shareInstance().loadImageCached(Panel, path, null, () => loaded = true);
        ProgramBoot.RunUntil(() => loaded && item.GetComponent<Image>().sprite != null);
        return item;
    }

    // The main canvas is shown as a login shows it.
    static void OpenPicturePanel()
    {
        Build();
        C.view.transform.Find("mainCanvas").gameObject.SetActive(true);
        PublicAttribute.changeScope = false;
        C.view.ShowUIPanel(EnumController.UIPanelType.LeftPanel);
        EngineLoop.Step();
        C.controllerCommon.enterTwoDEdit();   // a 2D project's page
        EngineLoop.Step();
        C.twoDUIControl.ShowImportPanel();   // TwoDUIPanel's Btn_Import
        EngineLoop.Run(2);
        EngineLoop.Run(2);
    }

    [Fact]
    public void ImportedPictureIsListedStoredAndBecomesTheBackground()
    {
        OpenPicturePanel();
        string path = Png(Color.red);
        PictureItem item = Import(path);
        DB_UserDataPicture row = Rows().Single(r => r.source_path == path);
        Assert.NotNull(Panel.img_Background_0.sprite);

        PanelButton("BG/Btn_Sure").onClick.Invoke();
        ProgramBoot.RunUntil(() => !Panel.gameObject.activeSelf);
        row = Rows().Single(r => r.source_path == path);
        Assert.StartsWith("source_2d_path_", row.shot_path);
        Assert.True(File.Exists(Constant.CATCHPATH_CAPTURE + row.shot_path));
        Transform bg = C.objectPool.mParent.Cast<Transform>().Single(t => t.name == "Background" && t.gameObject.activeSelf);
        Assert.Equal(row.shot_path, bg.GetComponent<BGObject>().getAbsolutePath());
        Assert.NotNull(bg.GetComponent<SpriteRenderer>().sprite);
    }

    static void Reopen()
    {
        PanelButton("BG/Btn_Cancel").onClick.Invoke();
        EngineLoop.Run(2);
        OpenPicturePanel();
        ProgramBoot.RunUntil(() => Items().All(i => i.GetComponent<Image>().sprite != null));
    }

    static int Place(string path)
    {
        return Array.FindIndex(Items(), i => i.GetSourcePath() == path);
    }

    [Fact]
    public void PickedPictureComesFirstDeleteClearsItAndSureWithoutPictureKeepsTheBackground()
    {
        OpenPicturePanel();
        string a = Png(Color.green), b = Png(Color.black);
        Import(a);
        Import(b);
        Reopen();
        Assert.True(Place(b) < Place(a));
        Items()[Place(a)].GetComponent<Button>().onClick.Invoke();
        Assert.Same(Items()[Place(a)].GetComponent<Image>().sprite, Panel.img_Background_0.sprite);
        Reopen();
        Assert.True(Place(a) < Place(b));

        PictureItem item = Items()[Place(a)];
        item.publicOnClick();
        item.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { button = UnityEngine.EventSystems.PointerEventData.InputButton.Right });
        EngineLoop.Step();
        Panel.transform.Find("BG/Scroll View_Asset/FuncPanel/Btn_Delete").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Run(2);
        Assert.DoesNotContain(Rows(), r => r.source_path == a);
        Assert.Equal(-1, Place(a));
        Assert.Null(Panel.img_Background_0.sprite);

        int backgrounds = C.objectPool.mParent.Cast<Transform>().Count(t => t.name == "Background" && t.gameObject.activeSelf);
        PanelButton("BG/Btn_Sure").onClick.Invoke();
        EngineLoop.Run(3);
        Assert.True(Panel.gameObject.activeSelf);
        Assert.Equal(backgrounds, C.objectPool.mParent.Cast<Transform>().Count(t => t.name == "Background" && t.gameObject.activeSelf));
        PanelButton("BG/Btn_Cancel").onClick.Invoke();
    }

    static Transform Background()
    {
        return C.objectPool.mParent.Cast<Transform>().Single(t => t.name == "Background" && t.gameObject.activeSelf);
    }

    // A background from the picture list, as the 2D page holds it before the next job.
    static void WithBackground(Color color)
    {
        OpenPicturePanel();
        Import(Png(color));
        PanelButton("BG/Btn_Sure").onClick.Invoke();
        ProgramBoot.RunUntil(() => !Panel.gameObject.activeSelf);
    }

    static void Erase(EraseMask mask)
    {
        var down = new UnityEngine.EventSystems.PointerEventData(null) { position = mask.transform.position };
        mask.OnPointerDown(down);
        mask.OnPointerUp(down);
    }

    // The eraser is a VIP feature (the unpaid account's toggle is locked): the job runs on behind the
    // lock from its toggle. Brushing clears pixels of the background's copy; save writes the mask; the scene's
    // data names it and a load puts the same pixels back on the brush canvas.
    [Fact]
    public void ErasedBackgroundIsSavedWithTheSceneAndLoadsBack()
    {
        WithBackground(new Color(0, 0, 1));
        TwoDBrushPanel brush = C.view.twoDBrushPanel;
        RawImage image = brush.twoDTopRawImage.GetComponent<RawImage>();
        brush.StartbrushToggle.isOn = true;
        ProgramBoot.RunUntil(() => image.texture != null);
        brush.brushToggle.isOn = true;
        Erase(brush.eraseMask);
        Texture2D copy = (Texture2D)image.texture;
        Color[] erased = copy.GetPixels();
        Assert.Equal(0f, erased[copy.height / 2 * copy.width + copy.width / 2].a);
        Assert.Equal(1f, erased[0].a);
        brush.saveBursh.onClick.Invoke();
        string file = Constant.BrushChANGECACHE + TwoDBrushControl.changedbrushpath;
        ProgramBoot.RunUntil(() => File.Exists(file));

        // the scene's data names the mask; a scene load (SceneData.GetBrushData, whose camera and depth-of-field
        // part needs the whole left panel) hands the names to the brush panel: that step is replayed from the data
        LeftPanel left = C.view.leftPanel;
        left.sliderFocus = left.sliderFocus ?? Ui(C.view.transform, "mainCanvas/LeftPanel/Focus", typeof(Slider)).GetComponent<Slider>();
        left.Slider_Foreground = left.Slider_Foreground ?? Ui(C.view.transform, "mainCanvas/LeftPanel/Fore", typeof(Slider)).GetComponent<Slider>();
        LitJson.JsonData state = LitJson.JsonMapper.ToObject(SceneData.SaveSceneData())["BrushState"][0];
        Assert.Equal(TwoDBrushControl.changedbrushpath, state["NowBrushPath"].ToString());
        image.texture = null;
        brush.GetRawImageForSceneData(state["NowBrushPath"].ToString(), state["BgBrushPath"].ToString(), (int)state["BrushTextValue"]);
        ProgramBoot.RunUntil(() => image.texture != null);
        EngineLoop.Run(5);
        Assert.EndsWith(".png", file);
        Assert.Equal(erased, ((Texture2D)image.texture).GetPixels());
        brush.StartbrushToggle.isOn = false;
       
    }

    // A second background set within the same second gets the same brush cache name: the brush copy of the
    // newer picture replaces the older one (the console log shows no failed copy).
    [Fact]
    public void ASecondBackgroundWithinTheSameSecondReplacesTheBrushCopy()
    {
        WithBackground(Color.red);
        string second = TimeStamp.GetTimeStame();
        while (TimeStamp.GetTimeStame() == second)
            System.Threading.Thread.Sleep(20);
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        string first;
        try
        {
            WithBackground(new Color(0, 1, 1));
            first = TwoDBrushControl.brushpath;
            WithBackground(new Color(1, 1, 0.5f));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(first, TwoDBrushControl.brushpath);
        Assert.True(File.Exists(Constant.BrushCACHE + first));
        Assert.DoesNotContain("IOException", log.ToString());
    }

    static Image SetImage { get { return C.view.twoDBackGroundSetPanel.transform.Find("BoxHolder/Img_Background").GetComponent<Image>(); } }

    // No button in the code opens the background-setting panel: the test calls the 2D control's entry for it.
    static void OpenSetPanel()
    {
        C.twoDUIControl.ShowBackGroundSetPanel();
        EngineLoop.Run(2);
    }

    // The panel opens on the background's cached picture; Sure captures the frame into a new picture that
    // becomes the background, is stored in the capture and panel caches and copied for the brush.
    [Fact]
    public void FramedBackgroundIsCapturedAndBecomesTheBackground()
    {
        WithBackground(Color.green);
        OpenSetPanel();
        ProgramBoot.RunUntil(() => SetImage.sprite != null);
        string before = TwoDBGControl.spritePath;
        C.view.twoDBackGroundSetPanel.transform.Find("Btn_Sure").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => !C.view.twoDBackGroundSetPanel.gameObject.activeSelf);
        string shot = TwoDBGControl.spritePath;
        Assert.NotEqual(before, shot);
        Assert.Equal(shot, Background().GetComponent<BGObject>().getAbsolutePath());
        Assert.Equal(160, Background().GetComponent<SpriteRenderer>().sprite.texture.width);
        Assert.True(File.Exists(Constant.CATCHPATH_CAPTURE + shot) && File.Exists(Constant.BGPANELCACHE + shot));
        ProgramBoot.RunUntil(() => File.Exists(Constant.BrushCACHE + TwoDBrushControl.brushpath));
       
    }

    // With no cached picture named, opening the panel keeps the picture it shows.
    [Fact]
    public void SetPanelWithoutCachedPictureKeepsItsPicture()
    {
        WithBackground(Color.white);
        OpenSetPanel();
        ProgramBoot.RunUntil(() => SetImage.sprite != null);
        C.view.twoDBackGroundSetPanel.transform.Find("Btn_Cancel").GetComponent<Button>().onClick.Invoke();
        TwoDBGControl.spritePath = null;
        OpenSetPanel();
        EngineLoop.Run(5);
        Assert.NotNull(SetImage.sprite);
        C.view.twoDBackGroundSetPanel.transform.Find("Btn_Cancel").GetComponent<Button>().onClick.Invoke();
       
    }

    static Button TwoDButton(string name)
    {
        return C.view.twoDUIPanel.transform.Find("Controller/" + name).GetComponent<Button>();
    }

    // A click on the background selects it (the test calls the selection the click ends in). Up/Down step
    // its depth by the background interval, Top/Bottom go one step past FloorManager's bounds and stay once
    // there, Reset clears the scene.
    [Fact]
    public void LayerButtonsMoveTheBackgroundWithinTheBoundsAndResetClearsTheScene()
    {
        WithBackground(Color.yellow);
        Transform bg = Background();
        EngineLoop.Run(2);
        C.twoDUIControl.SetSelectItem(bg.GetComponent<ItemStatesControl>());
        float z = bg.position.z;
        TwoDButton("Btn_Up").onClick.Invoke();
        Assert.Equal(z - 2, bg.position.z);
        TwoDButton("Btn_Down").onClick.Invoke();
        TwoDButton("Btn_Down").onClick.Invoke();
        Assert.Equal(z + 2, bg.position.z);
        TwoDButton("Btn_Top").onClick.Invoke();
        TwoDButton("Btn_Top").onClick.Invoke();
        Assert.Equal(z - 2, bg.position.z);
        TwoDButton("Btn_Bottom").onClick.Invoke();
        Assert.Equal(z + 2, bg.position.z);
        TwoDButton("Btn_Reset").onClick.Invoke();
        EngineLoop.Run(2);
        Assert.DoesNotContain(C.objectPool.mParent.Cast<Transform>(), t => t.name == "Background" && t.gameObject.activeSelf);
    }
    // Btn_Save takes a quick picture of the 2D scene with its background; "edit the next" saves the scene
    // as a second picture first, then clears it (nothing in this UI's code calls it: the test calls
    // TwoDUIControl.editNext).
    [Fact]
    public void SaveTakesATwoDQuickPictureAndEditNextSavesThenClearsTheScene()
    {
        long project = QuickPictureTests.OpenProject();
        WithBackground(new Color(1, 0, 1));
        string shot = Background().GetComponent<BGObject>().getAbsolutePath();
        TwoDButton("Btn_Save").onClick.Invoke();
        System.Collections.Generic.List<DB_SigPictrureBean> rows = null;
        ProgramBoot.RunUntil(() => { C.mode.GetPictrureBean(project, l => rows = l); return rows.Count == 1; });
        Assert.Equal((int)EnumController.Dimension.TWO, rows[0].dimension);
        Assert.Contains(shot, rows[0].scene_path_3d);
        ProgramBoot.RunUntil(() => File.Exists(Constant.CATCHPATH_CAPTURE + rows[0].shot_path_3d));
        C.twoDUIControl.editNext();
        ProgramBoot.RunUntil(() => { C.mode.GetPictrureBean(project, l => rows = l); return rows.Count == 2; });
        Assert.All(rows, r => Assert.Contains(shot, r.scene_path_3d));
        EngineLoop.Run(2);
        Assert.DoesNotContain(C.objectPool.mParent.Cast<Transform>(), t => t.name == "Background" && t.gameObject.activeSelf);
    }
    // The wall tiles of the older asset panel (ModelItemPanel.LoadItemAsset) carry "Item_Wall" and the
    // picture's path; the test gives such a tile its UILock child, and the wall prefab what Wall, its
    // handles and the selection look up: the "rotation" rect with its image and collider, plus/minus/reset,
    // a drag handle, an ItemStatesControl. The click selection (AllItemControl) reads the hover tip, the
    // action/face buttons and parts and the action tree each frame: they get what it reads.
    [Fact]
    public void WallTileDropsAWallWithItsPictureResizedByItsHandlesSavedAndLoadedBack()
    {
        Build();
        QuickPictureTests.OpenProject();
        SceneLight();
        if (!Resources.Load<GameObject>("Prefabs/Item/Item_Wall"))
        {
            Transform w = Prefab("Prefabs/Item/Item_Wall", typeof(RectTransform), typeof(BoxCollider), typeof(Wall), typeof(ItemStatesControl));
            Ui(w, "rotation", typeof(Image), typeof(BoxCollider));
            Ui(w, "rotation/right", typeof(WallOnDrag));
            foreach (string b in new[] { "plus", "minus", "reset" })
                Ui(w, "rotation/" + b, typeof(Button));
        }
        string pic = Png(Color.red);
        EditingTests.Drag("Item_Wall", Vector3.zero, pic);
        Func<Wall> wall = () => C.objectPool.mParent.Cast<Transform>().Single(t => t.name == "Item_Wall" && t.gameObject.activeSelf).GetComponent<Wall>();
        Func<Image> image = () => wall().transform.Find("rotation").GetComponent<Image>();
        ProgramBoot.RunUntil(() => image().sprite != null);
        Assert.Equal(32, image().sprite.texture.width);

        RectTransform rect = (RectTransform)wall().transform.Find("rotation");
        Assert.False(rect.Find("plus").gameObject.activeSelf);   // the handles start hidden
        Transform v = C.view.transform;
        if (!v.Find("hintCanvas/PeopleHouseTip"))
            Ui(v, "hintCanvas/PeopleHouseTip");
        foreach (Selectable b in new Selectable[] { C.view.faceBtn, C.view.actionBtn })
            b.image = b.image ?? b.gameObject.AddComponent<Image>();
        C.view.rightPanelCanvas.actionItem = C.view.actionItem;
        C.view.rightPanelCanvas.faceItem = C.view.faceItem;
        if (!C.view.actionTreeView)
        {
            C.view.actionTreeView = new GameObject("DemoSceneScript").AddComponent<SuperTreeView.ActionTreeView>();
            C.view.actionTreeView.gameObject.SetActive(false);
            Set(C.view.actionTreeView, "actionTreeItem", C.view.actionTreeView.gameObject.AddComponent<SuperTreeView.TreeViewItem>());
        }
        EngineLoop.Step();
        Transform at = wall().transform;   // the camera faces the wall
        Camera.main.transform.position = at.position + at.forward * 20 + Vector3.up * 2;
        Camera.main.transform.LookAt(at.position);
        Input.mousePosition = Camera.main.WorldToScreenPoint(at.position + Vector3.up);
        Input.PressKey(KeyCode.Mouse0);   // a click on the wall selects it and shows its handles
        EngineLoop.Step();
        Input.ReleaseKey(KeyCode.Mouse0);
        EngineLoop.Step();
        Assert.Same(wall().gameObject, C.allItemControl.SelectItemGo);
        Assert.True(rect.Find("plus").gameObject.activeSelf);
        rect.sizeDelta = new Vector2(5, 5);
        rect.Find("plus").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new Vector2(6, 6), rect.sizeDelta);
        rect.Find("right").GetComponent<WallOnDrag>().OnDrag(new UnityEngine.EventSystems.PointerEventData(null) { delta = new Vector2(100, 0) });
        Assert.Equal(new Vector2(8, 6), rect.sizeDelta);
        Assert.Equal(1f, rect.localPosition.x);
        rect.Find("minus").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new Vector2(7, 5), rect.sizeDelta);
        rect.Find("reset").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new Vector2(5, 5), rect.sizeDelta);
        Input.PressKey(KeyCode.Escape);   // Esc drops the selection and hides the handles
        EngineLoop.Step();
        Input.ReleaseKey(KeyCode.Escape);
        EngineLoop.Step();
        Assert.False(rect.Find("plus").gameObject.activeSelf);

        // the saved scene names the picture; a load of that item (the scene's other parts need the whole
        // left panel) puts it back on a new wall
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(SceneData.SaveSceneData())["data"];
        LitJson.JsonData item = Enumerable.Range(0, data.Count).Select(i => data[i]).Single(d => d["itemName"].ToString() == "Item_Wall");
        Assert.Equal(pic, item["wallPath"].ToString());
        Wall old = wall();
        old.wallPaht = null;   // the pool hands the same wall back: it comes back blank
        image().sprite = null;
        C.objectPool.Recycle(old.gameObject);
        SceneData.ABLoadSceneData("{\"name\":\"WallScene\",\"data\":[" + item.ToJson() + "]}");
        ProgramBoot.RunUntil(() => image().sprite != null);
        Assert.Equal(pic, wall().wallPaht);
    }
    // The 3D page with the light an opened scene holds (a drop from the library reads it).
    static void SceneLight()
    {
        C.controllerCommon.enterThreeEdit();
        if (!C.lights.currentLight)
        {
            C.lights.currentLight = new GameObject("default_cj_DirectionalLight", typeof(ItemLight));
            foreach (string n in new[] { "Main", "Vice", "Fill" })
                new GameObject(n, typeof(Light)).transform.SetParent(C.lights.currentLight.transform, false);
        }
    }
    static T Set<T>(object o, string field, T value)
    {
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(o, value);
        return value;
    }

    // A background panel (Item_BGPanel) dropped from the library is selected, and the popup's EditPic button
    // opens the whiteboard on it. The prefabs are not written: the panel item gets its layers and outline,
    // the whiteboard (a hidden object under the view) what DrawView.initView, DrawText, PictureEditCapture
    // and their serialized fields name. Import, graffiti and a text are saved as three PNG layers on the
    // item; its saved position and label come back on a reload.
    [Fact]
    public void WhiteboardSavesImportGraffitiAndTextAsThreeLayersOnTheBackgroundPanel()
    {
        Build();
        QuickPictureTests.OpenProject();
        SceneLight();
        if (!Resources.Load<GameObject>("Prefabs/Item/Item_BGPanel"))
        {
            Transform i = Prefab("Prefabs/Item/Item_BGPanel", typeof(RectTransform), typeof(RawImage), typeof(PictureObjItem));
            i.gameObject.tag = "uiselect";
            Ui(i, "ImgGraffiti", typeof(RawImage));
            Ui(i, "ImgText", typeof(RawImage));
            Ui(i, "OutlineWrapper");
        }
        GameObject item = EditingTests.Drag("Item_BGPanel", Vector3.zero);
        Assert.Equal("Item_BGPanel", item.name);

        GameObject board = C.view.transform.Find("DrawPanel").gameObject;
        Transform d = board.transform;
        foreach (string b in new[] { "EditorPic/BtnTranslateScale", "EditorPic/BtnImportPic", "EditorPic/BtnFont", "EditorPic/BtnGraffiti", "EditorPic/BtnBGEdit", "UIWidget/BtnUp", "UIWidget/BtnDown", "UIWidget/BtnSure", "UIWidget/BtnCancel", "UIWidget/BtnRefresh" })
            Ui(d, b, typeof(Image), typeof(Button));
        foreach (string h in new[] { "FuncWrapper/TextHolder", "FuncWrapper/Painter", "FuncWrapper/BGEditHolder", "Holder/Limit/LeftTopPoint", "Holder/Limit/RightBottomPoint" })
            Ui(d, h);
        Ui(d, "UIWidget/Slider", typeof(Slider)).GetComponent<Slider>().maxValue = 5;
        string img = "Holder/BoxHolder/ImgWrapper/Img_Background_0";
        Ui(d, img, typeof(RawImage), typeof(ChangeTexturePixel), typeof(PictureDrag2Size), typeof(UITriggerEvent)).GetComponent<PictureDrag2Size>().limitHolderTrans = (RectTransform)d.Find("Holder/Limit");
        Ui(d, img + "/PaintView", typeof(GraffitiSettingView));
        DrawText text = Ui(d, img + "/DrawText", typeof(Image), typeof(UIClickEvent), typeof(DrawText)).GetComponent<DrawText>();
        Ui(text.transform, "Text", typeof(Text), typeof(Button));
        InputFieldEX input = Ui(Ui(text.transform, "InputFieldWrapper", typeof(Text)), "InputField", typeof(InputFieldEX)).GetComponent<InputFieldEX>();
        input.textComponent = Ui(input.transform, "Text", typeof(Text)).GetComponent<Text>();
        Set(text, "btnColorList", new System.Collections.Generic.List<Button>());
        text.triggerEvent = Ui(d, "FuncWrapper/TextHolder/Colors", typeof(UITriggerEvent)).GetComponent<UITriggerEvent>();
        Ui(d, "Scroll View_Asset/Viewport/Content/Btn_PictureItem", typeof(Image), typeof(Button));
        DrawView view = board.AddComponent<DrawView>();
        Set(view, "visibleEvent", Ui(d, "FuncWrapper/BGEditHolder/Tip", typeof(VisibleEvent)).GetComponent<VisibleEvent>());
        Set(view, "painterTriggerEvent", Ui(d, "FuncWrapper/Painter", typeof(UITriggerEvent)).GetComponent<UITriggerEvent>());
        Set(view, "bgEditTriggerEvent", Ui(d, "FuncWrapper/BGEditHolder", typeof(UITriggerEvent)).GetComponent<UITriggerEvent>());
        Set(view, "sliderBGEditSize", Ui(d, "FuncWrapper/BGEditHolder/Size", typeof(Slider)).GetComponent<Slider>());
        Set(view, "imgCursor", Ui(d, "Cursor", typeof(Image)).GetComponent<Image>());
        PictureEditCapture capture = board.AddComponent<PictureEditCapture>();
        RectTransform area = Set(capture, "rectTransParent", (RectTransform)Ui(d, "Capture"));
        area.sizeDelta = new Vector2(32, 18);
        Set(capture, "rectTransTextWrapper", (RectTransform)Ui(area, "Texts"));
        Set(capture, "rawImageBG", Ui(area, "BG", typeof(RawImage)).GetComponent<RawImage>());
        Set(capture, "rawImageGraffiti", Ui(area, "Graffiti", typeof(RawImage)).GetComponent<RawImage>());
        Set(capture, "captureCamera", Ui(d, "CaptureCamera", typeof(Camera)).GetComponent<Camera>());
        DrawMgr mgr = board.GetComponent<DrawMgr>();
        Set(mgr, "_drawView", view);
        Set(mgr, "_pictureEditCapture", capture);
        RectTransform paint = (RectTransform)Ui(C.view.transform, "DrawCanvas/Painter", typeof(RawImage), typeof(ScreenShotPainter));
        paint.sizeDelta = new Vector2(32, 18);

        Button edit = C.view.popupWindow.transform.Find("TransCtrl/TransEditObj/EditPic").GetComponent<Button>();
        EngineLoop.Step();
        Assert.True(edit.gameObject.activeSelf && edit.transform.parent.gameObject.activeSelf);
        edit.onClick.Invoke();
        EngineLoop.Step();
        Assert.True(board.activeSelf);
        string pic = Png(Color.green);
        SFB.StandaloneFileBrowser.NextAnswer = new[] { pic };
        d.Find("EditorPic/BtnImportPic").GetComponent<Button>().onClick.Invoke();
        RawImage bg = d.Find(img).GetComponent<RawImage>();
        ProgramBoot.RunUntil(() => bg.enabled && bg.texture != null);
        Assert.Contains(Rows(), r => r.source_path == pic);
        d.Find("EditorPic/BtnGraffiti").GetComponent<Button>().onClick.Invoke();
        ScreenShotPainter.instance.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null) { position = paint.position });
        Assert.Contains(ScreenShotPainter.instance.GetGraffitiTexture().GetPixels(), c => c.a > 0);
        d.Find("EditorPic/BtnFont").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Step();
        input.onEndEdit.Invoke("hello");
        Assert.Single(text.GetTextGoList());
        d.Find("UIWidget/BtnSure").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => !board.activeSelf);

        PictureObjItem picture = item.GetComponent<PictureObjItem>();
        foreach (string layer in new[] { picture.pictureData.BgPath, picture.pictureData.GraffitiPath, picture.pictureData.TextPath })
            Assert.True(File.Exists(layer));
        Assert.Contains("hello", picture.pictureData.TextData);
        ProgramBoot.RunUntil(() => item.transform.Find("ImgGraffiti").GetComponent<RawImage>().texture != null);

        // the saved scene's data of the panel, loaded back (the scene's other parts need the whole left panel), gives
        // the panel at the same place, and its whiteboard opens with the label
        ((RectTransform)item.transform).anchoredPosition = new Vector2(3, 4);
        LitJson.JsonData data = LitJson.JsonMapper.ToObject(SceneData.SaveSceneData())["data"];
        LitJson.JsonData saved = Enumerable.Range(0, data.Count).Select(i => data[i]).Single(x => x["itemName"].ToString() == "Item_BGPanel");
        C.objectPool.Recycle(item);
        SceneData.ABLoadSceneData("{\"name\":\"PanelScene\",\"data\":[" + saved.ToJson() + "]}");
        Assert.Equal(new Vector2(3, 4), ((RectTransform)item.transform).anchoredPosition);
        edit.onClick.Invoke();
        EngineLoop.Step();
        Assert.Equal("hello", text.GetTextGoList().Single().GetComponentInChildren<Text>().text);
        d.Find("UIWidget/BtnCancel").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => !board.activeSelf);

        // the 2D picture panel's edit button opens the whiteboard too
        OpenPicturePanel();
        PanelButton("Btn_EditPic").onClick.Invoke();
        Assert.True(board.activeSelf);
        d.Find("UIWidget/BtnCancel").GetComponent<Button>().onClick.Invoke();
        PanelButton("BG/Btn_Cancel").onClick.Invoke();
    }
}
