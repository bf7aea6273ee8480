using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using MVCS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Account controller of the login window (ControllerManager.login): panel switching, log in by
/// password or WeChat QR code, register and reset password with SMS codes, the self-update
/// download, and Tab focus order. LoginCanvas hands it the panel's widgets.
/// </summary>
public class LoginCommon
{
    public Dictionary<EnumController.LoginPanel, GameObject> loginPanel = new Dictionary<EnumController.LoginPanel, GameObject>();

    private ControllerManager controller;

    /// <summary>
    /// Raised to stop the WeChat status polling.
    /// </summary>
    private int wechatRound;

    /// <summary>
    /// The self-update download while it runs.
    /// </summary>
    private HttpDownLoad update;

    public LoginCommon()
    {
        controller = ControllerManager.Instance;
    }

    /// <summary>
    /// Reads a log-in reply (decoded data as getUserInfo's, plus "token"). Status 1 stores the
    /// user, its id, the account name (the reply's phone when none is given) and the token, starts
    /// the token check, and returns true.
    /// </summary>
    public static bool ApplyLogin(string raw, string account)
    {
        JsonData data = ServerRequest.Decode(raw);
        if (data == null || ToolsCommon.GetJsonInt(data, "status") != 1)
        {
            return false;
        }
        UserBean bean = new UserBean(raw);
        Constant.USER_BEAN = bean;
        if (bean.userData != null)
        {
            Constant.USER_ID = bean.userData.Id;
        }
        Constant.USER_NAME = account ?? ToolsCommon.GetJsonString(data, "phone");
        string token = ToolsCommon.GetJsonString(data, "token");
        if (!string.IsNullOrEmpty(token))
        {
            Constant.NETWORK_TOKEN = token;
        }
        ControllerManager.Instance.controllerCommon.VerifyToken();
        return true;
    }

    public void SetLoginData(LoginData data, Toggle remember, InputField user, InputField pwd)
    {
        remember.isOn = data.isRemberPassword;
        if (data.isRemberPassword)
        {
            user.text = data.account;
            pwd.text = data.password;
        }
    }

