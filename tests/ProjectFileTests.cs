using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using Mono.Data.Sqlite;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Project files (.sbm/.td): save, save as and open through the ReadyPanel's file menu, the file
/// dialog answered with a path; the rules of opening a file. The older .td way (PanelInterfave, comdlg32) writes and
/// reads the same format.
/// </summary>
[Collection("program")]
public class ProjectFileTests
{
    private static ControllerManager C { get { return ControllerManager.Instance; } }

    // A project with two scenes and a shot in each, its images in the capture folder; it is the current project.
    private static long NewProject(string name)
    {
        Workspace();
        string scenes = JsonUtils.GetSceneJson(new List<SceneBean> { new SceneBean("场景1", 1), new SceneBean("场景2", 2) });
        C.mode.SaveDataToProject(name, null, scenes);
        long id = C.mode.GetMaxProjectId();
        Directory.CreateDirectory(Constant.CATCHPATH_CAPTURE);
        for (int i = 1; i <= 2; i++)
        {
            string shot = name + "_" + i + ".jpg";
            File.WriteAllText(Constant.CATCHPATH_CAPTURE + shot, "image " + shot);
            C.mode.InsertToSigPicture(new DB_SigPictrureBean
            {
                project_id = id, scene_ID = i, update_time = TimeStamp.GetTimeStame(), scene_name = "场景" + i, weight = i - 1, status = 1, dimension = 1,
                shot_path_3d = shot, scene_path_3d = "{\"name\":\"场景" + i + "\",\"data\":[]}", dialogue = "台词" + i
            });
        }
        Constant.CURRENT_PROJECTID = id;
        Constant.CURRENT_SCENEID = 1;
        return id;
    }

    // The workspace is scene-held: the project tests' builder gives the tree, scene list and depth-of-field
    // controls, the storyboard tests' builder the strip and the storyboard grid.
    private static void Workspace()
    {
        ProjectTests.Workspace();
        StoryboardTests.Build();
    }

    private static string Folder()
    {
        string dir = Path.Combine(ProgramBoot.DataRoot, "files-" + Guid.NewGuid().ToString("N").Substring(0, 8)) + "/";
        Directory.CreateDirectory(dir);
        return dir;
    }

    // The user opens the file menu (ReadyPanel), clicks one of its entries and answers the file dialog.
    private static void Menu(string entry, string answer)
    {
        C.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
        SFB.StandaloneFileBrowser.NextAnswer = new[] { answer };
        C.view.readyPanel.transform.Find("leftMune/" + entry).GetComponent<Button>().onClick.Invoke();
    }

    // Saves a new project through the menu: the first save asks for the file, and the saved file becomes the open project.
    private static long Saved(string name, string dir)
    {
        long id = NewProject(name);
        // Files find their project by create_time, to the second: the copy this first save makes starts a new second.
        string now = TimeStamp.GetTimeStame();
        ProgramBoot.RunUntil(() => TimeStamp.GetTimeStame() != now, 1000);
        Menu("preserve", dir + name + ".sbm");
        ProgramBoot.RunUntil(() => File.Exists(dir + name + "/" + name + ".sbm") && Constant.CURRENT_PROJECTID != id);
        EngineLoop.Run(70);   // the reopened project's workspace steps run a second later
        return Constant.CURRENT_PROJECTID;
    }

    private static void Open(string file)
    {
        Menu("open", file);
        EngineLoop.Run(3);
    }

    private static List<DB_SigPictrureBean> Shots(long projectId)
    {
        List<DB_SigPictrureBean> list = null;
        C.mode.GetPictrureBean(projectId, l => list = l);
        return list.FindAll(p => p.status == 1);
    }

    private static List<string> Names(Transform parent)
    {
        List<string> names = new List<string>();
        foreach (Transform t in parent)
        {
            if (t.gameObject.activeSelf)
            {
                names.Add(t.name);
            }
        }
        return names;
    }

    private static long Sql(string sql, string value)
    {
        using (SqliteConnection connection = new SqliteConnection("data source=" + Constant.CATCHPATH_DB + Constant.UserDatabaseName))
        {
            connection.Open();
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql.Replace("@user", Constant.USER_ID.ToString());
            command.Parameters.AddWithValue("@v", value);
            return Convert.ToInt64(command.ExecuteScalar() ?? 0L);
        }
    }

