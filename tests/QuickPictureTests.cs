/*
 * Drives the quick-picture strip of a 3D project through the running program and checks what each
 * user step leaves in the database, the capture folder and the strip. Build adds the UI parts
 * once, and OpenProject makes a fresh project and empties the strip. Shoot presses Return and
 * waits for the strip to grow by one, and Menu right-presses an item's icon and clicks a
 * context-menu button. Row, Rows and Weights read the stored rows back. All tests share the
 * ControllerManager singleton and the static Constant and PublicAttribute values, so each test
 * starts with OpenProject and puts back any global flag it changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Manager;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

/// <summary>
/// Every class in the "program" collection runs one test at a time against the one booted program.
/// This matters because these tests rewrite the current project id, the page type and other static
/// state.
/// </summary>
[Collection("program")]
public class QuickPictureTests
{
    /// <summary>
    /// Set by the first Build of the process. StoryboardTests.Build also calls Build, so the
    /// strip's parts are added only once, whichever class runs first.
    /// </summary>
    static bool built;
    /// <summary>
    /// Every helper reaches the view, the data layer (mode) and the controllers through this
    /// singleton.
    /// </summary>
    static ControllerManager C { get { return ControllerManager.Instance; } }

    // Scenes and prefabs are not written: the strip (ProjectPanel), the recycle bin, the quick-picture
    // holder and recycle item prefabs get here just the named children and components their Find and
    // GetComponent calls ask for; the left panel gets the frame and focus parts SaveQuickPicture and
    // SaveSceneData read (its own InitViews looks up ~80 camera-tool children that these jobs never touch).
    internal static void Build()
    {
        if (built)
            return;
        // built is set before any part is made, so a later call returns at once even if this one
        // threw partway.
        built = true;
        // All paths given to Ui below are relative to the view's root. Ui returns the transform at
        // the path, which is why its result can be asked for a component or its gameObject.
        Transform v = C.view.transform;
        Ui(v, "hintCanvas/PeopleHouseTip");
        C.view.bottomToolBar.ImgMarquee = Ui(v, "mainCanvas/imgMarquee", typeof(Image)).GetComponent<Image>();
        string pp = "mainCanvas/ProjectPanel/";
        Ui(v, "mainCanvas/ProjectPanel", typeof(Image));
        Ui(v, pp + "TreeScrollView", typeof(Image));
        // The two paging buttons carry EnterToLongPress because the paging check presses and
        // releases them through that component rather than through Button.onClick.
        foreach (string b in new[] { "Background/Btn_Left", "Background/Btn_Right" })
            Ui(v, pp + b, typeof(Button), typeof(EnterToLongPress));
        foreach (string b in new[] { "Btn_RecycleBin", "Btn_RecyleText", "EnterStoryBG" })
            Ui(v, pp + b, typeof(Button));
        Ui(v, pp + "EnterStoryBG/Image", typeof(Image));
        Ui(v, pp + "EnterStoryBG/Text", typeof(Text));
        Ui(v, pp + "Line");
        string sv = pp + "Background/Scroll View_QuickPicList/";
        // Menu goes from the strip's content up two parents to find RightClickPanel. That lookup
        // holds only while Content sits under Viewport under Scroll View_QuickPicList, as built
        // here.
        Ui(v, sv + "Viewport/Content", typeof(GridLayoutGroup), typeof(QuickPicturePanel));
        Ui(v, sv + "Scrollbar Horizontal", typeof(Scrollbar));
        Ui(v, sv + "StartFlag/Img", typeof(Image));
        // StartFlagEvent on StartFlag is the press the encrypted-copy test uses to paste in front
        // of the first picture.
        Ui(v, sv + "StartFlag", typeof(StartFlagEvent));
        Ui(v, sv + "EndFlag");
        foreach (string b in new[] { "Btn_Delete", "Btn_Copy", "Btn_Shear", "Btn_Paste" })
            Ui(v, sv + "RightClickPanel/" + b, typeof(Button));
        Ui(v, sv + "RightClickPanel", typeof(QuickPictureRightClickPanel));
        // TrimEnd drops the trailing slash, so the select controller is put on the scroll view
        // itself.
        Ui(v, sv.TrimEnd('/'), typeof(QuickPictureSelectController));
        Ui(v, pp + "Cursor", typeof(Image)).gameObject.SetActive(false);
        // The bin's list, buttons and right-click Delete are found again by these same names from
        // recyleBinPanel in the bin test.
        string rb = "hintCanvas/RecycleBinPanel/";
        Ui(v, rb + "Scroll View/Viewport/Content");
        Ui(v, rb + "Btn_Close", typeof(Button));
        Ui(v, rb + "Btn_ClearAll", typeof(Button));
        Ui(v, rb + "RightClickPanel/Btn_Delete", typeof(Button));
        Ui(v, rb + "Cancel", typeof(RecycleCancel));

        LeftPanel left = C.view.leftPanel;
        left.btn_Picture = Ui(v, "mainCanvas/LeftPanel/LeftToolPanel/CameraTool/Btn_Save", typeof(Button), typeof(Image), typeof(ClickEffect)).GetComponent<Button>();
        // The four frame panels are non-public fields of LeftPanel, so they are set by reflection.
        // If one is renamed, GetField returns null and the SetValue call throws, so a rename shows
        // up here at once.
        foreach (string f in new[] { "leftFramePanel", "rightFramePanel", "twoDleftFramePanel", "twoDrightFramePanel" })
            typeof(LeftPanel).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(left, Ui(v, "mainCanvas/CameraParent/" + f, typeof(Image)).gameObject);
        left.sliderFocus = Ui(v, "mainCanvas/LeftPanel/Focus", typeof(Slider)).GetComponent<Slider>();
        left.Slider_Foreground = Ui(v, "mainCanvas/LeftPanel/Fore", typeof(Slider)).GetComponent<Slider>();
        left.toggle_FocusDepth = Ui(v, "mainCanvas/LeftPanel/Depth", typeof(Toggle)).GetComponent<Toggle>();
        // Needs a scene object named MainCamera; GameObject.Find returns null otherwise and this
        // line throws.
        left.beautify = GameObject.Find("MainCamera").GetComponent<BeautifyEffect.Beautify>();

        // The quick-picture holder and the bin's item prefabs.
        Transform h = Prefab("Prefabs/QuickPictureHolder", typeof(RectTransform), typeof(QuickPictureItem));
        Ui(h, "WaterMark");
        Ui(h, "RawImg_BG");
        Ui(h, "Bar/Img_Position");
        Ui(h, "Bar", typeof(InsertPicture));
        Ui(h, "Img_Icon/Txt_Num", typeof(Text));
        Ui(h, "Img_Icon/Editor");
        Ui(h, "Img_Icon/SelectStatusGo/Img_Top", typeof(Image));
        Ui(h, "Img_Icon/SelectStatusGo/Img_Bottom", typeof(Image));
        // Img_Icon carries every pointer handler the tests call (double click, right press, Ctrl
        // click, drag) and the QuickPicture tag; Icon() finds it by this name.
        Ui(h, "Img_Icon", typeof(Image), typeof(DoubleClikeButton), typeof(QuickPictureFlag), typeof(QuickPictureEvent), typeof(DragPicture)).gameObject.tag = "QuickPicture";
        // The bin's item prefab. Its Btn_QuickPic child is the restore button the bin test clicks.
        Ui(Prefab("Prefabs/Img_RecycleViewItem", typeof(RectTransform), typeof(Image), typeof(RecyclePictureItem), typeof(RecyclePictureFlag)), "Btn_QuickPic", typeof(Button));
    }

    /// <summary>
    /// Opens a new 3D project the way the program sets one up (a project row, the ids, the 3D page
    /// with the strip shown) and empties the strip.
    /// </summary>
    internal static long OpenProject()
    {
        Build();
        // One past the largest saved project id, so each call gets a project that no earlier test
        // has pictures in; for example, with projects 1 to 7 saved, the new one is 8.
        long id = C.mode.GetMaxProjectId() + 1;
        // The current project, scene and picture scene are global. The strip, Rows and every save
        // act on whatever project is current here.
        Constant.CURRENT_PROJECTID = id;
        Constant.CURRENT_SCENEID = 1;
        Constant.CURRENT_PICSCENE = 1;
        // Writes the project row named "quick" plus the id, for example quick8.
        C.mode.SaveDataToProject("quick" + id);
        Transform pool = C.objectPool.mParent;   // the item pool that the scene load of an opened project makes
        // Global values that the key handling and the strip read, set as they are for an opened 3D
        // project.
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
        C.view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
        C.controllerCommon.OnRecycle();
        // Two frames let the panel show and the emptied strip settle before any picture is taken.
        EngineLoop.Run(2);
        return id;
    }

    static List<DB_SigPictrureBean> Rows(long project)
    {
        // GetPictrureBean hands the list to a callback. Rows returns whatever that callback set
        // before the call returned, and null if it had not run by then. Binned rows (status 0) are
        // not in the list: after one delete, the weight test sees only statuses 1, 1 and 100.
        List<DB_SigPictrureBean> rows = null;
        C.mode.GetPictrureBean(project, list => rows = list);
        return rows;
    }

    // Quick pictures are named by the second: each new one waits for the next second, as a user would.
    static void NextSecond()
    {
        // Polls every 20 ms until the second stamp changes, so at most about one second is spent
        // and no two pictures share a stamp.
        string second = TimeStamp.GetTimeStame();
        while (TimeStamp.GetTimeStame() == second)
            System.Threading.Thread.Sleep(20);
    }

    static QuickPictureItem Shoot()
    {
        NextSecond();
        // The count taken before the key lets RunUntil wait for exactly one new item. Returning
        // Last assumes the new picture is added at the strip's end.
        int count = Strip().Length;
        Tap(KeyCode.Return);
        ProgramBoot.RunUntil(() => Strip().Length == count + 1);
        return Strip().Last();
    }

    static PointerEventData Pointer(PointerEventData.InputButton button)
    {
        // A fresh event on the current EventSystem with only the button set; handlers that read
        // position or clickCount get the defaults.
        return new PointerEventData(EventSystem.current) { button = button };
    }

    static GameObject Icon(QuickPictureItem item)
    {
        return item.transform.Find("Img_Icon").gameObject;
    }

    static void Menu(QuickPictureItem item, string button)
    {
        // A right press on the icon opens the strip's context menu for that item, and the Step
        // lets the menu show before its button is clicked.
        Icon(item).GetComponent<QuickPictureEvent>().OnPointerDown(Pointer(PointerEventData.InputButton.Right));
        EngineLoop.Step();
        // Invoke runs the button's listeners at once, so the effect of the menu choice can be
        // checked as soon as Menu returns.
        C.view.mRecyleContentTrans.parent.parent.Find("RightClickPanel/" + button).GetComponent<Button>().onClick.Invoke();
    }

    static DB_SigPictrureBean Row(QuickPictureItem item)
    {
        // Looks the row up by the id the item holds. The bin test shows this gives null once a row
        // is deleted for good.
        return C.mode.SelectSigPictureFromID(item.GetId());
    }

    static int[] Weights(params QuickPictureItem[] items)
    {
        // Weights come back in argument order, so Weights(a, copy, b, c) equal to {0,1,2,3} means
        // the rows are stored in exactly that order.
        return items.Select(i => Row(i).weight).ToArray();
    }

    static QuickPictureItem[] Strip()
    {
        // Children in sibling order, which is the order the user sees.
        return C.view.mRecyleContentTrans.Cast<Transform>().Select(t => t.GetComponent<QuickPictureItem>()).ToArray();
    }

    [Fact]
    public void ReturnKeyTakesQuickPictureWithRowFileAndThumbnail()
    {
        long project = OpenProject();
        Tap(KeyCode.Return);
        ProgramBoot.RunUntil(() => Strip().Length == 1);
        // Single also checks that the new project has exactly one row.
        DB_SigPictrureBean row = Rows(project).Single();
        // The first picture gets weight 0 and status 1, the live status; status 0 is used for
        // pictures in the bin.
        Assert.Equal(0, row.weight);
        Assert.Equal(1, row.status);
        Assert.Equal((int)EnumController.Dimension.THREE, row.dimension);
        // The scene is stored as JSON with a "data" key.
        Assert.Contains("\"data\"", row.scene_path_3d);
        Assert.True(File.Exists(Constant.CATCHPATH_CAPTURE + row.shot_path_3d));
        // Items are named with the row id at the end, which is how a strip item is matched to its
        // row.
        Assert.EndsWith("_" + row.id, Strip()[0].name);
        Assert.NotNull(Strip()[0].mIconImg.sprite);
        // GetNum is 1-based: the picture at weight 0 shows 1.
        Assert.Equal(1, Strip()[0].GetNum());
    }

    [Fact]
    public void StripCopyPastesAfterPictureCutMovesItDragReordersAndPages()
    {
        OpenProject();
        QuickPictureItem a = Shoot(), b = Shoot(), c = Shoot();
        Menu(a, "Btn_Copy");
        // The pasted copy gets a new file named by the second, so paste waits for a new second
        // after the copy.
        NextSecond();
        Menu(a, "Btn_Paste");
        // Pasting onto a puts the copy right after it, giving a, copy, b, c, and the weights are
        // renumbered 0 to 3.
        QuickPictureItem copy = Strip()[1];
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(a, copy, b, c));
        Assert.True(File.Exists(Constant.CATCHPATH_CAPTURE + Row(copy).shot_path_3d));
        Assert.Equal(Row(a).scene_path_3d, Row(copy).scene_path_3d);

        // Before the cut the strip is a, copy, b, c, so c is taken from the end and put back right
        // after a.
        Menu(c, "Btn_Shear");   // a later picture cut onto an earlier one lands after it too
        Menu(a, "Btn_Paste");
        Assert.Equal(new[] { a, c, copy, b }, Strip());
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(a, c, copy, b));

        // A drag is a begin on b's icon, the pointer entering c's Bar (its InsertPicture), then an
        // end. b lands after c, giving a, c, b, copy.
        DragPicture drag = Icon(b).GetComponent<DragPicture>();
        drag.OnBeginDrag(Pointer(PointerEventData.InputButton.Left));
        c.transform.Find("Bar").GetComponent<InsertPicture>().OnPointerEnter(Pointer(PointerEventData.InputButton.Left));
        drag.OnEndDrag(Pointer(PointerEventData.InputButton.Left));
        Assert.Equal(new[] { a, c, b, copy }, Strip());
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(a, c, b, copy));
        // Two frames let the shown numbers be redrawn as 1 to 4 in strip order.
        EngineLoop.Run(2);
        Assert.Equal(new[] { 1, 2, 3, 4 }, Strip().Select(i => i.GetNum()));

        Transform content = C.view.mRecyleContentTrans;
        float x = content.localPosition.x;
        GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
        // Btn_Right pages the strip left by one cell plus the spacing, and Btn_Left brings it
        // back. For example, with 100-wide cells and 10 spacing, content x goes from x to x - 110
        // and back to x.
        C.view.projectPanel.transform.Find("Background/Btn_Right").GetComponent<EnterToLongPress>().OnPointerDown(Pointer(PointerEventData.InputButton.Left));
        C.view.projectPanel.transform.Find("Background/Btn_Right").GetComponent<EnterToLongPress>().OnPointerUp(Pointer(PointerEventData.InputButton.Left));
        ProgramBoot.RunUntil(() => content.localPosition.x == x - grid.cellSize.x - grid.spacing.x);
        C.view.projectPanel.transform.Find("Background/Btn_Left").GetComponent<EnterToLongPress>().OnPointerDown(Pointer(PointerEventData.InputButton.Left));
        C.view.projectPanel.transform.Find("Background/Btn_Left").GetComponent<EnterToLongPress>().OnPointerUp(Pointer(PointerEventData.InputButton.Left));
        ProgramBoot.RunUntil(() => content.localPosition.x == x);
    }

    [Fact]
    public void DoubleClickOnStripPictureOpensItsScene()
    {
        OpenProject();
        // The left panel's depth-of-field parts that a scene load sets (as ProjectTests gives them).
        CameraTests.Workspace();
        Ui(C.view.leftPanel.Slider_Foreground.transform, "Text", typeof(Text));
        // Added only if absent, since Workspace or an earlier test may already have put one there.
        if (!C.view.leftPanel.presetPanelGo.GetComponent<ButtonGroup>())
            C.view.leftPanel.presetPanelGo.AddComponent<ButtonGroup>();
        Transform cam = Camera.main.transform;
        // a is taken with the camera at (1,2,3) and the other picture at (7,8,9), so the camera's
        // position after the double click shows which scene was loaded.
        cam.position = new Vector3(1, 2, 3);
        QuickPictureItem a = Shoot();
        cam.position = new Vector3(7, 8, 9);
        Shoot();
        DoubleClikeButton button = Icon(a).GetComponent<DoubleClikeButton>();
        // Two clicks in a row on a's DoubleClikeButton make the double click that loads a's scene.
        button.OnPointerClick(Pointer(PointerEventData.InputButton.Left));
        button.OnPointerClick(Pointer(PointerEventData.InputButton.Left));
        Assert.Equal(new Vector3(1, 2, 3), cam.position);
        // a is the strip's first child (index 0) and is left as the single selected item.
        Assert.Equal(0, Constant.SELECT_QUICKPIC_CHILDINDEX);
        Assert.Same(a, C.view.projectPanel.mSigSelectQItem);
        Assert.Null(C.view.projectPanel.mDobSelectQItem);   // the handler ran to its end
    }

    [Fact]
    public void StripDeleteKeyAndCtrlMultiSelectSendPicturesToTheBin()
    {
        OpenProject();
        QuickPictureItem a = Shoot(), b = Shoot(), c = Shoot(), d = Shoot();
        // The id is read while b still exists, before the delete takes it out of the strip.
        long bId = b.GetId();
        // One click selects b. Delete then moves it to the bin (status 0), and the others close up
        // to weights 0, 1, 2.
        Icon(b).GetComponent<DoubleClikeButton>().OnPointerClick(Pointer(PointerEventData.InputButton.Left));
        Tap(KeyCode.Delete);
        Assert.Equal(0, C.mode.SelectSigPictureFromID(bId).status);
        Assert.Equal(new[] { 0, 1, 2 }, Weights(a, c, d));
        Assert.Equal(new[] { a, c, d }, Strip());

        // Ctrl is held across a frame so the program sees it down while a and d are clicked, which
        // adds both to the selection.
        Input.PressKey(KeyCode.LeftControl);
        EngineLoop.Step();
        Icon(a).GetComponent<QuickPictureEvent>().OnPointerClick(Pointer(PointerEventData.InputButton.Left));
        Icon(d).GetComponent<QuickPictureEvent>().OnPointerClick(Pointer(PointerEventData.InputButton.Left));
        Input.ReleaseKey(KeyCode.LeftControl);
        EngineLoop.Step();
        long aId = a.GetId(), dId = d.GetId();
        // The menu's Delete, though opened on c, acts on the Ctrl selection a and d and leaves c.
        // c, now alone, ends at weight 0.
        Menu(c, "Btn_Delete");
        EngineLoop.Step();
        Assert.Equal(new[] { 0, 0 }, new[] { C.mode.SelectSigPictureFromID(aId).status, C.mode.SelectSigPictureFromID(dId).status });
        Assert.Equal(new[] { c }, Strip());
        Assert.Equal(0, Row(c).weight);
    }

    [Fact]
    public void RecycleBinListsRestoresDeletesForGoodAndClears()
    {
        OpenProject();
        QuickPictureItem a = Shoot(), b = Shoot(), c = Shoot(), d = Shoot();
        // The rows are read before deletion because their ids and shot paths are still needed
        // after the rows change or go.
        DB_SigPictrureBean ra = Row(a), rb = Row(b), rc = Row(c);
        foreach (QuickPictureItem item in new[] { a, b, c })
            Menu(item, "Btn_Delete");
        // After three deletes only d is left, and its weight closes up to 0.
        EngineLoop.Step();
        Assert.Equal(0, Row(d).weight);

        // Opening the bin from the strip switches the page type to TwoD and lists the three binned
        // pictures.
        C.view.projectPanel.transform.Find("Btn_RecycleBin").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Run(2);
        Transform bin = C.view.recyleBinPanel.transform;
        Transform list = bin.Find("Scroll View/Viewport/Content");
        Assert.Equal(3, list.childCount);
        Assert.Equal(EnumController.PageType.TwoD, PublicAttribute.mPageType);

        // Bin items are named project id, then _1_, then row id. Btn_QuickPic restores a: status
        // 1, weight 1 after d, and a place at the strip's end.
        list.Find(ra.project_id + "_1_" + ra.id + "/Btn_QuickPic").GetComponent<Button>().onClick.Invoke();
        DB_SigPictrureBean restored = C.mode.SelectSigPictureFromID(ra.id);
        Assert.Equal(1, restored.status);
        Assert.Equal(1, restored.weight);
        Assert.Equal(ra.id, Strip().Last().GetId());

        // A right press on b followed by the bin's Delete removes b's row and its shot file for
        // good.
        list.Find(rb.project_id + "_1_" + rb.id).GetComponent<RecyclePictureItem>().OnPointerDown(Pointer(PointerEventData.InputButton.Right));
        bin.Find("RightClickPanel/Btn_Delete").GetComponent<Button>().onClick.Invoke();
        Assert.Null(C.mode.SelectSigPictureFromID(rb.id));
        Assert.False(File.Exists(Constant.CATCHPATH_CAPTURE + rb.shot_path_3d));

        // Clear all removes every binned row (here only c) and its file, while the restored a is
        // kept.
        bin.Find("Btn_ClearAll").GetComponent<Button>().onClick.Invoke();
        Assert.Null(C.mode.SelectSigPictureFromID(rc.id));
        Assert.False(File.Exists(Constant.CATCHPATH_CAPTURE + rc.shot_path_3d));
        Assert.NotNull(C.mode.SelectSigPictureFromID(ra.id));
        EngineLoop.Step();
        Assert.Equal(1, list.childCount);   // the restored one, hidden

        // Closing the bin that was opened from the 3D page puts the page back to ThreeD.
        bin.Find("Btn_Close").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(EnumController.PageType.ThreeD, PublicAttribute.mPageType);
    }

    [Fact]
    public void NextWeightSkipsDeletedAndPlaceholderRows()
    {
        long project = OpenProject();
        // SaveDefaultSigPictureDB adds a row of status 100 before any picture. It does not count
        // when weights are handed out, since a and b still get 0 and 1.
        C.mode.SaveDefaultSigPictureDB(null);
        QuickPictureItem a = Shoot(), b = Shoot();
        Assert.Equal(new[] { 0, 1 }, Weights(a, b));
        long bId = b.GetId();
        Menu(b, "Btn_Delete");
        EngineLoop.Step();
        QuickPictureItem c = Shoot();
        // c takes weight 1 even though the binned b keeps its weight 1, so only live pictures
        // count for the next weight.
        Assert.Equal(1, Row(c).weight);
        Assert.Equal(new[] { 0, 1 }, new[] { C.mode.SelectSigPictureFromID(bId).status, C.mode.SelectSigPictureFromID(bId).weight });
        // The list holds a, c and the status-100 row; the binned b is not in it.
        Assert.Equal(new[] { 1, 1, 100 }, Rows(project).Select(r => r.status).OrderBy(x => x));
    }

    [Fact]
    public void EncryptedQuickPictureIsTdsReadBackEqualAndItsCopyStaysTds()
    {
        OpenProject();
        // A global flag; the finally block puts it back because StartTests and the other tests
        // expect it false.
        PublicAttribute.isShotAES = true;
        try
        {
            QuickPictureItem a = Shoot();
            string shot = Constant.CATCHPATH_CAPTURE + Row(a).shot_path_3d;
            // With the flag on, the shot is written with the .tds extension.
            Assert.EndsWith(".tds", shot);
            Texture2D read = new Texture2D(2, 2);
            // ShotPictureAESDncrypt gives back image bytes, and LoadImage replaces the 2x2 size
            // with the decoded image's size, which must match the icon's texture.
            read.LoadImage(QuickPictureAes.ShotPictureAESDncrypt(shot));
            Assert.Equal(a.mIconImg.sprite.texture.width, read.width);
            Assert.Equal(a.mIconImg.sprite.texture.height, read.height);

            Menu(a, "Btn_Copy");
            // A press on StartFlag marks the place before the first picture, so the paste goes to
            // the front: top gets weight 0 and a gets weight 1.
            C.view.mRecyleContentTrans.parent.parent.Find("StartFlag").GetComponent<StartFlagEvent>().OnPointerDown(Pointer(PointerEventData.InputButton.Left));
            NextSecond();
            C.view.mRecyleContentTrans.parent.parent.Find("RightClickPanel/Btn_Paste").GetComponent<Button>().onClick.Invoke();
            QuickPictureItem top = Strip()[0];
            Assert.EndsWith(".tds", Row(top).shot_path_3d);
            // The copy's bytes equal the original's, so the encrypted file is copied as it is and
            // keeps .tds.
            Assert.Equal(File.ReadAllBytes(shot), File.ReadAllBytes(Constant.CATCHPATH_CAPTURE + Row(top).shot_path_3d));
            Assert.Equal(new[] { 0, 1 }, Weights(top, a));
        }
        finally
        {
            PublicAttribute.isShotAES = false;
        }
    }

    [Fact]
    public void RecycleBinOpenedFromStoryboardPageLeavesThatPage()
    {
        OpenProject();
        // The bin is opened while the page is already TwoD, as it is from the storyboard. Hiding
        // the bin must then leave TwoD, unlike the strip case, which returns to ThreeD.
        PublicAttribute.mPageType = EnumController.PageType.TwoD;
        C.view.ShowUIPanel(EnumController.UIPanelType.RecycleBinPanel);
        C.view.HideUIPanel(EnumController.UIPanelType.RecycleBinPanel);
        Assert.Equal(EnumController.PageType.TwoD, PublicAttribute.mPageType);
        // Put back for the tests that follow, which run on the 3D page.
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
    }
}
