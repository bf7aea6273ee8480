/*
 * Sends usage-tracking events made of three levels plus an argument as JSON to
 * stores.UesrBehavior, and keeps a readable line for each of the five most recent events in list,
 * newest first. Each public wrapper fixes the first level to one category and forwards the rest to
 * PostBehaviorCamera.
 */
using LitJson;
using UnityEngine.Networking;
using UnityEngine;

public class UserBehaviorPost {
    /// <summary>
    /// Holds the five latest event lines; entries stay null until that many events have been
    /// posted.
    /// </summary>
    public string[] list = new string[5];
    public UserBehaviorPost() { }
    /// <summary>
    /// 相机功能埋点
    /// </summary>
    public void CameraFunction(string uiName, string btnName = "-", string arg = "-") {
        PostBehaviorCamera("相机功能", uiName, btnName, arg);
    }
    /// <summary>
    /// 人物功能埋点
    /// </summary>
    public void PlayerFunction(string uiName, string btnName, string arg = "-") {
        PostBehaviorCamera("人物功能", uiName, btnName, arg);
    }
    /// <summary>
    /// 三维场景管理功能埋点
    /// </summary>
    /// <param name="uiName"></param>
    /// <param name="btnName"></param>
    /// <param name="arg"></param>
    public void Scene3DFunction(string uiName, string btnName, string arg = "-") {
        PostBehaviorCamera("三维场景管理功能", uiName, btnName, arg);
    }
    /// <summary>
    /// 二维场景管理功能埋点
    /// </summary>
    /// <param name="uiName"></param>
    /// <param name="btnName"></param>
    /// <param name="arg"></param>
    public void Scene2DFunction(string uiName, string btnName, string arg = "-") {
        PostBehaviorCamera("二维维场景管理功能", uiName, btnName, arg);
    }
    /// <summary>
    /// 浮窗快捷键调用埋点
    /// </summary>
    public void FloatingWindow(string uiName, string btnName = "-", string arg = "-") {
        PostBehaviorCamera("浮窗快捷键调用", uiName, btnName, arg);
    }
    /// <summary>
    /// 场景素材
    /// </summary>
    public void SceneMaterial(string uiName, string btnName, string arg = "-") {
        PostBehaviorCamera("场景素材", uiName, btnName, arg);
    }
    /// <summary>
    /// 故事版界面功能埋点
    /// </summary>
    public void StoryBoardInterface(string uiName, string btnName, string arg = "-") {
        PostBehaviorCamera("故事版界面", uiName, btnName, arg);
    }
    /// <summary>
    /// 搜索功能埋点
    /// </summary>
    public void SearchFunction(string uiName, string btnName = "-", string arg = "-") {
        PostBehaviorCamera("搜索功能", uiName, btnName, arg);
    }
    /// <summary>
    /// 导出功能埋点
    /// </summary>
    public void DeriveFunction(string uiName, string btnName = "-", string arg = "-") {
        PostBehaviorCamera("导出功能", uiName, btnName, arg);
    }



    /// <summary>
    /// Serves as the general entry point behind every wrapper: the JSON goes to the store, while
    /// the readable line goes only to list.
    /// </summary>
    public void PostBehaviorCamera(string function, string uiName, string btnName, string arg = "-") {
        string data = GetData(function, uiName, btnName, arg);
        Debug.Log("Data" + data);
        SetList("第一层：" + function + "    第二层：" + uiName + "    第三层：" + btnName);
        MVCS.Singleton<MVCS.ControllerManager>.Instance.stores.UesrBehavior(data);
    }



    /// <summary>
    /// For ("Search", "Top", "Go") the result holds level0 "Search", level1 "Top", level2 "Go" and
    /// arg "-".
    /// </summary>
    private string GetData(string function, string uiName, string btnName, string arg = "-") {
        JsonData jsonPro = new JsonData();
        jsonPro["level0"] = function;
        jsonPro["level1"] = uiName;
        jsonPro["level2"] = btnName;
        jsonPro["arg"] = arg;

        return jsonPro.ToJson();
    }
    private void SetList(string value) {
        // Copies run from the end toward the start so no entry is overwritten before it moves, and
        // the oldest falls off. With [A,B,C,D,E], adding F gives [F,A,B,C,D].
        for (int i = list.Length - 2; i >= 0; i--) {
            list[i + 1] = list[i];
        }
        list[0] = value;
    }
}
