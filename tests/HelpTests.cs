/*
 * These xUnit tests drive the program's help and tutorial screens through the views held by
 * ControllerManager: the Help drop-down, the tutorial video panel, the beginner guide, toasts and
 * the save prompt, then wall mesh building and a click-to-move component. Helpers first build the
 * children and components each component looks up when it wakes. They simulate left clicks by
 * calling Button.OnPointerClick directly, and they advance time with EngineLoop.Step. The "Video"
 * and "new" PlayerPrefs keys and the shared views carry over between tests, so each test sets the
 * state it relies on.
 */
using System;
using System.IO;
using System.Linq;
using MVCS;
using solneLor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;
using static ProgramBoot;

/// <summary>
/// Test classes that share the "program" collection are never run in parallel by xUnit, so they
/// take turns on the single ControllerManager and its PlayerPrefs.
/// </summary>
[Collection("program")]
public class HelpTests
{
    /// <summary>
    /// Every helper and test reaches the views through this one instance, so changes made by one
    /// test are visible to the tests after it.
    /// </summary>
    static ControllerManager C { get { return ControllerManager.Instance; } }

    // In VideoPanel's clip order: "1".."8" for the first eight, "9".."16" for the other eight.
    static readonly string[] Topics = { "Camera", "CameraOn", "Focus", "Charactor", "Action", "CharactorHome", "ProjectManager", "StoryPanel",
        "Asset", "CharactorAsset", "Scene", "Custom", "Recycle", "ProjectWind", "Export", "ShortcutKey" };

    // A Help menu entry, with the drop-down shown as hovering the Help button shows it.
    static void HelpEntry(string name)
    {
        // The drop-down is switched on directly, in place of a hover, before its entry is clicked.
        Transform help = C.view.toolBarPanel.transform.Find("Btn_Help/Img_HelpBG");
        help.gameObject.SetActive(true);
        Click(help.Find(name));
        // Every entry passed here must hide the drop-down again, or the helper fails.
        Assert.False(help.gameObject.activeSelf);
    }

