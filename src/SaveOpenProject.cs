/*
 * Writes the current project and its shot records from the database model to an encrypted JSON
 * project file, copying each shot's capture image beside it, and reads such a file back into the
 * database and the capture cache before opening it. GetData builds the JSON, Preserve either
 * overwrites the existing file or asks for a new path and registers a new project, and DataWritein
 * writes the text and then runs a callback or reopens the file through OpenJsonData. OpenJsonData
 * imports the file, NewIsDowon decides whether scene assets must be downloaded, and OpenProject
 * switches the current project and rebuilds the panels. Image names from project data pass through
 * StaysInside before any copy. Much of the order rests on callbacks from controller.mode and on
 * timed delays from ToolsCommon.DelayedTime.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using Tools;
using UnityEngine;

public class SaveOpenProject {
    MVCS.ControllerManager controller;
    /// <summary>
    /// 打开的背景图是否加载完成
    /// </summary>
    bool isOpenProject = true;
    public SaveOpenProject() {
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
    }
    /// <summary>
    /// 获取项目数据
    /// </summary>
    public string GetProjectData {
        // Builds the JSON for the current project on every read.
        get {
            return GetData();
        }
    }
    /// <summary>
    /// s生成数据
    /// </summary>
    /// <returns></returns>
    private string GetData(bool saveAs = false, long id = 0) {
        // An id of zero selects the current project from Constant.CURRENT_PROJECTID; any other
        // value, as passed after a save-as, names the project to export.
        long projectId = 0;
        if (id == 0) {
            projectId = Constant.CURRENT_PROJECTID;
        } else {
            projectId = id;
        }

        DB_ProjectBean bean = MVCS.Singleton<MVCS.ControllerManager>.Instance.mode.GetDataToProject(projectId);

        JsonData jsonPro = new JsonData();
        jsonPro["id"] = bean.id;
        jsonPro["create_time"] = bean.create_time;
        jsonPro["create_user"] = bean.create_user;
        jsonPro["update_time"] = bean.update_time;
        jsonPro["status"] = bean.status;
        jsonPro["scene_name"] = bean.scene_name;
        jsonPro["scene_id"] = bean.scene_id;
        jsonPro["project_name"] = bean.project_name;
        jsonPro["project_patn"] = bean.project_patn;
        jsonPro["isThis"] = bean.isThis;
        jsonPro["isVip"] = PublicAttribute.IsVip;
        // The data array is filled inside this callback, so the returned text holds it only if the
        // callback has run before ToJson.
        controller.mode.GetPictrureBean(projectId, beanList => {
            jsonPro["data"] = new JsonData();
            // Setting the array type makes a project with no shots serialize as an empty array,
            // which GetPicturePath and OpenJsonData can still count.
            jsonPro["data"].SetJsonType(JsonType.Array);
            foreach (var item in beanList) {
                JsonData jsonBean = new JsonData();
                jsonBean["id"] = item.id;
                jsonBean["project_id"] = item.project_id;
                jsonBean["shot_path_3d"] = item.shot_path_3d;
                jsonBean["scene_path_3d"] = item.scene_path_3d;
                jsonBean["create_time"] = item.create_time;
                jsonBean["create_user"] = item.create_user;
                jsonBean["update_time"] = item.update_time;
                jsonBean["status"] = item.status;
                jsonBean["scene_id"] = item.scene_ID;
                jsonBean["scene_name"] = item.scene_name;
                jsonBean["weight"] = item.weight;
                jsonBean["isLink"] = item.isLink;
                jsonBean["dimension"] = item.dimension;
                jsonBean["dispatch"] = item.dispatch;
                jsonBean["movement"] = item.movement;
                jsonBean["dialogue"] = item.dialogue;
                jsonBean["time"] = item.time;
                // Several keys differ from the field names ("filter", "mirroText", "parameter");
                // OpenJsonData reads the same keys, so both sides must change together.
                jsonBean["filter"] = item.filter_path_3d;
                jsonBean["amplitude"] = item.amplitude;
                jsonBean["mirroText"] = item.mirrorText;
                jsonBean["parameter"] = item.fiterParameter;
                jsonPro["data"].Add(jsonBean);
            }
        });
        return jsonPro.ToJson();
    }
   

    /// <summary>
    /// 保存项目数据
    /// </summary>
    /// <param name="isSave">保存和另存为</param>
    /// <param name="action"></param>
    public void Preserve(DB_ProjectBean project, bool isSave = true, System.Action action = null) {
        PublicAttribute.holdTime = 0;
        // The data always describes the current project, whatever project is passed in; the
        // project argument supplies only the path and names.
        string data = GetData(isSave);
        try {
            // Three cases: saving with an existing file overwrites it, saving without one falls
            // through to a save dialog, and isSave false always opens the save dialog.
            if (isSave) {//保存
                if (File.Exists(project.project_patn)) {
                    string filePathData = string.Empty;
                    if (controller.exceptionHandling.isException) {
                        // During exception handling the data goes to a timestamped sibling instead
                        // of overwriting, e.g. "D:/p/a.sbm" becomes "D:/p/a_<now>.sbm".
                        filePathData = project.project_patn.Split('.')[0] + "_" + ToolsCommon.GetNowTime() + "." + project.project_patn.Split('.')[1];
                    } else {
                        filePathData = project.project_patn;
                    }
                    File.Delete(filePathData);
                    DirectoryInfo info = new DirectoryInfo(filePathData);
                    // The images go in a picture folder beside the project file; OpenJsonData
                    // looks there first.
                    string picturePath = info.Parent.FullName + "/picture/";

                    // Rebuilding the folder leaves only the images of the current shots and keeps
                    // File.Copy, which does not overwrite, from meeting old files.
                    if (Directory.Exists(picturePath)) {
                        Directory.Delete(picturePath, true);
                    }
                    Directory.CreateDirectory(picturePath);
                    List<string> picture = GetPicturePath(data);
                    foreach (string item in picture) {
                        // A name is copied only when it resolves strictly inside both the capture
                        // cache and the destination and the source image exists; a failed copy is
                        // logged and the rest continue.
                        if (StaysInside(Constant.CATCHPATH_CAPTURE, item) && StaysInside(picturePath, item) && File.Exists(Constant.CATCHPATH_CAPTURE + item)) {
                            try {
                                File.Copy(Constant.CATCHPATH_CAPTURE + item, picturePath + item);
                            } catch (System.Exception e) {
                                Debug.Log("Copy File error::" + e);
                            }
                        }
                    }
                    ///数据保存
                    string data1 = EncryptionAES.AESEncrypts(data, "dataSecretKey");
                    Debug.LogError("保存数据::" + data);
                    // Passing false truncates the file, so the encrypted text replaces the whole
                    // old content.
                    using (StreamWriter sw = new StreamWriter(filePathData, false, System.Text.Encoding.UTF8)) {
                        sw.WriteLine(data1);
                        sw.Close();
                    }
                    controller.view.hintCanvas.ToastPanel("保存成功", 2);
                    if (action != null) {
                        action.Invoke();
                    }
                } else {//另存为

                    var extensions = new[] {
                new SFB.ExtensionFilter("分镜大师", "sbm"),
            };
                    string filePath = SFB.StandaloneFileBrowser.SaveFilePanel("保存项目", Constant.PROJECT_ARCHIVE, string.Empty, extensions);
                    // Backslashes become slashes so the splits below can use '/'.
                    filePath = filePath.Replace("\\", "/");
                    Debug.Log("filePath::" + filePath);
                    if (filePath == null || filePath == string.Empty) {
                        return;
                    }

                    // The file goes into a new folder named after it: "D:/Archive/Story.sbm" gives
                    // folder "D:/Archive/Story/", td_path "D:/Archive/Story/Story.sbm" and
                    // folderName "Story". Removing four characters takes off ".sbm".
                    string filePathData = filePath.Remove(filePath.Length - 4, 4) + "/";
                    string td_path = filePathData + filePath.Split('/')[filePath.Split('/').Length - 1];
                    string folderName = filePathData.Split('/')[filePathData.Split('/').Length - 2];

                    Directory.CreateDirectory(filePathData);
                    List<string> picture = GetPicturePath(data);
                    foreach (string item in picture) {
                        // Images are copied straight into that folder, with no picture subfolder,
                        // which is why OpenJsonData falls back to the folder itself.
                        if (StaysInside(Constant.CATCHPATH_CAPTURE, item) && StaysInside(filePathData, item) && File.Exists(Constant.CATCHPATH_CAPTURE + item)) {
                            try {
                                File.Copy(Constant.CATCHPATH_CAPTURE + item, filePathData + item);
                            } catch (System.Exception e) {
                                Debug.Log("Copy File error::" + e);
                            }
                        }
                    }
                    project.isThis = "1";
                    project.project_patn = td_path;
                    project.project_name = folderName;
                    // A new project row is inserted and the highest id is then taken as its id.
                    controller.mode.SaveDataToProject(folderName, td_path, project.scene_name);
                    long projectId = controller.mode.GetMaxProjectId();
                    // Each shot record of the current project is saved again under the new project
                    // id.
                    controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, beanList => {
                        foreach (var item in beanList) {
                            item.project_id = projectId;
                            controller.mode.SaveSigPictureNullDB(item);
                        }
                    });
                    // The delay gives the database writes time to finish before the file is
                    // rebuilt from the new id; DataWritein then goes on to action, or without one
                    // reopens the file as the current project.
                    ToolsCommon.DelayedTime(0.2f, () => {
                        DataWritein(GetData(false, projectId), td_path, action);
                    });

                }
            } else {//另存为

                var extensions = new[] {
                new SFB.ExtensionFilter("分镜大师", "sbm"),
            };
                string filePath = SFB.StandaloneFileBrowser.SaveFilePanel("项目另存为", Constant.PROJECT_ARCHIVE, string.Empty, extensions);
                filePath = filePath.Replace("\\", "/");
                if (string.IsNullOrEmpty(filePath)) {
                    return;
                }

                string filePathData = filePath.Remove(filePath.Length - 4, 4) + "/";
                string td_path = filePathData + filePath.Split('/')[filePath.Split('/').Length - 1];
                string folderName = filePathData.Split('/')[filePathData.Split('/').Length - 2];

                // Same folder layout and copying as the save branch above.
                Directory.CreateDirectory(filePathData);
                List<string> picture = GetPicturePath(data);
                foreach (string item in picture) {
                    if (StaysInside(Constant.CATCHPATH_CAPTURE, item) && StaysInside(filePathData, item) && File.Exists(Constant.CATCHPATH_CAPTURE + item)) {
                        try {
                            File.Copy(Constant.CATCHPATH_CAPTURE + item, filePathData + item);
                        } catch (System.Exception e) {
                            Debug.Log("Copy File error::" + e);
                        }
                    }
                }
                project.isThis = "1";
                project.project_patn = td_path;
                project.project_name = folderName;
                controller.mode.SaveDataToProject(folderName, td_path, project.scene_name);
                long projectId = controller.mode.GetMaxProjectId();
                controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, beanList => {
                    foreach (var item in beanList) {
                        item.project_id = projectId;
                        controller.mode.SaveSigPictureNullDB(item);
                    }
                });
                // With no action, DataWritein reopens the new file through OpenJsonData, which
                // makes it the current project.
                ToolsCommon.DelayedTime(0.2f, () => {
                    DataWritein(GetData(false, projectId), td_path);
                });
            }

        } catch (System.Exception) {

            throw;
        }
    }

    /// <summary>
    /// Encrypts with the same key OpenJsonData decrypts with, overwrites path, then runs action or,
    /// when none is given, reopens path as the project; isProject additionally calls
    /// controller.ready.Conserve.
    /// </summary>
    void DataWritein(string data, string path, System.Action action = null, bool isProject = false) {
        /// 数据加密
        string data1 = Tools.EncryptionAES.AESEncrypts(data, "dataSecretKey");
        /// 保存数据
        using (StreamWriter sw = new StreamWriter(path, false, System.Text.Encoding.UTF8)) {
            sw.WriteLine(data1);
            sw.Close();
        }
        if (action == null) {
            OpenJsonData(path);
        } else {
            action();
        }
        if (isProject) {
            controller.ready.Conserve();
        }
    }
    /// <summary>
    /// Returns the shot_path_3d of each entry of the data array in order; a repeated name comes
    /// back twice, and its second copy fails in File.Copy and is logged.
    /// </summary>
    public List<string> GetPicturePath(string jsonData) {
        List<string> picture = new List<string>();
        JsonData data = JsonMapper.ToObject(jsonData);
        for (int i = 0; i < data["data"].Count; i++) {
            picture.Add(data["data"][i]["shot_path_3d"].ToString());
        }
        return picture;
    }

    /// <summary>
    /// True only when baseDir + name resolves to a full path longer than the resolved baseDir and
    /// starting with it, ignoring case. On Windows, with baseDir "C:/cache/", "a.png" gives
    /// "C:\cache\a.png" and passes, while "../a.png" gives "C:\a.png" and fails. An empty name, a
    /// name resolving to the base itself, or a path GetFullPath rejects returns false; an empty
    /// baseDir resolves name against the working directory.
    /// </summary>
    private static bool StaysInside(string baseDir, string name) {
        if (string.IsNullOrEmpty(name)) {
            return false;
        }
        try {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "./" : baseDir);
            string full = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? name : baseDir + name);
            return full.Length > root.Length && full.StartsWith(root, System.StringComparison.OrdinalIgnoreCase);
        } catch (System.Exception) {
            return false;
        }
    }
    /// <summary>
    /// 打开路径的Json数据
    /// </summary>
    /// <param name="path"></param>
    public void OpenJsonData(string path, string projectName = null) {
        Debug.Log("打开项目::" + path);
        if (!File.Exists(path)) {
            controller.view.hintCanvas.ToastPanel("未找到该项目！", 2f);
            return;
        }
        string allData = File.ReadAllText(path, System.Text.Encoding.Default);
        // An empty file is reported as an invalid archive and nothing is imported.
        if (allData.Equals(null) || allData.Equals(string.Empty)) {
            controller.view.hintCanvas.ToastPanelAction("无效存档，打开失败！", 2f, null);
            return;
        }
        // A number field that fails to parse below throws out of this method.
        string decryptAllData = EncryptionAES.AESDecrypts(allData, "dataSecretKey");
        JsonData jsonData = JsonMapper.ToObject(decryptAllData);
        DB_ProjectBean itemBean = new DB_ProjectBean();
        itemBean.id = long.Parse(jsonData["id"].ToString());
        itemBean.create_time = jsonData["create_time"].ToString();
        itemBean.create_user = jsonData["create_user"].ToString();
        itemBean.update_time = jsonData["update_time"].ToString();
        itemBean.status = int.Parse(jsonData["status"].ToString());
        itemBean.scene_name = jsonData["scene_name"].ToString();
        itemBean.scene_id = int.Parse(jsonData["scene_id"].ToString());
        // A given projectName replaces the name stored in the file.
        if (projectName == null) {
            itemBean.project_name = jsonData["project_name"].ToString();
        } else {
            itemBean.project_name = projectName;
        }

        // The path where the file was found replaces the stored one, so a moved folder still
        // opens.
        itemBean.project_patn = path;
        itemBean.isThis = "1";
        bool isLocal = false;
        DirectoryInfo info = new DirectoryInfo(path);
        // Files saved by overwriting keep images in a picture subfolder; those from save-as keep
        // them next to the file, hence the fallback.
        string picturePath = info.Parent.FullName + "/picture/";
        if (!Directory.Exists(picturePath)) {
            picturePath = info.Parent.FullName + "/";
        }
        // create_time identifies the project in the database. A row with the same update_time and
        // create_user means the file is already imported and its shots are skipped; a differing
        // row leads to a new project row being inserted.
        controller.mode.GetPojectID(itemBean.create_time, dbBean => {
            if (dbBean != null) {
                if (itemBean.update_time.Equals(dbBean.update_time) && itemBean.create_user.Equals(dbBean.create_user)) {
                    Debug.Log("本地已有保存");
                    isLocal = true;
                } else {
                    Debug.Log("新增加保存");
                    isLocal = false;
                    controller.mode.SaveDataToProject(itemBean);
                }
            }
        });
        // This second lookup reads isLocal and the row id, so it relies on the first callback,
        // including any insert, having completed before it runs.
        controller.mode.GetPojectID(itemBean.create_time, dbBean => {
            Debug.Log("ID:" + dbBean.id);
            itemBean.id = dbBean.id;
            if (!isLocal) {
                for (int i = 0; i < jsonData["data"].Count; i++) {
                    DB_SigPictrureBean bean = new DB_SigPictrureBean();
                    // Every imported shot is attached to the database id, not the id stored in the
                    // file.
                    bean.project_id = dbBean.id;
                    bean.id = ToolsCommon.GetJsonInt(jsonData["data"][i], "id");
                    bean.shot_path_3d = ToolsCommon.GetJsonString(jsonData["data"][i], "shot_path_3d");
                    bean.scene_path_3d = ToolsCommon.GetJsonString(jsonData["data"][i], "scene_path_3d");
                    bean.create_time = ToolsCommon.GetJsonString(jsonData["data"][i], "create_time");
                    bean.create_user = ToolsCommon.GetJsonString(jsonData["data"][i], "create_user");
                    bean.update_time = ToolsCommon.GetJsonString(jsonData["data"][i], "update_time");
                    bean.status = ToolsCommon.GetJsonInt(jsonData["data"][i], "status");
                    bean.scene_ID = ToolsCommon.GetJsonInt(jsonData["data"][i], "scene_id");
                    bean.scene_name = ToolsCommon.GetJsonString(jsonData["data"][i], "scene_name");
                    bean.weight = ToolsCommon.GetJsonInt(jsonData["data"][i], "weight");
                    bean.isLink = ToolsCommon.GetJsonInt(jsonData["data"][i], "isLink");
                    bean.dimension = ToolsCommon.GetJsonInt(jsonData["data"][i], "dimension");
                    bean.dispatch = ToolsCommon.GetJsonString(jsonData["data"][i], "dispatch");
                    bean.filter_path_3d = ToolsCommon.GetJsonString(jsonData["data"][i], "filter");
                    bean.amplitude = ToolsCommon.GetJsonString(jsonData["data"][i], "amplitude");
                    bean.mirrorText = ToolsCommon.GetJsonString(jsonData["data"][i], "mirroText");
                    bean.movement = ToolsCommon.GetJsonString(jsonData["data"][i], "movement");
                    bean.dialogue = ToolsCommon.GetJsonString(jsonData["data"][i], "dialogue");
                    bean.time = ToolsCommon.GetJsonString(jsonData["data"][i], "time");
                    bean.fiterParameter = ToolsCommon.GetJsonString(jsonData["data"][i], "parameter");
                    controller.mode.SaveSigPictureNullDB(bean);
                    // The image is copied only when its name stays inside both the project folder
                    // and the capture cache and the file exists; any older cached copy is deleted
                    // first because File.Copy does not overwrite.
                    if (StaysInside(picturePath, bean.shot_path_3d) && StaysInside(Constant.CATCHPATH_CAPTURE, bean.shot_path_3d) && File.Exists(picturePath + bean.shot_path_3d)) {
                        Directory.CreateDirectory(Constant.CATCHPATH_CAPTURE);
                        if (File.Exists(Constant.CATCHPATH_CAPTURE + bean.shot_path_3d)) {
                            File.Delete(Constant.CATCHPATH_CAPTURE + bean.shot_path_3d);
                        }
                        try {
                            File.Copy(picturePath + bean.shot_path_3d, Constant.CATCHPATH_CAPTURE + bean.shot_path_3d);
                        } catch (System.Exception e) {
                            Debug.Log("Copy File error::" + e);
                        }
                    }
                }
            }
            NewIsDowon(dbBean);
            jsonData.Clear();
        });
    }
    /// <summary>
    /// 判断新的项目是否需要下载网络素材
    /// </summary>
    /// <param name="dbBean"></param>
    private void NewIsDowon(DB_ProjectBean dbBean) {
        // scene_name holds a scene list in JSON, parsed into one SceneBean per scene.
        List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(dbBean.scene_name);
        int sceneId = 0;
        // Reset on each call; a download callback clears it so the direct open below is skipped.
        isOpenProject = true;
        SceneData.StartList();
        for (int i = 0; i < sceneBeanList.Count; i++) {
            sceneId = sceneBeanList[i].sceneId;
            // Download checks run only for an open that came from the recent list; otherwise the
            // project opens at once.
            if (PublicAttribute.isClickRecently) {
                controller.mode.LoadSceneData(dbBean.id, sceneId, beanList => {
                    for (int c = 0; c < beanList.Count; c++) {
                        // Each shot whose scene path GetABUrlList reports shows the prompt;
                        // accepting downloads and opens the project once SceneData reports
                        // completion, and declining does nothing.
                        if (SceneData.GetABUrlList(beanList[c].scene_path_3d)) {
                            isOpenProject = false;
                            Debug.Log("需要下载网络资源!");
                            controller.view.hintCanvas.HintWindo(true, "当前存档需要下载素材才能打开，是否下载？");
                            controller.view.hintCanvas.HintWindo(false, () => {
                                controller.view.hintCanvas.SetDownloadPanel(true);
                                SceneData.TheDownload(true);
                                SceneData.IsDictionaryBool(() => {
                                    OpenProject(dbBean, sceneBeanList, dbBean, sceneId);
                                    controller.view.hintCanvas.SetDownloadPanel(false);
                                });
                            }, () => {

                            }, () => {

                            }, "当前存档需要下载素材才能打开，是否下载？");
                        }
                    }
                });
            }
        }
        // Only callbacks that ran before this line can have cleared the flag.
        if (isOpenProject) {
            Debug.Log("不需要下载网络资源！");
            OpenProject(dbBean, sceneBeanList,dbBean,sceneId);
        }
    }

    /// <summary>
    /// 判断旧的项目是否需要下载网络素材
    /// </summary>
    private void SetOldIsDowon(DB_ProjectBean itemBean,DB_ProjectBean dbBean) {
        // Checks only the last shot record of the first scene, after a one-second delay and only
        // for opens from the recent list; an empty record list leaves index at -1 and nothing
        // opens.
        List<SceneBean> sceneBeanList = JsonUtils.ParseSceneJson(itemBean.scene_name);
        int sceneId = 0;
        if (sceneBeanList != null && sceneBeanList.Count > 0) {
            sceneId = sceneBeanList[0].sceneId;
        }
        if (PublicAttribute.isClickRecently) {
            ToolsCommon.DelayedTime(1, () => {
                controller.mode.LoadSceneData(dbBean.id, sceneId, beanList => {
                    int index = -1;
                    index = beanList.Count - 1;
                    Debug.Log("index:" + index);
                    if (index != -1) {
                        if (SceneData.GetABUrlList(beanList[index].scene_path_3d)) {
                            Debug.Log("需要下载网络资源!");
                            controller.view.hintCanvas.HintWindo(true, "当前存档需要下载素材才能打开，是否下载？");
                            controller.view.hintCanvas.HintWindo(false, () => {
                                controller.view.hintCanvas.SetDownloadPanel(true);
                                SceneData.TheDownload(false);
                                SceneData.IsDictionaryBool(beanList[index].scene_path_3d, null, () => {
                                    OpenProject(dbBean, sceneBeanList, itemBean, sceneId);
                                    controller.view.hintCanvas.SetDownloadPanel(false);
                                });
                            }, () => {

                            },() => {

                            }, "当前存档需要下载素材才能打开，是否下载？");
                        } else {
                            Debug.Log("不需要下载网络资源！");
                            OpenProject(dbBean, sceneBeanList, itemBean, sceneId);
                        }
                    }
                });
            });
        }                                                                                             
    }

    private void OpenProject(DB_ProjectBean dbBean, List<SceneBean> sceneBeanList, DB_ProjectBean itemBean, int sceneId) {
        // The current id is set first so the loads below and later saves use this project.
        Constant.CURRENT_PROJECTID = dbBean.id;
        if (sceneBeanList != null) {
            if (sceneBeanList.Count > 0) {
                // The tree and the strip belong to the project panel: it is shown (and wakes) before they are built.
                controller.view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
                controller.mode.LoadProjectData(itemBean);
                // For a recent open the project's shots are loaded, then after one second the game
                // panel is shown and the recent save restored; InitScenceView runs in that
                // callback and again after a separate one-second delay that hides the 2D or ready
                // panel by page type.
                if (PublicAttribute.isClickRecently) {
                    controller.mode.LoadProjectDataByProjectId(itemBean.id, load => {
                        ToolsCommon.DelayedTime(1, () => {
                            controller.ready.ShowGamePanel();
                            bool isExistData = controller.controllerCommon.LoadRecentSave(load);
                            if (isExistData) {
                                controller.view.sceneTreePanel.SelectProjectItem();
                            }
                            
                        });

                        controller.controllerCommon.InitScenceView();
                    });
                    ToolsCommon.DelayedTime(1, () => {                 
                        switch (PublicAttribute.mPageType) {
                            case EnumController.PageType.TwoD:
                                controller.view.HideUIPanel(EnumController.UIPanelType.TwoDUIPanel);
                                break;
                            case EnumController.PageType.ThreeD:
                                controller.view.HideUIPanel(EnumController.UIPanelType.ReadyPanel);
                                break;
                            default:
                                break;
                        }
                        controller.controllerCommon.InitScenceView();
                    });
                }
            }
        }
        // Cleared on every open, so the next open runs download checks only if it sets the flag
        // again.
        PublicAttribute.isClickRecently = false;
        // The storyboard data is dropped and read again on every open.
        controller.storyBoardCommon.DeleteData();
        controller.storyBoardCommon.ReadData();
    }
}
