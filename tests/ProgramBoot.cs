using System;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One shared boot of the program, as the README's online start command does it, in a data folder
/// of its own, with the server stand-in on a free port of this machine as the server setting. Its
/// first steps are a new user's: register and sign in through the login window's own fields and
/// buttons, so every test runs as that signed-in user (not a member). Every test that runs jobs is
/// in the "program" collection and uses this boot.
/// </summary>
public sealed class ProgramBoot : IDisposable
{
    public static readonly string DataRoot = Path.Combine(Path.GetTempPath(), "storyboard-tests-" + Guid.NewGuid().ToString("N"));

    public static StoryboardServer.Server Server { get; private set; }

    /// <summary>
    /// The boot's user: its phone (the account) and password.
    /// </summary>
    public const string Phone = "13800000001", Password = "secret1";

    public ProgramBoot()
    {
        Server = new StoryboardServer.Server(Path.Combine(DataRoot, "server"));
        Server.Start(0);
        Environment.SetEnvironmentVariable("STORYBOARD_SERVER", Server.BaseUrl);
        Environment.SetEnvironmentVariable("STORYBOARD_USE_TYPE", "Online");
        Application.DataRoot = DataRoot;
        Program.Boot();
        EngineLoop.Run(3);
        Transform login = MVCS.ControllerManager.Instance.view.loginCanvas.transform;
        Func<string, Transform> find = path => login.Find(path);
        find("LoginPanel/Btn_Register").GetComponent<Button>().onClick.Invoke();
        find("RegisterPanel/InputField_Account").GetComponent<InputField>().text = Phone;
        find("RegisterPanel/InputField_VerificationCode/Btn_GetVerficationCode").GetComponent<Button>().onClick.Invoke();
        RunUntil(() => Server.Code(Phone, 800) != null);
        find("RegisterPanel/InputField_VerificationCode").GetComponent<InputField>().text = Server.Code(Phone, 800);
        find("RegisterPanel/InputField_Password").GetComponent<InputField>().text = Password;
        find("RegisterPanel/InputField_PasswordTwo").GetComponent<InputField>().text = Password;
        find("RegisterPanel/Responsibility/Toggle").GetComponent<Toggle>().isOn = true;
        find("RegisterPanel/Btn_Register").GetComponent<Button>().onClick.Invoke();
        RunUntil(() => find("RegisterPanelSucceed").gameObject.activeSelf);
        // The success panel's way back to the login panel is a serialized event of the scene.
        find("RegisterPanelSucceed").gameObject.SetActive(false);
        find("LoginPanel").gameObject.SetActive(true);
        LogIn(Phone, Password);
        EngineLoop.Run(3);
    }

    /// <summary>
    /// Types the account on the login window and presses its log-in button; waits until the main window replaced it.
    /// </summary>
    public static void LogIn(string phone, string password)
    {
        Transform login = MVCS.ControllerManager.Instance.view.loginCanvas.transform;
        login.Find("LoginPanel/InputField_UserName").GetComponent<InputField>().text = phone;
        login.Find("LoginPanel/InputField_Password").GetComponent<InputField>().text = password;
        login.Find("LoginPanel/Btn_Login").GetComponent<Button>().onClick.Invoke();
        RunUntil(() => Constant.USER_NAME == phone && !login.gameObject.activeSelf);
    }

    /// <summary>
    /// A program of its own, in a new application domain with the given data folder (and this process's server and
    /// use-type settings), where the given steps start it as the README's online start does. The steps and the test
    /// trade values through the domain's data.
    /// </summary>
    public static AppDomain Start(string root, CrossAppDomainDelegate steps)
    {
        AppDomain domain = AppDomain.CreateDomain(root, null, AppDomain.CurrentDomain.SetupInformation);
        domain.SetData("root", root);
        domain.SetData("phone", Register());
        // The data folder is set in a call of its own, before the start's types take their paths from it.
        domain.DoCallBack(() => Application.DataRoot = (string)AppDomain.CurrentDomain.GetData("root"));
        domain.DoCallBack(steps);
        return domain;
    }

    /// <summary>
    /// Signs the account in through the login controller, as the login window's button does (by
    /// default the boot's user, back after a test signed in another).
    /// </summary>
    public static void SignIn(string phone = Phone, string password = Password)
    {
        UserBean before = Constant.USER_BEAN;
        MVCS.ControllerManager.Instance.login.OnLoginClick(false, phone, password);
        RunUntil(() => Constant.USER_BEAN != before && Constant.USER_NAME == phone);
    }

    static readonly System.Random random = new System.Random();

