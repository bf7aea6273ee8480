/***
 * SQLite数据库辅助类
 * ***/

using MVCS;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each picture operation passes straight to a QESQLite instance; the only logic here is the
/// one-time initialisation guard.
/// </summary>
public class SqliteHelper
{
    private ControllerManager controller;
    /// <summary>
    /// The QESQLite instance is created with the helper, but its Init call is deferred to InitData.
    /// </summary>
    private QESQLite sqlite = new QESQLite();
    private bool isInit = false;

    public SqliteHelper()
    {
        controller = Singleton<ControllerManager>.Instance;
    }
    void InitData()
    {
        // Runs sqlite.Init at most once per helper. Only SelectFullPictureData calls InitData; the
        // other methods use sqlite in whatever state earlier calls left it.
        if (!isInit)
        {
            sqlite.Init();
            isInit = true;
        }
    }
    /// <summary>
    /// 插入照片数据
    /// </summary>
    /// <param name="absolutePath"></param>
    public void InsertPictureData(string absolutePath)
    {
        // The new record gets an empty name and shot path, the current timestamp, status 1 and a
        // weight read from SelectMaxWeightPictureData before the insert.
        DB_UserDataPicture data = new DB_UserDataPicture(string.Empty, absolutePath, string.Empty, TimeStamp.GetTimeStame(), 1, sqlite.SelectMaxWeightPictureData());
        sqlite.InsertUserPictuer(data);
    }
    /// <summary>
    /// 查询表数据
    /// </summary>
    public void SelectFullPictureData(List<DB_UserDataPicture> pictureDatas)
    {
        InitData();
        sqlite.SelectFullUserPictureOrder(pictureDatas);
    }
    /// <summary>
    /// 查询最后一条照片数据，通过权重重新修改
    /// </summary>
    public void SelectLastPictureData(ref DB_UserDataPicture pictureData)
    {
        // pictureData is passed by ref, so the callee may replace the caller's reference as well
        // as change its fields.
        sqlite.SelectLastFullUserPicture(ref pictureData);
    }
    /// <summary>
    /// 查询SourcePath个数，防止数据重复
    /// </summary>
    /// <returns></returns>
    public int GetSourcePathCount(string sourcePath)
    {
        return sqlite.GetSourcePathCount(sourcePath);
    }
    /// <summary>
    ///  删除照片数据
    /// </summary>
    public void DeletePictureData(DB_UserDataPicture pictureData)
    {
        sqlite.DeleteUserPicture(pictureData);
    }
    /// <summary>
    /// 更新照片数据权重，放在最后一位
    /// </summary>
    public void UpdatePictureDataWeightLast(DB_UserDataPicture pictureData)
    {
        sqlite.UpdatePictureDataWeightLast(pictureData);
    }
    /// <summary>
    /// 修改照片路径
    /// </summary>
    public void UpdatePictureShotData(DB_UserDataPicture pictureData)
    {
        sqlite.UpdatePictureShotData(pictureData);
    }
}
