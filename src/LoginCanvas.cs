/*
 * Drives the login window: it finds each panel's controls under this transform, wires their clicks
 * to controller.login, and passes Tab and Return presses on for the current panel. Start runs
 * InitViews, then InitListener, then an update check, and moves bundled CatchFile resources into
 * persistent data when PublicAttribute.isResourceUpdate is set. InitListener registers the six
 * panels with the controller by enum key and loads saved login data. mCurrentUIPanel is passed to
 * the controller by ref, so panel switches change which inputs Tab cycles. The public Set* methods
 * let other code drive the update panel, the WeChat hint and the hand-off to mainCanvas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using MVCS;
using UnityEngine;
using UnityEngine.UI;

public class LoginCanvas : MonoBehaviour
{
    /// <summary>
    /// Found by name in Awake, so a GameObject called "Controller" with a ControllerManager must be
    /// in the scene before this component wakes; every listener and per-frame call goes through its
    /// login member.
    /// </summary>
    private ControllerManager controller;

    /// <summary>
    /// Allmytxt, mRegisterUseNum, the reader and writer and mRegisterSet_phonenum (the phone typed)
    /// go into the message-code call.
    /// </summary>
    private List<int> Allmytxt = new List<int>();

    /// <summary>
    /// 账号注册使用人数
    /// 默认1人可以使用
    /// </summary>
    private int mRegisterUseNum = 1;

    /// <summary>
    /// Starts as the login panel and is replaced through the ref arguments in InitListener; Update
    /// reads its name each frame to choose the Tab order.
    /// </summary>
    [HideInInspector] public GameObject mCurrentUIPanel;

    //登录面板
    private Transform mLoginPanel;
    [HideInInspector] public InputField mLoginInputUserName;
    [HideInInspector] public InputField mLoginInputPassword;
    public Button mLoginBtnLogin;
    private Button mLoginBtnRegister;
    private Button mLoginBtnForgetPassword;
    private Toggle mLoginToggleRemberPassword;
    private Button mLoginBtnWechatService;

    //注册面板
    private Transform mRegisterPanel;
    [HideInInspector] public InputField mRegisterInputAccount;
    private Button mRegisterBtnRegister;
    private Button mRegisterBtnClose;
    [HideInInspector] public InputField mRegisterInputVerificationCode;
    [HideInInspector] public InputField mRegisterInputPassword;
    [HideInInspector] public InputField mRegisterInputPasswordTwo;
    [HideInInspector] public InputField mRegisterInputInvite;
    private Transform mRegisterResponsibility;
    private Toggle mRegisterToggle_Responsibility;
    private Button mRegisterImg_Register;
    private Text mRegisterResponsibilityText;
    private Text mRegisterErrorText;
    private Button mRegisterBtnMsgCode;
    private Text mRegisterCountDownTimer;
    private IDisposable mRegisterIntervalStream;
    private IDisposable mRegisterTimeStream;
    private StreamReader mRegisterReader;
    private StreamWriter mRegisterWriter;
    private string mRegisterSet_phonenum;
    private string mRegisterGet_phonenum;

    //注册成功面板
    private Transform mRegisterPanelSucceed;

    //忘记密码面板
    private Transform mForgetPasswordPanel;
    [HideInInspector] public InputField mForgetAccount;
    [HideInInspector] public InputField mForgetVerification;
    [HideInInspector] public InputField mForgetPassword;
    [HideInInspector] public InputField mForgetPasswordTwo;
    private Button mForgetBtnSure;
    private Button mForgetBtnClose;
    private Button mForgetBtnMsgCode;
    private Text mForgetResponsibilityText;
    private Text mForgetCountDownTimer;
    private IDisposable mForgetIntervalStream;
    private IDisposable mForgetTimeStream;

    //忘记密码成功界面
    private Transform mForgetPasswordSucceedPanel;


    //更新面板
    private Transform mUpdatePanel;
    private Scrollbar mUpdateScrollbar;
    private Text mUpdateSchedule;
    private Transform mUpdateRefeshWindon;
    private Text mRefeshTitle;
    private Text mRefeshVersions;
    private Text mRefeshPeculiarity;
    private Button mRefeshBtnOn;
    private Button mRefeshBtnOff;
    private Button WebSiteGoBtn;


    //微信登入
    private Button btnWechat;
    private GameObject wechatCode;
    private GameObject codeImage;
    private Button btnCancel;
    private Button btnRefresh;
    private Text textHint;
    /// <summary>
    /// Nothing in this class reads or assigns these two static fields.
    /// </summary>
    private static UnityEngine.Events.UnityAction cachedActionOne;
    private static UnityEngine.Events.UnityAction cachedActionTwo;

    void Awake()
    {
        // Fixes the player window at 415 by 540 pixels, windowed rather than fullscreen.
        Screen.SetResolution(415, 540, false);
        controller = GameObject.Find("Controller").GetComponent<ControllerManager>();
    }

    /// <summary>
    /// Each time the login window is shown, the server is asked for a newer version; the first time
    /// from Start, once every Awake (ConfigurationTable's server address among them) has run.
    /// </summary>
    void OnEnable()
    {
        // On the first activation OnEnable runs before Start, so the panel fields are still null
        // and the check is left to Start; on later re-enables the fields are set and the check
        // runs here.
        if (mUpdatePanel != null)
        {
            controller.login.CheckUpdate();
        }
    }

    void Start()
    {

        // InitViews must run first: InitListener reads the fields it fills and subscribes to their
        // events, and would throw on nulls otherwise.
        InitViews();
        InitListener();
        controller.login.CheckUpdate();


        Debug.Log("是否更新数据：：" + PublicAttribute.isResourceUpdate);
        // An update build ships its resources in StreamingAssets; they are moved in at start.
        if (PublicAttribute.isResourceUpdate)
        {
            new ResourceUpdate().OnResourceMove();
            OnResourceMove();
        }
    }

    /// <summary>
    /// 更新资源位置
    /// </summary>
    public void OnResourceMove()
    {
        // Source and target both end in /CatchFile; backslashes are turned into forward slashes
        // because MoveFile and MoveDirectory split paths on '/' to get the last name.
        string path = Application.streamingAssetsPath + "/CatchFile";
        string Unitypath = Application.persistentDataPath + "/CatchFile";
        Debug.Log("path::" + Unitypath);
        path = path.Replace("\\", "/");
        Unitypath = Unitypath.Replace("\\", "/");
        // Does nothing if the folder already exists, so repeated starts are harmless here.
        Directory.CreateDirectory(Unitypath);
        MoveFile(path, Unitypath);
    }

    /// <summary>
    /// Works with MoveFile as a mutual recursion: for each subfolder of sourceDir, an existing
    /// folder of the same name in targetDir is merged file by file through MoveFile, while a
    /// missing one is moved whole with Directory.Move.
    /// </summary>
    void MoveDirectory(string sourceDir, string targetDir)//遍历文件夹的方法 
    {

        string[] dirs = Directory.GetDirectories(sourceDir);
        for (int j = 0; j < dirs.Length; j++)
        {
            dirs[j] = dirs[j].Replace("\\", "/");
            // Takes the last path segment, e.g. ".../CatchFile/img" gives "img".
            string dirName = dirs[j].Split('/')[dirs[j].Split('/').LongLength - 1];
            if (Directory.Exists(targetDir + "/" + dirName))
            {
                MoveFile(dirs[j], targetDir + "/" + dirName);
            }
            else
            {
                Debug.Log("Ad::" + dirs[j] + "          " + targetDir + "/" + dirName);
                Directory.Move(dirs[j], targetDir + "/" + dirName);
            }
        }
    }

    void MoveFile(string sourceDir, string targetDir)
    {
        // Moves only the top-level files of sourceDir, then hands subfolders to MoveDirectory. A
        // file whose name already exists in targetDir is skipped and stays in the source; for
        // example, with a.txt in both, only new files such as b.txt are moved.
        string[] fileTypeName = Directory.GetFiles(sourceDir);
        for (int i = 0; i < fileTypeName.Length; i++)
        {
            fileTypeName[i] = fileTypeName[i].Replace("\\", "/");
            string fileName = fileTypeName[i].Split('/')[fileTypeName[i].Split('/').LongLength - 1];
            if (File.Exists(targetDir + "/" + fileName)) { }
            else { File.Move(fileTypeName[i], targetDir + "/" + fileName); }
        }
        MoveDirectory(sourceDir, targetDir);
    }


    void InitViews()
    {
        //登录界面
        mLoginPanel = this.transform.Find("LoginPanel");
        // Each lookup assumes the child path exists: Find returns null for a missing name and the
        // chained GetComponent call then throws, so renaming a child in the prefab requires
        // changing the string here.
        mLoginInputUserName = mLoginPanel.Find("InputField_UserName").GetComponent<InputField>();
        mLoginInputPassword = mLoginPanel.Find("InputField_Password").GetComponent<InputField>();
        mLoginBtnLogin = mLoginPanel.Find("Btn_Login").GetComponent<Button>();
        mLoginBtnRegister = mLoginPanel.Find("Btn_Register").GetComponent<Button>();
        mLoginBtnForgetPassword = mLoginPanel.Find("Btn_ForgetPassword").GetComponent<Button>();
        mLoginToggleRemberPassword = mLoginPanel.Find("Toggle_RemberPassword").GetComponent<Toggle>();
        mLoginBtnWechatService = mLoginPanel.Find("Btn_WeChatService").GetComponent<Button>();
        // The login panel is the starting panel for Tab handling in OpenStream.
        mCurrentUIPanel = mLoginPanel.gameObject;
        wechatCode = mLoginPanel.Find("WechatCode").gameObject;
        codeImage = wechatCode.transform.Find("wechatImage").gameObject;
        btnWechat = mLoginPanel.Find("WechatBtn").GetComponent<Button>();
        btnCancel = wechatCode.transform.Find("cancelBtn").GetComponent<Button>();
        btnRefresh = wechatCode.transform.Find("refreshBtn").GetComponent<Button>();
        textHint = wechatCode.transform.Find("textHint").GetComponent<Text>();

        //注册界面
        mRegisterPanel = this.transform.Find("RegisterPanel");
        mRegisterInputAccount = mRegisterPanel.Find("InputField_Account").GetComponent<InputField>();
        mRegisterBtnRegister = mRegisterPanel.Find("Btn_Register").GetComponent<Button>();
        mRegisterBtnClose = mRegisterPanel.Find("Btn_Close").GetComponent<Button>();
        mRegisterInputVerificationCode = mRegisterPanel.Find("InputField_VerificationCode").GetComponent<InputField>();
        mRegisterInputPassword = mRegisterPanel.Find("InputField_Password").GetComponent<InputField>();
        mRegisterInputPasswordTwo = mRegisterPanel.Find("InputField_PasswordTwo").GetComponent<InputField>();
        mRegisterResponsibility = mRegisterPanel.Find("Responsibility");
        mRegisterToggle_Responsibility = mRegisterResponsibility.Find("Toggle").GetComponent<Toggle>();
        mRegisterImg_Register = mRegisterResponsibility.Find("Img_Register").GetComponent<Button>();
        mRegisterResponsibilityText = mRegisterResponsibility.Find("Tips").GetComponent<Text>();
        mRegisterErrorText = mRegisterPanel.Find("ErrorText").GetComponent<Text>();
        // The code button sits inside the verification input field, hence the nested path; its
        // child Text shows the countdown.
        mRegisterBtnMsgCode = mRegisterPanel.Find("InputField_VerificationCode/Btn_GetVerficationCode").GetComponent<Button>();
        mRegisterCountDownTimer = mRegisterBtnMsgCode.transform.Find("Text").GetComponent<Text>();
        mRegisterInputInvite = mRegisterPanel.Find("InputField_Invite").GetComponent<InputField>();


        //注册成功界面
        mRegisterPanelSucceed = this.transform.Find("RegisterPanelSucceed");

        //忘记密码界面
        mForgetPasswordPanel = this.transform.Find("ForgetPasswordPanel");
        mForgetAccount = mForgetPasswordPanel.Find("InputField_Account").GetComponent<InputField>();
        mForgetVerification = mForgetPasswordPanel.Find("InputField_VerificationCode").GetComponent<InputField>();
        mForgetPassword = mForgetPasswordPanel.Find("InputField_Password").GetComponent<InputField>();
        mForgetPasswordTwo = mForgetPasswordPanel.Find("InputField_PasswordTwo").GetComponent<InputField>();
        mForgetBtnSure = mForgetPasswordPanel.Find("Btn_Sure").GetComponent<Button>();
        mForgetBtnClose = mForgetPasswordPanel.Find("Btn_Close").GetComponent<Button>();
        mForgetBtnMsgCode = mForgetPasswordPanel.Find("InputField_VerificationCode/Btn_GetVerficationCode").GetComponent<Button>();
        mForgetCountDownTimer = mForgetBtnMsgCode.transform.Find("Text").GetComponent<Text>();
        mForgetResponsibilityText = mForgetPasswordPanel.Find("Tips").GetComponent<Text>();

        //忘记密码成功界面
        mForgetPasswordSucceedPanel = this.transform.Find("ForgetPasswordPanelSucceed");

        //版本更新
        mUpdatePanel = this.transform.Find("UpdatePanel");
        mUpdateScrollbar = mUpdatePanel.Find("refreshWindo/Scrollbar").GetComponent<Scrollbar>();
        mUpdateSchedule = mUpdatePanel.Find("refreshWindo/schedule").GetComponent<Text>();
        mUpdateRefeshWindon = mUpdatePanel.Find("refreshWindo");
        mRefeshTitle = mUpdateRefeshWindon.Find("time").GetComponent<Text>();
        mRefeshVersions = mUpdateRefeshWindon.Find("versions").GetComponent<Text>();
        mRefeshPeculiarity = mUpdateRefeshWindon.Find("peculiarity").GetComponent<Text>();
        mRefeshBtnOn = mUpdateRefeshWindon.Find("onButton").GetComponent<Button>();
        mRefeshBtnOff = mUpdateRefeshWindon.Find("offButton").GetComponent<Button>();
        WebSiteGoBtn = mUpdateRefeshWindon.Find("WebSiteGo").GetComponent<Button>();
        // Keeps the accept button visible whatever its state in the prefab.
        mRefeshBtnOn.gameObject.SetActive(true);



    }

    void InitListener()
    {
        //面板Dictionary赋值
        controller.login.loginPanel.Add(EnumController.LoginPanel.login, mLoginPanel.gameObject);
        // Each enum key is added once; Start calls InitListener only once per component.
        controller.login.loginPanel.Add(EnumController.LoginPanel.Register, mRegisterPanel.gameObject);
        controller.login.loginPanel.Add(EnumController.LoginPanel.RegisterSucceed, mRegisterPanelSucceed.gameObject);
        controller.login.loginPanel.Add(EnumController.LoginPanel.Forget, mForgetPasswordPanel.gameObject);
        controller.login.loginPanel.Add(EnumController.LoginPanel.ForgetSucceed, mForgetPasswordSucceedPanel.gameObject);
        controller.login.loginPanel.Add(EnumController.LoginPanel.Update, mUpdatePanel.gameObject);

        //判断是否保存登录信息,把登录信息保存到面板
        controller.login.SetLoginData(LoginModel.LoadLoginData(), mLoginToggleRemberPassword, mLoginInputUserName, mLoginInputPassword);

        //登录界面事件监听
        mLoginBtnLogin.onClick.AddListener(() =>
        {
            // The lambda reads the toggle and both input texts when it runs, not at the click, so
            // edits made during the 3.0 second wait are the ones sent.
            ToolsCommon.DelayedTime(3.0f, () =>
            {
                controller.login.OnLoginClick(mLoginToggleRemberPassword.isOn, mLoginInputUserName.text, mLoginInputPassword.text);
            });
            // The button is disabled at the click and re-enabled by the 5.0 second callback: a
            // click at t=0 sends the login at t=3 and allows another click at t=5.
            mLoginBtnLogin.interactable = false;
            ToolsCommon.DelayedTime(5.0f, () =>
            {
                mLoginBtnLogin.interactable = true;
            });
        });
        btnWechat.onClick.AddListener(() =>
        {
            //弹出微信二维码
            wechatCode.SetActive(true);
            // The same call is made again by the refresh button, which fills codeImage without
            // changing the panel's visibility.
            controller.login.WechatCode(codeImage);
        });
        btnCancel.onClick.AddListener(() =>
        {
            //取消微信登录
            QuitWechatLogin();
        });
        btnRefresh.onClick.AddListener(() =>
        {
            controller.login.WechatCode(codeImage);
        });

        mLoginBtnRegister.onClick.AddListener(() =>
        {//切换到注册界面
            // Passing the field by ref lets the controller make the register panel the current
            // one, which then changes what Tab does in Update.
            controller.login.OnRegisterClick(EnumController.LoginPanel.Register, ref this.mCurrentUIPanel);
        });

        mLoginBtnForgetPassword.onClick.AddListener(() =>
        {//切换到忘记密码界面
            controller.login.OnForgetPasswordClick(EnumController.LoginPanel.Forget, ref this.mCurrentUIPanel);
        });


        //注册界面事件监听
        mRegisterBtnRegister.onClick.AddListener(() =>
        {
            // Registration goes ahead only with the responsibility toggle on; otherwise the
            // controller is asked to show the tip for it.
            if (mRegisterToggle_Responsibility.isOn)
            {
                controller.login.OnRegisterClick(mRegisterInputPassword, mRegisterInputPasswordTwo, mRegisterErrorText, mRegisterInputAccount, mRegisterInputVerificationCode, mRegisterInputInvite);
            }
            else
            {
                controller.login.RegisterImg_Register(mRegisterToggle_Responsibility, mRegisterResponsibilityText);
            }

        });

        // The phone number typed is the one the daily code limit counts.
        mRegisterBtnMsgCode.onClick.AddListener(() =>
        {
            mRegisterSet_phonenum = mRegisterInputAccount.text;
            // mRegisterUseNum is an int, so the controller receives a copy and cannot change this
            // field; the list is passed as a reference.
            controller.login.OnRegisterGetMsgCodeClick(mRegisterCountDownTimer, mRegisterBtnMsgCode, mRegisterInputAccount, mRegisterSet_phonenum, mRegisterUseNum, Allmytxt, mRegisterWriter, mRegisterReader);
        });

        mRegisterBtnClose.onClick.AddListener(() =>
        {
            controller.login.OnLoginPanelClick(EnumController.LoginPanel.login, ref this.mCurrentUIPanel);
        });

        mRegisterToggle_Responsibility.onValueChanged.AddListener((bool ison) =>
        {
            // The lambda ignores its bool argument and reads the toggle's isOn instead; both hold
            // the same value during the event.
            controller.login.Responsibility(mRegisterToggle_Responsibility.isOn, mRegisterImg_Register);
        });

        mRegisterImg_Register.onClick.AddListener(() =>
        {
            controller.login.RegisterImg_Register(mRegisterToggle_Responsibility, mRegisterResponsibilityText);
        });


        //忘记密码界面事件监听
        mForgetBtnClose.onClick.AddListener(() =>
        {//忘记密码面板  关闭按钮监听
            controller.login.OnLoginPanelClick(EnumController.LoginPanel.login, ref this.mCurrentUIPanel);
        });

        mForgetBtnMsgCode.onClick.AddListener(() =>
        {
            // Unlike the register code button, this call takes only the timer text, button and
            // account field.
            controller.login.OnGetMsgCodeClick(mForgetCountDownTimer, mForgetBtnMsgCode, mForgetAccount);
        });

        mForgetBtnSure.onClick.AddListener(() =>
        {
            controller.login.OnResetPwdClick(mForgetAccount, mForgetPassword, mForgetPasswordTwo, mForgetVerification, mForgetResponsibilityText);
        });

        mRefeshBtnOn.onClick.AddListener(() =>
        {
            controller.login.BtnRefeshOn();
        });

        mRefeshBtnOff.onClick.AddListener(() =>
        {
            controller.login.BtnRefeshOff();
        });

        WebSiteGoBtn.onClick.AddListener(() =>
        {
            Application.OpenURL("http://www.vendor-site.example/download");
            // Quits the application right after asking the OS to open the download page.
            Application.Quit();
        });

        mLoginBtnWechatService.onClick.AddListener(() =>
        {
            Application.OpenURL("http://www.vendor-site.example/about-us");
        });

    }

    /// <summary>
    /// 取消微信登录
    /// </summary>
    public void QuitWechatLogin()
    {
        wechatCode.SetActive(false);
        // The QR panel is hidden before the controller is told to stop the WeChat login.
        controller.login.QuitWechatLogin();

    }

    /// <summary>
    /// 设置提示文本
    /// </summary>
    /// <param name="hint"></param>
    public void SetTextHint(string hint)
    {
        // Writes to the hint text inside the WeChat QR panel.
        this.textHint.text = hint;
    }

    public void SetUpdatePanel(bool isUpdate)
    {
        mUpdatePanel.gameObject.SetActive(isUpdate);
    }

    public void SetUpdateScrollbar(bool isScrollbar)
    {
        mUpdateScrollbar.gameObject.SetActive(isScrollbar);
        mUpdateSchedule.gameObject.SetActive(isScrollbar);
    }

    public void SetUpdateRefeshWindon(bool isWindo)
    {
        mUpdateRefeshWindon.gameObject.SetActive(isWindo);
    }

    /// <summary>
    /// 设置版本信息
    /// </summary>
    /// <param name="version"></param>
    public void SetUpdateVersions(string version, string info)
    {
        mRefeshVersions.text = "分镜大师版本号: " + version;
        mRefeshPeculiarity.text = info;
        // The title shows PublicAttribute.UpdataTime, not either argument.
        mRefeshTitle.text = PublicAttribute.UpdataTime;
    }
    public void SetSelfRefreshUI(bool isSelef)
    {
        // With false, this hides the update window, its progress bar and the whole login canvas.
        // With any argument it activates the sibling "mainCanvas" and shows the ready panel.
        this.mUpdateRefeshWindon.gameObject.SetActive(isSelef);
        SetSchedule(isSelef);
        this.transform.gameObject.SetActive(isSelef);
        this.transform.parent.Find("mainCanvas").gameObject.SetActive(true);
        controller.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
    }

    public void SetSelfRefresh(bool isSelef)
    { 
        // Same hand-off as SetSelfRefreshUI without touching the update window or progress bar.
        this.transform.gameObject.SetActive(isSelef);
        this.transform.parent.Find("mainCanvas").gameObject.SetActive(true);
        controller.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
    }
    public void SetSchedule(bool isSelef)
    {
        // Same effect as SetUpdateScrollbar: the scrollbar and the progress text are shown or
        // hidden together.
        this.mUpdateScrollbar.gameObject.SetActive(isSelef);
        this.mUpdateSchedule.gameObject.SetActive(isSelef);
    }

    /// <summary>
    /// 监听 输入框资源  做Tab切换
    /// </summary>
    /// <param name="mCurrentUIPanel"></param>
    public void OpenStream(GameObject mCurrentUIPanel)
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            // Dispatches on the GameObject name, which matches the names looked up in InitViews;
            // the success and update panels fall to default and Tab does nothing there.
            switch (mCurrentUIPanel.name)
            {
                case "LoginPanel":
                    controller.login.LoginPanelTab(mLoginInputUserName, mLoginInputPassword);
                    break;
                case "RegisterPanel":
                    controller.login.RegisterPanelTab(mRegisterInputAccount, mRegisterInputVerificationCode, mRegisterInputPassword, mRegisterInputPasswordTwo);
                    break;
                case "ForgetPasswordPanel":
                    controller.login.ForgetPasswordPanelTab(mForgetAccount, mForgetVerification, mForgetPassword, mForgetPasswordTwo);
                    break;
                default:
                    break;
            }
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Return logs in at once from whatever panel is current, using the login fields,
            // without the 3-second delay or the button lock used by the login button.
            controller.login.OnLoginClick(mLoginToggleRemberPassword.isOn, mLoginInputUserName.text, mLoginInputPassword.text);
        }
    }

    void Update()
    {
        // Runs every frame, because Input.GetKeyDown is true only in the frame the key goes down.
        OpenStream(this.mCurrentUIPanel);

    }


    void FixedUpdate()
    {
        // Called each fixed physics step rather than every frame, with the progress bar and its
        // text as targets.
        this.controller.login.UpdateScrollbar(mUpdateScrollbar.gameObject, mUpdateSchedule.gameObject);
    }

}
