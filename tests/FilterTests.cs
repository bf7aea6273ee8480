using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using LitJson;
using MVCS;
using SynlitecImageFilter;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

[Collection("program")]
public class FilterTests
{
    static ControllerManager C { get { return ControllerManager.Instance; } }

    static bool built;
    static NewFilterPanel P { get { return C.view.newFilterPanel; } }

    static void Click(Transform t)
    {
        t.GetComponent<Button>().onClick.Invoke();
        EngineLoop.Step();
    }

    static void Click(Button b)
    {
        Click(b.transform);
    }

    // Scenes are not written: the storyboard page gets its parts from the storyboard tests' builder
    // (built once), the filter panel the named children its Awake and
    // draw handlers find (sliders with their inspector range), and each style and type button the
    // outline parts and the preset (FilterParameterInit: the style's type, its slider values) that
    // the scene serializes. If another test opened the page before, the panel is loaded again.
    static void Build()
    {
        if (built)
            return;
        built = true;
        StoryboardTests.Build();
        Transform p = P.transform;
        foreach (string s in new[] { "ColorContrast", "ColorSaturation", "ColorBrightness", "LineContrast", "LineSaturation", "LineBrightness", "LineStrength" })
        {
            Slider slider = Ui(p, "ParameterPanel/" + s, typeof(Slider)).GetComponent<Slider>();
            slider.minValue = -10;
            slider.maxValue = 10;
        }
        Ui(p, "ParameterPanel/Enable", typeof(Toggle));
        foreach (string b in new[] { "ReferParameterBtn", "CloseBtn" })
            Ui(p, "ParameterPanel/" + b, typeof(Button));
        foreach (string b in new[] { "Darkest", "Dark", "Darker", "Lighter", "Light", "Lightest" })
            Ui(p, "ParameterPanel/DefaultButtons/" + b, typeof(Button), typeof(FilterParameter2));
        Ui(p, "FilterCenter", typeof(Image)).GetComponent<Image>().material = new Material((Shader)null);
        foreach (string b in new[] { "PreView", "SingleDrawBtn", "AllDrawBtn", "OriginDrawBtn" })
            Ui(p, "BtnPanel/" + b, typeof(Button), typeof(Image));
        Ui(C.view.transform, "mainCanvas/Windows/filterMask/LoadText", typeof(Text));
        var types = new[] { ImageFilterType2.ThreeD, ImageFilterType2.ColorPencil, ImageFilterType2.Cartoon, ImageFilterType2.WaterColor, ImageFilterType2.Pencil };
        for (int i = 0; i < P.filterBtn.Count; i++)
        {
            Transform b = P.filterBtn[i].transform;
            foreach (string c in new[] { "Image", "Name", "NameClick" })
                Ui(b, c);
            Ui(b, "Img", typeof(Image));
            Ui(b.parent, b.name, typeof(FilterParameterInit), typeof(FilterOutLine)).GetComponent<FilterParameterInit>().imageFilterType = types[i];
        }
        for (int i = 0; i < C.view.filterTypePanel.btnTypeList.Count; i++)
        {
            FilterParameterInit preset = C.view.filterTypePanel.btnTypeList[i].GetComponent<FilterParameterInit>();
            preset.imageFilterType = types[i / 4 + 1];
            preset.colorContrast = i % 4;
            preset.lineStrength = -(i % 4);
        }
        foreach (string t in new[] { "Comic", "Ancient", "WaterColor", "WhiteBlack" })
            Ui(C.view.filterTypePanel.transform, t + "TypePanel/Close", typeof(Button));
        if (typeof(NewFilterPanel).GetField("mResetBtn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(P) == null)
            CameraTests.Reload(p.gameObject, P);
    }

    /// <summary>
    /// A new 3D project with the given number of shots (rows through SaveSigPictureDB, each with a small
    /// capture), opened on the storyboard page with the strip's "edit storyboard" button.
    /// </summary>
    static long[] OpenStoryboard(int shots)
    {
        Build();
        if (C.view.storyBoardPanel.gameObject.activeSelf)
            Click(C.view.storyBoardPanel.transform.Find("StoryPanelBG/BackTo3D"));
        long id = C.mode.GetMaxProjectId() + 1;
        Constant.CURRENT_PROJECTID = id;
        Constant.CURRENT_SCENEID = 1;
        Constant.CURRENT_PICSCENE = 1;
        C.mode.SaveDataToProject("filter" + id);
        Transform pool = C.objectPool.mParent;
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        C.view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
        EngineLoop.Run(2);
        var ids = new System.Collections.Generic.List<long>();
        for (int i = 0; i < shots; i++)
            C.mode.SaveSigPictureDB(bean =>
            {
                Directory.CreateDirectory(Constant.CATCHPATH_CAPTURE);
                File.WriteAllBytes(Constant.CATCHPATH_CAPTURE + bean.shot_path_3d, new Texture2D(16, 9).EncodeToJPG());
                ids.Add(bean.id);
            });
        Click(C.view.projectPanel.transform.Find("EnterStoryBG"));
        ProgramBoot.RunUntil(() => C.view.storyGridPanel.Cast<Transform>().Select(t => t.name).SequenceEqual(ids.Select(i => i.ToString())) && C.view.storyBoardPanel.mExportBtn != null);
        ProgramBoot.Settle();
        return ids.ToArray();
    }

    // The user's mouse press on a row's picture (the event system selects it on the press).
    static void Select(long id)
    {
        Transform row = C.view.storyGridPanel.Find(id.ToString());
        EventSystem.current.SetSelectedGameObject(C.controllerCommon.GetTransformByTag(row, "SpriteObj").gameObject);
        Input.PressKey(KeyCode.Mouse0);
        EngineLoop.Step();
        Input.ReleaseKey(KeyCode.Mouse0);
        EngineLoop.Step();
    }

    static JsonData Stored(long id)
    {
        return JsonMapper.ToObject(C.mode.SelectSigPictureFromID(id).fiterParameter);
    }

    static JsonData Item(JsonData root, string name)
    {
        return root["data"].Cast<JsonData>().Single(d => (string)d["name"] == name);
    }

    // A shot's style and type, and the sliders moved on it, are kept as JSON in its row when
    // another shot is picked, and come back into the panel when its type is chosen again.
    [Fact]
    public void StyleAndParametersAreKeptInTheShotRowAndReadBack()
    {
        long[] ids = OpenStoryboard(2);
        Assert.Equal("Original", (string)Stored(ids[0])["nowFilterBtn"]);
        Assert.Equal(16, Stored(ids[0])["data"].Count);
        Assert.Equal(ids[0].ToString(), StoryBoardPanel.NowSelectGameObj.name);
        Click(P.mComicBtn);
        Assert.Equal(ImageFilterType2.ColorPencil, P.filterType);
        Click(C.view.filterTypePanel.mComic_TwoBtn);
        Assert.Equal(new[] { 2f, -2f }, new[] { P.colorContrast.value, P.lineStrength.value });
        P.colorContrast.value = 7;
        Select(ids[1]);
        JsonData row = Stored(ids[0]);
        Assert.Equal(new[] { "ComicBtn", "Comic_Two" }, new[] { (string)row["nowFilterBtn"], (string)row["filterTypeBtn"] });
        Assert.Equal(7.0, (double)Item(row, "Comic_Two")["colorContrast"]);
        Assert.Equal("Original", (string)Stored(ids[1])["nowFilterBtn"]);

        Select(ids[0]);
        Click(P.mComicBtn);
        Click(C.view.filterTypePanel.mComic_TwoBtn);
        Assert.Equal(7f, P.colorContrast.value);
    }

    // The left panel's filter arrows step through 3D (none), sketch (aberration) and outline
    // (blueprint); each switches the main camera's effect components. The left panel's parts are
    // the camera tests' (their builder, so the panel is built once).
    [Fact]
    public void FilterArrowsSwitchTheCameraEffects()
    {
        CameraTests.Workspace();
        Transform filter = C.view.leftPanel.transform.Find("Filter/Focus");
        GameObject cam = GameObject.Find("MainCamera");
        Func<bool[]> on = () => new[] { cam.GetComponent<NprEffects>().enabled, cam.GetComponent<RENMEREN.Outline>().enabled };
        C.leftPanelControl.filterIndex = 0;
        Click(filter.Find("Btn_Up"));
        Assert.Equal(new[] { true, false }, on());
        Click(filter.Find("Btn_Up"));
        Assert.Equal(new[] { false, true }, on());
        Assert.Equal("描边", filter.Find("Text").GetComponent<Text>().text);
        Click(filter.Find("Btn_Up"));
        Assert.Equal(new[] { false, true }, on());
        Click(filter.Find("Btn_Down"));
        Click(filter.Find("Btn_Down"));
        Assert.Equal(new[] { false, false }, on());
        Assert.Equal("三维", filter.Find("Text").GetComponent<Text>().text);
    }



    // A new account has no AI renders, so a draw opens the recharge tip; with three renders set on
    // the server, the selected shot and then "all shots" send each shot's picture to imageAI/add and
    // keep the styled file as the shot's filter path; the server's quota is then spent.
    [Fact]
    public void AllShotsAreStyledWithinTheServerQuotaAndRefusedPastIt()
    {
        string phone = SignInNew();
        try
        {
            long[] ids = OpenStoryboard(2);
            Click(P.mComicBtn);
            Click(C.view.filterTypePanel.mComic_OneBtn);
            Transform charge = C.view.hintCanvas.transform.Find("filterChargeTipPanel");
            charge.gameObject.SetActive(false);
            Click(P.transform.Find("BtnPanel/SingleDrawBtn"));
            ProgramBoot.RunUntil(() => charge.gameObject.activeSelf);
            charge.gameObject.SetActive(false);

            Call("test/imageai", ServerRequest.Json("account", phone, "count", 3));
            Click(P.transform.Find("BtnPanel/SingleDrawBtn"));
            ProgramBoot.RunUntil(() => C.mode.SelectSigPictureFromID(ids[0]).filter_path_3d == "filter_" + C.mode.SelectSigPictureFromID(ids[0]).shot_path_3d);
            Assert.True(string.IsNullOrEmpty(C.mode.SelectSigPictureFromID(ids[1]).filter_path_3d));
            Click(P.transform.Find("BtnPanel/AllDrawBtn"));
            Click(C.view.hintCanvas.transform.Find("filterAllConfirmPanel/filterAllConfirm/BtnYes"));
            // both rows take their filter file, and both styled pictures are downloaded
            ProgramBoot.RunUntil(() => ids.All(i => !string.IsNullOrEmpty(C.mode.SelectSigPictureFromID(i).filter_path_3d)) && P.realFilterCount == 2);
            foreach (long i in ids)
            {
                DB_SigPictrureBean row = C.mode.SelectSigPictureFromID(i);
                Assert.Equal("filter_" + row.shot_path_3d, row.filter_path_3d);
                Assert.Equal(File.ReadAllBytes(Constant.CATCHPATH_CAPTURE + row.shot_path_3d), File.ReadAllBytes(Constant.CATCHPATH_CAPTURE + row.filter_path_3d));
            }

            Click(P.transform.Find("BtnPanel/SingleDrawBtn"));
            ProgramBoot.RunUntil(() => charge.gameObject.activeSelf);
        }
        finally
        {
            ProgramBoot.SignIn();
        }
    }

    // The older filter panel (the storyboard page's OtherPanel): with black-and-white chosen, "all shots"
    // hands each shot's picture to the filter SDK, which refuses it unlicensed: nothing is written and the
    // mask stays. Behind the refusal the test writes the filtered files and reports the progress as a
    // licensed SDK would, and each shot's row takes its filtered file. Scenes are not written: the panel
    // gets the named children its InitViews finds, and is started again.
    [Fact]
    public void OlderPanelFiltersAllShotsIntoTheirRowsBehindTheSdkLicence()
    {
        long[] ids = OpenStoryboard(2);
        FilterPanel old = C.view.filterPanel;
        if (old.filterSlider == null)
        {
            Ui(C.view.transform, "mainCanvas/Windows/filterMask/LoadSlider", typeof(Image));
            foreach (string b in new[] { "Original", "BlackWhite", "Color" })
            {
                Transform t = Ui(old.transform, "FilterPanel/FiltetType/FilterContent/" + b, typeof(Button), typeof(FilterOutLine));
                Ui(t, "Image");
                Ui(t, "Text", typeof(Text));
            }
            foreach (string b in new[] { "BtnPanel/SingleDrawBtn", "BtnPanel/AllDrawBtn", "FilterPanel/PreviewBtn" })
                Ui(old.transform, b, typeof(Button));
            Ui(old.transform, "FilterPanel/FilterSlider", typeof(Slider));
            Ui(old.transform, "FilterPanel/FilterStrengthText", typeof(Text));
            CameraTests.Reload(old.gameObject, old);
        }
        Click(old.transform.Find("FilterPanel/FiltetType/FilterContent/BlackWhite"));
        Click(old.transform.Find("BtnPanel/AllDrawBtn"));
        EngineLoop.Run(5);
        Func<long, string> filtered = i => Constant.CATCHPATH_CAPTURE + C.mode.SelectSigPictureFromID(i).shot_path_3d.Split('.')[0] + "_Filtered.jpg";
        Assert.True(C.view.filterMask.activeSelf);
        Assert.DoesNotContain(ids, i => File.Exists(filtered(i)) || !string.IsNullOrEmpty(C.mode.SelectSigPictureFromID(i).filter_path_3d));
        foreach (long i in ids)
            File.Copy(Constant.CATCHPATH_CAPTURE + C.mode.SelectSigPictureFromID(i).shot_path_3d, filtered(i), true);
        old.CallBack(1);
        ProgramBoot.RunUntil(() => !C.view.filterMask.activeSelf && ids.All(i => !string.IsNullOrEmpty(C.mode.SelectSigPictureFromID(i).filter_path_3d)));
        foreach (long i in ids)
        {
            DB_SigPictrureBean row = C.mode.SelectSigPictureFromID(i);
            Assert.Equal(row.shot_path_3d.Split('.')[0] + "_Filtered.jpg", row.filter_path_3d);
            Assert.True(File.Exists(Constant.CATCHPATH_CAPTURE + row.filter_path_3d));
        }
    }

    // Each style button takes its own type, for the type panel and for the draw (watercolour too);
    // the reset button puts the chosen type's preset back into the sliders and the row.
    [Fact]
    public void EachStyleTakesItsOwnTypeAndResetRestoresThePreset()
    {
        long[] ids = OpenStoryboard(1);
        var expected = new[] { ImageFilterType2.ThreeD, ImageFilterType2.ColorPencil, ImageFilterType2.Cartoon, ImageFilterType2.WaterColor, ImageFilterType2.Pencil };
        for (int i = 0; i < P.filterBtn.Count; i++)
        {
            P.filterType = ImageFilterType2.Null;
            Click(P.filterBtn[i]);
            Assert.Equal(expected[i], P.filterType);
            Assert.Equal(expected[i], P.GetFilterTypeByNowBtn());
        }
        Click(C.view.filterTypePanel.mWaterColor_ThreeBtn);
        P.colorContrast.value = -6;
        P.lineStrength.value = 5;
        Click(P.transform.Find("ParameterPanel/ReferParameterBtn"));
        Assert.Equal(new[] { 3f, -3f }, new[] { P.colorContrast.value, P.lineStrength.value });
        JsonData item = Item(Stored(ids[0]), "WaterColor_Three");
        Assert.Equal(new[] { 3.0, -3.0 }, new[] { (double)item["colorContrast"], (double)item["lineStrength"] });
    }

    // A copied shot pasted in the storyboard takes the copied shot's filter JSON and parameters.
    [Fact]
    public void APastedShotTakesTheCopiedShotsFilterParameters()
    {
        long[] ids = OpenStoryboard(2);
        Click(P.mAncientBtn);
        Click(C.view.filterTypePanel.mAncient_OneBtn);
        P.colorContrast.value = 5;
        Select(ids[1]);
        Transform menu = C.view.storyBoardPanel.transform.Find("StoryPanelBG/StoryPanel/RightClickStoryAltasPanel/RightGridPanel");
        Transform first = C.view.storyGridPanel.Find(ids[0].ToString());
        C.controllerCommon.GetTransForm(first, "MirrorNumber").GetComponent<RightClick>().OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right });
        Click(menu.Find("Copy"));
        string second = TimeStamp.GetTimeStame();
        while (TimeStamp.GetTimeStame() == second)
            System.Threading.Thread.Sleep(20);
        C.controllerCommon.GetTransForm(C.view.storyGridPanel.Find(ids[1].ToString()), "MirrorNumber").GetComponent<RightClick>().OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right });
        Click(menu.Find("Paste"));
        long pasted = long.Parse(C.view.storyGridPanel.GetChild(2).name);
        Assert.DoesNotContain(pasted, ids);
        Assert.Equal(C.mode.SelectSigPictureFromID(ids[0]).fiterParameter, C.mode.SelectSigPictureFromID(pasted).fiterParameter);
        Assert.Equal(5.0, (double)Item(Stored(pasted), "Ancient_One")["colorContrast"]);
        Assert.Equal(5f, C.controllerCommon.dataItemPairs[pasted].data.Single(d => d.Name == "Ancient_One").ColorcContrast);
    }
}