    static void Click(Transform t)
    {
        // Unity's Button only invokes onClick for a left-button event on an active, interactable
        // button, and it throws if the transform has no Button.
        t.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left });
    }

    // The scene's tutorial panel (hintCanvas/VideoPlayer, not yet woken) gets the named children and
    // components VideoPanel.Awake looks up; the bottom bar gets its VideoButton.
    static VideoPanel VideoPanel()
    {
        Transform v = C.view.videoPanel.transform;
        // ButtonList's absence means the panel has not been built yet; later calls skip the
        // building and reuse the same children, so any test can call this.
        if (v.Find("ButtonList") == null)
        {
            v.gameObject.AddComponent<VideoPlayer>();
            v.gameObject.AddComponent<AudioSource>();
            Ui(v, "VideoPlayerPanel", typeof(Image));
            Ui(v, "VideoPlayerPanel/Slider", typeof(Slider), typeof(EventTrigger));
            Ui(v, "VideoPlayerPanel/Btn_Pause/PauseImage");
            Ui(v, "VideoPlayerPanel/Btn_Pause/PlayImage");
            Ui(v, "VideoPlayerPanel/Btn_Pause", typeof(Button));
            Ui(v, "VideoPlayerPanel/Pause", typeof(Button));
            Ui(v, "VideoPlayerPanel/TimeCount/CurrentTime", typeof(Text));
            Ui(v, "VideoPlayerPanel/TimeCount/MaxTime", typeof(Text));
            Ui(v, "VideoPlayerPanel/AudioManager/SoundSlider", typeof(Slider));
            Ui(v, "VideoPlayerPanel/VideoImage", typeof(Image)).GetComponent<Image>().material = new Material((Shader)null);
            Ui(v, "VideoPlayerPanel/BackImage", typeof(Image)).GetComponent<Image>().material = new Material((Shader)null);
            // Each topic's highlight image starts inactive, so exactly one can be shown as lit
            // after a topic is chosen.
            foreach (string topic in Topics)
                Ui(v, "ButtonList/Btn_" + topic + "/Image").gameObject.SetActive(false);
            foreach (string topic in Topics)
                Ui(v, "ButtonList/Btn_" + topic, typeof(Button));
            foreach (string b in new[] { "Close", "Sure", "Min" })
                Ui(v, b, typeof(Button));
            Ui(v, "NotShowToggle", typeof(Toggle));
            // The minimize test checks this bar button to see whether the minimized video can be
            // restored.
            Ui(C.view.bottomToolBar.transform, "VideoButton");
        }
        return C.view.videoPanel;
    }

    [Fact]
    public void HelpMenuOpensTheTutorialVideosAndEachOfTheSixteenTopicsLoadsItsClip()
    {
        VideoPanel panel = VideoPanel();
        HelpEntry("Btn_VideoPlayer");
        Assert.True(panel.gameObject.activeSelf);
        Assert.True(C.view.Mask.activeSelf);
        // One frame is stepped after opening, so the panel's start-up work has run before any
        // topic is clicked.
        EngineLoop.Step();

        VideoPlayer player = panel.GetComponent<VideoPlayer>();
        for (int i = 0; i < Topics.Length; i++)
        {
            Click(panel.transform.Find("ButtonList/Btn_" + Topics[i]));
            // Topic index i maps to clip name i+1; for example, Topics[14] "Export" loads clip
            // "15", which the minimize test expects as "/15.mp4".
            Assert.Equal(C.video.GetFilePath((i + 1).ToString()), player.url);
            Assert.True(player.isPaused);
            // Exactly one highlight is lit, and it belongs to the topic just clicked.
            Assert.Equal(new[] { Topics[i] }, Topics.Where(t => panel.transform.Find("ButtonList/Btn_" + t + "/Image").gameObject.activeSelf));
        }
        Click(panel.transform.Find("VideoPlayerPanel/Btn_Pause"));
        Assert.True(player.isPlaying);
        // The last topic clicked is ShortcutKey, index 15, so pressing play runs clip "16".
        Assert.EndsWith("/16.mp4", player.url);

        // "Don't show again" and OK: the panel closes and the first-project video stays closed.
        panel.transform.Find("NotShowToggle").GetComponent<Toggle>().isOn = true;
        Click(panel.transform.Find("Sure"));
        Assert.False(panel.gameObject.activeSelf);
        Assert.False(player.isPlaying);
        // After OK with the toggle on, the key holds 10, and FristVideo then leaves the panel
        // closed.
        Assert.Equal(10, PlayerPrefs.GetInt("Video"));
        C.video.FristVideo(panel.gameObject);
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void TutorialVideoReopensUntilDontShowAgainAndMinimizeKeepsTheClip()
    {
        VideoPanel panel = VideoPanel();
        // The key is reset because the previous test may have left it at 10, which keeps the panel
        // from opening.
        PlayerPrefs.SetInt("Video", 0);
        C.video.FristVideo(panel.gameObject);
        Assert.True(panel.gameObject.activeSelf);
        EngineLoop.Step();
        Click(panel.transform.Find("ButtonList/Btn_Export"));
        // Minimize hides the panel and shows the bottom-bar button, but the loaded clip stays set.
        Click(panel.transform.Find("Min"));
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(C.view.bottomToolBar.transform.Find("VideoButton").gameObject.activeSelf);
        Assert.EndsWith("/15.mp4", panel.GetComponent<VideoPlayer>().url);

        C.video.FristVideo(panel.gameObject);
        Assert.True(panel.gameObject.activeSelf);
        // With the toggle off, Close leaves the key at 0 and hides the restore button, so
        // FristVideo opens the panel again.
        panel.notShowToggle.isOn = false;
        Click(panel.transform.Find("Close"));
        Assert.Equal(0, PlayerPrefs.GetInt("Video"));
        Assert.False(C.view.bottomToolBar.transform.Find("VideoButton").gameObject.activeSelf);
        C.video.FristVideo(panel.gameObject);
        Assert.True(panel.gameObject.activeSelf);
        // The panel is closed at the end so the following tests start without it.
        Click(panel.transform.Find("Close"));
    }

    [Fact]
    public void HelpMenuEntriesOpenTheUpdateLogServiceAndWebPages()
    {
        HelpEntry("Btn_Update");
        Assert.True(C.view.logShowPanel.activeSelf);
        // The Update entry raises the shared mask flag; Exitmask clears it before the next entry
        // is used.
        Assert.True(PublicAttribute.SetMask);
        C.view.toolBarPanel.Exitmask();
        C.view.toolBarPanel.transform.Find("Btn_Help/Img_HelpBG").gameObject.SetActive(true);
        // Service is clicked directly, without HelpEntry's check that the drop-down closes.
        Click(C.view.toolBarPanel.transform.Find("Btn_Help/Img_HelpBG/Btn_Service"));
        Assert.True(C.view.hintCanvas.transform.Find("service").gameObject.activeSelf);
        Click(C.view.hintCanvas.transform.Find("service/quit"));
        Assert.False(C.view.hintCanvas.transform.Find("service").gameObject.activeSelf);

        // In this environment, opening a web page writes an "Application.OpenURL: " line to the
        // console, so the output is captured to check the addresses.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            HelpEntry("Btn_FAQ");
            HelpEntry("Btn_About");
        }
        finally
        {
            // The console is restored even when a click throws, so later tests still write to the
            // real output.
            Console.SetOut(console);
        }
        // The FAQ address is the FAQ base with userVersion appended straight after it, with
        // nothing between them.
        Assert.Contains("Application.OpenURL: " + InterfaceConstant.GetUrlFAQ() + PublicAttribute.userVersion, log.ToString());
        Assert.Contains("Application.OpenURL: " + InterfaceConstant.WEBHOST, log.ToString());
    }

    // The scene's guide (ToolBar/HintPlane) holds the HintPlane component and its pages; the test gives it three pages.
    static HintPlane Guide(string name)
    {
        // The component is added last, after the three pages exist, so that when it wakes it finds
        // them as children in the order Page0, Page1, Page2.
        Transform plane = Ui(C.view.toolBarPanel.transform, name);
        plane.gameObject.SetActive(true);
        for (int i = 0; i < 3; i++)
            Ui(plane, "Page" + i);
        return plane.gameObject.AddComponent<HintPlane>();
    }

    [Fact]
    public void BeginnerGuideShowsOnceAndNotAfterItIsFinished()
    {
        // A value of 0 means the guide has not been finished, so the stepped frame lets the guide
        // show itself at its first page.
        PlayerPrefs.SetInt("new", 0);
        HintPlane guide = Guide("HintPlane");
        EngineLoop.Step();
        Assert.True(guide.gameObject.activeSelf);
        Assert.Equal(new[] { true, false, false }, guide.transform.Cast<Transform>().Select(p => p.gameObject.activeSelf));
        // Next, Next, Last moves through the pages 0 → 1 → 2 → 1, which leaves only the middle
        // page shown.
        guide.NextBut();
        guide.NextBut();
        guide.LastBut();
        Assert.Equal(new[] { false, true, false }, guide.transform.Cast<Transform>().Select(p => p.gameObject.activeSelf));
        // Finishing hides the guide and stores 1 under "new".
        guide.FinshBut();
        Assert.False(guide.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("new"));

        // The next start: the guide stays closed; the Help menu opens it at its first page.
        UnityEngine.Object.DestroyImmediate(guide);
        // A new component on the active plane reads "new" = 1 and hides the plane during the
        // stepped frame.
        guide = Guide("HintPlane");
        EngineLoop.Step();
        Assert.False(guide.gameObject.activeSelf);
        HelpEntry("Btn_hintPanel");
        Assert.True(guide.gameObject.activeSelf);
        Assert.Equal(new[] { true, false, false }, guide.transform.Cast<Transform>().Select(p => p.gameObject.activeSelf));
        // The guide is finished again so the key stays 1 for later tests.
        guide.FinshBut();
        UnityEngine.Object.DestroyImmediate(guide);
    }

    static void Run(float seconds)
    {
        // The number of frames is seconds divided by Time.captureDeltaTime, rounded up; if
        // captureDeltaTime is zero this loop never ends.
        for (float t = 0; t < seconds; t += Time.captureDeltaTime)
            EngineLoop.Step();
    }

    // The toast canvas that the scene holds (LoginUIPanel finds it as "ToastCanvas"): the toast and its text.
    [Fact]
    public void ToastShowsAtOnceAndEndsThreeSecondsAfterTheLastOne()
    {
        // The canvas is named so that lookups by "ToastCanvas" find it.
        GameObject canvas = new GameObject("ToastCanvas");
        Text text = Ui(canvas.transform, "ToastPanel/Text", typeof(Text)).GetComponent<Text>();
        canvas.AddComponent<ToastPanel>();
        GameObject toast = canvas.transform.Find("ToastPanel").gameObject;
        Assert.False(toast.activeSelf);
        ToastPanel.MakeToast("saved");
        Assert.True(toast.activeSelf);
        Run(2f);
        // The second toast starts its three seconds again: at 4 s it has shown for only 2 s and
        // stays up, and at 5.2 s it has shown for 3.2 s and is hidden.
        ToastPanel.MakeToast("again");
        Run(2f);
        Assert.True(toast.activeSelf);
        Assert.Equal("again", text.text);
        Run(1.2f);
        Assert.False(toast.activeSelf);
        UnityEngine.Object.DestroyImmediate(canvas);
    }

    [Fact]
    public void HintCanvasToastEndsAfterItsTimeAndTheSavePromptAnswersOnce()
    {
        HintCanvas hint = C.view.hintCanvas;
        GameObject toast = hint.transform.Find("ToastPanel").gameObject;
        bool after = false;
        // The callback fires only once the one-second toast has ended, not at 0.9 s.
        hint.ToastPanelAction("deleted", 1f, () => after = true);
        Assert.True(toast.activeSelf);
        Run(0.9f);
        Assert.False(after);
        ProgramBoot.RunUntil(() => after, 30);
        Assert.False(toast.activeSelf);
        // A time of 0 keeps this toast up after 3 s, and only BtnClose hides it.
        hint.ToastPanel("stays", 0f);
        Run(3f);
        Assert.True(toast.activeSelf);
        Click(toast.transform.Find("BtnClose"));
        Assert.False(toast.activeSelf);

        string answer = null;
        // Because answer starts as null, += adds the text to an empty value; a result of exactly
        // "off" therefore shows that only the cancel callback ran, and only once.
        hint.HintWindo(true, () => answer += "on", () => answer += "off", () => answer += "shut", "save?");
        Transform window = hint.transform.Find("hintPanel/newWindo");
        Assert.True(window.gameObject.activeSelf);
        Assert.Equal("save?", window.Find("WarningText").GetComponent<Text>().text);
        Click(window.Find("btnCancel"));
        Assert.Equal("off", answer);
        Assert.False(window.gameObject.activeSelf);
        Assert.False(hint.transform.Find("hintPanel").gameObject.activeSelf);
    }

    static WallDetails Wall(WallDetails.WallTypes type, int style, Vector3 end)
    {
        // The wall is made a child of an object holding a WallBuilder; destroying that parent
        // cleans up both objects.
        GameObject owner = new GameObject("Walls", typeof(WallBuilder));
        WallDetails wall = new GameObject("Wall", typeof(WallDetails)).GetComponent<WallDetails>();
        wall.transform.SetParent(owner.transform);
        wall.WallType = type;
        wall.StyleIndex = style;
        wall.WallStart = Vector3.zero;
        wall.WallEnd = end;
        return wall;
    }

    [Fact]
    public void WallMeshIsBuiltFromItsDetails()
    {
        WallDetails wall = Wall(WallDetails.WallTypes.BrickWall, 0, new Vector3(25, 0, 0));
        Mesh mesh = wall.BuildMesh();
        // Panels of 10 units (BuildingUnits.Width): 10 + 10 + 5, each a cuboid of five quads.
        Assert.Equal(15 * 4, mesh.vertices.Length);
        Assert.Equal(15 * 6, mesh.triangles.Length);
        Assert.Same(mesh, wall.GetComponent<MeshFilter>().sharedMesh);
        // The mesh runs from 0 to 25 on x, so its centre is at 12.5; it is 8 high, so its centre
        // is at 4; it is 0.4 thick.
        Assert.Equal(new Vector3(12.5f, 4f, 0f), mesh.bounds.center);
        Assert.Equal(new Vector3(25f, 8f, 0.4f), mesh.bounds.size);
        Assert.Single(wall.GetComponent<MeshRenderer>().sharedMaterials);
        UnityEngine.Object.DestroyImmediate(wall.transform.parent.gameObject);
    }

    [Theory]
    [InlineData(WallDetails.WallTypes.BrickWallWithTowers, 0, 25, 8f)]
    [InlineData(WallDetails.WallTypes.TemporaryFence, 1, 25, 8f)]
    public void PostsOrStoneFeetAddAPieceAtEachJoint(WallDetails.WallTypes type, int style, int quads, float height)
    {
        // 20 units: two panels of five quads; posts or stone feet add five quads at each of the three joints
        // (a wall without either is the test above).
        WallDetails wall = Wall(type, style, new Vector3(0, 0, 20));
        Mesh mesh = wall.BuildMesh();
        // 2 panels × 5 quads + 3 joints × 5 quads = 25 quads.
        Assert.Equal(quads * 4, mesh.vertices.Length);
        Assert.Equal(quads * 6, mesh.triangles.Length);
        // The height is compared to 3 decimal places, since the added posts or feet leave the
        // 8-unit wall height unchanged.
        Assert.Equal(height, mesh.bounds.size.y, 3);
        UnityEngine.Object.DestroyImmediate(wall.transform.parent.gameObject);
    }

    [Fact]
    public void CommandModeTestMovesItsObjectToTheClickedRoot()
    {
        GameObject harness = new GameObject("CommandModeTest");
        // The object stays inactive while g1 and player are assigned, so the components wake with
        // both already set.
        harness.SetActive(false);
        var test = harness.AddComponent<CommandModeTest>();
        test.g1 = new GameObject("g1");
        test.player = harness.AddComponent<Player>();
        harness.SetActive(true);
        Camera camera = Camera.main;
        GameObject root = new GameObject("Root", typeof(BoxCollider));
        // A 20 × 20 collider placed 50 units in front of the main camera is hit by a ray through
        // the centre of the screen.
        root.transform.position = camera.transform.position + camera.transform.forward * 50f;
        root.GetComponent<BoxCollider>().size = new Vector3(20, 20, 1);
        EngineLoop.Step();

        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        RaycastHit hit;
        // The expected point comes from the same ray that the clicked component should use.
        Assert.True(Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit));
        // The press and the release fall in separate frames, so the component sees a full click.
        Input.PressKey(KeyCode.Mouse0);
        EngineLoop.Step();
        Input.ReleaseKey(KeyCode.Mouse0);
        EngineLoop.Step();
        Assert.Equal(hit.point, test.g1.transform.position);
        UnityEngine.Object.DestroyImmediate(root);
        UnityEngine.Object.DestroyImmediate(test.g1);
        UnityEngine.Object.DestroyImmediate(harness);
    }
}