    private static JsonData Read(string file)
    {
        return JsonMapper.ToObject(Tools.EncryptionAES.AESDecrypts(File.ReadAllText(file), "dataSecretKey"));
    }

    private static void Write(string file, JsonData data)
    {
        File.WriteAllText(file, Tools.EncryptionAES.AESEncrypts(data.ToJson(), "dataSecretKey"));
    }

    [Fact]
    public void SaveWritesTheProjectFileWithItsPicturesThenSavesAgainInPlace()
    {
        string dir = Folder();
        long id = Saved("存档甲", dir);
        string file = dir + "存档甲/存档甲.sbm";
        Assert.Equal(file, C.mode.GetDataToProject(id).project_patn);
        Assert.True(File.Exists(dir + "存档甲/存档甲_1.jpg"));
        JsonData json = Read(file);
        Assert.Equal("存档甲", json["project_name"].ToString());
        Assert.Equal(new[] { "台词1", "台词2" }, Shots(id).ConvertAll(p => p.dialogue));

        C.mode.UpdateSigPictureShotPathAndScenePath(Shots(id)[0].id, "存档甲_2.jpg", "{\"name\":\"场景1\",\"data\":[]}");
        Menu("preserve", null);
        ProgramBoot.RunUntil(() => File.Exists(dir + "存档甲/picture/存档甲_2.jpg"));
        Assert.False(File.Exists(dir + "存档甲/picture/存档甲_1.jpg"));
        Assert.Equal(id, Constant.CURRENT_PROJECTID);
        Assert.DoesNotContain("存档甲_1.jpg", Read(file).ToJson());
    }

    [Fact]
    public void SaveAsMakesASecondProjectWithItsOwnFileAndPictures()
    {
        string dir = Folder();
        long first = Saved("存档乙", dir);
        Menu("saveAs", dir + "副本.sbm");
        ProgramBoot.RunUntil(() => File.Exists(dir + "副本/副本.sbm") && Constant.CURRENT_PROJECTID != first);
        long copy = Constant.CURRENT_PROJECTID;
        Assert.Equal("副本", C.mode.GetDataToProject(copy).project_name);
        Assert.Equal(dir + "副本/副本.sbm", C.mode.GetDataToProject(copy).project_patn);
        Assert.True(File.Exists(dir + "副本/存档乙_2.jpg"));
        Assert.Equal(2, Shots(copy).Count);
        Assert.Equal(2, Shots(first).Count);
        Assert.Equal(dir + "存档乙/存档乙.sbm", C.mode.GetDataToProject(first).project_patn);
    }

    [Fact]
    public void AFileTheProgramWroteOpensAgainWithItsRowsAndPictures()
    {
        string dir = Folder();
        long id = Saved("存档丙", dir);
        string createTime = C.mode.GetDataToProject(id).create_time;
        // Another machine: neither the project's rows nor its images are here.
        Sql("DELETE FROM sigPicture_table_@user WHERE project_ID = @v", id.ToString());
        Sql("DELETE FROM project_table_@user WHERE ID = @v", id.ToString());
        Directory.Delete(Constant.CATCHPATH_CAPTURE, true);

        Open(dir + "存档丙/存档丙.sbm");
        long opened = Sql("SELECT ID FROM project_table_@user WHERE create_time = @v", createTime);
        Assert.Equal(opened, Constant.CURRENT_PROJECTID);
        Assert.Equal("存档丙", C.mode.GetDataToProject(opened).project_name);
        Assert.Equal(new[] { "存档丙_1.jpg", "存档丙_2.jpg" }, Shots(opened).ConvertAll(p => p.shot_path_3d));
        Assert.Equal("image 存档丙_1.jpg", File.ReadAllText(Constant.CATCHPATH_CAPTURE + "存档丙_1.jpg"));
        // The workspace opens on it: the game panels (ShowGamePanel), its shots in the strip (LoadRecentSave),
        // its row and scenes in the tree, the scene list and the storyboard rows.
        ProgramBoot.RunUntil(() => !C.view.readyPanel.gameObject.activeSelf);
        Assert.True(C.view.projectPanel.gameObject.activeSelf && C.view.leftPanel.gameObject.activeSelf);
        Assert.Equal(Shots(opened).ConvertAll(p => opened + "_" + p.scene_ID + "_" + p.id), Names(C.view.mRecyleContentTrans));
        Assert.Equal(new[] { opened + "_1", opened + "_2", "newServer" }, Names(C.view.sceneTreePanel.transform.Find("Viewport/TreeView").GetChild(0).Find("ChildTree")));
        Assert.Equal(new[] { "1", "2" }, Names(C.view.sceneItemList.transform.Find("Viewport/GroupLayout")).FindAll(n => n != "Btn_AddScene"));
        Assert.Equal(Shots(opened).ConvertAll(p => p.id.ToString()), Names(C.view.storyGridPanel));

        // Opened again: the project is in the database (same create_time and update_time), nothing is added.
        Open(dir + "存档丙/存档丙.sbm");
        Assert.Equal(1, Sql("SELECT count(*) FROM project_table_@user WHERE create_time = @v", createTime));
        Assert.Equal(2, Shots(opened).Count);
    }

