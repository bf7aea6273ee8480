/*
 * Turns Unity error, exception and assert log messages into a text report that lists the last five
 * recorded user steps, shows an error window, and sends the report as JSON through the
 * controller's stores. InitEnroll hooks Handler into Unity's log callback when
 * PublicAttribute.IsHandler is set, and OnDestory unhooks it. Handler only stores the report in
 * mException. The report is sent later, when OnExceptionHanding runs, so that call needs a prior
 * Handler call. The one-argument Handler overload builds and sends a report at once.
 */
using UnityEngine;
using MVCS;
using LitJson;
using System;

public class ExceptionHandling
{
    private string mException;
    private ControllerManager controller;
    [HideInInspector]
    public bool isException;
    /// <summary>
    /// Handler ignores log text or a stack trace equal to this message, the same way it ignores the
    /// coroutine failure text.
    /// </summary>
    private string mErrorFile = "An abnormal situation has occurred: the PlayerLoop internal function has been called recursively. Please contact Customer Support with a sample project so that we can reproduce the problem and troubleshoot it.";
    public ExceptionHandling()
    {
        controller = Singleton<ControllerManager>.Instance;

    }

    public void InitEnroll()
    {
        if (PublicAttribute.IsHandler)
        {
            Application.RegisterLogCallback(Handler);
        }
    }

    public void OnDestory()
    {
        Application.RegisterLogCallback(null);
    }


    /// <summary>
    /// 发生异常之后
    /// </summary>
    public void OnExceptionHanding()
    {
        // Marks the error state and sets PublicAttribute.isConserve before sending the report
        // captured by the last Handler call.
        isException = true;
        PublicAttribute.isConserve = true;
        controller.stores.SendBug(GetData(0, mException));
    }
    /// <summary>
    /// 注册异常事件回调
    /// </summary>
    public void Handler(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
        {
            if (logString.Equals("Coroutine continue failure") || stackTrace.Equals("Coroutine continue failure"))
            {
                return;
            }
            if (logString.Equals(mErrorFile) || stackTrace.Equals(mErrorFile))
            {
                return;
            }
            
            Debug.Log("Error::" + logString + "  ::  " + stackTrace);
            // Steps are written oldest first, from list[4] down to list[0], so list needs at least
            // five entries. The time uses the yyyy_MM_dd HH_mm_ss pattern.
            mException = "[Time]:" + System.DateTime.Now.ToString("yyyy_MM_dd HH_mm_ss") + "\r\n[type]:"+type+"\r\n" +
                "[前五步:]" + controller.userBehavior.list[4] + "\r\n" +
                "[前四步:]" + controller.userBehavior.list[3] + "\r\n" +
                "[前三步:]" + controller.userBehavior.list[2] + "\r\n" +
                "[前二步:]" + controller.userBehavior.list[1] + "\r\n" +
                "[前一步:]" + controller.userBehavior.list[0] + "\r\n" +
                "[exception message]:" + logString + "\r\n[stack trace]:" + stackTrace + "\r\n";
            
            Debug.Log(mException);
            controller.view.hintCanvas.ExceptionWindo(true, "错误报告");
        }
    }

    public void Handler(string value)
    {
        string mInfo = "[Time]:" + System.DateTime.Now.ToString("yyyy_MM_dd HH_mm_ss") + "\r\n[type]:Exception\r\n" +
                  "[前五步:]" + controller.userBehavior.list[4] + "\r\n" +
                  "[前四步:]" + controller.userBehavior.list[3] + "\r\n" +
                  "[前三步:]" + controller.userBehavior.list[2] + "\r\n" +
                  "[前二步:]" + controller.userBehavior.list[1] + "\r\n" +
                  "[前一步:]" + controller.userBehavior.list[0] + "\r\n" +
                  "[Exception]:" + value + "\r\n";
        controller.stores.SendBug(GetData(0, mInfo));
    }
    /// <summary>
    /// 获取data信息
    /// </summary>
    /// <param name="os">所在平台 0windows  1iOS  2Android</param>
    /// <param name="content">发送信息内容</param>
    /// <returns></returns>
    public string GetData(int os, string content)
    {
        JsonData jsonBuild = new JsonData();
        // The result has four keys. Level is always 2 here, and both callers pass 0 for os.
        jsonBuild["version"] = "V " + PublicAttribute.version;
        jsonBuild["os"] = os;
        jsonBuild["level"] = 2;
        jsonBuild["content"] = content;
        return jsonBuild.ToJson();
    }
}
