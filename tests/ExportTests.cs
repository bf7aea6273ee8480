using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using LitJson;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

[Collection("program")]
public class ExportTests
{
    static bool built;
    static ControllerManager C { get { return ControllerManager.Instance; } }
    static Transform Story { get { return C.view.storyBoardPanel.transform; } }
    static Transform Export { get { return C.view.mExportPanel.transform; } }

    // Scenes and prefabs are not written. The storyboard page is given its parts by the storyboard
    // tests' own builder (built once however the tests are ordered). The export settings panel gets the
    // children ExportPanel.Awake and its toggle groups (ExpStoryBoardType, ExpPictureType, ExpAllOrRange)
    // look up; the view gets the capture canvas, camera and progress windows ExportPanel.Awake finds; the
    // page and shot prefabs that ExportCommon loads get the named parts it copies into.
    static void Build()
    {
        if (built)
            return;
        built = true;
        StoryboardTests.Build();
        Transform v = C.view.transform;
        Ui(v, "CaptureCanvas", typeof(CanvasScaler));
        ((RectTransform)Ui(v, "CaptureCanvas/PreView/BG/PreGridPanel").parent.parent).sizeDelta = new Vector2(124, 175);
        Ui(v, "CaptureCanvas/PreView/InstructionPanel");
        ((RectTransform)Ui(v, "CaptureCanvas/PreViewMuch/BG/PreGridPanel").parent.parent).sizeDelta = new Vector2(175, 124);
        Ui(v, "CaptureCanvas/CaptureCamera", typeof(Camera));
        foreach (string w in new[] { "ExportPictureInit/ExPortTip/ExportInitPicText", "ExportPanel/ExPortTip/ExportPicText", "ExportPictureNumberInit/ExPortTip/ExportInitPicNumberText" })
        {
            Ui(v, "mainCanvas/Windows/" + w, typeof(Text));
            Ui(v, "mainCanvas/Windows/" + w.Split('/')[0] + "/ExPortTip/LoadSlider/LoadBg");
        }
        Transform e = Export;
        Ui(e, "PreAndExport/ExportBtn", typeof(Button));
        foreach (string p in new[] { "PreStartImg", "PreStoryBoard", "PreMuchBoard", "PreSingleBoard" })
            Ui(e, "PreAndExport/ShowPrePicturePanel/" + p);
        Ui(e, "ExportSetPanel/ExportType/StoryBoardBtn").SetSiblingIndex(0);   // the first toggle of its group
        foreach (string t in new[] { "StoryBoardBtn", "MuchShotBtn", "SingleShotBtn" })
        {
            Ui(e, "ExportSetPanel/ExportType/" + t, typeof(Toggle));
            Ui(e, "ExportSetPanel/ExportType/" + t + "/Background", typeof(Image));
            Ui(e, "ExportSetPanel/ExportType/" + t + "/Label", typeof(Text));
        }
        Ui(e, "ExportSetPanel/ExportType", typeof(ExpStoryBoardType));
        foreach (string t in new[] { "JPG", "PNG" })
            Ui(e, "ExportSetPanel/PictureType/" + t, typeof(Toggle));
        Ui(e, "ExportSetPanel/PictureType", typeof(ExpPictureType));
        string range = "ExportSetPanel/ExportSize/ExportAllOrRange/";
        foreach (string t in new[] { "All", "Range" })
            Ui(e, range + t, typeof(Toggle));
        foreach (string t in new[] { "Min", "Max" })
            Ui(e, range + t, typeof(Image), typeof(InputField));
        Ui(e, range.TrimEnd('/'), typeof(ExpAllOrRange));

        GameObject prefabs = new GameObject("exportPrefabs");
        prefabs.SetActive(false);
        foreach (string n in new[] { "PreViewStoryAltas", "PreViewStoryAltasSingle", "PreViewStoryAltasMuch" })
        {
            Transform shot = Ui(prefabs.transform, n);
            Ui(shot, "GameObject/IsVip");
            Ui(shot, "GameObject/Picture", typeof(Image)).tag = "SpriteObj";
            Ui(shot, "MirrorText", typeof(Text));
            Ui(shot, "AmplitudeContent", typeof(Text));
            foreach (string f in new[] { "Content", "Dialogue", "Time" })
                Ui(shot, f, typeof(Image), typeof(InputField));
            Resources.Register(n, shot.gameObject);
        }
        foreach (string n in new[] { "PreViewItem", "PreViewItemSingle", "PreViewItemMuchShot" })
            Resources.Register("_sw/" + n, Ui(prefabs.transform, n).gameObject);
    }

