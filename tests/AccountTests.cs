/*
 * Runs the booted program's login window against ProgramBoot's test server: password and WeChat QR
 * sign-in, registration and password reset by SMS code with their refusals, remembered accounts
 * after a restart, the update window, token checks and crash reports. Each test makes its own
 * account with Register, opens the canvas with Show, fills fields through Field and Find and fires
 * buttons with Click. It then steps the engine with ProgramBoot.RunUntil until the expected panel,
 * toast or Constant value appears. Sent codes, user ids, WeChat states and bug reports are read
 * through Call on test endpoints, and any shared switch or window a test changes is set back
 * before it returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using LitJson;
using Manager;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

/// <summary>
/// xUnit never runs the tests of one collection in parallel, so these tests take turns on the
/// single ControllerManager.Instance and its scene.
/// </summary>
[Collection("program")]
public class AccountTests : IDisposable
{
    private readonly ControllerManager controller = ControllerManager.Instance;
    /// <summary>
    /// xUnit builds a new instance for each test, so both are fetched again every time; this is the
    /// scene's login window, which Show activates and Dispose hides.
    /// </summary>
    private readonly LoginCanvas canvas = ControllerManager.Instance.view.loginCanvas;

    // After each test the boot's user signs in again, so the other tests keep it.
    public void Dispose()
    {
        ProgramBoot.SignIn();
        canvas.gameObject.SetActive(false);
    }

    [Fact]
    public void LogInWithPasswordAndRememberIt()
    {
        string phone = Register("secret1");
        Show();
        // Ticked before logging in, so the login stores the password with the account, and
        // LoadLoginData reads both back below.
        Find<Toggle>("LoginPanel/Toggle_RemberPassword").isOn = true;
        ProgramBoot.LogIn(phone, "secret1");
        Assert.Equal(UserId(phone), Constant.USER_ID);
        Assert.Equal(phone, Constant.USER_BEAN.userData.Phone);
        Assert.False(canvas.gameObject.activeSelf);
        LoginData saved = LoginModel.LoadLoginData();
        Assert.True(saved.isRemberPassword);
        Assert.Equal(phone + "/secret1", saved.account + "/" + saved.password);
    }

    [Fact]
    public void RegisterWithSmsCode()
    {
        // Removes the daily count file, so code requests from earlier tests cannot reach the
        // three-a-day limit.
        NewDay();
        string phone = NewPhone();
        Show();
        Click("LoginPanel/Btn_Register");
        // The register panel's request is expected to store a code under type 800 for this phone;
        // the forget panel uses 801.
        string code = AskCode("RegisterPanel", phone, 800);
        Field("RegisterPanel/InputField_VerificationCode").text = code;
        Field("RegisterPanel/InputField_Password").text = "newpass1";
        Field("RegisterPanel/InputField_PasswordTwo").text = "newpass1";
        Find<Toggle>("RegisterPanel/Responsibility/Toggle").isOn = true;
        Click("RegisterPanel/Btn_Register");
        // Registration is complete only once the success panel shows; logging in with the new
        // password then proves the account has it.
        ProgramBoot.RunUntil(() => canvas.transform.Find("RegisterPanelSucceed").gameObject.activeSelf);
        controller.login.OnLoginClick(false, phone, "newpass1");
        ProgramBoot.RunUntil(() => Constant.USER_NAME == phone);
    }

    [Fact]
    public void ResetPasswordBySmsCode()
    {
        string phone = Register("oldpass1");
        Show();
        Click("LoginPanel/Btn_ForgetPassword");
        Field("ForgetPasswordPanel/InputField_VerificationCode").text = AskCode("ForgetPasswordPanel", phone, 801);
        Field("ForgetPasswordPanel/InputField_Password").text = "newpass2";
        Field("ForgetPasswordPanel/InputField_PasswordTwo").text = "newpass2";
        Click("ForgetPasswordPanel/Btn_Sure");
        ProgramBoot.RunUntil(() => canvas.transform.Find("ForgetPasswordPanelSucceed").gameObject.activeSelf);
        controller.login.OnLoginClick(false, phone, "newpass2");
        ProgramBoot.RunUntil(() => Constant.USER_NAME == phone);
    }

    [Fact]
    public void LogInByWechatQrCode()
    {
        string phone = Register("secret1");
        Show();
        // The scene's QR image object holds an Image; example/scene.txt only names the object.
        Image qr = canvas.transform.Find("LoginPanel/WechatCode/wechatImage").gameObject.GetComponent<Image>() ?? canvas.transform.Find("LoginPanel/WechatCode/wechatImage").gameObject.AddComponent<Image>();
        // Cleared first, so the wait below passes only after clicking WechatBtn has loaded a new
        // QR sprite.
        qr.sprite = null;
        Click("LoginPanel/WechatBtn");
        Assert.True(canvas.transform.Find("LoginPanel/WechatCode").gameObject.activeSelf);
        ProgramBoot.RunUntil(() => qr.sprite != null);
        Assert.Equal(200, qr.sprite.texture.width);
        // The phone scans the code: the state it carries is the newest unscanned one on the server.
        JsonData wx = Call("test/state", "{}")["wx"];
        // With states a (scanned) and b, c (unscanned) in that order, this picks c.
        string state = wx.Keys.Last(k => !(bool)wx[k]["scanned"]);
        // Reports the scan for this phone's account; the program's own sign-in then sets
        // Constant.USER_NAME, which the wait watches.
        Call("test/wxscan", ServerRequest.Json("account", phone, "state", state));
        ProgramBoot.RunUntil(() => Constant.USER_NAME == phone);
        Assert.Equal(UserId(phone), Constant.USER_ID);
    }

    [Fact]
    public void ShowVersionAndCheckForUpdate()
    {
        // VersionView sits on a text of the scene's windows; the test gives it one.
        GameObject label = new GameObject("VersionText", typeof(Text));
        // Kept inactive while VersionView is added, so its Awake and OnEnable wait until
        // txtVersion and prefix are set, as in Unity; SetActive(true) runs them and Step runs one
        // frame so Start has run too.
        label.SetActive(false);
        VersionView view = label.AddComponent<VersionView>();
        view.txtVersion = label.GetComponent<Text>();
        view.prefix = "版本 ";
        label.SetActive(true);
        EngineLoop.Step();
        // The expected text is the prefix followed by the version: "版本 " + "V1.0.0".
        Assert.Equal("版本 V1.0.0", view.txtVersion.text);

        // A newer version: the login window, once shown, opens the update window with its news. "Update" shows the
        // download's progress bar in it (the package is missing, so the download ends without opening an installer
        // and quitting the shared program); "later" closes only that window, and the user signs in.
        Call("test/version", ServerRequest.Json("versionCode", 2, "url", ProgramBoot.Server.BaseUrl + "packages/missing-setup.exe", "info", "新功能"));
        string phone = Register("secret1");
        Show();
        ProgramBoot.RunUntil(() => canvas.transform.Find("UpdatePanel/refreshWindo").gameObject.activeInHierarchy);
        Assert.Equal("新功能", Find<Text>("UpdatePanel/refreshWindo/peculiarity").text);
        // The progress bar stays hidden until onButton starts the download.
        Assert.False(canvas.transform.Find("UpdatePanel/refreshWindo/Scrollbar").gameObject.activeSelf);
        Click("UpdatePanel/refreshWindo/onButton");
        ProgramBoot.RunUntil(() => canvas.transform.Find("UpdatePanel/refreshWindo/Scrollbar").gameObject.activeInHierarchy);
        Click("UpdatePanel/refreshWindo/offButton");
        // Only UpdatePanel closes, and the login canvas stays open for the LogIn below.
        Assert.False(canvas.transform.Find("UpdatePanel").gameObject.activeSelf);
        ProgramBoot.LogIn(phone, "secret1");

        // "Update" with no package for the version closes only the update window too.
        Call("test/version", ServerRequest.Json("versionCode", 3, "info", "新功能"));
        Show();
        ProgramBoot.RunUntil(() => canvas.transform.Find("UpdatePanel/refreshWindo").gameObject.activeInHierarchy);
        Click("UpdatePanel/refreshWindo/onButton");
        ProgramBoot.RunUntil(() => !canvas.transform.Find("UpdatePanel").gameObject.activeSelf);
        Assert.True(canvas.gameObject.activeSelf);
    }

    [Fact]
    public void TokenCheckedWhileSignedInAndLostNetworkQuits()
    {
        string phone = Register("secret1");
        controller.login.OnLoginClick(false, phone, "secret1");
        ProgramBoot.RunUntil(() => Constant.USER_NAME == phone);
        // The 60 s loop started at login first asks winInet (Windows only) whether the network is up;
        // here the test runs the token call that follows a "yes".
        controller.view.hintCanvas.ExitWindo(false, null);
        CheckToken();
        // Thirty frames give the token answer time to arrive and be handled before the window is
        // checked.
        for (int i = 0; i < 30; i++)
        {
            EngineLoop.Step();
        }
        Assert.False(ExitWindow().activeSelf);
        // A "no" from winInet goes to the exit prompt.
        controller.controllerCommon.AbnormalExit();
        Assert.True(ExitWindow().activeSelf);
        Assert.Contains("网络环境异常", ExitWindow().transform.Find("WarningText").GetComponent<Text>().text);
        // Hidden again, so later tests start without the exit prompt.
        controller.view.hintCanvas.ExitWindo(false, null);
    }

    [Fact]
    public void CrashIsReportedAsBug()
    {
        ExceptionHandling handling = controller.exceptionHandling;
        // Saved so finally can put the flag back once the crash handling has run.
        bool conserve = PublicAttribute.isConserve;
        // The scene's "是启动异常处理" option (off in the start).
        PublicAttribute.IsHandler = true;
        handling.InitEnroll();
        try
        {
            // The handler set up by InitEnroll treats a logged error as a crash and opens
            // exceptionWindo.
            Debug.LogError("account test crash");
            Assert.True(controller.view.transform.Find("exceptionCanvas/exceptionWindo").gameObject.activeSelf);
            // What the window's button does before it quits the program (which would end the shared boot).
            handling.OnExceptionHanding();
            // The report reaches the server later, so the test polls its bug list until the
            // message is there; the next assert checks the report carries the version as "V
            // 1.0.0".
            ProgramBoot.RunUntil(() => Call("test/state", "{}")["bugs"].ToJson().Contains("account test crash"));
            Assert.Contains("V 1.0.0", Call("test/state", "{}")["bugs"].ToJson());
        }
        finally
        {
            // Undoes the setup: OnDestory on the handling, IsHandler, isException and isConserve
            // back to their earlier values, and the exception window hidden, so later tests see
            // none of it.
            handling.OnDestory();
            PublicAttribute.IsHandler = false;
            handling.isException = false;
            PublicAttribute.isConserve = conserve;
            controller.view.hintCanvas.ExceptionWindo(false, null);
        }
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        string phone = Register("secret1");
        Text toast = controller.view.transform.Find("hintCanvas/ToastPanel/Text").GetComponent<Text>();
        // Cleared, so the wait matches only the toast this refused login shows.
        toast.text = "";
        controller.login.OnLoginClick(false, phone, "secret2");
        ProgramBoot.RunUntil(() => toast.text == "账号或密码错误");
        // The user signed in by the boot is still the current one, so the refused login changed
        // nothing.
        Assert.Equal(ProgramBoot.Phone, Constant.USER_NAME);
    }

    [Fact]
    public void UnknownCodeAndCodeOfOtherTypeAreRefused()
    {
        NewDay();
        string phone = NewPhone();
        Show();
        Click("LoginPanel/Btn_Register");
        string code = AskCode("RegisterPanel", phone, 800);
        Field("RegisterPanel/InputField_Password").text = "newpass1";
        Field("RegisterPanel/InputField_PasswordTwo").text = "newpass1";
        Find<Toggle>("RegisterPanel/Responsibility/Toggle").isOn = true;
        // Picks a code that surely differs from the real one: a real 111111 gives 222222, and any
        // other code gives 111111.
        Field("RegisterPanel/InputField_VerificationCode").text = code == "111111" ? "222222" : "111111";
        Text error = Find<Text>("RegisterPanel/ErrorText");
        // Cleared, so the wait sees only the message for this click.
        error.text = "";
        Click("RegisterPanel/Btn_Register");
        ProgramBoot.RunUntil(() => error.text == "验证码错误");
        // The real code then succeeds on the same panel after the refusal.
        Field("RegisterPanel/InputField_VerificationCode").text = code;
        Click("RegisterPanel/Btn_Register");
        ProgramBoot.RunUntil(() => canvas.transform.Find("RegisterPanelSucceed").gameObject.activeSelf);

        // The register code does not reset the password.
        controller.login.OnLoginPanelClick(EnumController.LoginPanel.Forget, ref canvas.mCurrentUIPanel);
        AskCode("ForgetPasswordPanel", phone, 801);
        // A forget code was requested, but the register code is typed instead, and the server has
        // to refuse it.
        Field("ForgetPasswordPanel/InputField_VerificationCode").text = code;
        Field("ForgetPasswordPanel/InputField_Password").text = "newpass2";
        Field("ForgetPasswordPanel/InputField_PasswordTwo").text = "newpass2";
        Text tip = Find<Text>("ForgetPasswordPanel/Tips");
        tip.text = "";
        Click("ForgetPasswordPanel/Btn_Sure");
        ProgramBoot.RunUntil(() => tip.text == "验证码错误");
    }

    [Fact]
    public void FourthRegisterCodeOfADayIsRefused()
    {
        NewDay();
        // Four unused phones on a fresh day; each click below asks for a code for the phone just
        // typed.
        string[] phones = { NewPhone(), NewPhone(), NewPhone(), NewPhone() };
        Show();
        Click("LoginPanel/Btn_Register");
        foreach (string phone in phones)
        {
            Field("RegisterPanel/InputField_Account").text = phone;
            Click("RegisterPanel/InputField_VerificationCode/Btn_GetVerficationCode");
        }
        // Waits until the third code is stored, then runs thirty more frames so any answer to the
        // fourth request has come in before the asserts.
        ProgramBoot.RunUntil(() => ProgramBoot.Server.Code(phones[2], 800) != null);
        for (int i = 0; i < 30; i++)
        {
            EngineLoop.Step();
        }
        Assert.Null(ProgramBoot.Server.Code(phones[3], 800));
        Assert.Equal("次数已达上限，请明天再来！", controller.view.transform.Find("hintCanvas/ToastPanel/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void RememberedAccountIsReadBackAfterRestartAndLogsInByItself()
    {
        string phone = Register("secret1");
        // Its fields are filled and its button's onClick fired directly, with both toggles on, so
        // the login is saved for auto-login.
        LoginUIPanel first = LegacyPanel();
        first.transform.Find("WhiteBG/Background/InputField_UserName").GetComponent<InputField>().text = phone;
        first.transform.Find("WhiteBG/Background/InputField_Password").GetComponent<InputField>().text = "secret1";
        first.transform.Find("WhiteBG/Background/Toggle_RemberPassword").GetComponent<Toggle>().isOn = true;
        first.transform.Find("WhiteBG/Background/Toggle_AutoLogin").GetComponent<Toggle>().isOn = true;
        first.transform.Find("WhiteBG/Background/Btn_Login").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => Constant.USER_NAME == phone && !first.gameObject.activeSelf);
        // Removed, so only the second panel can react after the restart.
        UnityEngine.Object.Destroy(first.gameObject);
        // Reset, so the final wait proves the second panel signed in by itself.
        Constant.USER_NAME = "default";

        // Restart: the preferences are read again from their file.
        Application.DataRoot = Path.Combine(ProgramBoot.DataRoot, "elsewhere");
        Assert.False(PlayerPrefs.HasKey("Account"));
        Application.DataRoot = ProgramBoot.DataRoot;
        LoginData saved = LoginModel.LoadLoginData();
        Assert.Equal(phone, saved.account);
        Assert.True(saved.isRemberPassword && saved.isAutoLogin);

        LoginUIPanel second = LegacyPanel();
        Assert.Equal(phone, second.transform.Find("WhiteBG/Background/InputField_UserName").GetComponent<InputField>().text);
        ProgramBoot.RunUntil(() => Constant.USER_NAME == phone);
        Assert.Equal(UserId(phone), Constant.USER_ID);
        // Clears the remembered login, so panels built by later tests do not sign in by
        // themselves.
        SaveManager.SaveLoginData(false, false, "", "");
        UnityEngine.Object.Destroy(second.gameObject);
    }

    [Fact]
    public void ReloginAnswerLeadsToTheExitPrompt()
    {
        string phone = Register("secret1");
        controller.login.OnLoginClick(false, phone, "secret1");
        ProgramBoot.RunUntil(() => Constant.USER_NAME == phone);
        // The same account logs in on another machine.
        Call("rest/api/account/log", ServerRequest.Json("account", phone, "password", "secret1"));
        controller.view.hintCanvas.ExitWindo(false, null);
        CheckToken();
        ProgramBoot.RunUntil(() => ExitWindow().activeSelf);
        Assert.Contains("重复登录", ExitWindow().transform.Find("WarningText").GetComponent<Text>().text);
        // The relogin answer has cleared isDetection; it is set back to true for the tests after
        // this one.
        Assert.False(PublicAttribute.isDetection);
        PublicAttribute.isDetection = true;
        controller.view.hintCanvas.ExitWindo(false, null);
    }

    /// <summary>
    /// Activates the canvas and runs one frame so its enable and start code has run, then opens the
    /// login panel through the controller.
    /// </summary>
    private void Show()
    {
        canvas.gameObject.SetActive(true);
        EngineLoop.Step();
        controller.login.OnLoginPanelClick(EnumController.LoginPanel.login, ref canvas.mCurrentUIPanel);
    }

    private T Find<T>(string path) where T : Component
    {
        return canvas.transform.Find(path).GetComponent<T>();
    }

    private InputField Field(string path)
    {
        return Find<InputField>(path);
    }

    /// <summary>
    /// Invokes onClick directly, which skips the active and interactable checks Button makes in
    /// OnPointerClick.
    /// </summary>
    private void Click(string path)
    {
        Find<Button>(path).onClick.Invoke();
    }

    /// <summary>
    /// Types the phone on the panel, asks for a code and returns the one the server sent.
    /// </summary>
    private string AskCode(string panel, string phone, int type)
    {
        Field(panel + "/InputField_Account").text = phone;
        Click(panel + "/InputField_VerificationCode/Btn_GetVerficationCode");
        ProgramBoot.RunUntil(() => ProgramBoot.Server.Code(phone, type) != null);
        // Returns the code the wait just saw, read again for the same phone and type.
        return ProgramBoot.Server.Code(phone, type);
    }

    private GameObject ExitWindow()
    {
        return controller.view.transform.Find("hintCanvas/hintPanel/ExitWindo").gameObject;
    }

    /// <summary>
    /// The token call that ControllerCommon.CheckToken makes once winInet says the network is up.
    /// </summary>
    private void CheckToken()
    {
        // GetCheckToken is private, so it is reached by reflection; if it is renamed, GetMethod
        // returns null and Invoke throws NullReferenceException.
        typeof(ControllerCommon).GetMethod("GetCheckToken", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(controller.controllerCommon, null);
    }

    /// <summary>
    /// A new day for the three-codes-a-day limit: its count file is gone.
    /// </summary>
    private static void NewDay()
    {
        // File.Delete does nothing when the file does not exist, so this works whether or not a
        // code was asked for before.
        File.Delete(Application.dataPath + "/num.txt");
    }

    private static long UserId(string phone)
    {
        // Reads users[phone].id from the server's test state as an int and widens it to long to
        // compare with Constant.USER_ID.
        return (long)(int)Call("test/state", "{}")["users"][phone]["id"];
    }


    /// <summary>
    /// The older login window (LoginUIPanel) is in no scene here: the test gives it the children and
    /// the "ToastCanvas" its Awake looks up.
    /// </summary>
    private static LoginUIPanel LegacyPanel()
    {
        // Built once and reused by later calls; it is left active, which lets GameObject.Find see
        // it.
        if (!GameObject.Find("ToastCanvas"))
        {
            GameObject toasts = new GameObject("ToastCanvas");
            // Kept inactive while its child and ToastPanel are added, so ToastPanel's Awake runs
            // only once ToastPanel/Text exists.
            toasts.SetActive(false);
            Child(toasts, "ToastPanel/Text", typeof(Text));
            toasts.AddComponent<ToastPanel>();
            toasts.SetActive(true);
        }
        GameObject root = new GameObject("LoginUIPanel", typeof(Canvas));
        // Likewise, every child exists before LoginUIPanel is enabled, and the Step after
        // activation lets its Start run.
        root.SetActive(false);
        foreach (string name in new[] { "InputField_UserName", "InputField_Password" })
        {
            Child(root, "WhiteBG/Background/" + name, typeof(InputField));
        }
        foreach (string name in new[] { "Btn_Login", "Btn_Register", "Btn_ForgetPassword" })
        {
            Child(root, "WhiteBG/Background/" + name, typeof(Button));
        }
        Child(root, "WhiteBG/Background/Toggle_AutoLogin", typeof(Toggle));
        Child(root, "WhiteBG/Background/Toggle_RemberPassword", typeof(Toggle));
        // Added bare, with no component.
        Child(root, "RegisterPanel", null);
        Child(root, "ForgetPasswordPanel", null);
        LoginUIPanel panel = root.AddComponent<LoginUIPanel>();
        root.SetActive(true);
        EngineLoop.Step();
        return panel;
    }

    /// <summary>
    /// Creates each missing node of a slash path under root and reuses nodes that already exist:
    /// "WhiteBG/Background/Btn_Login" after "WhiteBG/Background/InputField_UserName" adds only
    /// Btn_Login. The component, if any, goes on the last node.
    /// </summary>
    private static void Child(GameObject root, string path, Type component)
    {
        Transform node = root.transform;
        foreach (string name in path.Split('/'))
        {
            Transform next = node.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                // With worldPositionStays false, the new node keeps its local position, rotation
                // and scale unchanged.
                next.SetParent(node, false);
            }
            node = next;
        }
        if (component != null)
        {
            node.gameObject.AddComponent(component);
        }
    }
}