    [Fact]
    public void AFileOfAnotherProjectIsAddedAsNewRowsAndANameLeavingTheFolderIsNotCopied()
    {
        string dir = Folder();
        long id = Saved("存档丁", dir);
        string file = dir + "存档丁/存档丁.sbm";
        JsonData json = Read(file);
        json["create_time"] = (100000 + id).ToString();
        json["data"][1]["shot_path_3d"] = "../逃出.jpg";
        Write(dir + "存档丁/别的.td", json);
        File.WriteAllText(dir + "逃出.jpg", "outside");

        Open(dir + "存档丁/别的.td");
        long other = Sql("SELECT ID FROM project_table_@user WHERE create_time = @v", (100000 + id).ToString());
        Assert.NotEqual(id, other);
        Assert.Equal(other, Constant.CURRENT_PROJECTID);
        Assert.Equal(2, Shots(other).Count);
        Assert.Equal(2, Shots(id).Count);
        Assert.False(File.Exists(Constant.CATCHPATH_CAPTURE + "../逃出.jpg"));
    }

    [Fact]
    public void ADamagedOrForeignFileIsRefusedWithoutHarm()
    {
        string dir = Folder();
        long id = Saved("存档戊", dir);
        long projects = C.mode.GetMaxProjectId();
        File.WriteAllText(dir + "空.sbm", "");
        File.WriteAllText(dir + "外来.sbm", "not a storyboard file");
        File.WriteAllText(dir + "他钥.sbm", Tools.EncryptionAES.AESEncrypts("{\"id\":1}", "otherKey"));
        Write(dir + "缺项.sbm", JsonMapper.ToObject("{\"name\":\"x\"}"));

        foreach (string name in new[] { "空", "外来", "他钥", "缺项" })
        {
            Open(dir + name + ".sbm");
        }
        Assert.Equal(projects, C.mode.GetMaxProjectId());
        Assert.Equal(id, Constant.CURRENT_PROJECTID);
        Assert.Equal(2, Shots(id).Count);
    }

    // A file whose scene needs asset downloads asks first and does not open while the user declines;
    // the next file opens (SaveOpenProject.isOpenProject is set again for each file).
    [Fact]
    public void AFileNeedingDownloadsWaitsAndTheNextFileStillOpens()
    {
        string dir = Folder();
        long id = Saved("存档己", dir);
        JsonData json = Read(dir + "存档己/存档己.sbm");
        json["create_time"] = (200000 + id).ToString();
        Write(dir + "他项.sbm", json);
        string item = "{\"itemName\":\"远山\",\"abPath\":\"无/远山.windows\",\"urlPath\":\"" + StringUtils.AESEncrypt("远山") + "\"}";
        for (int i = 0; i < json["data"].Count; i++)
        {
            json["data"][i]["scene_path_3d"] = "{\"name\":\"场景1\",\"data\":[" + item + "]}";
        }
        json["create_time"] = (300000 + id).ToString();
        Write(dir + "下载.sbm", json);
        Directory.CreateDirectory(Constant.CATCHPATH_DECOMPRESSION);

        Open(dir + "下载.sbm");
        Transform window = C.view.hintCanvas.transform.Find("hintPanel/newWindo");
        Assert.Equal("当前存档需要下载素材才能打开，是否下载？", window.Find("WarningText").GetComponent<Text>().text);
        Assert.Equal(id, Constant.CURRENT_PROJECTID);
        window.Find("btnCancel").GetComponent<Button>().onClick.Invoke();

        Open(dir + "他项.sbm");
        Assert.Equal(Sql("SELECT ID FROM project_table_@user WHERE create_time = @v", (200000 + id).ToString()), Constant.CURRENT_PROJECTID);
    }
}