    public static string NewPhone()
    {
        lock (random)
        {
            return "13" + random.Next(100000000, 999999999);
        }
    }

    /// <summary>
    /// A new account registered on the server by its own calls, with the code the server issued. Returns its phone.
    /// </summary>
    public static string Register(string password = Password)
    {
        string phone = NewPhone();
        Call("rest/api/account/sendMsgCode", ServerRequest.Json("phone", phone, "type", 800));
        Call("rest/api/account/reg", ServerRequest.Json("phone", phone, "password", password, "code", Server.Code(phone, 800)));
        return phone;
    }

    /// <summary>
    /// A new account, registered and signed in through the login controller. Returns its phone.
    /// </summary>
    public static string SignInNew()
    {
        string phone = Register();
        SignIn(phone);
        return phone;
    }

    /// <summary>
    /// A new account that is a member: its year-card order (placed by the program) is paid by the
    /// server stand-in's test lever, and it signs in. Returns its phone.
    /// </summary>
    public static string SignInMember()
    {
        string phone = SignInNew();
        SNBean order = null;
        MVCS.ControllerManager.Instance.personalCenter.OrderAdd(1, sn => order = sn);
        RunUntil(() => order != null);
        Call("test/pay", ServerRequest.Json("sn", order.sn.snCode));
        SignIn(phone);
        Assert.True(PublicAttribute.IsDredgeVip);
        return phone;
    }

    /// <summary>
    /// A call to the server stand-in (its REST paths or a test's own /test/... lever); its JSON answer.
    /// </summary>
    public static JsonData Call(string path, string json)
    {
        using (System.Net.WebClient web = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
        {
            web.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
            return JsonMapper.ToObject(web.UploadString(Server.BaseUrl + path, json));
        }
    }

    /// <summary>
    /// Steps frames until the condition holds (a server reply, a coroutine's end), at most the given frames.
    /// </summary>
    public static void RunUntil(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            EngineLoop.Step();
            System.Threading.Thread.Sleep(2);
        }
        Assert.True(done(), "the program did not get there in " + frames + " frames");
    }

    static GameObject prefabs;

    /// <summary>
    /// A prefab where the project's resources would hold one: an object with the given components, named as the
    /// path's last part, under an inactive root (a prefab is not in the scene), registered at the path.
    /// </summary>
    public static Transform Prefab(string path, params Type[] components)
    {
        if (!prefabs)
        {
            prefabs = new GameObject("prefabs");
            prefabs.SetActive(false);
        }
        Transform prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), components).transform;
        prefab.SetParent(prefabs.transform, false);
        Resources.Register(path, prefab.gameObject);
        return prefab;
    }

    /// <summary>
    /// Steps frames until no coroutine waits on a download (a picture being read, a server reply), as a
    /// user waits until the page has loaded, then the given frames more.
    /// </summary>
    public static void Settle(int frames = 15)
    {
        const System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
        System.Reflection.FieldInfo running = typeof(Coroutine).GetField("running", hidden), stack = typeof(Coroutine).GetField("stack", hidden);
        RunUntil(() => !((System.Collections.IEnumerable)running.GetValue(null)).Cast<object>().Any(c => ((System.Collections.IEnumerable)stack.GetValue(c)).OfType<WWW>().Any()));
        EngineLoop.Run(frames);
    }

    /// <summary>
    /// The user presses the keys together (they are down on the next frame) and lets them go on the frame after.
    /// </summary>
    public static void Tap(params KeyCode[] keys)
    {
        foreach (KeyCode k in keys)
            Input.PressKey(k);
        EngineLoop.Step();
        foreach (KeyCode k in keys)
            Input.ReleaseKey(k);
        EngineLoop.Step();
    }

    /// <summary>
    /// Gives a panel a named child (made on the way, as RectTransforms) with the components its code
    /// looks up, where the scene would hold them; a component already there is not added twice.
    /// </summary>
    public static Transform Ui(Transform node, string path, params Type[] components)
    {
        foreach (string name in path.Split('/'))
        {
            Transform child = node.Find(name);
            if (child == null)
            {
                child = new GameObject(name, typeof(RectTransform)).transform;
                child.SetParent(node, false);
            }
            node = child;
        }
        foreach (Type t in components)
        {
            if (!Array.Exists(node.GetComponents<Component>(), c => t.IsInstanceOfType(c)))
            {
                node.gameObject.AddComponent(t);
            }
        }
        return node;
    }

    public void Dispose()
    {
        Server.Stop();
    }
}

[CollectionDefinition("program")]
public class ProgramCollection : ICollectionFixture<ProgramBoot>
{
}
