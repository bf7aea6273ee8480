/*
 * Drives the running program's personal centre through its own UI: profile editing, messages and
 * notices, paying for and redeeming membership, the refused trial, feedback and usage logs. Each
 * fact signs in a fresh account with SignInNew and builds the centre's missing children once
 * through BuildCentre. It then presses buttons by raising their pointer handlers and polls with
 * RunUntil until the view, or the test server's state read through Call("test/state"), shows the
 * expected result. All tests share ControllerManager.Instance and static program fields, and
 * Dispose restores the boot user after each one.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using LitJson;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

/// <summary>
/// xunit runs the tests of one collection one at a time, which these need because they all drive
/// the same controller and static fields such as Constant.USER_BEAN and PublicAttribute.isVipLock.
/// </summary>
[Collection("program")]
public class UserCentreTests : IDisposable
{
    /// <summary>
    /// Static, so it outlives the per-test instances; once the centre's objects exist, BuildCentre
    /// returns at once instead of adding them again.
    /// </summary>
    private static bool built;
    /// <summary>
    /// The program's single controller: every Find and Panel path starts from its view.
    /// </summary>
    private readonly ControllerManager controller = ControllerManager.Instance;

    // After each test the boot's user signs in again (its membership sets the locks) and the trial's refusal is forgotten.
    public void Dispose()
    {
        // The centre is closed and two frames are run before the lock flag is cleared and the user
        // signs in again.
        controller.view.personal.gameObject.SetActive(false);
        EngineLoop.Run(2);
        PublicAttribute.isVipLock = false;
        ProgramBoot.SignIn();
        // Closes any hint window a test left open, such as the upgrade question raised by the
        // refused trial.
        controller.view.hintCanvas.HintWindo(false);
    }

    [Fact]
    public void EditProfileWithNewAvatar()
    {
        // A new account starts with its phone number as its nickname, which the edit form shows.
        string phone = SignInNew();
        OpenCentre();
        Click(Panel("FeaturesPanel/HomePanel/MsgPanel/UserPanel/btn_Edtior"));
        Transform edit = Panel("FeaturesPanel/CompilePanel");
        Assert.True(edit.gameObject.activeSelf);
        Assert.Equal(phone, edit.Find("txtNickname/InputField").GetComponent<InputField>().text);
        edit.Find("txtNickname/InputField").GetComponent<InputField>().text = "导演小王";
        edit.Find("txtSchool/InputField").GetComponent<InputField>().text = "电影学院";
        edit.Find("txtAddress/InputField").GetComponent<InputField>().text = "北京";
        // Index 29 (2019 - 1990) is the option the test expects to read 1990; month index 4 and
        // day index 5 become 05 and 06 in the birthday asserted below.
        edit.Find("txtBirthday/Dropdown_Year").GetComponent<Dropdown>().value = 2019 - 1990;
        edit.Find("txtBirthday/Dropdown_Mouth").GetComponent<Dropdown>().value = 4;
        edit.Find("txtBirthday/Dropdown_Day").GetComponent<Dropdown>().value = 5;
        // The next file dialog answers with the generated picture, so the head button loads it
        // without any input.
        SFB.StandaloneFileBrowser.NextAnswer = new[] { Png("avatar.png") };
        Click(edit.Find("txtHead/Button"));
        Assert.NotNull(edit.Find("txtHead/Image").GetComponent<Image>().sprite);
        Click(edit.Find("btnPreserve"));

        // The save reply returns to the home page; 0.5 s later the profile is read back into USER_BEAN.
        ProgramBoot.RunUntil(() => Constant.USER_BEAN.userData.NickName == "导演小王");
        UserBean.UserData user = Constant.USER_BEAN.userData;
        Assert.Equal("电影学院/北京", user.School + "/" + user.Province);
        // Birthday is kept as a timestamp; TimeStamp.GetTime turns its string form back into a
        // date for the comparison.
        Assert.Equal("1990-05-06", TimeStamp.GetTime(user.Birthday.ToString()).ToString("yyyy-MM-dd"));
        Assert.EndsWith("avatar.png", user.Img);
        // The avatar stored at the URL in Img is downloaded and compared byte for byte with the
        // local file, proving the upload sent the picture unchanged.
        Assert.Equal(File.ReadAllBytes(Png("avatar.png")), new WebClient().DownloadData(user.Img));
        Assert.True(Panel("FeaturesPanel/HomePanel").gameObject.activeSelf);
        Assert.Equal("导演小王", controller.view.toolBarPanel.txt_Name.text);
        // The data tab shows the same birthday in the same yyyy-MM-dd form.
        Click(Panel("Toolbar/Group/btnData"));
        Assert.Equal("1990-05-06", Panel("FeaturesPanel/PersonagePanel/txtBirthday/txtValue").GetComponent<Text>().text);
    }

    [Fact]
    public void ReadMessagesAndNotices()
    {
        string phone = SignInNew();
        // Adds one type 1 message for this account on the test server; the list then shows two
        // rows, so the new account already holds one other.
        Call("test/msg", ServerRequest.Json("account", phone, "type", 1, "title", "审核通过", "content", "您的作品已通过审核"));
        OpenCentre();
        Click(Panel("Toolbar/Group/btnMsg"));
        Transform rows = Panel("FeaturesPanel/NewsPanel/Scroll View/Viewport/Content");
        ProgramBoot.RunUntil(() => rows.GetComponentsInChildren<ScrollNews>().Length == 2);
        // PersonalCenter.num counts the unread messages: 2 here, 1 after one is opened.
        Assert.Equal(2, PersonalCenter.num);
        ScrollNews news = rows.GetComponentsInChildren<ScrollNews>().First(n => n.NewsList.title == "审核通过");
        // newNews is the row's unread marker.
        Assert.True(news.newNews.activeSelf);

        // Opening the detail marks the message read, once: a second open sends nothing more.
        Click(news.btnDetail.transform);
        Click(news.btnDetail.transform);
        Assert.Equal("您的作品已通过审核", Field<Text>(controller.view.hintCanvas.NewsDetailPanel, "txtContent").text);
        Assert.False(news.newNews.activeSelf);
        Assert.Equal(1, PersonalCenter.num);
        // The server agrees: of the account's two messages, exactly one still has isRead 0.
        ProgramBoot.RunUntil(() => Messages(phone).Count(m => (int)m["isRead"] == 0) == 1);

        // The notices window (tool bar's Notice; the standalone start hides the user icon that holds it, so
        // its onClick is raised): one tab and one panel per notice of notice/ApiList. Its prefabs and the
        // window's children are not written: the test gives what NoticePanelTwo finds.
        NoticePanelTwo notices = NoticeWindow();
        Find("mainCanvas/ToolBar/UserIcon/Txt_Name/Notice").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => notices.buttons.Count == 1);
        // The tab takes its label from the notice's title.
        Assert.Equal("致用户的信", notices.buttons[0].transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal("感谢您的使用。", notices.CurrentPanel.transform.Find("TextPanel/Viewport/Content/Text").GetComponent<Text>().text);
        Assert.True(notices.buttons[0].transform.Find("Image").gameObject.activeSelf);
        Click(notices.btn_Close.transform);
    }

    [Fact]
    public void BuyVipUnpaidThenPaidByTheTest()
    {
        string phone = SignInNew();
        // A non-member meets the locks: the ready panel's and the storyboard page's export, the item window's collect,
        // the 2D eraser.
        Transform collect = Find("mainCanvas/Windows/TransCtrl/TransCtrlCharacter/Collect");
        GameObject storyLock = Find("mainCanvas/StoryboardPanel/EdiotrPanelBG/ExportBtn/OpenLock").gameObject;
        Assert.True(storyLock.activeSelf);
        Toggle eraser = controller.view.twoDBrushPanel.StartbrushToggle;
        Assert.True(controller.view.readyPanel.btnExport_Suo.gameObject.activeSelf);
        Assert.True(collect.Find("UILock").gameObject.activeSelf);
        Assert.False(eraser.interactable);
        OpenCentre();
        Click(Panel("FeaturesPanel/HomePanel/VipPanel/VipHolder/btn_Pay"));
        Transform list = Panel("FeaturesPanel/HomePanel/VipPanel/PayPanel/PaySelect/moneyList");
        // The list already holds the built "row" object, so two children means one more row, named
        // 1, has arrived from the price list.
        ProgramBoot.RunUntil(() => list.Find("1") && list.Find("1").gameObject.activeSelf && list.childCount == 2);
        // Chooses WeChat as the way to pay; the QR tip checked below is the WeChat one.
        Panel("FeaturesPanel/HomePanel/VipPanel/PayPanel/PaySelect/PayWay/btnWx/Toggle").GetComponent<ToggleEX>().OnPointerClick(Pointer());
        // Selecting row 1 writes its name and price into txtSelectPay.
        list.Find("1").GetComponent<Toggle>().isOn = true;
        string chosen = Panel("FeaturesPanel/HomePanel/VipPanel/PayPanel/Pay/txtSelectPay").GetComponent<Text>().text;
        Assert.StartsWith("已选", chosen);
        Assert.EndsWith(" 专业版年卡￥298.00", chosen);
        Click(Panel("FeaturesPanel/HomePanel/VipPanel/PayPanel/Pay/btnPay"));
        Image qr = Panel("FeaturesPanel/PaymentPanel/imgPayment").GetComponent<Image>();
        ProgramBoot.RunUntil(() => qr.sprite != null);
        Assert.Equal("请使用微信扫描二维码完成付款", Panel("FeaturesPanel/PaymentPanel/imgPayment/Text_PayTip").GetComponent<Text>().text);

        // Billing answers unpaid: the order waits, the account is as it was.
        JsonData order = Orders(phone).Single();
        Assert.False((bool)order["paid"]);
        // The order records payType 0 for the WeChat choice.
        Assert.Equal(0, (int)order["payType"]);
        // 200 frames of unpaid replies leave the payment panel open and the account unchanged.
        EngineLoop.Run(200);
        Assert.True(Panel("FeaturesPanel/PaymentPanel").gameObject.activeSelf);
        Assert.Equal(0, Constant.USER_BEAN.userData.IsVip);
        Assert.False(PublicAttribute.IsDredgeVip);

        // Only the test's own call sets the order paid; the program's check then finds it and reads the profile.
        Call("test/pay", ServerRequest.Json("sn", (string)order["sn"]));
        // A longer limit is given here, since the program's check must first find the paid order
        // and then read the profile.
        ProgramBoot.RunUntil(() => Constant.USER_BEAN.userData.IsVip == 1, 1500);
        ProgramBoot.RunUntil(() => PublicAttribute.IsDredgeVip);
        Assert.Equal("专业版", Panel("FeaturesPanel/HomePanel/MsgPanel/VipPanel/txt_UserType/versions/txtVersions").GetComponent<Text>().text);
        Assert.True(Panel("FeaturesPanel/HomePanel").gameObject.activeSelf);
        // The member's locks come off.
        Assert.False(controller.view.readyPanel.btnExport_Suo.gameObject.activeSelf);
        Assert.False(storyLock.activeSelf);
        Assert.False(collect.Find("UILock").gameObject.activeSelf);
        Assert.True(collect.GetComponent<Button>().interactable);
        Assert.True(eraser.interactable);
    }

    [Fact]
    public void RedeemCodeRefusedLeavesTheAccount()
    {
        string phone = SignInNew();
        OpenCentre();
        // btnCharger opens the redeem code window.
        Click(Panel("FeaturesPanel/HomePanel/MsgPanel/VipPanel/btnCharger"));
        Assert.True(Panel("FeaturesPanel/HomePanel/VipCharger").gameObject.activeSelf);
        Text toast = controller.view.hintCanvas.transform.Find("ToastPanel/Text").GetComponent<Text>();
        // 12345 was never issued, so the server refuses it.
        Redeem("12345");
        ProgramBoot.RunUntil(() => toast.text == "兑换失败:兑换码无效");
        // The server's record of the account stays a non-member.
        Assert.Equal(0, (int)User(phone)["isVip"]);

        // An empty code is refused before any call.
        Redeem("");
        // Checked without waiting, since the refusal is shown at once.
        Assert.Equal("兑换码不能为空！", toast.text);

        // A code that the test itself issued is taken once.
        Call("test/cdkey", ServerRequest.Json("code", "67890"));
        Redeem("67890");
        ProgramBoot.RunUntil(() => toast.text == "兑换成功！");
        Assert.Equal(1, (int)User(phone)["isVip"]);
        // The same code a second time is refused as invalid.
        Redeem("67890");
        ProgramBoot.RunUntil(() => toast.text == "兑换失败:兑换码无效");
    }

    [Fact]
    public void TrialRefusedKeepsTheLocks()
    {
        SignInNew();
        OpenCentre();
        // The centre is hidden so that its showing again later proves the second lock press opened
        // it.
        Find("mainCanvas/PersonalCenter").gameObject.SetActive(false);
        Transform collect = Find("mainCanvas/Windows/TransCtrl/TransCtrlCharacter/Collect");
        // Only buttons in uiLockList take part in the member locks.
        Assert.Contains(collect.gameObject, PublicAttribute.uiLockList);
        try
        {
            // The lock on the collect button (its item panel shows with a selected character, so the lock's
            // onClick is raised) asks for the trial; the server refuses it.
            collect.Find("UILock").GetComponent<Button>().onClick.Invoke();
            // isVipLock is set once the server refuses the trial; Dispose clears it for the next
            // test.
            ProgramBoot.RunUntil(() => PublicAttribute.isVipLock);
            Assert.False(collect.GetComponent<Button>().interactable);
            Assert.True(collect.Find("UILock").gameObject.activeSelf);
            Assert.Equal("收藏素材需要专业版才能使用，是否升级？", controller.view.hintCanvas.transform.Find("hintPanel/newWindo/WarningText").GetComponent<Text>().text);

            // Now the lock goes straight to the user centre's upgrade offer.
            collect.Find("UILock").GetComponent<Button>().onClick.Invoke();
            Assert.True(controller.view.personal.gameObject.activeSelf);
        }
        finally
        {
            // The refused trial leaves the button non-interactable; restoring it even when an
            // assertion fails keeps later tests from starting with it disabled.
            collect.GetComponent<Button>().interactable = true;
        }
    }

    [Fact]
    public void FeedbackWithPictures()
    {
        string phone = SignInNew();
        // The feedback window's children are not in example/scene.txt: the test gives what SuggestPanel finds.
        Transform panel = Find("hintCanvas/suggestPanel");
        // The panel and its SuggestPanel are made once; later runs find the component and reuse
        // them.
        if (!panel.GetComponent<SuggestPanel>())
        {
            Build(panel, "Btn_Close : Button", "greyPanel/inputDescribe : InputField", "greyPanel/inputMailbox : InputField",
                "greyPanel/inputPhone : InputField", "greyPanel/btnSubmit : Button", "greyPanel/btnOfficial : Button", "greyPanel/hint : Text",
                "greyPanel/addImage/img0 : Image", "greyPanel/addImage/img1 : Image", "greyPanel/addImage/img2 : Image", "greyPanel/addImage/btnAddImage : Button");
            // Hidden before SuggestPanel is added, matching the closed state SendBug opens.
            panel.gameObject.SetActive(false);
            panel.gameObject.AddComponent<SuggestPanel>();
        }
        // Help drop-down's "send bug" (the drop-down opens on hover, so its onClick is raised).
        SendBug();
        // One step lets the open take effect before its state is checked.
        EngineLoop.Step();
        Assert.True(panel.gameObject.activeSelf);
        Transform grey = panel.Find("greyPanel");
        Transform add = grey.Find("addImage/btnAddImage");
        for (int i = 0; i < 3; i++)
        {
            SFB.StandaloneFileBrowser.NextAnswer = new[] { Png("shot" + i + ".png") };
            Click(add);
        }
        // Three pictures fill img0 to img2, and the add button is then hidden.
        Assert.False(add.gameObject.activeSelf);
        // over 500 characters: nothing is sent and the text can still be shortened
        InputField describe = grey.Find("inputDescribe").GetComponent<InputField>();
        // 501 characters, one more than the 500 allowed.
        describe.text = new string('长', 501);
        Click(grey.Find("btnSubmit"));
        // The refusal leaves the window open and the field editable, so the text can still be
        // changed.
        Assert.True(panel.gameObject.activeSelf && describe.interactable);
        describe.text = "导出时卡住";
        grey.Find("inputPhone").GetComponent<InputField>().text = phone;
        Click(grey.Find("btnSubmit"));
        Assert.False(panel.gameObject.activeSelf);
        ProgramBoot.RunUntil(() => State()["feedback"].Cast<JsonData>().Any(f => (string)f["content"] == "导出时卡住"));
        // Last picks the newest record with this content, in case earlier runs left the same text
        // in the server state.
        JsonData sent = State()["feedback"].Cast<JsonData>().Last(f => (string)f["content"] == "导出时卡住");
        // Traced: the phone typed in, "-" for the empty mailbox field, and all three pictures.
        Assert.Equal(phone + "/-/3", (string)sent["phone"] + "/" + (string)sent["email"] + "/" + sent["files"].Count);
        Assert.Equal(phone, (string)sent["owner"]);

        // The next feedback can add pictures again.
        SendBug();
        Assert.True(add.gameObject.activeSelf);
        // A new feedback starts with an empty description.
        Assert.Equal("", grey.Find("inputDescribe").GetComponent<InputField>().text);
        Click(panel.Find("Btn_Close"));
    }

    [Fact]
    public void UsageEventsAreLogged()
    {
        string phone = SignInNew();
        // Each call sends one log entry whose levels are the area name and the two arguments.
        controller.userBehavior.CameraFunction("截图次数", "三维分镜");
        controller.userBehavior.StoryBoardInterface("导出入口选择", "故事版页面进入");
        // Counting only this owner's entries keeps other accounts' logs out of the count.
        ProgramBoot.RunUntil(() => State()["logActions"].Cast<JsonData>().Count(l => (string)l["owner"] == phone) == 2);
        JsonData log = State()["logActions"].Cast<JsonData>().First(l => (string)l["owner"] == phone && (string)l["level0"] == "相机功能");
        // Without an argument, arg is stored as "-".
        Assert.Equal("相机功能/截图次数/三维分镜/-", (string)log["level0"] + "/" + log["level1"] + "/" + log["level2"] + "/" + log["arg"]);
        // The local list puts the later event first: the storyboard entry was logged second.
        Assert.StartsWith("第一层：故事版界面", controller.userBehavior.list[0]);
        Assert.StartsWith("第一层：相机功能", controller.userBehavior.list[1]);
    }


    /// <summary>
    /// The tool bar's VIP button opens the personal centre (ViewManager's UserInfoPanel entry) on its home tab.
    /// </summary>
    private void OpenCentre()
    {
        BuildCentre();
        Click(Find("mainCanvas/ToolBar/BtnVip"));
        // Two frames let the centre open before it is checked.
        EngineLoop.Run(2);
        Assert.True(controller.view.personal.gameObject.activeSelf);
        // btnMaster is the home tab, where every caller starts.
        Click(Panel("Toolbar/Group/btnMaster"));
    }

    /// <summary>
    /// The personal centre's children are not in example/scene.txt: the test gives what PersonalCenterUI
    /// finds, its pay toggles' serialized events, the news row prefab "FinalIk/imgNews" and the news
    /// detail window's serialized texts.
    /// </summary>
    private void BuildCentre()
    {
        if (built)
        {
            return;
        }
        built = true;
        // Path prefixes for the home, membership, pay, data, edit, news and payment panels keep
        // the lines below short.
        string h = "FeaturesPanel/HomePanel/", v = h + "MsgPanel/VipPanel/", p = h + "VipPanel/PayPanel/", d = "FeaturesPanel/PersonagePanel/",
            c = "FeaturesPanel/CompilePanel/", n = "FeaturesPanel/NewsPanel/", y = "FeaturesPanel/PaymentPanel/imgPayment";
        Transform centre = controller.view.personal.transform;
        // Each line is "path : Component, ..."; parents are made as needed and each named
        // component is added once.
        Build(centre, "Toolbar/Group/btnMaster/ClickLine", "Toolbar/Group/btnData/ClickLine", "Toolbar/Group/btnMsg/ClickLine",
            "Toolbar/Group/btnMaster : Button", "Toolbar/Group/btnData : Button", "Toolbar/Group/btnMsg : Button", "Toolbar/btnQuit : Button",
            h + "MsgPanel/UserPanel/img_Icon : Image", h + "MsgPanel/UserPanel/txt_Name : Text", h + "MsgPanel/UserPanel/btn_Edtior : Button",
            h + "MsgPanel/UserPanel/txt_Provine : Text", v + "img_Logo/imgTryout : Image", v + "img_Logo/imgOfficial : Image",
            v + "txt_UserType/versions/txtVersions : Text", v + "txt_VipExpire/txt_VipExpire : Text", v + "txt_ImageAIBalance/txt_ImageAIBalance : Text",
            v + "txt_UserType/btnUpgrade : Button", v + "btnCharger : Button", h + "MsgPanel/WalletPanel/txtInvitation/InputField : InputField",
            h + "VipPanel/VipHolder/img_Logo/imgDredge : Image", h + "VipPanel/VipHolder/img_Logo/imgNotDredge : Image",
            h + "VipPanel/VipHolder/btn_Pay/Text : Text", h + "VipPanel/VipHolder/btn_Pay : Button", h + "VipPanel/FeaturesPanel_Loading/btnMore : Button",
            p + "PaySelect/moneyList/row/txtLabel : Text", p + "PaySelect/moneyList/row/txtValue : Text", p + "PaySelect/moneyList/row : Toggle",
            p + "PaySelect/otherGoodList/row/txtLabel : Text", p + "PaySelect/otherGoodList/row/txtValue : Text", p + "PaySelect/otherGoodList/row : Toggle",
            p + "PaySelect/PayWay/btnWx : Button", p + "PaySelect/PayWay/btnWx/Toggle : ToggleEX", p + "PaySelect/PayWay/btnAlipay/Toggle : ToggleEX",
            p + "PaySelect/imgActivity : Image", p + "Pay/txtSelectPay : Text", p + "Pay/txtDescribe/Text : Text", p + "Pay/btnPay : Button, Image",
            h + "VipCharger/InputField : InputField", h + "VipCharger/btnOKCharger : Button", h + "VipCharger/btnResetCharger : Button",
            h + "VipCharger/btnCancelCharger : Button", d + "btnCompile : Button", d + "txtNickname/txtValue : Text", d + "imgHead/Image : Image",
            d + "txtSchool/txtValue : Text", d + "txtLogin/txtValue : Text", d + "txtBirthday/txtValue : Text", d + "txtAddress/txtValue : Text",
            d + "txtInfo/txtValue : Text", d + "btnUpgrade : Button", d + "txtType/txtValue : Text", c + "txtNickname/InputField : InputField",
            c + "txtHead/Button : Button", c + "txtHead/Image : Image", c + "dropSex/Dropdown : Dropdown", c + "txtSchool/InputField : InputField",
            c + "txtSynopsis/InputField : InputField", c + "txtBirthday/Dropdown_Year : Dropdown", c + "txtBirthday/Dropdown_Mouth : Dropdown",
            c + "txtBirthday/Dropdown_Day : Dropdown", c + "txtBirthday : BirthdayHolder", c + "txtAddress/InputField : InputField",
            c + "btnPreserve : Button", c + "btnCancel : Button", n + "txtNews : Text", n + "Scroll View/Viewport/Content",
            y + "/Text_PayTip : Text", y + "/ImgWeiChatPay : Image", y + "/ImgAliPay : Image", y + " : Image", "FeaturesPanel/PaymentPanel/btnReturn : Button");
        foreach (string b in new[] { "btnAllNews", "btnSystemNews", "btnPersonageNews" })
        {
            Build(centre, n + "news/" + b + "/Image", n + "news/" + b + "/Text : Text", n + "news/" + b + " : Button");
        }
        // The true argument also reaches inactive toggles, and each gets an event object of its
        // own in place of the serialized one.
        foreach (ToggleEX toggle in centre.GetComponentsInChildren<ToggleEX>(true))
        {
            toggle.onValueChange = new ToggleEX.ToggleEXEvent();
        }

        // An inactive root keeps the templates out of view.
        GameObject prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        // "imgNews : ScrollNews" comes last so that Build returns the row itself.
        Transform row = Build(prefabs.transform, "imgNews/txtHeadine : Text", "imgNews/txtNews : Text", "imgNews/txtTime : Text",
            "imgNews/btnDetail : Button", "imgNews/btnRead : Button", "imgNews/newNews", "imgNews : ScrollNews");
        ScrollNews news = row.GetComponent<ScrollNews>();
        // Fills the public fields of ScrollNews, except strings, bools and the NewsList, from the
        // child of the same name: GameObject fields get the child object, e.g. newNews, and other
        // fields get its first component of that type, e.g. btnDetail's Button.
        foreach (FieldInfo field in typeof(ScrollNews).GetFields().Where(f => f.FieldType != typeof(string) && f.FieldType != typeof(bool) && f.FieldType != typeof(NewsList)))
        {
            Transform child = row.Find(field.Name);
            field.SetValue(news, field.FieldType == typeof(GameObject) ? (object)child.gameObject : Comp(child, field.FieldType));
        }
        // Registered under the path the news list loads its row prefab from.
        Resources.Register("FinalIk/imgNews", row.gameObject);

        NewsDetailPanel detail = controller.view.hintCanvas.NewsDetailPanel;
        Build(detail.transform, "btnClose : Button", "txtContent : Text", "txtTitle : Text", "txtTime : Text");
        // NewsDetailPanel keeps these as private fields, so reflection fills each one with the
        // component built under the same name.
        foreach (string f in new[] { "btnClose", "txtContent", "txtTitle", "txtTime" })
        {
            FieldInfo field = typeof(NewsDetailPanel).GetField(f, BindingFlags.Instance | BindingFlags.NonPublic);
            field.SetValue(detail, Comp(detail.transform.Find(f), field.FieldType));
        }
    }

    private NoticePanelTwo NoticeWindow()
    {
        Transform window = Find("hintCanvas/NoticePanelTwo");
        NoticePanelTwo notices = window.GetComponent<NoticePanelTwo>();
        // Built once; a later call returns the window as it stands.
        if (notices)
        {
            return notices;
        }
        GameObject prefabs = new GameObject("noticePrefabs");
        prefabs.SetActive(false);
        // The tab and letter templates are registered under the paths NoticePanelTwo loads, with
        // children named as the test reads them.
        Resources.Register("Prefabs/NoticePanel/Btn_Notice", Build(prefabs.transform, "Btn_Notice/Text : Text", "Btn_Notice/Image", "Btn_Notice : Button").gameObject);
        Resources.Register("Prefabs/NoticePanel/LetterPanel", Build(prefabs.transform, "LetterPanel/TextPanel/Viewport/Content/Text : Text", "LetterPanel/Versions : Text", "LetterPanel").gameObject);
        Build(window, "ButtonList", "Panel", "Close : Button");
        window.gameObject.SetActive(false);
        notices = window.gameObject.AddComponent<NoticePanelTwo>();
        // Starting with empty lists lets the test wait for exactly one tab per notice.
        notices.buttons = new System.Collections.Generic.List<Button>();
        notices.Panels = new System.Collections.Generic.List<GameObject>();
        return notices;
    }

    private void SendBug()
    {
        Find("mainCanvas/ToolBar/Btn_Help/Img_HelpBG/Btn_SendBUG").GetComponent<Button>().onClick.Invoke();
    }

    private void Redeem(string code)
    {
        Panel("FeaturesPanel/HomePanel/VipCharger/InputField").GetComponent<InputField>().text = code;
        Click(Panel("FeaturesPanel/HomePanel/VipCharger/btnOKCharger"));
    }

    /// <summary>
    /// Makes the objects of `path : Component, ...` lines under root (UI objects) and returns the last one.
    /// </summary>
    private static Transform Build(Transform root, params string[] lines)
    {
        // With no lines given, root itself is returned.
        Transform node = root;
        foreach (string line in lines)
        {
            string[] parts = line.Split(':');
            // Every line walks from root again, so lines can name any path in any order.
            node = root;
            foreach (string name in parts[0].Trim().Split('/'))
            {
                Transform child = node.Find(name);
                if (child == null)
                {
                    // A missing step is made as a UI object with a RectTransform, placed under its
                    // parent without keeping world position.
                    child = new GameObject(name, typeof(RectTransform)).transform;
                    child.SetParent(node, false);
                }
                node = child;
            }
            // A line without a colon only makes the path.
            foreach (string type in parts.Length > 1 ? parts[1].Split(',').Select(t => t.Trim()) : Enumerable.Empty<string>())
            {
                // Names are looked up first in the program's assembly (ToggleEX, ScrollNews,
                // BirthdayHolder) and then as UnityEngine.UI types (Text, Button).
                Type component = typeof(ViewManager).Assembly.GetType(type) ?? typeof(Button).Assembly.GetType("UnityEngine.UI." + type);
                // A component already present, or one deriving from the named type, is not added
                // twice.
                if (Comp(node, component) == null)
                {
                    node.gameObject.AddComponent(component);
                }
            }
        }
        // The node of the last line, which callers use to get the object they want back.
        return node;
    }

    private static Component Comp(Transform node, Type type)
    {
        // The first component that is an instance of the type, derived types included, or null
        // when there is none.
        return node.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
    }

    private Transform Find(string path)
    {
        return controller.view.transform.Find(path);
    }

    private Transform Panel(string path)
    {
        return controller.view.personal.transform.Find(path);
    }

    private static void Click(Transform button)
    {
        // Raises the button's click handling straight away with a left-button event, without any
        // raycast or input.
        button.GetComponent<Button>().OnPointerClick(Pointer());
    }

    private static PointerEventData Pointer()
    {
        return new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
    }

    /// <summary>
    /// Reads a private instance field, for panels that do not expose what the test checks.
    /// </summary>
    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    private static string Png(string name)
    {
        // Files live under the boot's data root in "pictures"; an existing file is reused.
        string path = Path.Combine(ProgramBoot.DataRoot, "pictures", name);
        if (!File.Exists(path))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // An 8 by 8 picture with one red pixel; being made once, its bytes stay the same for
            // the upload comparison.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(8, 8))
            {
                bitmap.SetPixel(1, 1, System.Drawing.Color.Red);
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
        return path;
    }

    private static JsonData State()
    {
        // The test server's whole state as JSON; User, Messages and Orders pick one account's part
        // of it.
        return Call("test/state", "{}");
    }

    private static JsonData User(string phone)
    {
        // users is keyed by phone number.
        return State()["users"][phone];
    }

    private static JsonData[] Messages(string phone)
    {
        // Messages of other accounts are filtered out by owner.
        return State()["messages"].Cast<JsonData>().Where(m => (string)m["owner"] == phone).ToArray();
    }

    private static JsonData[] Orders(string phone)
    {
        // Only this account's orders, so Single in the pay test sees just the one it created.
        return State()["orders"].Cast<JsonData>().Where(o => (string)o["owner"] == phone).ToArray();
    }

}
