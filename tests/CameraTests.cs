using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BeautifyEffect;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;
using Xunit;
using static ProgramBoot;

/// <summary>
/// The camera, lens and depth of field, lights and sky, graphics options.
/// </summary>
[Collection("program")]
public class CameraTests
{
    static ControllerManager C { get { return ControllerManager.Instance; } }
    static Transform V { get { return C.view.transform; } }
    static LeftPanel Left { get { return C.view.leftPanel; } }
    const string Tool = "mainCanvas/LeftPanel/LeftToolPanel/CameraTool/";

    static Transform Ui(string path, params Type[] components)
    {
        return Ui(V, path, components);
    }

    static Transform Ui(Transform node, string path, params Type[] components)
    {
        return ProgramBoot.Ui(node, path, components);
    }

    static T Get<T>(string path) where T : Component
    {
        return V.Find(path).GetComponent<T>();
    }

    static void Click(string path)
    {
        Get<Button>(path).OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left });
    }

    // Another test may have shown these panels before their parts existed (their Awake/Start then
    // failed); they are loaded again as on the scene's first load.
    internal static void Reload(GameObject go, params MonoBehaviour[] parts)
    {
        go.SetActive(false);
        foreach (MonoBehaviour b in parts)
            foreach (string f in new[] { "awoken", "started" })
                typeof(MonoBehaviour).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(b, false);
        go.SetActive(true);
        EngineLoop.Step();
    }

    // Scenes are not written: the left camera panel, its focal-length popup ("more"), the depth-of-field
    // controls, the frame overlays and the joystick layouts get the named children, components and
    // inspector values (key hints, depth-of-field list, slider ranges) their Find/GetComponent calls ask for. Then the
    // workspace state a closed ready panel leaves: a 3D page, no mask, no mode.
    internal static void Workspace()
    {
        if (typeof(LeftPanel).GetField("btn_CameraOn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Left) == null)
        {
            V.Find("mainCanvas").gameObject.SetActive(true);
            Ui("mainCanvas/LeftPanel/Panel");
            foreach (string b in new[] { "Btn_Camera", "Btn_Save" })
            {
                Ui(Tool + b + "/Text", typeof(Text));
                Ui(Tool + b + "/Image", typeof(Image));
                Ui(Tool + b, typeof(Image), typeof(Button), typeof(ClickEffect));
            }
            Ui(Tool + "Btn_Camera/camera");
            Left.key = Ui(Tool + "Keys").gameObject;
            Left.qe = Ui(Tool + "QE").gameObject;
            foreach (string k in new[] { "Keys/up", "Keys/down", "Keys/left", "Keys/right", "QE/q", "QE/e" })
                Ui(Tool + k);
            Left.btnDown = Ui(Tool + "BtnDown").gameObject;
            Left.btnUp = Ui(Tool + "BtnUp").gameObject;
            Ui("mainCanvas/LeftPanel/SpeedTittleGroup/Text", typeof(Text));
            Ui("mainCanvas/LeftPanel/SpeedTittleGroup", typeof(SpeedTittleGroup));
            Ui(Tool + "focusDepth/btn_more", typeof(Button));
            Ui(Tool + "focusDepth", typeof(Toggle));
            string fd = "mainCanvas/focusDepth/";
            Ui(fd + "Btn_FocusDepth/Text", typeof(Text));
            Ui(fd + "Btn_FocusDepth/Image");
            Ui(fd + "Btn_FocusDepth", typeof(Image), typeof(Button));
            Ui(fd + "Clean", typeof(Button));
            Ui(fd + "Slider_Foreground/Text", typeof(Text));
            Ui(fd + "Slider_Foreground", typeof(Slider));
            Ui(fd + "Btn_FocesDepth/Text", typeof(Text));
            Ui(fd + "Btn_FocesDepth/ShowSceneDepthView/ShowImage", typeof(Image));
            Ui(fd + "Btn_FocesDepth", typeof(Button));
            foreach (string b in new[] { "Frist", "Second", "Three", "Four" })
            {
                Ui(fd + "Btn_FocesDepth/effectlist/" + b + "/Text", typeof(Text));
                Ui(fd + "Btn_FocesDepth/effectlist/" + b + "/ColorImage");
                Ui(fd + "Btn_FocesDepth/effectlist/" + b, typeof(Image), typeof(Button));
            }
            Transform list = Ui(fd + "Btn_FocesDepth/effectlist");
            list.gameObject.SetActive(false);
            Left.focus = list.gameObject.AddComponent<FocusDepthPanel>();
            Left.focus.buttons = new List<GameObject>();
            list.gameObject.SetActive(true);
            Left.focus_btn = Ui(fd + "btn", typeof(Button)).gameObject;
            Ui(Tool + "focus/Btn_Focus/Text", typeof(Text));
            Ui(Tool + "focus/Btn_Focus", typeof(Button));
            Ui(Tool + "focus/btn_more", typeof(Button));
            Ui("mainCanvas/more/btn", typeof(Button));
            foreach (string b in new[] { "24", "30", "50", "70", "85", "135", "24-70" })
                Ui("mainCanvas/more/" + b, typeof(SigleClickButton));
            Ui("mainCanvas/more/SliderFocus", typeof(Slider));
            foreach (string p in new[] { Tool + "Focus/", Tool + "CameraSpeed/", Tool + "Speed/", "mainCanvas/LeftPanel/Frame/", "mainCanvas/LeftPanel/Filter/" })
            {
                Ui(p + "Focus/Btn_Up", typeof(Button));
                Ui(p + "Focus/Btn_Down", typeof(Button));
                Ui(p + "Focus/Text", typeof(Text));
                Ui(p + "Focus/InputField", typeof(InputField));
                Ui(p + "Slider_Speed", typeof(Slider)).GetComponent<Slider>().maxValue = 100;
            }
            foreach (string root in new[] { "mainCanvas/CameraParent/", "BrushCanvas/" })
            {
                Ui(root + "LineFrame/BigFrame");
                Ui(root + "LineFrame/SmallFrame");
                Ui(root + "LineFrame/PhoneFrame/Image/LeftFramePanel", typeof(Image));
                Ui(root + "LineFrame/PhoneFrame/Image/RightFramePanel", typeof(Image));
            }
            Ui("mainCanvas/LeftPanel/SceneItemList/Viewport/GroupLayout/Btn_AddScene", typeof(Button));
            Ui(Tool + "TouchCtrlPanel/Leftbtn", typeof(Button));
            Ui(Tool + "TouchCtrlPanel/RightBtn", typeof(Button));
            Transform touch = Ui(Tool + "TouchCtrlPanel/TouchCtrl", typeof(CanvasGroup));
            foreach (string l in new[] { "CameraAngle", "CameraCenter", "CameraDistance" })
            {
                Ui(touch, l + "/CirclelJoystick", typeof(ETCJoystick));
                foreach (string b in l == "CameraCenter" ? new[] { "Btn_Left", "Btn_Right", "Btn_Down", "Btn_Up" } : new[] { "Btn_Down", "Btn_Up" })
                    Ui(touch, l + "/Btn_Holder/" + b, l == "CameraCenter" ? typeof(Button) : typeof(ButtonLongPress));
            }
            C.view.HideUIPanel(EnumController.UIPanelType.LeftPanel);
            Reload(Left.gameObject, Left, C.view.focusPressPanel, C.view.easyTouchView);
        }
        C.view.ShowUIPanel(EnumController.UIPanelType.LeftPanel);
        Left.ThreeScene();
        Left.OnSetPanel(false);
        PublicAttribute.isreadyPanel = true;
        PublicAttribute.SetMask = false;
        PublicAttribute.isStoryBoardPanel = false;
        PublicAttribute.mDimension = EnumController.Dimension.THREE;
        PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
        EngineLoop.Step();
    }

    // Space enters camera mode, W moves the camera at the move speed the slider set, Esc leaves.
    [Fact]
    public void SpaceEntersCameraModeWhereWMovesAtTheSliderSpeedAndEscLeaves()
    {
        Workspace();
        Get<Slider>(Tool + "Speed/Slider_Speed").value = 50;
        Assert.Equal("50", Get<InputField>(Tool + "Speed/Focus/InputField").text);
        Tap(KeyCode.Space);
        Assert.Equal(EnumController.OperatingType.Camera, PublicAttribute.mOperatingType);
        Assert.True(Left.key.activeSelf);
        Assert.False(Cursor.visible);

        Transform cam = Camera.main.transform;
        Vector3 from = cam.position, forward = cam.forward;
        Input.PressKey(KeyCode.W);
        EngineLoop.Step();
        Input.ReleaseKey(KeyCode.W);
        EngineLoop.Step();
        Assert.Equal(5f * Time.deltaTime, Vector3.Dot(cam.position - from, forward), 3);

        Tap(KeyCode.Escape);
        Assert.Equal(EnumController.OperatingType.Unsetectitem, PublicAttribute.mOperatingType);
        Assert.False(Left.key.activeSelf);
        Assert.True(Cursor.visible);
    }

    // In camera mode the mouse turns the camera, but not while a UI drag (ShieldMouseEvent) is on.
    [Fact]
    public void AUiDragStopsTheMouseTurningTheCamera()
    {
        Workspace();
        Tap(KeyCode.Space);
        Transform cam = Camera.main.transform;
        var shield = new GameObject("Slider", typeof(ShieldMouseEvent)).GetComponent<ShieldMouseEvent>();
        Input.SetAxis("Mouse X", 10);
        shield.OnBeginDrag(null);
        float yaw = cam.eulerAngles.y;
        EngineLoop.Step();
        Assert.Equal(yaw, cam.eulerAngles.y, 3);
        shield.OnEndDrag(null);
        EngineLoop.Step();
        Input.SetAxis("Mouse X", 0);
        Assert.NotEqual(yaw, cam.eulerAngles.y, 3);
        Tap(KeyCode.Escape);
    }

    // The rotate buttons and slider change the rotate value only; the move speed keeps its own.
    [Fact]
    public void RotateAndMoveSpeedsAreKeptApart()
    {
        Workspace();
        Get<Slider>(Tool + "Speed/Slider_Speed").value = 40;
        Get<Slider>(Tool + "CameraSpeed/Slider_Speed").value = 80;
        Click(Tool + "CameraSpeed/Focus/Btn_Up");
        Click(Tool + "Speed/Focus/Btn_Down");
        Assert.Equal("79", Get<InputField>(Tool + "CameraSpeed/Focus/InputField").text);
        Assert.Equal(79, Get<Slider>(Tool + "CameraSpeed/Slider_Speed").value);
        Assert.Equal("41", Get<InputField>(Tool + "Speed/Focus/InputField").text);
        Assert.Equal(41, Get<Slider>(Tool + "Speed/Slider_Speed").value);
    }

    // Space does not open the camera in custom-action mode; Esc leaves that mode.
    [Fact]
    public void EscLeavesCustomMode()
    {
        Workspace();
        PublicAttribute.mOperatingType = EnumController.OperatingType.CustomAction;
        PublicAttribute.IsCustom = true;
        Tap(KeyCode.Space);
        Assert.Equal(EnumController.OperatingType.CustomAction, PublicAttribute.mOperatingType);
        Tap(KeyCode.Escape);
        Assert.Equal(EnumController.OperatingType.Unsetectitem, PublicAttribute.mOperatingType);
        Assert.False(PublicAttribute.IsCustom);
    }

    // The frame buttons show the frame overlay, the joystick buttons move the camera, the layout
    // arrows switch the joystick layout.
    [Fact]
    public void FramesAndJoysticks()
    {
        Workspace();
        C.leftPanelControl.frameIndex = 1;
        Click("mainCanvas/LeftPanel/Frame/Focus/Btn_Up");
        Assert.Equal("2.35:1", Get<Text>("mainCanvas/LeftPanel/Frame/Focus/Text").text);
        Assert.True(V.Find("mainCanvas/CameraParent/LineFrame/BigFrame").gameObject.activeSelf);
        Assert.False(V.Find("mainCanvas/CameraParent/LineFrame/SmallFrame").gameObject.activeSelf);

        Transform cam = Camera.main.transform, touch = V.Find(Tool + "TouchCtrlPanel/TouchCtrl");
        Vector3 from = cam.position;
        Click(Tool + "TouchCtrlPanel/TouchCtrl/CameraCenter/Btn_Holder/Btn_Up");
        Assert.Equal(0.5f, Vector3.Dot(cam.position - from, cam.up), 3);
        C.leftPanelControl.easytouchIndex = 0;
        Click(Tool + "TouchCtrlPanel/RightBtn");
        Assert.Equal(new[] { false, true, false }, touch.Cast<Transform>().Select(t => t.gameObject.activeSelf).ToArray());
    }

    // The minimap marker follows the camera's place and heading; a click on the map moves the camera.
    // The minimap (its marker, the scene's size and the map image) is given here as the scene holds it.
    [Fact]
    public void MinimapFollowsTheCameraAndAClickMovesIt()
    {
        Workspace();
        Transform quad = Ui("MinMap/Quad");
        Ui("MinMap/Camera", typeof(SceneTypeDate)).GetComponent<SceneTypeDate>().TerrainX = 1000;
        Get<SceneTypeDate>("MinMap/Camera").TerrainY = 800;
        RectTransform map = (RectTransform)Ui("MinMap/Map");
        map.sizeDelta = new Vector2(200, 100);
        MinMap minMap = map.GetComponent<MinMap>() ?? map.gameObject.AddComponent<MinMap>();
        Transform cam = Camera.main.transform;
        cam.position = new Vector3(7, 6, -3);
        cam.eulerAngles = new Vector3(0, 90, 0);
        EngineLoop.Step();
        Assert.Equal(7, quad.position.x, 3);
        Assert.True((Quaternion.Euler(90, 0, 90) * Vector3.up - quad.up).magnitude < 0.001f);

        minMap.OnPointerEnter(new PointerEventData(EventSystem.current) { pointerEnter = map.gameObject });
        Input.mousePosition = new Vector3(Screen.width / 2 + 50, Screen.height / 2, 0);
        Tap(KeyCode.Mouse0);
        Assert.Equal(new Vector3(750, 6, 400), cam.position);
    }

    // The assist panel lists the scene's preset camera positions; choosing one puts the camera there.
    // The assist panel and its list-item prefab are given here as the scene holds them.
    [Fact]
    public void PresetPositionMovesTheCameraThere()
    {
        Workspace();
        Transform pool = (GameObject.Find("ObjectPool") ?? new GameObject("ObjectPool")).transform;
        Transform shot = Ui(Ui(pool, "PreSetCameraPosDefault"), "Door" + Guid.NewGuid().ToString("N"));
        shot.position = new Vector3(3, 4, 5);
        shot.eulerAngles = new Vector3(0, 45, 0);
        GameObject item = new GameObject("PreSetCamera", typeof(RectTransform), typeof(Button));
        Ui(item.transform, "Text", typeof(Text));
        item.SetActive(false);
        Resources.Register("_sw/PreSetCamera", item);
        Ui("mainCanvas/ItemPanel");
        Transform assist = Ui("mainCanvas/AssistPanel" + Guid.NewGuid().ToString("N"));
        foreach (string b in new[] { "ClickBtn", "CloseBtn", "ViewPort/Content/PreSetCamera", "ViewPort/Content/OutSideView/LeftSetBtn", "ViewPort/Content/OutSideView/RightSetBtn" })
            Ui(assist, b, typeof(Button));
        Ui(assist, "PreCameraPanel/PresetCameraViewPort", typeof(ScrollRect)).GetComponent<ScrollRect>().content =
            (RectTransform)Ui(assist, "PreCameraPanel/PresetCameraViewPort/ViewPort/Content");
        assist.gameObject.AddComponent<AssistPanelShow>();

        assist.Find("ViewPort/Content/PreSetCamera").GetComponent<Button>().onClick.Invoke();
        Assert.True(assist.Find("PreCameraPanel").gameObject.activeSelf);
        Transform entry = assist.Find("PreCameraPanel/PresetCameraViewPort/ViewPort/Content").Cast<Transform>()
            .Single(t => t.Find("Text").GetComponent<Text>().text == shot.name);
        entry.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(shot.position, Camera.main.transform.position);
        Assert.Equal(45, Camera.main.transform.eulerAngles.y, 1);
    }

    // The lens popup's 85 mm preset narrows the view and slows the camera; the focal step button moves
    // on to 135 mm; depth of field turns on, takes a level for that lens, and turns off again.
    [Fact]
    public void LensPresetsAndDepthOfField()
    {
        Workspace();
        Click(Tool + "focus/Btn_Focus");
        Assert.True(V.Find("mainCanvas/more").gameObject.activeSelf);
        Click("mainCanvas/more/85");
        Assert.Equal(20f, Camera.main.fieldOfView);
        Assert.Equal("85mm", Get<Text>(Tool + "focus/Btn_Focus/Text").text);
        Assert.Equal("50", Get<InputField>(Tool + "CameraSpeed/Focus/InputField").text);
        Assert.Equal("30", Get<InputField>(Tool + "Speed/Focus/InputField").text);

        Click(Tool + "Focus/Focus/Btn_Down");
        Assert.Equal(5f, Camera.main.fieldOfView);
        Assert.Equal("135", Get<Text>(Tool + "Focus/Focus/Text").text);
        Assert.Equal(40, Get<Slider>(Tool + "CameraSpeed/Slider_Speed").value);
        Assert.Equal(10, Get<Slider>(Tool + "Speed/Slider_Speed").value);

        Beautify beautify = Camera.main.GetComponent<Beautify>();
        Left.toggle_FocusDepth.isOn = true;
        Assert.True(beautify.depthOfField);
        Click("mainCanvas/focusDepth/Btn_FocesDepth/effectlist/Second");
        Assert.Equal(1f, beautify.depthOfFieldFocalLength);
        Left.toggle_FocusDepth.isOn = false;
        Assert.False(beautify.depthOfField);
        Assert.Equal(0.08f, beautify.depthOfFieldFocalLength);
    }

    // A light item as a scene load makes it current (SceneData.GetItemGO): main, vice and fill lights.
    // The sky button's image, sun icon and lists and the light sliders' range are given here as the scene holds them.
    static GameObject LightItem()
    {
        SkyBoxManager box = C.view.skyBox;
        foreach (string n in new[] { "Main", "Vice", "Fill" })
            Get<Slider>("testCanvas/Test_LightPanel/" + n + "/Slider").maxValue = 8;
        C.view.ShowUIPanel(EnumController.UIPanelType.RightPanel);
        GameObject light = new GameObject("default_cj_DirectionalLight");
        foreach (string n in new[] { "Main", "Vice", "Fill" })
            new GameObject(n, typeof(Light)).transform.SetParent(light.transform, false);
        light.GetComponentsInChildren<Light>()[0].intensity = 2f;
        light.AddComponent<ItemLight>();
        C.lights.currentLight = light;
        box.LoadSkyBox();
        return light;
    }

    // The toolbar's light button opens the light panel on the scene's lights, its sliders set them;
    // the night button darkens the sky and lights.
    [Fact]
    public void LightPanelAndNightSky()
    {
        Workspace();
        Light[] lights = LightItem().GetComponentsInChildren<Light>();
        Click("mainCanvas/ToolBar/Btn_Light");
        Assert.True(V.Find("testCanvas/Test_LightPanel").gameObject.activeSelf);
        Assert.Equal(2f, Get<Slider>("testCanvas/Test_LightPanel/Main/Slider").value);
        Get<Slider>("testCanvas/Test_LightPanel/Vice/Slider").value = 0.75f;
        Assert.Equal(0.75f, lights[1].intensity);
        Assert.Equal("0.75", Get<Text>("testCanvas/Test_LightPanel/Vice/Value").text);

        Get<Button>("mainCanvas/ToolBar/Btn_Scene/Img_SceneBG/Btn_Skybox_Night").onClick.Invoke();
        Assert.Equal(0.5f, lights[0].intensity);
        Assert.False(lights[2].gameObject.activeSelf);
        Assert.True(C.view.skyBox.transform.Find("Sun").GetComponent<Image>().enabled);
        Assert.False(C.lights.currentLight.GetComponent<ItemLight>().isSun);
    }

    // The sky button turns the fill light off at night and on again by day.
    [Fact]
    public void SkyButtonNightTurnsTheFillLightOff()
    {
        Workspace();
        Light fill = LightItem().GetComponentsInChildren<Light>()[2];
        C.view.skyBox.GetComponent<Button>().onClick.Invoke();
        Assert.False(fill.gameObject.activeSelf);
        C.view.skyBox.GetComponent<Button>().onClick.Invoke();
        Assert.True(fill.gameObject.activeSelf);
        Assert.True(C.lights.currentLight.GetComponent<ItemLight>().isSun);
    }

    // The options panel's toggles set vsync, the fill light's shadows, the scene light and ambient
    // occlusion. The panel is given here as the scene holds it.
    [Fact]
    public void GraphicsOptions()
    {
        Workspace();
        GameObject light = LightItem();
        Transform panel = Ui("mainCanvas/OptionsPanel" + Guid.NewGuid().ToString("N"));
        foreach (string t in new[] { "syncToggle", "shadowToggle", "lightToggle", "ambientToggle" })
            Ui(panel, "Options/" + t, typeof(Toggle));
        panel.gameObject.AddComponent<OptionsPanel>();
        EngineLoop.Step();
        Toggle Option(string n) { return panel.Find("Options/" + n).GetComponent<Toggle>(); }

        Option("syncToggle").isOn = true;
        Assert.Equal(1, QualitySettings.vSyncCount);
        Option("syncToggle").isOn = false;
        Assert.Equal(0, QualitySettings.vSyncCount);
        Option("shadowToggle").isOn = true;
        Assert.Equal(LightShadows.Soft, light.GetComponentsInChildren<Light>()[2].shadows);
        Option("lightToggle").isOn = true;
        Option("lightToggle").isOn = false;
        Assert.False(light.activeSelf);
        Assert.Equal(new Color(1f, 1f, 1f, 0f), RenderSettings.ambientLight);
        Option("ambientToggle").isOn = true;
        Option("ambientToggle").isOn = false;
        Assert.False(Camera.main.GetComponent<AmbientOcclusion>().enabled);
    }
}