    /// <summary>
    /// A new 3D project with the given number of pictures (SaveSigPictureDB's rows, the capture the
    /// camera would write being a small image), opened on the storyboard page by the strip's button.
    /// </summary>
    static void OpenStoryboard(int pictures)
    {
        Build();
        if (Story.gameObject.activeSelf)
            Story.Find("StoryPanelBG/BackTo3D").GetComponent<Button>().onClick.Invoke();
        C.view.HideUIPanel(EnumController.UIPanelType.ReadyPanel);
        Constant.CURRENT_PROJECTID = C.mode.GetMaxProjectId() + 1;
        Constant.CURRENT_SCENEID = 1;
        Constant.CURRENT_PICSCENE = 1;
        C.mode.SaveDataToProject("export" + Constant.CURRENT_PROJECTID);
        Transform pool = C.objectPool.mParent;   // the item pool that the scene load of an opened project makes
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
        C.view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
        EngineLoop.Run(2);
        var ids = new List<long>();
        for (int i = 0; i < pictures; i++)
            C.mode.SaveSigPictureDB(bean =>
            {
                Directory.CreateDirectory(Constant.CATCHPATH_CAPTURE);
                File.WriteAllBytes(Constant.CATCHPATH_CAPTURE + bean.shot_path_3d, new Texture2D(16, 9).EncodeToJPG());
                ids.Add(bean.id);
            });
        C.view.projectPanel.transform.Find("EnterStoryBG").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => C.view.storyGridPanel.childCount == pictures && C.view.storyGridPanel.GetChild(0).name == ids[0].ToString());
        EngineLoop.Run(15);
    }

    static void Back()
    {
        Story.Find("StoryPanelBG/BackTo3D").GetComponent<Button>().onClick.Invoke();
        C.view.HideUIPanel(EnumController.UIPanelType.ReadyPanel);
        EngineLoop.Run(2);
    }

    // A click on a toggle of the export settings (style, picture type, all or range).
    static void Pick(string toggle)
    {
        Export.Find("ExportSetPanel/" + toggle).GetComponent<Toggle>().OnPointerClick(new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left });
    }

    /// <summary>
    /// The storyboard page's export button opens the export settings; the settings are picked, the
    /// export button is clicked and the save dialog answered with a path of the given name (or
    /// cancelled); returns the files written beside it, in name order.
    /// </summary>
    static string[] RunExport(string name, Action settings = null)
    {
        C.view.storyBoardPanel.mExportBtn.onClick.Invoke();
        EngineLoop.Step();
        Assert.True(Export.gameObject.activeInHierarchy);
        if (settings != null)
            settings();
        string dir = Path.Combine(ProgramBoot.DataRoot, "export-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        SFB.StandaloneFileBrowser.NextAnswer = name == null ? new string[0] : new[] { Path.Combine(dir, name) };
        Export.Find("PreAndExport/ExportBtn").GetComponent<Button>().onClick.Invoke();
        Assert.False(C.view.mExportPanel.m_ExPortViewPanelButton.interactable);
        ProgramBoot.RunUntil(() => C.view.mExportPanel.m_ExPortViewPanelButton.interactable, 2000);
        return Directory.GetFiles(dir).OrderBy(f => f).ToArray();
    }

    // The shot numbers on each page that was captured.
    static string[][] Pages()
    {
        return C.exPortCommon.m_StoryBoardItemList.Select(p => p.transform.Cast<Transform>().Select(s => s.Find("MirrorText").GetComponent<Text>().text).ToArray()).ToArray();
    }

    static Texture2D Picture(string file)
    {
        Texture2D t = new Texture2D(2, 2);
        Assert.True(t.LoadImage(File.ReadAllBytes(file)));
        return t;
    }

    [Fact]
    public void StoryboardOfThreeShotsIsExportedAsOneJpgPageBuiltFromTheGrid()
    {
        ProgramBoot.SignInMember();   // a non-member's export goes to the pay panel (the A version)
        OpenStoryboard(3);
        C.controllerCommon.GetTransForm(C.view.storyGridPanel.GetChild(1), "Content").GetComponent<InputField>().text = "a car comes";
        string[] files = RunExport("board.jpg");
        Assert.Equal(new[] { "board_0.jpg" }, files.Select(Path.GetFileName));
        Texture2D page = Picture(files[0]);
        Assert.Equal(new[] { 124, 175 }, new[] { page.width, page.height });
        Assert.Equal(new[] { new[] { "1", "2", "3" } }, Pages());
        Transform second = C.exPortCommon.m_StoryBoardItemList[0].transform.GetChild(1);
        Assert.Equal("a car comes", second.Find("Content").GetComponent<InputField>().text);
        Assert.NotNull(second.Find("GameObject/Picture").GetComponent<Image>().sprite);
        Back();
        ProgramBoot.SignIn();
    }

    [Fact]
    public void ARangeAsSingleShotsGivesOnePngPagePerShotOfTheRangeInOrder()
    {
        ProgramBoot.SignInMember();   // single shots are for members (the A version)
        OpenStoryboard(4);
        Action<string> range = max =>
        {
            Pick("ExportType/SingleShotBtn");
            Pick("PictureType/PNG");
            Pick("ExportSize/ExportAllOrRange/Range");
            Export.Find("ExportSetPanel/ExportSize/ExportAllOrRange/Min").GetComponent<InputField>().text = "2";
            Export.Find("ExportSetPanel/ExportSize/ExportAllOrRange/Max").GetComponent<InputField>().text = max;
        };
        string[] files = RunExport("shots.png", () => range("3"));
        Assert.Equal(new[] { "shots_0.png", "shots_1.png" }, files.Select(Path.GetFileName));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(files[1]).Take(4));
        Assert.Equal(new[] { 175, 124 }, new[] { Picture(files[1]).width, Picture(files[1]).height });
        Assert.Equal(new[] { new[] { "2" }, new[] { "3" } }, Pages());
        // An end that is not a number ends the range at the last shot, as an empty one does.
        RunExport("rest.png", () => range("四"));
        Assert.Equal(new[] { new[] { "2" }, new[] { "3" }, new[] { "4" } }, Pages());
        Back();
        ProgramBoot.SignIn();
    }

    [Fact]
    public void StoryboardPagesHoldFiveShotsAndManyShotPagesSixteen()
    {
        ProgramBoot.SignInMember();   // shot sequences are for members (the A version)
        OpenStoryboard(7);
        string[] files = RunExport("board.jpg");
        Assert.Equal(new[] { "board_0.jpg", "board_1.jpg" }, files.Select(Path.GetFileName));
        Assert.Equal(new[] { new[] { "1", "2", "3", "4", "5" }, new[] { "6", "7" } }, Pages());
        Assert.Equal(0xFF, File.ReadAllBytes(files[0])[0]);   // a JPEG's start

        files = RunExport("much.jpg", () => Pick("ExportType/MuchShotBtn"));
        Assert.Equal(new[] { "much_0.jpg" }, files.Select(Path.GetFileName));
        Assert.Equal(new[] { new[] { "1", "2", "3", "4", "5", "6", "7" } }, Pages());
        Assert.Equal(175, Picture(files[0]).width);
        Back();
        ProgramBoot.SignIn();
    }

    [Fact]
    public void ShootingModeExportsTheShootingGridWithTheShotsTextFromTheDatabase()
    {
        ProgramBoot.SignInMember();   // a non-member's export goes to the pay panel (the A version)
        OpenStoryboard(2);
        C.controllerCommon.GetTransForm(C.view.storyGridPanel.GetChild(1), "Dialogue").GetComponent<InputField>().text = "hello";
        Story.Find("TopPanel/Mode/ShootMode").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => C.view.mStoryShootContent.childCount == 2 && !C.view.mStoryShootContent.GetChild(0).name.Contains("Clone"));
        EngineLoop.Run(15);
        string[] files = RunExport("shoot.jpg");
        Assert.Single(files);
        Assert.Equal(new[] { new[] { "1", "2" } }, Pages());
        Assert.Equal("hello", C.exPortCommon.m_StoryBoardItemList[0].transform.GetChild(1).Find("Dialogue").GetComponent<InputField>().text);
        Story.Find("TopPanel/Mode/StoryMode").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Run(15);
        Back();
        ProgramBoot.SignIn();
    }

    [Fact]
    public void ACancelledSaveDialogWritesNothingAndFreesTheExportButton()
    {
        ProgramBoot.SignInMember();   // a non-member's export goes to the pay panel (the A version)
        OpenStoryboard(1);
        Assert.Empty(RunExport(null));
        Back();
        ProgramBoot.SignIn();
    }

    /// <summary>
    /// A new account, registered with the code the server issued and logged in through the login
    /// controller; the returned action signs the boot's user in again.
    /// </summary>
    static Action SignIn(out string phone)
    {
        phone = SignInNew();
        return () => ProgramBoot.SignIn();
    }


    static JsonData[] Orders(string phone)
    {
        return Call("test/state", "{}")["orders"].Cast<JsonData>().Where(o => (string)o["owner"] == phone).ToArray();
    }

    static string Decode(Texture t)
    {
        Color[] px = ((Texture2D)t).GetPixels();
        byte[] gray = new byte[px.Length];
        for (int i = 0; i < px.Length; i++)
            gray[i] = (byte)(255 * (0.299f * px[i].r + 0.587f * px[i].g + 0.114f * px[i].b));
        var source = new ZXing.RGBLuminanceSource(gray, t.width, t.height, ZXing.RGBLuminanceSource.BitmapFormat.Gray8);
        return new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(source))).Text;
    }

    // The pay-to-export panel is in no scene here: the test gives it (and its pay window beside it) the
    // children its InitViews looks up.
    static Transform PayPanel()
    {
        Transform pay = C.view.exportToPayPanel.transform;
        if (pay.Find("OperationPanel") == null)
        {
            Ui(pay, "MaskPanel");
            Ui(pay, "ScrollView/Viewport/Content/ImageItem");
            string o = "OperationPanel/", n = o + "NewsPanel/", c = o + "CalculateMoneyImage/", r = o + "RenderSettingsPanel/";
            foreach (string b in new[] { "BottomBtnPanel/LastBtn", "BottomBtnPanel/NextBtn", "BottomBtnPanel/AllSelectBtn", n + "GotoEditNewBtn", n + "VipImage/Button", r + "AllRenderToggleAndBtn/Button", r + "MirrorToggleAndBtn/Button", o + "ExitBtn", o + "PayButton", "../ExportPayPanel/RetBtn" })
                Ui(b.StartsWith("..") ? pay.parent : pay, b.TrimStart('.', '/'), typeof(Button));
            foreach (string t in new[] { n + "NameImage/Text", n + "TelImage/Text", n + "VipImage/Button/Text", n + "ImportFailShow", o + "Consulting content/Title/Introductions", o + "Consulting content/PriceSet/MoneyNum", o + "Consulting content/PriceSet/OriginalPriceText", c + "ShowOrder/OrderNum", c + "ShowImport/ImportNum", c + "ShowallItem/AllItemNum", c + "ShowSelectItem/SelectItemNum", c + "ShowMoney/ShowMoneyNum" })
                Ui(pay, t, typeof(Text));
            foreach (string i in new[] { n + "PeopleImage", r + "ImageItem/Picture", n + "VipImage/Button/Image" })
                Ui(pay, i, typeof(Image));
            Ui(pay.parent, "ExportPayPanel/PaymentPanel/imgPayment", typeof(Image));
            pay.parent.Find("ExportPayPanel").gameObject.SetActive(false);
            foreach (string t in new[] { "AllRenderToggleAndBtn", "MirrorToggleAndBtn" })
                Ui(pay, r + t, typeof(Toggle));
            foreach (string i in new[] { "FirstInput", "EndInput" })
                Ui(pay, r + i, typeof(Image), typeof(InputField));
        }
        return pay;
    }

    [Fact]
    public void PayToExportShowsTheExportPriceAndThePayCodeOfItsOrderWhichStaysUnpaid()
    {
        string phone;
        Action signOut = SignIn(out phone);
        OpenStoryboard(2);
        Transform pay = PayPanel();
        // A non-member's click on the export settings' export button opens the pay panel, every shot chosen.
        Action open = () =>
        {
            C.view.storyBoardPanel.mExportBtn.onClick.Invoke();
            EngineLoop.Step();
            Export.Find("PreAndExport/ExportBtn").GetComponent<Button>().onClick.Invoke();
            EngineLoop.Run(2);
            Assert.True(pay.gameObject.activeSelf);
        };
        open();
        Assert.Equal("2", pay.Find("OperationPanel/CalculateMoneyImage/ShowSelectItem/SelectItemNum").GetComponent<Text>().text);
        Text price = pay.Find("OperationPanel/Consulting content/PriceSet/MoneyNum").GetComponent<Text>();
        ProgramBoot.RunUntil(() => price.text == "1.00");   // the export goods (category 3), not the year card

        pay.Find("OperationPanel/PayButton").GetComponent<Button>().onClick.Invoke();
        Image code = pay.parent.Find("ExportPayPanel/PaymentPanel/imgPayment").GetComponent<Image>();
        ProgramBoot.RunUntil(() => code.sprite != null);
        Assert.True(code.gameObject.activeInHierarchy);
        JsonData order = Orders(phone).Single();
        Assert.Equal(new[] { "3", "2", "0" }, new[] { order["goodsId"].ToString(), order["count"].ToString(), order["payType"].ToString() });
        Assert.Equal("storyboard-pay:" + order["sn"] + ":0", Decode(code.sprite.texture));

        EngineLoop.Run(400);   // isPayOK is asked every 2 s: billing answers unpaid, so clientAuth is not started
        Assert.False((bool)Orders(phone).Single()["paid"]);
        Func<JsonData[]> auths = () => Call("test/state", "{}")["clientAuth"].Cast<JsonData>().Where(a => (string)a["owner"] == phone).ToArray();
        Assert.Empty(auths());
        // Only the test's own call pays: the next isPayOK sees it and the export licence is asked for
        // (and refused by the stand-in; the export itself is run behind it by the tests above).
        Call("test/pay", ServerRequest.Json("sn", (string)order["sn"]));
        ProgramBoot.RunUntil(() => auths().Length == 1, 300);
        Assert.Equal((string)order["sn"], (string)auths()[0]["sn"]);
        pay.parent.Find("ExportPayPanel/RetBtn").GetComponent<Button>().onClick.Invoke();
        pay.Find("OperationPanel/ExitBtn").GetComponent<Button>().onClick.Invoke();
        Assert.False(pay.gameObject.activeSelf);
        Back();
        // Opened again for a storyboard of three shots, it counts and chooses them again.
        OpenStoryboard(3);
        open();
        Assert.Equal("3", pay.Find("OperationPanel/CalculateMoneyImage/ShowSelectItem/SelectItemNum").GetComponent<Text>().text);
        pay.Find("OperationPanel/ExitBtn").GetComponent<Button>().onClick.Invoke();
        Back();
        signOut();
    }

    [Fact]
    public void QRCodeBuilderEncodesThePaymentAddressItIsGiven()
    {
        string phone, address = null;
        Action signOut = SignIn(out phone);
        C.pointsMirror.GoodsList(price => C.pointsMirror.OrderAdd(1, url => address = url));
        ProgramBoot.RunUntil(() => address != null);
        GameObject image = new GameObject("payRawImg", typeof(RectTransform), typeof(RawImage));
        image.AddComponent<Tools.QRCodeBuilder>().payUrl = address;
        EngineLoop.Step();
        Assert.Equal(address, Decode(image.GetComponent<RawImage>().texture));
        UnityEngine.Object.Destroy(image);
        signOut();
    }

    [Fact]
    public void ExportStylesForMembersOnlyOfferANonMemberTheUpgrade()
    {
        OpenStoryboard(2);
        C.view.storyBoardPanel.mExportBtn.onClick.Invoke();
        EngineLoop.Step();
        Pick("ExportType/MuchShotBtn");
        Assert.Equal(EnumController.ExportStyle.StoryBoard, PublicAttribute.mExportStyle);
        Assert.Equal("导出镜头序列功能需要专业版才能使用，是否升级？", C.view.transform.Find("hintCanvas/hintPanel/newWindo/WarningText").GetComponent<Text>().text);
        Pick("ExportType/SingleShotBtn");
        Assert.Equal(EnumController.ExportStyle.StoryBoard, PublicAttribute.mExportStyle);
        C.view.hintCanvas.HintWindo(false);
        Back();
    }
}