    public void OnLoginClick(bool remember, string account, string pwd)
    {
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(pwd))
        {
            Toast("账号或密码不能为空");
            return;
        }
        ServerRequest.Post(InterfaceConstant.GetLog(), ServerRequest.Json("account", account, "password", pwd), raw =>
        {
            if (ApplyLogin(raw, account))
            {
                LoginModel.SaveLoginData(remember, account, pwd);
                EnterProgram();
            }
            else
            {
                Toast(Info(raw, "登录失败"));
            }
        });
    }

    /// <summary>
    /// Asks for a QR code, shows it in codeImage and polls the scan state every 2 s until the
    /// user logs in or QuitWechatLogin is called.
    /// </summary>
    public void WechatCode(GameObject codeImage)
    {
        int round = ++wechatRound;
        ServerRequest.Post(InterfaceConstant.GetWechatCode(), null, raw =>
        {
            JsonData data = ServerRequest.Decode(raw);
            if (data == null || round != wechatRound)
            {
                return;
            }
            string qr = ToolsCommon.GetJsonString(data, "qrcode");
            if (!string.IsNullOrEmpty(qr))
            {
                controller.imageLoader.LoadImage(qr, codeImage.GetComponent<Image>());
            }
            controller.StartCoroutine(PollWechat(round, ToolsCommon.GetJsonString(data, "state")));
        });
    }

    public void QuitWechatLogin()
    {
        wechatRound++;
    }

    public void OnRegisterClick(EnumController.LoginPanel panel, ref GameObject current)
    {
        ShowPanel(panel, ref current);
    }

    public void OnForgetPasswordClick(EnumController.LoginPanel panel, ref GameObject current)
    {
        ShowPanel(panel, ref current);
    }

    public void OnLoginPanelClick(EnumController.LoginPanel panel, ref GameObject current)
    {
        ShowPanel(panel, ref current);
    }

    public void OnRegisterClick(InputField pwd, InputField pwd2, Text error, InputField account, InputField code, InputField invite)
    {
        if (!CheckInput(account, pwd, pwd2, code, error))
        {
            return;
        }
        ServerRequest.Post(InterfaceConstant.GetRegister(), ServerRequest.Json("phone", account.text, "password", pwd.text, "code", code.text, "coupon", invite.text), raw =>
        {
            Answer(raw, EnumController.LoginPanel.RegisterSucceed, error);
        });
    }

    /// <summary>
    /// The agreement must be accepted before registering: tip shows the request while it is not.
    /// </summary>
    public void RegisterImg_Register(Toggle agree, Text tip)
    {
        tip.text = "请先阅读并同意用户协议";
        tip.gameObject.SetActive(!agree.isOn);
    }

    public void Responsibility(bool isOn, Button register)
    {
        register.interactable = isOn;
    }

    /// <summary>
    /// The register code, as RegisterPanel.Limit allows it (same num.txt and PlayerPrefs keys):
    /// once per phone number, three times a day on this machine.
    /// </summary>
    public void OnRegisterGetMsgCodeClick(Text countdown, Button btn, InputField account, string phone, int useNum, List<int> sent, StreamWriter writer, StreamReader reader)
    {
        if (!string.IsNullOrEmpty(phone))
        {
            if (PlayerPrefs.HasKey(phone))
            {
                Toast("号码已经被注册过！");
                return;
            }
            PlayerPrefs.SetString(phone, phone);
            string path = Application.dataPath + "/num.txt";
            if (!File.Exists(path) || PlayerPrefs.GetInt("FileTime") != DateTime.Now.Day)
            {
                File.WriteAllText(path, string.Empty);
                PlayerPrefs.SetInt("i", 0);
                PlayerPrefs.SetInt("FileTime", DateTime.Now.Day);
            }
            if (PlayerPrefs.GetInt("i") > 2)
            {
                Toast("次数已达上限，请明天再来！");
                return;
            }
            File.AppendAllText(path, useNum + Environment.NewLine);
            PlayerPrefs.SetInt("i", File.ReadAllLines(path).Length);
            Toast("今天还剩下" + (3 - PlayerPrefs.GetInt("i")) + "次注册机会");
        }
        SendMsgCode(countdown, btn, account, InterfaceConstant.REG_TYPE);
    }

    public void OnGetMsgCodeClick(Text countdown, Button btn, InputField account)
    {
        SendMsgCode(countdown, btn, account, InterfaceConstant.RES_PWD_TYPE);
    }

    public void OnResetPwdClick(InputField account, InputField pwd, InputField pwd2, InputField code, Text tip)
    {
        if (!CheckInput(account, pwd, pwd2, code, tip))
        {
            return;
        }
        ServerRequest.Post(InterfaceConstant.GetResetPwd(), ServerRequest.Json("phone", account.text, "password", pwd.text, "code", code.text), raw =>
        {
            Answer(raw, EnumController.LoginPanel.ForgetSucceed, tip);
        });
    }

    /// <summary>
    /// Asks the server for a version newer than this one; a newer one opens the update window with
    /// its version and news.
    /// </summary>
    public void CheckUpdate()
    {
        int own = MonoSingleton<VersionMgr>.Instance.getVersionCode();
        ServerRequest.Post(InterfaceConstant.GetSelfRefresh(), ServerRequest.Json("versionCode", own), raw =>
        {
            JsonData data = ServerRequest.Decode(raw);
            if (data != null && ToolsCommon.GetJsonInt(data, "versionCode") > own)
            {
                controller.view.loginCanvas.SetUpdateVersions(ToolsCommon.GetJsonString(data, "versionCode"), ToolsCommon.GetJsonString(data, "info"));
                controller.view.loginCanvas.SetUpdateScrollbar(false);
                controller.view.loginCanvas.SetUpdateRefeshWindon(true);
                controller.view.loginCanvas.SetUpdatePanel(true);
            }
        });
    }

    /// <summary>
    /// Starts the self-update: asks the server for the package and downloads it, showing the
    /// progress bar; the downloaded installer is opened and the program quits.
    /// </summary>
    public void BtnRefeshOn()
    {
        ServerRequest.Post(InterfaceConstant.GetSelfRefresh(), ServerRequest.Json("versionCode", MonoSingleton<VersionMgr>.Instance.getVersionCode()), raw =>
        {
            JsonData data = ServerRequest.Decode(raw);
            string url = data == null ? null : ToolsCommon.GetJsonString(data, "url");
            if (string.IsNullOrEmpty(url))
            {
                controller.view.loginCanvas.SetUpdatePanel(false);
                return;
            }
            controller.view.loginCanvas.SetUpdateScrollbar(true);
            update = new HttpDownLoad();
            update.DownLoad(url, Application.persistentDataPath + "/Update", path =>
            {
                Application.OpenURL("file:///" + path);
                Application.Quit();
            });
        });
    }

    public void BtnRefeshOff()
    {
        controller.view.loginCanvas.SetUpdatePanel(false);
    }

    public void UpdateScrollbar(GameObject scrollbar, GameObject schedule)
    {
        if (update == null)
        {
            return;
        }
        scrollbar.GetComponent<Scrollbar>().size = update.progress;
        schedule.GetComponent<Text>().text = (update.progress * 100).ToString("0.00") + "%";
    }

    public void LoginPanelTab(InputField user, InputField pwd)
    {
        NextField(user, pwd);
    }

    public void RegisterPanelTab(InputField account, InputField code, InputField pwd, InputField pwd2)
    {
        NextField(account, code, pwd, pwd2);
    }

    public void ForgetPasswordPanelTab(InputField account, InputField code, InputField pwd, InputField pwd2)
    {
        NextField(account, code, pwd, pwd2);
    }

    /// <summary>
    /// Moves the focus to the field after the focused one (from the last back to the first).
    /// </summary>
    private void NextField(params InputField[] fields)
    {
        int next = 0;
        for (int i = 0; i < fields.Length; i++)
        {
            if (fields[i].isFocused)
            {
                next = (i + 1) % fields.Length;
            }
        }
        fields[next].ActivateInputField();
    }

    private void ShowPanel(EnumController.LoginPanel panel, ref GameObject current)
    {
        GameObject target;
        if (!loginPanel.TryGetValue(panel, out target) || target == current)
        {
            return;
        }
        if (current)
        {
            current.SetActive(false);
        }
        target.SetActive(true);
        current = target;
    }

    private bool CheckInput(InputField account, InputField pwd, InputField pwd2, InputField code, Text tip)
    {
        string problem = null;
        if (string.IsNullOrEmpty(account.text))
        {
            problem = "手机号不能为空";
        }
        else if (string.IsNullOrEmpty(code.text))
        {
            problem = "验证码不能为空";
        }
        else if (string.IsNullOrEmpty(pwd.text))
        {
            problem = "密码不能为空";
        }
        else if (pwd.text != pwd2.text)
        {
            problem = "输入的两次密码不一致,请确认后再输入";
        }
        if (problem != null && tip)
        {
            tip.text = problem;
            tip.gameObject.SetActive(true);
        }
        return problem == null;
    }

    /// <summary>
    /// Status 1 shows the success panel; otherwise the server's info goes to tip.
    /// </summary>
    private void Answer(string raw, EnumController.LoginPanel success, Text tip)
    {
        JsonData data = ServerRequest.Decode(raw);
        if (data != null && ToolsCommon.GetJsonInt(data, "status") == 1)
        {
            GameObject current = null;
            foreach (GameObject panel in loginPanel.Values)
            {
                if (panel && panel.activeSelf)
                {
                    current = panel;
                }
            }
            ShowPanel(success, ref current);
            controller.view.loginCanvas.mCurrentUIPanel = current;
        }
        else if (tip)
        {
            tip.text = Info(raw, "操作失败");
            tip.gameObject.SetActive(true);
        }
    }

    private void SendMsgCode(Text countdown, Button btn, InputField account, int type)
    {
        if (string.IsNullOrEmpty(account.text))
        {
            Toast("手机号不能为空");
            return;
        }
        ServerRequest.Post(InterfaceConstant.GetMsgCode(), ServerRequest.Json("phone", account.text, "type", type), raw =>
        {
            JsonData data = ServerRequest.Decode(raw);
            if (data == null || ToolsCommon.GetJsonInt(data, "status") != 1)
            {
                Toast(Info(raw, "验证码发送失败"));
            }
        });
        controller.StartCoroutine(Countdown(countdown, btn, 60));
    }

    private IEnumerator Countdown(Text text, Button btn, int seconds)
    {
        string label = text.text;
        btn.interactable = false;
        for (int left = seconds; left > 0; left--)
        {
            text.text = left + "s";
            yield return new WaitForSeconds(1f);
        }
        text.text = label;
        btn.interactable = true;
    }

    private IEnumerator PollWechat(int round, string state)
    {
        while (round == wechatRound)
        {
            yield return new WaitForSeconds(2f);
            if (round != wechatRound)
            {
                yield break;
            }
            ServerRequest.Post(InterfaceConstant.GetWechatLogin(), ServerRequest.Json("state", state), raw =>
            {
                if (round == wechatRound && ApplyLogin(raw, null))
                {
                    wechatRound++;
                    EnterProgram();
                }
            });
        }
    }

    /// <summary>
    /// After a log in: the local database opens (and drops the rows of downloads an update build
    /// removed), the main window replaces the login window and the user's membership sets the locks.
    /// </summary>
    private void EnterProgram()
    {
        controller.mode.TypeInit();
        controller.controllerCommon.UserDeleteFiles();
        controller.view.loginCanvas.SetSelfRefresh(false);
        controller.tool.ShowUserInfo();
        controller.view.personal.SetVip(Constant.USER_BEAN.userData);
        controller.personalCenter.SetState(PublicAttribute.IsDredgeVip);
    }

    private static string Info(string raw, string fallback)
    {
        JsonData data = ServerRequest.Decode(raw);
        string info = data == null ? null : ToolsCommon.GetJsonString(data, "info");
        return string.IsNullOrEmpty(info) ? fallback : info;
    }

    private void Toast(string text)
    {
        Debug.Log(text);
        controller.view.hintCanvas.ToastPanel(text, 2f);
    }
}
