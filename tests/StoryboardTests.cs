/*
 * Drives the storyboard page of a 3D project through the running program. It covers the row grid
 * and the shooting grid built from a project's picture rows; their text, shot numbers and
 * amplitude; copy, cut, paste, delete and drag reordering; undo and the text count; bin restore
 * and import; marks on the editor; and the double click back to a shot's scene. Build adds the
 * page parts once, after the strip's. OpenProject(n) makes a project of n pictures, OpenStoryboard
 * clicks the strip's edit button and waits for the grid, and Back returns to 3D, which is when the
 * page saves. Dispose puts the page back on storyboard mode after every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

[Collection("program")]
public class StoryboardTests : IDisposable
{
    static bool built;
    static ControllerManager C { get { return ControllerManager.Instance; } }
    /// <summary>
    /// The root of every Find path on the storyboard page.
    /// </summary>
    static Transform Panel { get { return C.view.storyBoardPanel.transform; } }

    // Scenes and prefabs are not written: the storyboard panel gets the named children and components
    // its Awake/InitViews/InitListener look up, and the storyboard row and the three shooting-grid
    // prefabs get the children that StoryBoardCommon, EleStroyItemDrag and ShootStoryItem ask for.
    // The strip (ProjectPanel) is given its parts by the quick-picture tests' own builder, so the
    // one panel is built once however the tests are ordered.
    internal static void Build()
    {
        if (built)
            return;
        built = true;
        // The strip's parts come first, because the storyboard is entered through the strip's
        // EnterStoryBG button.
        QuickPictureTests.Build();
        Transform p = Panel;
        // An inactive holder for the row, shot and mark templates, so the templates are not active
        // in the scene themselves; the grids and the editor hold copies of them.
        GameObject prefabs = new GameObject("storyPrefabs");
        prefabs.SetActive(false);
        Ui(p, "StoryPanelBG/StoryPanel/Panel/Panel", typeof(ScrollRect), typeof(UIDragPanel));
        Ui(p, "StoryPanelBG/StoryPanel/Panel/DragItemStoryAltas");
        Ui(p, "RollPanel");
        Ui(p, "mShootRoll");
        Ui(p, "InsertGo", typeof(Image));
        // Copy, Shear, Paste and Delete each exist in three places: the grid's right-click menu,
        // the shooting grid's right-click menu and the function bar. Menu clicks the first set.
        foreach (string b in new[] { "Copy", "Shear", "Paste", "Delete" })
        {
            Ui(p, "StoryPanelBG/StoryPanel/RightClickStoryAltasPanel/RightGridPanel/" + b, typeof(Button));
            Ui(p, "StoryShotBg/RightShootClickPanel/RightShootPanel/" + b, typeof(Button));
            Ui(p, "StoryShotBg/Function/" + b, typeof(Button));
        }
        foreach (string b in new[] { "ShotRecycleBtn", "ShootUp", "ShootDown" })
            Ui(p, "StoryShotBg/Function/" + b, typeof(Button));
        // Both back buttons and the storyboard mode button get an Image and a Text child each.
        foreach (string b in new[] { "StoryPanelBG/BackTo3D", "StoryShotBg/BackTo3D", "TopPanel/Mode/StoryMode" })
        {
            Ui(p, b, typeof(Button));
            Ui(p, b + "/Image", typeof(Image));
            Ui(p, b + "/Text", typeof(Text));
        }
        Ui(p, "TopPanel/Mode/ShootMode/Image", typeof(Image));
        Ui(p, "TopPanel/Mode/ShootMode/Text", typeof(Text));
        Ui(p, "StoryShotBg/ImportPic", typeof(Button));
        Ui(p, "StoryPanelBG/ImportPic", typeof(Button));
        Ui(p, "EdiotrPanelBG/StoryEditor/Left", typeof(Button));
        Ui(p, "EdiotrPanelBG/StoryEditor/Right", typeof(Button));
        Ui(p, "EdiotrPanelBG/StoryEditor/EditorWaterMark");
        Ui(p, "EdiotrPanelBG/ExportBtn", typeof(Button), typeof(Image));
        Ui(p, "EdiotrPanelBG/ExportBtn/OpenLock", typeof(Button));
        Ui(p, "TopPanel/Recycle", typeof(Button));
        Ui(p, "TopPanel/Layout");
        // One button per shooting ratio, pressed by these paths through Click.
        foreach (string b in new[] { "TypeThreeTwo", "TypeFourThree", "TypeFiveFour" })
        {
            Ui(p, "TopPanel/Mode/ShootType/" + b, typeof(Button), typeof(ShootTypeEnter));
            Ui(p, "TopPanel/Mode/ShootType/" + b + "/Image", typeof(Image));
            Ui(p, "TopPanel/Mode/ShootType/" + b + "/Text", typeof(Text));
        }
        // The mark colour buttons; the mark test presses red.
        foreach (string b in new[] { "white", "dark", "red", "blue", "yellow" })
        {
            Ui(p, "NewMarkPanel/MarkColor/" + b, typeof(Button), typeof(MarkEnterShow));
            Ui(p, "NewMarkPanel/MarkColor/" + b + "/Image", typeof(Image));
        }
        Ui(p, "StoryShotBg/ShotDescribe/InputBox/Mirror/Text", typeof(Text));
        // The shot editor's action, dialogue and time fields.
        foreach (string b in new[] { "ActionInPut", "ShootDialogue", "ShootTime" })
            Ui(p, "StoryShotBg/ShotDescribe/InputBox/" + b, typeof(Image), typeof(InputField));
        Ui(p, "StoryShotBg/ShotPanel/Scrollbar Vertical", typeof(Scrollbar));
        Ui(p, "StoryPanelBG/StoryPanel/StoryScrollbar Vertical", typeof(Scrollbar));
        foreach (string b in new[] { "StoryUp", "StoryDown" })
            Ui(p, "StoryPanelBG/StoryUpDownPage/" + b, typeof(Button), typeof(EnterToLongPress));
        // The editor image's material (InitViews sets its filter values) and the left panel's frame
        // preset group that InitScenceView resets on every page switch.
        C.view.mStoryEdior.material = new Material((Shader)null);
        C.view.leftPanel.presetPanelGo = Ui(C.view.transform, "mainCanvas/LeftPanel/LeftToolPanel/CameraTool/focus", typeof(ButtonGroup)).gameObject;
        // The filter type buttons carry their presets and outline parts, which saving and loading a
        // shot's filter state (on copy, delete and selecting a row) read.
        foreach (Button b in C.view.filterTypePanel.btnTypeList)
        {
            Ui(b.transform, "Image");
            Ui(b.transform, "Name");
            Ui(b.transform, "NameClick");
            Ui(b.transform.parent, b.name, typeof(FilterParameterInit), typeof(FilterOutLine));
        }
        // Added only if the panel has none yet.
        if (!C.view.newFilterPanel.parameterPanel)
            C.view.newFilterPanel.parameterPanel = Ui(C.view.newFilterPanel.transform, "ParameterPanel");
        // Rows are 800 by 100 with 10 between, so row n starts 110 times n below the top; for
        // example, the fourth row starts at 330.
        GridLayoutGroup rows = C.view.storyGridPanel.gameObject.AddComponent<GridLayoutGroup>();
        rows.cellSize = new Vector2(800, 100);
        rows.spacing = new Vector2(0, 10);
        C.view.mStoryEdior.tag = "StoryEditor";
        // A mark of the palette (dragged onto the editor, 100x60) and the mark prefab both copies are made from.
        Ui(p, "MarkPanel/Item_1", typeof(Image), typeof(ElementMarkInit)).GetComponent<Image>().sprite = Resources.Load<Sprite>("_sw/white/white_1");
        ElementMarkInit palette = p.Find("MarkPanel/Item_1").GetComponent<ElementMarkInit>();
        // The load path and the 100x60 size are what a dropped mark starts from. The mark test's
        // corner drag grows these to 120x72.
        palette.mImgLoadPath = "_sw/white/white_1";
        palette.Width = 100;
        palette.Height = 60;
        // Its frame carries the handles: a corner that resizes and one that turns the mark.
        Transform mark = Ui(prefabs.transform, "DragMarkItem", typeof(Image), typeof(MarkInitEnum));
        Ui(mark, "Frame", typeof(Image));
        // The corner handle is set to Right, the handle the mark test drags.
        Ui(mark, "Frame/Right", typeof(Image), typeof(eleScale)).GetComponent<eleScale>().m_ScaleMarkDelta = EnumController.ScaleMarkDelta.Right;
        Ui(mark, "Frame/Rotate", typeof(Image), typeof(eleRotate));
        // Registered under this path so that loading "_sw/DragMarkItem" yields this template.
        Resources.Register("_sw/DragMarkItem", mark.gameObject);
        // The shooting grid's layout, whose constraintCount the ratio test reads as 3, 4 or 5.
        C.view.mStoryShootContent.gameObject.AddComponent<GridLayoutGroup>();

        // The storyboard row: number column (drag, picture, shot number, amplitude) and the text fields.
        Transform row = Ui(prefabs.transform, "StoryAltasItem", typeof(StoryAltasItemFlag));
        row.tag = "StoryAltasLine";
        Ui(row, "MirrorNumber/GameObject/IsVip");
        // The picture carries the SpriteObj tag, by which the tests find a row's picture, and the
        // double click handler.
        Ui(row, "MirrorNumber/GameObject/Picture", typeof(Image), typeof(DoubleClikeButton), typeof(elementStorySelcted)).tag = "SpriteObj";
        Ui(row, "MirrorNumber/MirrorText", typeof(Image), typeof(InputField));
        Ui(row, "MirrorNumber/Amplitude/AmplitudeChoose", typeof(Button));
        Ui(row, "MirrorNumber/Amplitude/AmplitudeContent", typeof(Text));
        Ui(row, "MirrorNumber/DivisionLineDown/Line");
        Ui(row, "MirrorNumber/CopyShearLine");
        foreach (string b in new[] { "GetAmplitude", "DownAmplitude", "NullAmplitude" })
            Ui(row, "MirrorNumber/AmplitudePanel/" + b, typeof(Button));
        // The number column handles the row drag and the right click that Menu sends.
        Ui(row, "MirrorNumber", typeof(Image), typeof(EleStroyItemDrag), typeof(RightClick));
        foreach (string f in new[] { "Content", "Dialogue", "Time" })
            Ui(row, "MirrorNumber/" + f, typeof(Image), typeof(InputField), typeof(RightClick));
        Resources.Register("_sw/StoryAltasItem", row.gameObject);
        // The shooting-grid item, one per ratio (3:2, 4:3, 5:4).
        foreach (string n in new[] { "StoryShotItem", "StoryShotItemSec", "StoryShotItemThd" })
        {
            Transform shot = Ui(prefabs.transform, n);
            Ui(shot, "IsVip");
            Ui(shot, n + "Marker");   // tells the test which prefab an item came from
            Ui(shot, "ClickState");
            Ui(shot, "InserFrontPos", typeof(Image));
            Ui(shot, "MirrorNumber", typeof(Image), typeof(InputField));
            Ui(shot, "Amplitude/AmplitudeChoose", typeof(Button));
            Ui(shot, "Amplitude/AmplitudeContent", typeof(Text));
            foreach (string b in new[] { "GetAmplitude", "DownAmplitude", "NullAmplitude" })
                Ui(shot, "AmplitudePanel/" + b, typeof(Button));
            Ui(shot, "InsertPos/InsertFlag");
            Ui(shot, "InsertPos", typeof(Image), typeof(ShootInsertPicture));
            Ui(shot, "InserFrontPos/InsertFlag");
            Ui(shot, "InserFrontPos", typeof(ShootFrontInsetPicture));
            // ShootSpriteObj tags the shot picture the way SpriteObj tags the row picture. The
            // picture also carries the drag that DragShot uses and the click that Pick uses.
            Ui(shot, "Picture", typeof(Image), typeof(DoubleClikeButton), typeof(ShootStoryItem), typeof(ShootDragPicture)).tag = "ShootSpriteObj";
            Resources.Register("_sw/StoryShotItem/" + n, shot.gameObject);
        }
    }

    /// <summary>
    /// A new 3D project with the given number of pictures, made through the program's own steps
    /// (project row, SaveSigPictureDB's sigPicture rows; the capture the camera would write is a
    /// small image of the test's), the strip shown as after opening it.
    /// </summary>
    static long[] OpenProject(int pictures)
    {
        Build();
        // A storyboard left open by an earlier step is closed first, so the new project starts on
        // the 3D page.
        if (Panel.gameObject.activeSelf)
            Back();
        long id = QuickPictureTests.OpenProject();
        var ids = new List<long>();
        // SaveSigPictureDB makes each picture row and hands it to the callback, which writes a
        // 16x9 JPEG at the row's shot path and keeps the id. The ids come out in creation order,
        // which is the grid's order.
        for (int i = 0; i < pictures; i++)
            C.mode.SaveSigPictureDB(bean =>
            {
                Texture2D shot = new Texture2D(16, 9);
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(Constant.CATCHPATH_CAPTURE);
                File.WriteAllBytes(Constant.CATCHPATH_CAPTURE + bean.shot_path_3d, shot.EncodeToJPG());
                ids.Add(bean.id);
            });
        return ids.ToArray();
    }

    static List<DB_SigPictrureBean> Rows(long project)
    {
        List<DB_SigPictrureBean> rows = null;
        C.mode.GetPictrureBean(project, list => rows = list);
        return rows;
    }

    static DB_SigPictrureBean Row(long id)
    {
        return C.mode.SelectSigPictureFromID(id);
    }

    /// <summary>
    /// The user's click on "edit storyboard" in the strip: the storyboard page opens on the grid.
    /// </summary>
    static void OpenStoryboard(params long[] ids)
    {
        C.view.projectPanel.transform.Find("EnterStoryBG").GetComponent<Button>().onClick.Invoke();
        // Waits until the grid's rows are named by the given ids, in order, and the export button
        // is assigned, then lets the page settle. A row's name is its picture id.
        ProgramBoot.RunUntil(() => Names(Grid()).SequenceEqual(ids.Select(i => i.ToString())) && C.view.storyBoardPanel.mExportBtn != null);
        ProgramBoot.Settle();
    }

    static Transform[] Grid()
    {
        return C.view.storyGridPanel.Cast<Transform>().ToArray();
    }

    static Transform[] Shots()
    {
        return C.view.mStoryShootContent.Cast<Transform>().ToArray();
    }

    static string[] Names(Transform[] items)
    {
        return items.Select(t => t.name).ToArray();
    }

    static InputField Field(Transform row, string name)
    {
        // GetTransForm finds the part by name within the row, so this one helper reaches
        // MirrorText, Content, Dialogue and Time.
        return C.controllerCommon.GetTransForm(row, name).GetComponent<InputField>();
    }

    static int[] Weights(IEnumerable<Transform> items)
    {
        // Each item's name is parsed as its row id, so this reads the weights in grid order;
        // {0,1,2} means the stored order matches what is shown.
        return items.Select(t => Row(long.Parse(t.name)).weight).ToArray();
    }

    // Each test leaves the 3D page, on the storyboard mode, however it ended: a page left in the
    // shooting grid opens on it again, so it is switched back first.
    public void Dispose()
    {
        // A page left in shooting mode reopens on the shooting grid, so it is opened once more,
        // letting the mode button switch it back.
        if (!Panel.gameObject.activeSelf && PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            C.view.projectPanel.transform.Find("EnterStoryBG").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Run(2);
        // Back to storyboard mode, since the next OpenStoryboard waits on the row grid's names.
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            Click("TopPanel/Mode/StoryMode");
        if (Panel.gameObject.activeSelf)
            Back();
    }

    [Fact]
    public void EditStoryboardOpensGridFromDatabaseAndBackTo3D()
    {
        long[] ids = OpenProject(3);
        OpenStoryboard(ids);
        Assert.Equal(EnumController.PageType.TwoD, PublicAttribute.mPageType);
        Assert.True(Panel.gameObject.activeSelf);
        Assert.Equal(ids.Select(i => i.ToString()), Names(Grid()));
        // Empty shot numbers show the automatic number, 1 to 3 by position.
        Assert.Equal(new[] { "1", "2", "3" }, Grid().Select(r => Field(r, "MirrorText").text));
        Assert.NotNull(C.controllerCommon.GetTransformByTag(Grid()[0], "SpriteObj").GetComponent<Image>().sprite);

        Field(Grid()[1], "Content").text = "a car comes";
        // Going back to 3D saves the page, so the typed Content lands in the row's movement.
        Panel.Find("StoryPanelBG/BackTo3D").GetComponent<Button>().onClick.Invoke();
        Assert.False(Panel.gameObject.activeSelf);
        Assert.Equal(EnumController.PageType.ThreeD, PublicAttribute.mPageType);
        Assert.Equal("a car comes", Row(ids[1]).movement);
    }

    // The tree and the strip come from the project's own open step (LoadProjectData, SigPictureLoad)
    // for a project of one scene; the project tests' builder gives the tree its scene-held parts.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void APictureSelectedInTheStripIsFocusedWhenTheStoryboardOpens(bool shooting)
    {
        ProjectTests.Workspace();
        long[] ids = OpenProject(3);
        // The project is given one scene, numbered 1, and reloaded the way opening a project does,
        // which fills the strip with its three pictures.
        DB_ProjectBean project = C.mode.GetDataToProject(Constant.CURRENT_PROJECTID);
        project.scene_name = JsonUtils.GetSceneJson(new List<SceneBean> { new SceneBean("场景1", 1) });
        C.mode.UpdateDataToProjectTable(project);
        C.mode.LoadProjectData(project.id);
        C.mode.SigPictureLoad(project.id, 1);
        ProgramBoot.RunUntil(() => C.view.mRecyleContentTrans.childCount == 3);
        if (shooting)   // the page opens again on the grid it was left on
        {
            OpenStoryboard(ids);
            Click("TopPanel/Mode/ShootMode");
            Back();
        }
        QuickPictureItem third = C.view.mRecyleContentTrans.Cast<Transform>().Select(t => t.GetComponent<QuickPictureItem>()).Single(q => q.GetId() == ids[2]);
        // clickCount 1 is a single click, which selects the third picture in the strip.
        third.mDoubleButton.OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = 1 });
        C.view.projectPanel.transform.Find("EnterStoryBG").GetComponent<Button>().onClick.Invoke();
        // On open, the item with that id becomes the selection in whichever grid the page opened
        // on, its picture becomes the selected object, and the strip's own selection is cleared.
        Transform item = (shooting ? Shots() : Grid()).First(t => t.name == ids[2].ToString());
        Assert.Equal(item.gameObject, StoryBoardPanel.NowSelectGameObj);
        Assert.Equal(C.controllerCommon.GetTransformByTag(item, shooting ? "ShootSpriteObj" : "SpriteObj").gameObject, C.view.storyBoardPanel.m_SelectGameObj);
        Assert.Null(C.view.projectPanel.mSigSelectQItem);
        EngineLoop.Run(15);
    }

    static void Back()
    {
        Panel.Find("StoryPanelBG/BackTo3D").GetComponent<Button>().onClick.Invoke();
        // Two frames let the page switch finish.
        EngineLoop.Run(2);
    }

    static PointerEventData Pointer(PointerEventData.InputButton button)
    {
        return new PointerEventData(EventSystem.current) { button = button };
    }

    static PointerEventData At(Vector2 position)
    {
        // A left button event at a screen position, for the drags and drops that read where the
        // pointer is.
        return new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, position = position };
    }

    // A right click on a row's number column (or a text field), then a button of the menu it opens.
    static void Menu(Transform row, string button, string part = "MirrorNumber")
    {
        C.controllerCommon.GetTransForm(row, part).GetComponent<RightClick>().OnPointerClick(Pointer(PointerEventData.InputButton.Right));
        Panel.Find("StoryPanelBG/StoryPanel/RightClickStoryAltasPanel/RightGridPanel/" + button).GetComponent<Button>().onClick.Invoke();
        // One step lets the change show in the grid.
        EngineLoop.Step();
    }

    static void NextSecond()
    {
        string second = TimeStamp.GetTimeStame();
        while (TimeStamp.GetTimeStame() == second)
            System.Threading.Thread.Sleep(20);
    }

    [Fact]
    public void ShotTextAndNumberAreSavedAndAnEmptiedNumberGoesBackToAutomatic()
    {
        long[] ids = OpenProject(3);
        OpenStoryboard(ids);
        Field(Grid()[1], "Content").text = "pan left";
        Field(Grid()[1], "Dialogue").text = "hello";
        Field(Grid()[1], "Time").text = "3s";
        // A typed number other than the automatic one is kept, so "7A" is saved.
        Field(Grid()[1], "MirrorText").text = "7A";
        // Typing "3" on the third row, its own automatic number, saves nothing: mirrorText stays
        // empty.
        Field(Grid()[2], "MirrorText").text = "3";
        Back();
        DB_SigPictrureBean b = Row(ids[1]);
        Assert.Equal(new[] { "pan left", "hello", "3s", "7A" }, new[] { b.movement, b.dialogue, b.time, b.mirrorText });
        Assert.True(string.IsNullOrEmpty(Row(ids[2]).mirrorText));

        OpenStoryboard(ids);
        Assert.Equal(new[] { "1", "7A", "3" }, Grid().Select(r => Field(r, "MirrorText").text));
        // Emptying the number saves it empty, and the row shows its automatic 2 again.
        Field(Grid()[1], "MirrorText").text = "";
        Back();
        Assert.True(string.IsNullOrEmpty(Row(ids[1]).mirrorText));
        OpenStoryboard(ids);
        Assert.Equal(new[] { "1", "2", "3" }, Grid().Select(r => Field(r, "MirrorText").text));
        Back();
    }

    // At quit the engine sends OnApplicationQuit to the scene's components (Application.Quit,
    // which would end the shared program, is not called): the Controller's QuitStoryBoard saves the open storyboard.
    [Fact]
    public void QuitSavesTheOpenStoryboard()
    {
        long[] ids = OpenProject(2);
        OpenStoryboard(ids);
        Field(Grid()[1], "Content").text = "fade out";
        // The handler is called directly while the page is still open; the Back after it closes
        // the page.
        C.GetComponent<QuitStoryBoard>().OnApplicationQuit();
        Assert.Equal("fade out", Row(ids[1]).movement);
        Back();
    }

    [Fact]
    public void StoryboardCopyPastesAfterTargetWithCopiedFileAndCutMovesRow()
    {
        long[] ids = OpenProject(4);
        OpenStoryboard(ids);
        Field(Grid()[0], "Content").text = "first";
        // The copy's file is named by the second, so the test waits for a new one.
        NextSecond();
        Menu(Grid()[0], "Copy");
        // Pasting onto the second row puts the copy third: ids0, ids1, copy, ids2, ids3, with
        // weights 0 to 4.
        Menu(Grid()[1], "Paste");
        Transform copy = Grid()[2];
        long copyId = long.Parse(copy.name);
        Assert.DoesNotContain(copyId, ids);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Weights(Grid()));
        Assert.Equal("first", Field(copy, "Content").text);
        // The copy gets its own file path holding the same bytes.
        Assert.NotEqual(Row(ids[0]).shot_path_3d, Row(copyId).shot_path_3d);
        Assert.Equal(File.ReadAllBytes(Constant.CATCHPATH_CAPTURE + Row(ids[0]).shot_path_3d), File.ReadAllBytes(Constant.CATCHPATH_CAPTURE + Row(copyId).shot_path_3d));

        // cut the last and paste after the first; cut the first and paste after the last
        Menu(Grid()[4], "Shear");
        // The last row, ids3, is cut and pasted after ids0, giving ids0, ids3, ids1, copy, ids2.
        Menu(Grid()[0], "Paste");
        Assert.Equal(new[] { ids[0], ids[3], ids[1], copyId, ids[2] }.Select(i => i.ToString()), Names(Grid()));
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Weights(Grid()));
        // Then ids0 is cut and pasted after ids2, now last, giving ids3, ids1, copy, ids2, ids0.
        Menu(Grid()[0], "Shear");
        Menu(Grid()[4], "Paste");
        Assert.Equal(new[] { ids[3], ids[1], copyId, ids[2], ids[0] }.Select(i => i.ToString()), Names(Grid()));
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Weights(Grid()));
        Back();
        // The copy's Content text is saved with it on Back.
        Assert.Equal("first", Row(copyId).movement);
    }

    [Fact]
    public void StoryboardDeleteSendsRowToBinAndCloseUpWeights()
    {
        long[] ids = OpenProject(3);
        OpenStoryboard(ids);
        Menu(Grid()[0], "Delete");
        // The deleted row goes to the bin (status 0), and the two left close up to weights 0 and
        // 1.
        Assert.Equal(0, Row(ids[0]).status);
        Assert.Equal(new[] { ids[1], ids[2] }.Select(i => i.ToString()), Names(Grid()));
        Assert.Equal(new[] { 0, 1 }, Weights(Grid()));
        Back();
    }

    static void Click(string button)
    {
        Panel.Find(button).GetComponent<Button>().onClick.Invoke();
        // Instantiated copies are named with "(Clone)" until the page renames them to ids, so this
        // waits for the first shot to be renamed, or for an empty grid.
        ProgramBoot.RunUntil(() => C.view.mStoryShootContent.childCount == 0 || !Shots()[0].name.Contains("Clone"));
        ProgramBoot.Settle();
    }

    [Fact]
    public void ShootingModeAndEachRatioTakeTheirPrefabAndLayoutThenBackToStoryboard()
    {
        long[] ids = OpenProject(2);
        OpenStoryboard(ids);
        Click("TopPanel/Mode/ShootMode");
        Assert.Equal(EnumController.StoryBoardType.Shooting, PublicAttribute.storyBoardType);
        Assert.Equal(ids.Select(i => i.ToString()), Names(Shots()));
        Assert.NotNull(Shots()[0].Find("StoryShotItemMarker"));
        Assert.Equal("1", Shots()[0].Find("MirrorNumber").GetComponent<InputField>().text);
        GridLayoutGroup grid = C.view.mStoryShootContent.GetComponent<GridLayoutGroup>();
        // Each entry gives a ratio's button, the prefab whose marker its shots carry, and the
        // grid's column count. The last entry returns to 3:2.
        foreach (var r in new[] { Tuple.Create("TypeFourThree", "StoryShotItemSec", 4), Tuple.Create("TypeFiveFour", "StoryShotItemThd", 5), Tuple.Create("TypeThreeTwo", "StoryShotItem", 3) })
        {
            Click("TopPanel/Mode/ShootType/" + r.Item1);
            Assert.Equal(ids.Select(i => i.ToString()), Names(Shots()));
            Assert.NotNull(Shots()[1].Find(r.Item2 + "Marker"));
            Assert.Equal(r.Item3, grid.constraintCount);
        }
        // Ending on ThreeTwo leaves the global shoot type set to ThreeTwo.
        Assert.Equal(EnumController.mShootType.ThreeTwo, PublicAttribute.mShootType);
        Click("TopPanel/Mode/StoryMode");
        Assert.Equal(EnumController.StoryBoardType.StoryBoard, PublicAttribute.storyBoardType);
        Assert.Equal(ids.Select(i => i.ToString()), Names(Grid()));
        Back();
    }

    static void Pick(Transform shot)
    {
        GameObject picture = shot.Find("Picture").gameObject;
        // The picture is made the selected object before the click, as a mouse press would do.
        // clickCount 1 picks the shot into the editor.
        EventSystem.current.SetSelectedGameObject(picture);
        picture.GetComponent<DoubleClikeButton>().OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = 1 });
    }

    [Fact]
    public void ShootingGridEditsAShotInTheEditorAndSavesItWhenAnotherIsPicked()
    {
        long[] ids = OpenProject(3);
        OpenStoryboard(ids);
        Click("TopPanel/Mode/ShootMode");
        StoryBoardPanel sb = C.view.storyBoardPanel;
        // Shot 1 is edited in the editor and in its number field. Picking shot 2 saves shot 1's
        // row and loads shot 2 into the editor.
        Pick(Shots()[1]);
        sb.mShootActionInput.text = "zoom in";
        sb.mShootDialogue.text = "go";
        sb.mShootTime.text = "2s";
        Shots()[1].Find("MirrorNumber").GetComponent<InputField>().text = "4B";
        Pick(Shots()[2]);
        DB_SigPictrureBean b = Row(ids[1]);
        Assert.Equal(new[] { "zoom in", "go", "2s", "4B" }, new[] { b.movement, b.dialogue, b.time, b.mirrorText });
        // Shot 2 shows its automatic number 3 and an empty action text.
        Assert.Equal("3", sb.mShootMirrorText.text);
        Assert.Equal("", sb.mShootActionInput.text ?? "");

        // Both numbers are then cleared, and switching to StoryMode saves them empty, so the grid
        // shows 1, 2, 3 again.
        Shots()[2].Find("MirrorNumber").GetComponent<InputField>().text = "";
        Pick(Shots()[1]);
        Assert.Equal("4B", sb.mShootMirrorText.text);
        Shots()[1].Find("MirrorNumber").GetComponent<InputField>().text = "";
        Click("TopPanel/Mode/StoryMode");
        Assert.True(string.IsNullOrEmpty(Row(ids[1]).mirrorText));
        Assert.True(string.IsNullOrEmpty(Row(ids[2]).mirrorText));
        Assert.Equal(new[] { "1", "2", "3" }, Grid().Select(r => Field(r, "MirrorText").text));
        Back();
    }

    // The user clicks into a field (the event system selects it on the mouse press) and types.
    static void Type(InputField field, string text)
    {
        EventSystem.current.SetSelectedGameObject(field.gameObject);
        Tap(KeyCode.Mouse0);
        field.text = text;
        // Each edit is followed by one frame before the next key is pressed.
        EngineLoop.Step();
    }

    [Fact]
    public void CtrlZUndoesTwoEditsBackToTheOpenedStoryboard()
    {
        long[] ids = OpenProject(2);
        OpenStoryboard(ids);
        Type(Field(Grid()[0], "Content"), "rain");
        Type(Field(Grid()[1], "Time"), "4s");
        // The first Ctrl+Z undoes the later edit (Time) and the second the earlier one (Content),
        // back to the opened state. Back then saves the empty text.
        Tap(KeyCode.LeftControl, KeyCode.Z);
        Assert.Equal(new[] { "rain", "" }, new[] { Field(Grid()[0], "Content").text, Field(Grid()[1], "Time").text });
        Tap(KeyCode.LeftControl, KeyCode.Z);
        Assert.Equal(new[] { "", "" }, new[] { Field(Grid()[0], "Content").text, Field(Grid()[1], "Time").text });
        Back();
        Assert.Equal("", Row(ids[0]).movement);
    }

    [Fact]
    public void XKeyCountsTheStoryboardText()
    {
        long[] ids = OpenProject(2);
        OpenStoryboard(ids);
        Field(Grid()[0], "Content").text = "abc";
        Field(Grid()[1], "Content").text = "de";
        Field(Grid()[1], "Dialogue").text = "hi";
        // X counts characters of each kind over all rows: Content 3 + 2 = 5, Dialogue 2, Time 0.
        Tap(KeyCode.X);
        Assert.Equal(new[] { 5, 2, 0 }, new[] { PublicAttribute.Content, PublicAttribute.Dialogue, PublicAttribute.Time });
        Back();
    }

    [Fact]
    public void BinPictureAndImportedPictureAreAddedToTheStoryboardEnd()
    {
        long[] ids = OpenProject(3);
        OpenStoryboard(ids);
        Menu(Grid()[0], "Delete");
        // The page's own bin button opens the bin over the storyboard.
        Panel.Find("TopPanel/Recycle").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Run(2);
        Transform list = C.view.recyleBinPanel.transform.Find("Scroll View/Viewport/Content");
        // Only one bin item is active, the one just deleted. Restoring it adds it to the grid's
        // end with weight 2 and automatic number 3.
        list.Cast<Transform>().Single(t => t.gameObject.activeSelf).Find("Btn_QuickPic").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Run(2);
        Assert.Equal(new[] { ids[1], ids[2], ids[0] }.Select(i => i.ToString()), Names(Grid()));
        Assert.Equal(new[] { 0, 1, 2 }, Weights(Grid()));
        Assert.Equal(1, Row(ids[0]).status);
        Assert.Equal("3", Field(Grid()[2], "MirrorText").text);

        // The 2D picture panel's save, past its screen capture: the picture's file and its row.
        NextSecond();
        // The file is named by the second stamp. SaveImportSigPictureDB makes its row, and
        // ImportPicInit adds it as the fourth row with weight 3 and number 4.
        string name = TimeStamp.GetTimeStame() + ".jpg";
        File.WriteAllBytes(Constant.CATCHPATH_CAPTURE + name, new Texture2D(16, 9).EncodeToJPG());
        C.mode.SaveImportSigPictureDB(name, bean => C.controllerCommon.ImportPicInit(name, bean));
        EngineLoop.Run(2);
        Transform imported = Grid().Last();
        Assert.Equal(4, Grid().Length);
        Assert.Equal(3, Row(long.Parse(imported.name)).weight);
        Assert.Equal("4", Field(imported, "MirrorText").text);
        Back();
    }

    // The user drags the palette's first mark onto the story editor, 200 right of and 150 above its lower left corner.
    static RectTransform DropMark()
    {
        ((RectTransform)C.view.mStoryEdior.transform).sizeDelta = new Vector2(800, 450);   // the engine's layout
        ElementMarkInit palette = Panel.Find("MarkPanel/Item_1").GetComponent<ElementMarkInit>();
        // Set for the drag and cleared after it, so it stays false for later steps.
        EventSystem.pointerOverGameObject = true;
        palette.OnPointerDown(Pointer(PointerEventData.InputButton.Left));
        palette.OnBeginDrag(Pointer(PointerEventData.InputButton.Left));
        // The drop point is 200 right of and 150 above ItemInitPartent's position, which puts the
        // mark's anchored position at (200,150).
        PointerEventData drop = At((Vector2)C.view.ItemInitPartent.position + new Vector2(200, 150));
        palette.OnDrag(drop);
        // The raycast hitting the story editor is what makes the drop land on it.
        drop.pointerCurrentRaycast = new RaycastResult { gameObject = C.view.mStoryEdior.gameObject };
        palette.OnEndDrag(drop);
        EventSystem.pointerOverGameObject = false;
        // Single throws unless exactly one mark sits under ItemInitPartent.
        return (RectTransform)C.view.ItemInitPartent.Cast<Transform>().Single();
    }

    [Fact]
    public void AMarkDroppedMovedResizedTurnedAndRecolouredIsSavedWithTheShotAndRestoredEqual()
    {
        long[] ids = OpenProject(2);
        OpenStoryboard(ids);
        RectTransform placed = DropMark();
        Transform picture = C.controllerCommon.GetTransformByTag(Grid()[0], "SpriteObj");
        // The dropped mark also appears under the first row's picture, named by its sprite.
        Assert.Equal("white_1", picture.Cast<Transform>().Single().name);
        // A click selects the mark and shows its frame with the handles; then the user drags the
        // mark itself, its corner (100x60 grows by 20 in width, keeping the ratio) and its turn handle.
        placed.GetComponent<Button>().onClick.Invoke();
        EngineLoop.Step();
        Vector2 screen = placed.position;
        // Dragging the mark by (30, -12) moves it from (200, 150) to (230, 138) and leaves its
        // size as it was.
        placed.GetComponent<elementControl>().OnBeginDrag(At(screen));
        placed.GetComponent<elementControl>().OnDrag(At(screen + new Vector2(30, -12)));
        Assert.Equal(new Vector2(230, 138), placed.anchoredPosition);
        Assert.Equal(new Vector2(100, 60), placed.sizeDelta);
        eleScale corner = placed.Find("Frame/Right").GetComponent<eleScale>();
        corner.OnBeginDrag(At(screen));
        // A 20-pixel corner drag widens 100 to 120, and the height follows the 100:60 ratio: 60 ×
        // 120 / 100 = 72. The frame is resized with it.
        corner.OnDrag(At(screen + new Vector2(20, 0)));
        Assert.Equal(new Vector2(120, 72), placed.sizeDelta);
        Assert.Equal(new Vector2(120, 72), placed.Find("Frame").GetComponent<RectTransform>().sizeDelta);
        // the pointer 100 to the right of the centre sweeps 45 degrees round it
        PointerEventData turn = At((Vector2)placed.position + new Vector2(100, 0));
        // delta works out to (-29.29, 70.71).
        turn.delta = new Vector2(-100, 0) - new Vector2(-70.710678f, -70.710678f);
        placed.Find("Frame/Rotate").GetComponent<eleRotate>().OnDrag(turn);
        // Compared to 3 decimals, since the angle comes from float arithmetic.
        Assert.Equal(45f, placed.eulerAngles.z, 3);
        // Red renames both the mark and its copy under the picture to red_1.
        Panel.Find("NewMarkPanel/MarkColor/red").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("red_1", placed.name);
        Assert.Equal("red_1", picture.Cast<Transform>().Single().name);
        Back();
        // Back saves the mark with the first shot's dispatch, and the second shot's dispatch holds
        // none.
        Assert.Contains("red_1", Row(ids[0]).dispatch);
        Assert.DoesNotContain("_1", Row(ids[1]).dispatch ?? "");

        OpenStoryboard(ids);
        // Reopening builds a new mark from the saved dispatch. The old placed object is left out
        // so the restored one is found, with the same position, size and angle.
        RectTransform restored = (RectTransform)C.view.ItemInitPartent.Cast<Transform>().Single(t => !t.name.Contains("Clone") && t.gameObject != placed.gameObject);
        Assert.Equal("red_1", restored.name);
        Assert.Equal(new Vector2(230, 138), restored.anchoredPosition);
        Assert.Equal(new Vector2(120, 72), restored.sizeDelta);
        Assert.Equal(45f, restored.eulerAngles.z, 3);
        Assert.Equal("red_1", C.controllerCommon.GetTransformByTag(Grid()[0], "SpriteObj").Cast<Transform>().Single().name);
        Back();
    }

    // The user's path: a project made in the ready panel (new, a name, the empty 3D scene), pictures
    // taken with Return, the storyboard opened from the strip, left for 3D and opened again.
    [Fact]
    public void TypedShotNumberAndMarkStayWhenTheStoryboardIsOpenedAgain()
    {
        Build();
        long project = ProjectTests.NewProject("分镜");
        for (int i = 0; i < 4; i++)
        {
            NextSecond();
            Tap(KeyCode.Return);
            // Each Return waits for one more live row.
            ProgramBoot.RunUntil(() => Rows(project).Count(r => r.status == 1) == i + 1);
        }
        // Ids in weight order match the grid order.
        long[] ids = Rows(project).Where(r => r.status == 1).OrderBy(r => r.weight).Select(r => r.id).ToArray();
        OpenStoryboard(ids);
        Field(Grid()[3], "MirrorText").text = "9";
        DropMark();
        Back();
        OpenStoryboard(ids);
        Assert.Equal(new[] { "1", "2", "3", "9" }, Grid().Select(r => Field(r, "MirrorText").text));
        // Only the typed 9 is stored; the other rows stay empty and show their automatic numbers.
        Assert.Equal(new[] { "", "", "", "9" }, ids.Select(i => Row(i).mirrorText ?? ""));
        Assert.Contains("white_1", Row(ids[0]).dispatch);
        Back();
    }

    // Opens an item's amplitude menu (its number column in the storyboard, the item in the shooting grid) and picks one.
    static void Amplitude(Transform item, string choice)
    {
        item.Find("Amplitude/AmplitudeChoose").GetComponent<Button>().onClick.Invoke();
        // The panel is shown while choosing and hidden after a pick.
        Assert.True(item.Find("AmplitudePanel").gameObject.activeSelf);
        item.Find("AmplitudePanel/" + choice).GetComponent<Button>().onClick.Invoke();
        Assert.False(item.Find("AmplitudePanel").gameObject.activeSelf);
    }

    static string[] AmplitudeTexts(IEnumerable<Transform> items)
    {
        // The ?? "" makes an unset text compare as empty.
        return items.Select(t => C.controllerCommon.GetTransForm(t, "AmplitudeContent").GetComponent<Text>().text ?? "").ToArray();
    }

    [Fact]
    public void AmplitudeMarksPickedInBothGridsAreSavedWithTheShotAndRestored()
    {
        long[] ids = OpenProject(2);
        OpenStoryboard(ids);
        Amplitude(Grid()[0].Find("MirrorNumber"), "GetAmplitude");
        // The choice is saved on the row at once, before any Back.
        Assert.Equal("起幅", Row(ids[0]).amplitude);
        Click("TopPanel/Mode/ShootMode");
        // The shooting grid shows the choice made in the storyboard.
        Assert.Equal(new[] { "起幅", "" }, AmplitudeTexts(Shots()));
        Amplitude(Shots()[1], "DownAmplitude");
        Amplitude(Shots()[0], "NullAmplitude");
        // NullAmplitude clears the value.
        Assert.Equal(new[] { "", "落幅" }, ids.Select(i => Row(i).amplitude ?? ""));
        Click("TopPanel/Mode/StoryMode");
        Assert.Equal(new[] { "", "落幅" }, AmplitudeTexts(Grid()));
        Back();
        Assert.Equal(new[] { "", "落幅" }, ids.Select(i => Row(i).amplitude ?? ""));
    }

    // Drags a row by its number column and drops it with the pointer at a height of the grid.
    static void DragRow(Transform row, float y)
    {
        EleStroyItemDrag drag = row.Find("MirrorNumber").GetComponent<EleStroyItemDrag>();
        // The drop height is taken from Input.mousePosition. The raycast target is always the
        // second row, so only y decides the place.
        Input.mousePosition = new Vector3(10, y, 0);
        drag.OnBeginDrag(Pointer(PointerEventData.InputButton.Left));
        PointerEventData drop = Pointer(PointerEventData.InputButton.Left);
        drop.pointerCurrentRaycast = new RaycastResult { gameObject = Grid()[1].gameObject };
        drag.OnEndDrag(drop);
        EngineLoop.Step();
    }

    [Fact]
    public void DraggingRowsReordersTheStoryboardInTheMiddleAndAtBothEnds()
    {
        long[] ids = OpenProject(4);
        OpenStoryboard(ids);
        // The engine's layout: 4 rows of 100 with 10 between, the content sized to them.
        ((RectTransform)C.view.storyGridPanel).sizeDelta = new Vector2(0, 450);
        // order maps positions in ids to row names; for example, {0,3,1,2} is ids[0], ids[3],
        // ids[1], ids[2].
        Func<int[], string[]> order = o => o.Select(i => ids[i].ToString()).ToArray();
        DragRow(Grid()[3], -115);   // into the gap after the first row
        Assert.Equal(order(new[] { 0, 3, 1, 2 }), Names(Grid()));
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(Grid()));
        DragRow(Grid()[0], -335);   // into the gap after the third row
        Assert.Equal(order(new[] { 3, 1, 0, 2 }), Names(Grid()));
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(Grid()));
        // ids2, now last, goes to the top, giving 2,3,1,0. Then ids2, now first, goes to the
        // bottom, giving 3,1,0,2.
        DragRow(Grid()[3], -35);    // above the first row
        Assert.Equal(order(new[] { 2, 3, 1, 0 }), Names(Grid()));
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(Grid()));
        DragRow(Grid()[0], -420);   // below the last row
        Assert.Equal(order(new[] { 3, 1, 0, 2 }), Names(Grid()));
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(Grid()));
        Back();
    }

    static void DragShot(Transform shot, Transform onto, bool before)
    {
        ShootDragPicture drag = shot.Find("Picture").GetComponent<ShootDragPicture>();
        drag.OnBeginDrag(Pointer(PointerEventData.InputButton.Left));
        PointerEventData e = Pointer(PointerEventData.InputButton.Left);
        // before picks the target's front insert spot, and otherwise the spot after the target.
        if (before)
            onto.Find("InserFrontPos").GetComponent<ShootFrontInsetPicture>().OnPointerEnter(e);
        else
            onto.Find("InsertPos").GetComponent<ShootInsertPicture>().OnPointerEnter(e);
        drag.OnEndDrag(e);
        EngineLoop.Step();
    }

    [Fact]
    public void DraggingShotsReordersTheShootingGridAfterAndBeforeATarget()
    {
        long[] ids = OpenProject(4);
        OpenStoryboard(ids);
        Click("TopPanel/Mode/ShootMode");
        Func<int[], string[]> order = o => o.Select(i => ids[i].ToString()).ToArray();
        // Traced from 0,1,2,3: ids3 after ids0 gives 0,3,1,2; ids0 before ids2 gives 3,1,0,2; ids3
        // after ids2 gives 1,0,2,3; ids3 before ids1 gives 3,1,0,2.
        DragShot(Shots()[3], Shots()[0], false);
        Assert.Equal(order(new[] { 0, 3, 1, 2 }), Names(Shots()));
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(Shots()));
        DragShot(Shots()[0], Shots()[3], true);
        Assert.Equal(order(new[] { 3, 1, 0, 2 }), Names(Shots()));
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(Shots()));
        DragShot(Shots()[0], Shots()[3], false);
        Assert.Equal(order(new[] { 1, 0, 2, 3 }), Names(Shots()));
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(Shots()));
        DragShot(Shots()[3], Shots()[0], true);
        Assert.Equal(order(new[] { 3, 1, 0, 2 }), Names(Shots()));
        Assert.Equal(new[] { 0, 1, 2, 3 }, Weights(Shots()));
        // The shooting order carries over to the row grid.
        Click("TopPanel/Mode/StoryMode");
        Assert.Equal(order(new[] { 3, 1, 0, 2 }), Names(Grid()));
        Back();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DoubleClickOnAShotOpensItsSceneOn3DPage(bool shooting)
    {
        long[] ids = OpenProject(2);
        OpenStoryboard(ids);
        if (shooting)
            Click("TopPanel/Mode/ShootMode");
        Transform item = shooting ? Shots()[1] : Grid()[1];
        GameObject picture = C.controllerCommon.GetTransformByTag(item, shooting ? "ShootSpriteObj" : "SpriteObj").gameObject;
        EventSystem.current.SetSelectedGameObject(picture);
        // clickCount 1 and then 2 make the double click on the second item's picture.
        foreach (int n in new[] { 1, 2 })
            picture.GetComponent<DoubleClikeButton>().OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = n });
        ProgramBoot.RunUntil(() => !Panel.gameObject.activeSelf);
        Assert.Equal(EnumController.PageType.ThreeD, PublicAttribute.mPageType);
        // the shot's scene is loaded with its pictures in the strip
        ProgramBoot.RunUntil(() => C.view.mRecyleContentTrans.Find(Row(ids[1]).project_id + "_1_" + ids[1]) != null);
    }
}
