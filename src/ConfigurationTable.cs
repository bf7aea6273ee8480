/*
 * Copies this component's Inspector settings into the static PublicAttribute fields during Awake,
 * so other code reads one global configuration, and sets InterfaceConstant.HOST to one of two
 * servers based on the network setting. Start then fetches the ControllerManager singleton and
 * registers exception handling. For the standalone build, it also initializes the mode, turns off
 * login-canvas self refresh and hides the user icon half a second later. A static coroutine loads
 * an image from a path into a sprite.
 */
using LitJson;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ConfigurationTable : MonoBehaviour
{
    [Header("是否开启C盘权限")]
    public bool Power;

    [Header("内网/外网")]
    public EnumController.IntranetOutsideScreen screen;

    [Header("联网/单机")]
    public EnumController.UseType useType;

    [Header("是否打印日志")]
    public bool isLog = true;

    [Header("是否显示日志")]
    public bool isDebug = true;

    [Header("是启动异常处理")]
    public bool IsHandler = false;

    [Header("是否更新ui和数据")]
    public bool isResourceUpdate = false;

    [Header("当异常发生时是否退出程序")]
    public bool IsQuitWhenException = true;

    [Header("是否功能限制")]
    public bool isFunctionLimit = false;

    [Header("是否截图保密")]
    public bool isShotAES = false;

    [Header("A/B版本 A ture B false")]
    public bool isABVersions;

    [Header("用户版本号")]
    public string version;

    [Header("是否删除用户下载资源文件")]
    public bool isDeleteFiles = false;

    private ControllerManager controller;

    private void Awake()
    {
        // The Inspector value of version is replaced here by the VersionMgr name, and that name is
        // what gets copied into both userVersion and version below.
        version = MonoSingleton<VersionMgr>.Instance.getVersionName();

        // IsPower must be assigned before GetWindowsPower runs, because that method reads the
        // static field, not the Power field.
        PublicAttribute.IsPower = Power;
        GetWindowsPower();   //获取C盘权限

        // Any value other than Intranet takes the else branch.
        if (screen == EnumController.IntranetOutsideScreen.Intranet)    //内网
        {
            InterfaceConstant.HOST = "http://192.168.1.199:8866/";
        }
        else  //外网
        {
            InterfaceConstant.HOST = "http://shoot.service.example/";
        }


        PublicAttribute.useType = useType;
        PublicAttribute.isLog = isLog;
        PublicAttribute.isDebug = isDebug;
        PublicAttribute.IsHandler = IsHandler;
        PublicAttribute.IsQuitWhenException = IsQuitWhenException;
        PublicAttribute.isResourceUpdate = isResourceUpdate;
        PublicAttribute.screen = screen;
        PublicAttribute.isFunctionLimit = isFunctionLimit;
        PublicAttribute.isShotAES = isShotAES;
        PublicAttribute.userVersion = version;
        PublicAttribute.version = version;
        PublicAttribute.isABVersions = isABVersions;
        PublicAttribute.isDeleteFiles = isDeleteFiles;
    }

    private void Start()
    {
        controller = Singleton<ControllerManager>.Instance;
        controller.exceptionHandling.InitEnroll();

        if (useType == EnumController.UseType.StandaloneVersion)
        {
            controller.mode.TypeInit();
            controller.view.loginCanvas.SetSelfRefresh(false);

            ToolsCommon.DelayedTime(0.5f, () =>
            {
                controller.view.toolBarPanel.SetUserIconGo(false);
            });
        }
    }

    /// <summary>
    /// Runs as a coroutine that yields until the request finishes. An empty error string means
    /// success, and the texture becomes a sprite; otherwise the error text is logged.
    /// </summary>
    public static IEnumerator loadPicture(string absPath)
    {
        WWW www = new WWW(absPath);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("加载成功");
            //创建sprite
            Sprite sprite = ToolUtils.CreateSprite(www.texture);
            Debug.LogError("加载成功1");
        }
        else
        {
            Debug.LogError(www.error);
        }
    }

    private void GetWindowsPower()
    {
        // Only when the flag is on is Constant.powerPath handed to ProcessUtils.NewThread;
        // otherwise the method just logs.
        if (PublicAttribute.IsPower)
        {
            Debug.Log("开始获取权限");
            ProcessUtils.NewThread(Constant.powerPath);
        }
        else
        {
            Debug.Log("目标程序未进行权限设置");
        }
    }

    private void Update()
    {
    }
}
