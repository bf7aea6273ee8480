/*
 * Checks the local database rules the project and picture jobs depend on. ModeManager stores a
 * project and its pictures and reads them back, and its update calls are kept. QESQLite, set up
 * for another user id, reports largest ids and weights on empty and filled tables and creates that
 * user's four tables. All tests write to the shared database of the "program" collection, so each
 * test reads back only rows it has just made.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using MVCS;
using Xunit;

/// <summary>
/// The local database rules the project and picture jobs rest on, through the program's ModeManager
/// (and QESQLite for a second user's tables).
/// </summary>
[Collection("program")]
public class DatabaseTests
{
    private static DB_SigPictrureBean Picture(long projectId, int sceneId, int weight)
    {
        // The shot path carries the weight and the scene name carries the scene id, so Picture(p,
        // 2, 1) has shot path "shot1.jpg".
        return new DB_SigPictrureBean
        {
            project_id = projectId, scene_ID = sceneId, scene_name = "场景" + sceneId, weight = weight,
            shot_path_3d = "shot" + weight + ".jpg", scene_path_3d = "{}", status = 1, dimension = 1
        };
    }

    [Fact]
    public void ProjectAndItsScenePicturesAreStoredAndReadBack()
    {
        ModeManager mode = ControllerManager.Instance.mode;
        string scenes = JsonUtils.GetSceneJson(new List<SceneBean> { new SceneBean("场景1", 1), new SceneBean("场景2", 2) });
        mode.SaveDataToProject("项目A", "/projects/A.sbm", scenes);
        // The project just saved is taken to be the one with the largest id.
        long projectId = mode.GetMaxProjectId();

        DB_ProjectBean project = mode.GetDataToProject(projectId);
        Assert.Equal("项目A", project.project_name);
        Assert.Equal("/projects/A.sbm", project.project_patn);
        // The scene list is stored as JSON in scene_name and parsed back in order.
        List<SceneBean> sceneList = JsonUtils.ParseSceneJson(project.scene_name);
        Assert.Equal(new[] { "场景1", "场景2" }, sceneList.ConvertAll(s => s.sceneName));

        DB_SigPictrureBean first = Picture(projectId, 2, 0);
        // The insert gives first its id, which the read-back is compared with.
        mode.InsertToSigPicture(first);
        mode.InsertToSigPicture(Picture(projectId, 2, 1));
        List<DB_SigPictrureBean> pictures = null;
        // The list arrives through a callback, which must run before the call returns for the
        // asserts below to see it.
        mode.GetPictrureBean(projectId, list => pictures = list);
        Assert.Equal(2, pictures.Count);
        Assert.Equal(first.id, pictures[0].id);
        Assert.Equal("shot0.jpg", pictures[0].shot_path_3d);
        Assert.Equal(2, pictures[1].scene_ID);
        // ModeManager's GetMaxWeight gives 2 for weights 0 and 1. QESQLite's below gives the
        // largest weight itself (4 for a single 4).
        Assert.Equal(2, mode.GetMaxWeight(projectId, 2));
    }

    [Fact]
    public void PictureWeightAndStatusChangesAreKept()
    {
        ModeManager mode = ControllerManager.Instance.mode;
        // A null path and an empty scene list are accepted.
        mode.SaveDataToProject("项目B", null, "[]");
        DB_SigPictrureBean picture = Picture(mode.GetMaxProjectId(), 1, 0);
        mode.InsertToSigPicture(picture);

        mode.UpdateSigPictureWeight(picture.id, 5);
        mode.UpdateSigPictureStatus(picture.id, 0);
        DB_SigPictrureBean read = mode.SelectSigPictureFromID(picture.id);
        Assert.Equal(5, read.weight);
        Assert.Equal(0, read.status);

        mode.UpdateSigPictureShotPathAndScenePath(picture.id, "new.jpg", "{\"a\":1}");
        Assert.Equal("new.jpg", mode.SelectSigPictureFromID(picture.id).shot_path_3d);
    }

    [Fact]
    public void LargestIdsAndWeightsOfEmptyAndFilledTablesOfAnotherUser()
    {
        long user = Constant.USER_ID;
        // USER_ID is 42 only while Init runs, so the tables get the "_42" suffix checked at the
        // end; it is restored right after.
        Constant.USER_ID = 42;
        QESQLite sql = new QESQLite();
        sql.Init();
        Constant.USER_ID = user;

        // On empty tables the id queries give 0 and the weight queries give -1.
        Assert.Equal(0, sql.GetMaxProjectId());
        Assert.Equal(0, sql.GetMaxSceneId());
        Assert.Equal(-1, sql.GetMaxWeight(1, 1));
        Assert.Equal(-1, sql.GetMaxStoryboardWeight(1, 1));
        Assert.Equal(-1, sql.GetMaxStoryboardWeight(1));

        sql.InsertDataToProjectTable(new DB_ProjectBean { project_name = "P", status = 1, scene_name = "[]" });
        DB_SigPictrureBean a = Picture(1, 3, 4);
        DB_SigPictrureBean b = Picture(1, 5, 9);
        sql.InsertDataToSigPicture(a);
        sql.InsertDataToSigPicture(b);
        // Only picture a gets a storyboard weight, so 6 is the largest both for scene 3 and for
        // the whole project.
        sql.UpdateStoryboardWeightState(a.id, 6);

        Assert.Equal(1, sql.GetMaxProjectId());
        // The largest scene id is taken from the pictures' scene_ID values, here 3 and 5.
        Assert.Equal(5, sql.GetMaxSceneId());
        Assert.Equal(4, sql.GetMaxWeight(1, 3));
        Assert.Equal(9, sql.GetMaxWeight(1, 5));
        Assert.Equal(6, sql.GetMaxStoryboardWeight(1, 3));
        Assert.Equal(6, sql.GetMaxStoryboardWeight(1));
        sql.OnCloseDb();

        // A separate connection opened after OnCloseDb looks the tables up in sqlite_master.
        using (SqliteConnection connection = new SqliteConnection("data source=" + Constant.CATCHPATH_DB + Constant.UserDatabaseName))
        {
            connection.Open();
            foreach (string table in new[] { "project_table_42", "sigPicture_table_42", "stroyboard_table_42", "userdata_pic_42" })
            {
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = "SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = @name";
                command.Parameters.AddWithValue("@name", table);
                Assert.Equal(1L, (long)command.ExecuteScalar());
            }
        }
    }
}
