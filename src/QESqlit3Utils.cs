/**
 * QESQLite 数据库操作类
 * 分为user和master两个数据库连接
 * ***/

using UnityEngine;
using Mono.Data.Sqlite;
using MVCS;

/// <summary>
/// Every public query builds SQL text and hands it to ExecuteCommand on one of two connections,
/// then returns the live SqliteDataReader to the caller. The class keeps only the last command and
/// reader, which CloseDataBase later closes.
/// </summary>
public class QESqlit3Utils
{
    /// <summary>
    /// InsertMasterData, res_tab lookups, action and clothing lists and the Select...Order...
    /// queries without "User" in their name run here; the Create methods and the picture,
    /// storyboard and weight queries use userConnection.
    /// </summary>
    SqliteConnection masterConnection; //master原始资源库
    SqliteConnection userConnection; //user用户资源库
    /// <summary>
    /// These two fields hold only the most recent command and reader: each ExecuteCommand call
    /// overwrites them, and CloseDataBase closes just these.
    /// </summary>
    SqliteCommand command;
    SqliteDataReader reader;
    public QESqlit3Utils(string path)
    {
    }
    public QESqlit3Utils(string masterPath, string userPath)
    {
        // Both strings go straight to SqliteConnection as connection strings and are opened at
        // once. An Open failure is not caught here and reaches the caller, and the success log
        // runs only after both opens return.
        masterConnection = new SqliteConnection(masterPath);
        masterConnection.Open();
        userConnection = new SqliteConnection(userPath);
        userConnection.Open();
        Debug.Log("连接数据库成功");
    }
    /// <summary>
    /// 打开并连接数据库
    /// </summary>
    public void OpenDb(string path)
    {
        // Only masterConnection is replaced here; userConnection stays as the constructor left it.
        masterConnection = new SqliteConnection(path);
        masterConnection.Open();
        Debug.Log("连接数据库成功!");
    }
    /**
     * 创建项目表
     * 
        BEGIN: 用在项目建表里面
    1、create_time TEXT file create_time 创建时间 
    2、create_user TEXT create_user 创建人 
    3、update_time TEXT update_time 修改时间 
    4、status INTEGER status 状态 
    5、scene_name TEXT scene_name 场景名称 
    6、scene_ID INTEGER scene_ID 场景id 
    7、project_name TEXT project_name 项目名称 
    8、project_patn TEXT 截图存放的路径 
    9、isThis  TEXT  判断是否是当前的，yes是current ，no就不是 

    10、reserved1  TEXT reserved1  备用
    11、reserved2 TEXT reserved2  备用
    12、reserved3 TEXT reserved3  备用
    14、reserved4  TEXT reserved4  备用
    15、reserved5  TEXT reserved5  备用

    END:用在项目建表里面
     * 
        */
    /// <summary>
    /// 创建项目表
    /// </summary>
    public SqliteDataReader CreateProjectTable(string tableName)
    {
        // IF NOT EXISTS makes repeated calls harmless, because an existing table with this name
        // keeps its columns and rows. scene_ID, project_name, project_patn and isThis are NOT NULL
        // with no default, so an insert that omits them fails inside ExecuteCommand, which logs
        // and returns null.
        string comm = "CREATE TABLE IF NOT EXISTS'" + tableName + "'('ID' INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, 'create_time' TEXT,'create_user' TEXT,'update_time' TEXT,'status' INTEGER, 'scene_name' TEXT,'scene_ID' INTEGER NOT NULL,'project_name' TEXT NOT NULL,'project_patn' TEXT NOT NULL,'isThis' TEXT NOT NULL,'reserved1' TEXT,'reserved2' TEXT,'reserved3' TEXT,'reserved4' TEXT,'reserved5' TEXT);";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 创建分镜表
    /// </summary>
    /// <param name="tableName"></param>
    /// <returns></returns>
    public SqliteDataReader CreateStoryboardTable(string tableName)
    {
        // weight is the order column that IncreaseStoryboardWeight and DecreaseStoryboardWeight
        // shift. sig_id is the column SelectStoryboardLeftJoinById joins on to reach a row of the
        // sig picture table.
        string comm = "CREATE TABLE IF NOT EXISTS'" + tableName + "'('ID' INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,'draw_path_2d'  TEXT,'all_shot_path'  TEXT,'weight' INTEGER,'content'  TEXT,'dialogue'  TEXT ,'time' TEXT,'project_id' INTEGER,'sig_id' INTEGER,'status' INTEGER,'reserved1' TEXT,'reserved2' TEXT,'reserved3' TEXT,'reserved4' TEXT,'reserved5' TEXT);";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 创建当前项目的单机场景截图表
    /// </summary>
    /// <returns>The sig picture table.</returns>
    /// <param name="tableName">Table name.</param>
    public SqliteDataReader CreateSigPictureTable(string tableName)
    {
        // project_ID, scene_ID, scene_name, weight, islink, dispatch, movement, dialogue and time
        // are NOT NULL without defaults, so an insert missing any of them fails. weight orders
        // shots within a scene, while weight_storyborad is a separate order read by the storyboard
        // maximum queries.
        string comm = "CREATE TABLE IF NOT EXISTS'" + tableName + "'('ID' INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,'project_ID'  INTEGER NOT NULL,'3d_shot_path'  TEXT,'3d_sence_path' TEXT,'create_time'  TEXT,'create_user'  TEXT,'update_time'  TEXT,'status'  INTEGER,'scene_ID'  INTEGER NOT NULL,'scene_name'  TEXT NOT NULL, 'weight' INTEGER NOT NULL,'islink' INTEGER NOT NULL,'dimension' INTEGER ,  'dispatch'  TEXT NOT NULL,'movement'  TEXT NOT NULL,'dialogue'  TEXT NOT NULL,'time'  TEXT NOT NULL,'reserved1' TEXT,'reserved2' TEXT,'reserved3' TEXT,'reserved4' TEXT,'reserved5' TEXT,'weight_storyborad' INTEGER,'storyboard_editor' TEXT);";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 创建照片红轨道表
    /// </summary>
    /// <returns>The user data pic table.</returns>
    /// <param name="tableName">Table name.</param>
    public SqliteDataReader CreateUserDataPicTable(string tableName)
    {
        // status is the only NOT NULL column besides ID. weight drives the descending order of
        // SelectUserdataPicture and is rewritten by UpdateMaxWeight.
        string comm = "CREATE TABLE IF NOT EXISTS'" + tableName + "'('ID' INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,'name'  TEXT,'source_path'  TEXT,'shot_path'  TEXT,'timer'  TEXT,'status'  INTEGER NOT NULL,'weight'  INTEGER)";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 创建动作表
    /// </summary>
    public SqliteDataReader CreateActionTable(string tableName)
    {
        return null;
    }
    /// <summary>
    /// 查询用户照片信息表
    /// </summary>
    public SqliteDataReader SelectUserdataPicture(string tableName)
    {
        // Highest weight comes first, so a row bumped by UpdateMaxWeight comes out at the front;
        // rows with equal weight have no fixed order between them.
        string comm = "SELECT * FROM " + tableName + " ORDER BY weight DESC";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 查询最后一条照片信息表
    /// </summary>
    public SqliteDataReader SelectLastUserDataPicture(string tableName)
    {
        // LIMIT 0,1 means offset 0 and count 1, giving the single row with the highest ID. With
        // AUTOINCREMENT that is the most recently inserted row, and an empty table yields a reader
        // with no rows.
        string comm = "SELECT * FROM " + tableName + " ORDER BY ID DESC LIMIT 0,1;";
        return ExecuteCommand(userConnection, comm);
    }
    public SqliteDataReader GetSourcePathCount(string tableName, string sourcePath)
    {
        // The path is bound as @p0 rather than spliced into the text. The single result column is
        // aliased COUNT and is 0 when no row matches.
        string comm = "SELECT count(ID) AS 'COUNT' FROM " + tableName + " WHERE source_path = @p0";
        return ExecuteCommand(userConnection, comm, sourcePath);
    }
    /// <summary>
    /// 查询最大权重
    /// </summary>
    public SqliteDataReader SelectMaxWeightUserData(string tableName)
    {
        // Returns one row whose MAX_WEIGHT is NULL when the table is empty or every weight is
        // NULL.
        string comm = "SELECT max(weight) AS MAX_WEIGHT FROM " + tableName;
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 将当前行的权重值更新为最大权重值
    /// </summary>
    public SqliteDataReader UpdateMaxWeight(string tableName, long id)
    {
        // The subquery reads the current maximum before the update applies. With weights 2, 5 and
        // 7, the row with this ID becomes 8 and ranks first in SelectUserdataPicture; a row that
        // already held 7 still moves to 8.
        string comm = "UPDATE " + tableName + " SET weight = ((SELECT max(weight) FROM " + tableName + " )+1) WHERE ID = " + id;
        return ExecuteCommand(userConnection, comm);
    }
    public SqliteDataReader InsertUserData(string table_name, string[] fieldNames, object[] values)
    {
        // A count mismatch is only logged and yields null, so nothing is written and the caller
        // gets null rather than an exception.
        if (fieldNames.Length != values.Length)
        {
            Debug.LogFormat("字段的个数，和数据的个数不相等 {0},{1}", fieldNames.Length, values.Length);
            return null;
        }

        // Each column name is wrapped in single quotes and each value becomes a placeholder. For
        // fieldNames {"name","status"} and values {"a", 1} the text is insert into
        // T('name','status')values (@p0,@p1), bound to "a" and "1".
        string commm = "insert into " + table_name + "(";
        for (int i = 0; i < fieldNames.Length; i++)
        {
            commm += "'" + fieldNames[i];
            if (i < fieldNames.Length - 1)
            {
                commm += "',";
            }
        }
        commm += "')" + "values (";
        object[] parameters = new object[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            commm += "@p" + i;
            // Every value is stored as its ToString text and a null becomes an empty string, so a
            // null never reaches the database as NULL.
            parameters[i] = values[i] == null ? string.Empty : values[i].ToString();
            if (i < values.Length - 1)
            {
                commm += ",";
            }
        }
        commm += ")";
        // Long statements are shortened for the log. At length 250 it prints characters 0–99, the
        // word 分隔, then characters 149–248. The message is written before the statement runs.
        Debug.Log("插入成功:" + (commm.Length > 100 ? (commm.Substring(0, 100) + "分隔" + commm.Substring(commm.Length - 101, 100)) : commm));
        return ExecuteCommand(userConnection, commm, parameters);
    }

    public SqliteDataReader InsertMasterData(string table_name, string[] fieldNames, object[] values)
    {
        if (fieldNames.Length != values.Length)
        {
            Debug.LogFormat("字段的个数，和数据的个数不相等 {0},{1}", fieldNames.Length, values.Length);
            return null;
        }

        // Built exactly like InsertUserData, but it runs on masterConnection and writes no log
        // line.
        string commm = "insert into " + table_name + "(";
        for (int i = 0; i < fieldNames.Length; i++)
        {
            commm += "'" + fieldNames[i];
            if (i < fieldNames.Length - 1)
            {
                commm += "',";
            }
        }
        commm += "')" + "values (";
        object[] parameters = new object[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            commm += "@p" + i;
            parameters[i] = values[i] == null ? string.Empty : values[i].ToString();
            if (i < values.Length - 1)
            {
                commm += ",";
            }
        }
        commm += ")";
        return ExecuteCommand(masterConnection, commm, parameters);
    }

    public SqliteDataReader GetDataResourceName(string dataName)
    {
        // Looks up res_tab in the master database by resourceName, bound as @p0.
        string commm = "select * from res_tab where resourceName =  @p0";
        return ExecuteCommand(masterConnection, commm, dataName);
    }
    /// <summary>
    /// 删除
    /// </summary>
    public SqliteDataReader DeleteData(string table_name, string[] conditions)
    {
        string comm = "delete from " + table_name;
        // conditions[0] is read without a length check, so the array needs at least one entry.
        // Each entry is a raw SQL fragment such as "ID = 3", and the entries are joined with AND;
        // the log is written before the delete runs.
        comm += " where " + conditions[0];
        for (int i = 1; i < conditions.Length; i++)
        {
            comm = comm + " and " + conditions[i];
        }
        Debug.Log("删除成功:" + comm);
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 更新
    /// </summary>
    public bool UpdateData(string table_name, object[] values, string[] conditions)
    {
        string comm = "update " + table_name;
        // values holds ready-made assignments like "status = -1", joined by commas after SET, and
        // conditions are raw fragments joined by AND. Both arrays need at least one element, and
        // only the first 150 characters are logged.
        comm += " set " + values[0];
        for (int i = 1; i < values.Length; i++)
        {
            comm = comm + "," + values[i];
        }
        comm = comm + " where " + conditions[0];
        for (int i = 1; i < conditions.Length; i++)
        {
            comm = comm + " and " + conditions[i];
        }
        Debug.Log("更新成功:" + (comm.Length > 150 ? comm.Substring(0, 150) : comm));
        ExecuteCommand(userConnection, comm);
        return true;
    }
    /// <summary>
    /// 单表精确查询
    /// </summary>
    public SqliteDataReader SelectData(string tableName, string[] item, string[] colNames, string[] operations, string[] values)
    {
        // colNames, operations and values are combined index by index with no separator, so
        // {"ID"}, {"="} and {"3"} give WHERE ID=3. Values go in verbatim, so text needs its own
        // quotes, and all three arrays must be at least as long as colNames.
        string commm = "SELECT " + item[0];
        for (int i = 1; i < item.Length; i++)
        {
            commm += "," + item[i];
        }
        commm += " FROM " + tableName + " WHERE " + colNames[0] + operations[0] + values[0];
        for (int i = 1; i < colNames.Length; i++)
        {
            commm += " AND " + colNames[i] + operations[i] + values[i];
        }
        return ExecuteCommand(userConnection, commm);
    }
    /// <summary>
    ///查询整张表数据
    /// </summary>
    public SqliteDataReader SelectFullTableData(string table_name)
    {
        // Returns every row with no filter and no ordering.
        string commm = "select * from " + table_name;
        return ExecuteCommand(userConnection, commm);
    }
    /// <summary>
    /// 查询整张表最大id数据
    /// </summary>
    public SqliteDataReader GetTableMaxId(string table_name)
    {
        // On an empty table this still returns one row whose single value is NULL.
        string commm = "select MAX(ID) from " + table_name;
        return ExecuteCommand(userConnection, commm);
    }
    /// <summary>
    /// 获取最大的ID号
    /// </summary>
    public SqliteDataReader SelectMAXIDTableData(string table_name)
    {
        // Unlike GetTableMaxId, this returns the ID of the highest-ID row aliased ID_MAX, and it
        // returns no row at all when the table is empty.
        string commm = "SELECT ID AS ID_MAX FROM " + table_name + " order by ID desc limit 0 , 1;";
        return ExecuteCommand(userConnection, commm);
    }
    /// <summary>
    /// 获取最大的当前的SceneID号
    /// </summary>
    public SqliteDataReader SelectMAXSceneIdTableData(string table_name)
    {
        // SCENE_ID_MAX is NULL when the table has no rows, and the statement is logged before it
        // runs.
        string comm = "SELECT MAX(scene_ID) AS SCENE_ID_MAX FROM " + table_name;
        Debug.Log("vvvv" + comm);
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 获取当前项目the sceneId的 单机场景截图的最大的权重值
    /// </summary>
    public SqliteDataReader SelectMAXWeightTableData(string table_name, long projectId, int sceneId)
    {
        // The maximum is restricted to one project and scene; when no row matches, the value is
        // NULL rather than 0.
        string comm = "SELECT max(weight) FROM " + table_name + " WHERE project_ID =" + projectId + " AND scene_ID = " + sceneId;
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 获取当前项目the sceneId的 单机场景截图的最大的权重值
    /// </summary>
    public SqliteDataReader SelectMAXStoryboardWeightTableData(string table_name, long projectId, int sceneId)
    {
        // Reads weight_storyborad, the storyboard order, instead of weight, for one project and
        // scene.
        string comm = "SELECT max(weight_storyborad) FROM " + table_name + " WHERE project_ID =" + projectId + " AND scene_ID = " + sceneId;
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 获取当前项目的所有单机场景截图的最大的权重值
    /// </summary>
    public SqliteDataReader SelectMAXStoryboardWeightTableData(string table_name, long projectId)
    {
        // Project-wide overload that takes the maximum storyboard weight across all scenes of the
        // project.
        string comm = "SELECT max(weight_storyborad) FROM " + table_name + " WHERE project_ID =" + projectId;
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 获取所有的动作表
    /// </summary>
    /// <returns>The action order by data.</returns>
    /// <param name="tableName">Table name.</param>
    public SqliteDataReader SelectActionOrderByData(string tableName, int profession_type, int action_type)
    {
        // Runs on the master database, filtering on both type codes and returning rows in
        // ascending weight.
        string comm = "SELECT * FROM " + tableName + " WHERE" + "+ profession_type =" + profession_type + "  AND action_type= " + action_type + " ORDER BY weight ASC";
        return ExecuteCommand(masterConnection, comm);
    }
    /// <summary>
    /// 如果数据绑定了3D图片，使用此方法可以得到进入场景漫游所需要的最初的那张3D图片，便1个
    /// </summary>
    /// <returns>The limit data.</returns>
    /// <param name="tableName">Table name.</param>
    public SqliteDataReader SelectLimitData(string tableName, long projectId)
    {
        // Picks a row of the given project with a non-empty 3d_shot_path and status 1. With LIMIT
        // 1 and no ORDER BY, which qualifying row comes back is not fixed by the query.
        string comm = "SELECT  * FROM " + tableName + " WHERE" + " \"3d_shot_path\" != '' " + " AND project_ID = +" + projectId + " AND status = 1 LIMIT 1";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 返回数据，根据单机场景权重排序 报的意义
    /// </summary>
    /// <returns>The sig picture order by weight.</returns>
    /// <param name="tableName">Table name.</param>
    public SqliteDataReader SelectSigPictureOrderByWeight(string tableName, long projectId, int sceneId)
    {
        // Keeps rows with status 1, 10 or 100 for one project and scene, lowest weight first.
        string comm = "SELECT * FROM " + tableName + " WHERE" + "+ project_ID =" + projectId + "  AND scene_ID = " + sceneId + " AND (status = 1 OR status = 10  OR status = 100) " + " ORDER BY weight ASC";
        return ExecuteCommand(userConnection, comm);
    }

    public SqliteDataReader SelectSigPictureOrderByWeight(string tableName, long projectId)
    {
        // Unlike the scene overload, this project-wide overload keeps only status 1 and 10 and
        // leaves out 100.
        string comm = "SELECT * FROM " + tableName + " WHERE" + "+ project_ID =" + projectId + " AND (status = 1 OR status = 10) " + " ORDER BY weight ASC";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 根据项目ID查询项目所有数据
    /// </summary>
    /// <returns>The data from sig picture by project identifier.</returns>
    /// <param name="tableName">Table name.</param>
    /// <param name="projectId">Project identifier.</param>
    public SqliteDataReader SelectDataFromSigPictureByProjectId(string tableName, long projectId)
    {
        // Uses the same status set as the scene overload (1, 10, 100), but across every scene of
        // the project, and logs the statement.
        string comm = "SELECT * FROM " + tableName + " WHERE" + "+ project_ID =" + projectId + " AND  (status = 1 OR status = 10  OR status = 100 )" + " ORDER BY weight ASC";

        Debug.Log("查询sig" + comm);
        return ExecuteCommand(userConnection, comm);
    }

    public SqliteDataReader SelectDataFromSigPictureByProjectId2(string tableName, long projectId)
    {
        // Narrower variant that keeps status 1 only.
        string comm = "SELECT * FROM " + tableName + " WHERE project_ID =" + projectId + " AND  status = 1 " + " ORDER BY weight ASC";
        Debug.Log("查询sig2：" + comm);
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 查询分镜数据
    /// </summary>
    /// <returns>The storyboard order by data.</returns>
    /// <param name="tableName">Table name.</param>
    /// <param name="projectId">Project identifier.</param>
    public SqliteDataReader SelectStoryboardOrderByData(string tableName, long projectId)
    {
        // SQLite column names are case-insensitive, so project_ID here matches the project_id
        // column that CreateStoryboardTable defines.
        string comm = "SELECT * FROM " + tableName + " WHERE project_ID =" + projectId + " AND status = 1 " + " ORDER BY weight ASC";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 在前面根据ID查询最原始文件路径时使用
    /// 左外连接查询数据，根据项目ID和SIGID查询图片路径和场景路径
    /// <param name="tabName1">sg_picture_table1 -> 单机场景截图标</param>
    /// <param name="tabName2">sg_picture_table1 -> 单机场景截图标</param>
    /// <param name="id">Identifier.</param>
    /// </summary>
    public SqliteDataReader SelectStoryboardLeftJoinById(string tabName1, string tabName2, long id)
    {
        // Returns the 3D shot and scene paths of the sig row that storyboard row id points to
        // through sig_id. Because WHERE tests tab2.status, a storyboard row without a matching sig
        // row has NULL status and is dropped, so the result is that one row or nothing.
        string comm = "SELECT tab2.'3d_shot_path',tab2.'3d_sence_path' FROM " + tabName1 + " AS tab1 LEFT JOIN " + tabName2 + " AS tab2 ON tab1.sig_id = tab2.id WHERE tab1.id = " + id + " AND tab2.status = 1";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 获取当前项目数据表中最大的link值
    /// </summary>
    /// <returns>The link.</returns>
    /// <param name="projectId">Project identifier.</param>
    public SqliteDataReader SelectMaxLink(string tabName, long projectId)
    {
        // Rows with islink -1 are excluded before the maximum is taken. If there are no other rows
        // for the project, varMax is NULL.
        string comm = "SELECT max(islink) as varMax " + " FROM " + tabName + " WHERE project_ID = " + projectId + " AND islink != -1";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 查询当前的项目下当前场景的纬度
    /// </summary>
    /// <returns>The sigle dimension.</returns>
    /// <param name="tableName">Table name.</param>
    /// <param name="projectId">Project identifier.</param>
    /// <param name="sceneId">Scene identifier.</param>
    public SqliteDataReader selectSigleDimension(string tableName, long projectId, int sceneId)
    {
        // Returns one dimension value per matching row rather than an aggregate, so a scene with
        // several shots yields several rows.
        string comm = "SELECT dimension  FROM " + tableName + " WHERE  project_ID = " + projectId + " AND scene_ID = " + sceneId;
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 将比当前权重大的所有数据的权重值加1
    /// param name= "sig单机场景截图表"
    /// </summary>

    public SqliteDataReader IncreaseSigPictureWeight(string tabName, long projectId, int weight)
    {
        // Adds one to every weight strictly above the given value across the whole project,
        // ignoring scene. Weights 1, 2, 3 with weight 2 become 1, 2, 4, which leaves slot 3 free
        // just after the given weight.
        string comm = "UPDATE " + tabName + " SET weight = weight + 1 WHERE project_ID = " + projectId + " AND weight > " + weight;
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 将比当前权重大的所有数据的权重值减1
    /// param name= "sig单机场景截图表"
    /// </summary>
    public SqliteDataReader DecreaseSigPictureWeight(string tabName, long projectId, int weight)
    {
        // Closes the gap left by a removed row: weights 1, 3, 4 with weight 2 become 1, 2, 3.
        string comm = "UPDATE " + tabName + " SET weight = weight - 1 WHERE project_ID = " + projectId + " AND weight > " + weight;
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 将不小于当前权重的所有分镜数据的权重值加1
    /// </summary>
    public SqliteDataReader IncreaseStoryboardWeight(string tabName, long projectId, int weight)
    {
        // Uses >= rather than >, so the given weight itself is freed: weights 1, 2, 3 with weight
        // 2 become 1, 3, 4, leaving 2 for the new row. IncreaseSigPictureWeight instead frees the
        // slot after the given weight.
        string comm = "UPDATE " + tabName + " SET weight = weight+1 " + " WHERE project_id =" + projectId + "  AND weight >=" + weight;
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 将比当前权重大的所有分镜数据的权重值 减少
    /// </summary>
    public SqliteDataReader DecreaseStoryboardWeight(string tabName, long projectId, int weight)
    {
        // Uses strictly greater than, matching the removal of the row that held the given weight.
        string comm = "UPDATE " + tabName + " SET weight = weight-1 " + " WHERE project_id =" + projectId + "  AND weight >" + weight;
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 根据权重重新排列所有数据
    /// </summary>
    public SqliteDataReader SelectAllOrderData(string tableName, int status)
    {
        // Reads the master database for one status value, in ascending weight.
        string comm = "SELECT * FROM " + tableName + " AS t WHERE status = " + status + " ORDER BY weight ASC";
        return ExecuteCommand(masterConnection, comm);
    }
    /// <summary>
    /// 根据权重重新排列地图数据
    /// </summary>
    public SqliteDataReader SelectOrderDataByResourceType(string tableName, int resourceType, int status)
    {
        // Adds a resourceType filter to SelectAllOrderData on the master database.
        string comm = "SELECT * FROM " + tableName + " AS t WHERE status = " + status + " AND resourceType  = " + resourceType + " ORDER BY weight ASC";
        return ExecuteCommand(masterConnection, comm);
    }
    /// <summary>
    /// 根据权重重新排列场景内数据
    /// </summary>
    public SqliteDataReader SelectOrderDateByResourceSceneType(string tableName, int resourceType, int sceneType, int status)
    {
        // Filters on resource type and scene type; the five-argument overload below also filters
        // on smallSceneType.
        string comm = "SELECT * FROM " + tableName +
            " AS t WHERE status = " + status + " AND resourceType  = " + resourceType + " AND sceneType  = " + sceneType + " ORDER BY weight ASC";
        return ExecuteCommand(masterConnection, comm);
    }
    /// <summary>
    /// 根据权重重新排列场景小分类内数据
    /// </summary>
    public SqliteDataReader SelectOrderDateByResourceSceneType(string tableName, int resourceType, int sceneType, int smallSceneType, int status)
    {
        string comm = "SELECT * FROM " + tableName +
                    " AS t WHERE status = " + status + " AND resourceType  = " + resourceType + " AND sceneType  = " + sceneType + " AND smallSceneType  = " + smallSceneType + " ORDER BY weight ASC";
        return ExecuteCommand(masterConnection, comm);
    }
    /// <summary>
    /// 道具小分类使用
    /// </summary>
    public SqliteDataReader SelectOrderDateByResoureTypeAndSmallClass(string tableName, int resourceType, int smallClass, int status)
    {
        // Same shape as the scene queries, filtering on smallClass instead of scene type.
        string comm = "SELECT * FROM " + tableName + " AS t WHERE status = " + status + " AND resourceType  = " + resourceType + " AND smallClass  = " + smallClass + " ORDER BY weight ASC";
        return ExecuteCommand(masterConnection, comm);
    }
    //资源数据查询接口
    public SqliteDataReader SelectOrderDateByResoureTypeAndAssetTheme(string tableName, int resourceType, int assetTheme, int status)
    {
        // Same shape again, filtering on assetTheme.
        string comm = "SELECT * FROM " + tableName + " AS t WHERE status = " + status + " AND resourceType  = " + resourceType + " AND assetTheme  = " + assetTheme + " ORDER BY weight ASC";
        return ExecuteCommand(masterConnection, comm);
    }
    /// <summary>
    /// 根据charactortype查找数据
    /// </summary>
    public SqliteDataReader GetUserDataResourceName(string dataName, string typeName)
    {
        // The table name is spliced into the text, while the charactortype value is bound as @p0;
        // the statement is logged before it runs.
        string commm = "SELECT * FROM " + dataName + " WHERE charactortype = @p0";
        Debug.Log(commm);
        return ExecuteCommand(userConnection, commm, typeName);
    }

    public SqliteDataReader GetHttpDownload(string dataName, string typeName)
    {
        // Matches rows whose reserved1 equals the given text, bound as @p0.
        string commm = "select * from " + dataName + " where reserved1 =  @p0";
        return ExecuteCommand(userConnection, commm, typeName);
    }

    public SqliteDataReader GetSceneResourceName(string tableName, string resourceName)
    {
        // The type code comes from AssetResourceType.scene cast to int, so only scene rows match,
        // and the name is bound as @p0.
        string commm = "SELECT * FROM " + tableName + " WHERE resourceType = " + (int)AssetResourceType.scene + " AND resourceName = @p0";
        return ExecuteCommand(userConnection, commm, resourceName);
    }
    /// <summary>
    /// 根据权重重新排列Userdata地图数据
    /// </summary>
    public SqliteDataReader SelectUserOrderDataByResourceType(string tableName, int resourceType, int status)
    {
        // User-database counterpart of SelectOrderDataByResourceType, with the same filter and
        // ordering.
        string comm = "SELECT * FROM " + tableName + " AS t WHERE status = " + status + " AND resourceType  = " + resourceType + " ORDER BY weight ASC";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 根据权重重新排列Userdata场景内数据
    /// </summary>
    public SqliteDataReader SelectOrderUserDateByResourceSceneType(string tableName, int resourceType, int sceneType, int smallSceneType, int status)
    {
        // User-database counterpart of the five-argument master scene query.
        string comm = "SELECT * FROM " + tableName +
            " AS t WHERE status = " + status + " AND resourceType  = " + resourceType + " AND sceneType  = " + sceneType + " AND smallSceneType  = " + smallSceneType + " ORDER BY weight ASC";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 根据权重重新排列场景内数据
    /// </summary>
    public SqliteDataReader SelectOrderUserDateByResourceSceneType(string tableName, int resourceType, int sceneType, int status)
    {
        // User-database counterpart of the four-argument master scene query.
        string comm = "SELECT * FROM " + tableName +
            " AS t WHERE status = " + status + " AND resourceType  = " + resourceType + " AND sceneType  = " + sceneType + " ORDER BY weight ASC";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 查询所有数据
    /// </summary>
    public SqliteDataReader SelectAllOrderUserData(string tableName)
    {
        // Returns all rows with no filter and no ordering, the same as SelectFullTableData.
        string comm = "select * from " + tableName;
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 道具小分类使用
    /// </summary>
    public SqliteDataReader SelectOrderUserDateByResoureTypeAndSmallClass(string tableName, int resourceType, int smallClass, int status)
    {
        // User-database counterpart of the smallClass query.
        string comm = "SELECT * FROM " + tableName + " AS t WHERE status = " + status + " AND resourceType  = " + resourceType + " AND smallClass  = " + smallClass + " ORDER BY weight ASC";
        return ExecuteCommand(userConnection, comm);
    }
    //资源数据查询接口
    public SqliteDataReader SelectOrderUserDateByResoureTypeAndAssetTheme(string tableName, int resourceType, int assetTheme, int status)
    {
        // User-database counterpart of the assetTheme query.
        string comm = "SELECT * FROM " + tableName + " AS t WHERE status = " + status + " AND resourceType  = " + resourceType + " AND assetTheme  = " + assetTheme + " ORDER BY weight ASC";
        return ExecuteCommand(userConnection, comm);
    }
    /// <summary>
    /// 服装界面数据
    /// </summary>
    public SqliteDataReader SelectOrderClothingTableData(string tableName, int charactortype)
    {
        // Reads clothing rows for one charactortype from the master database with no ordering.
        string comm = "SELECT * FROM " + tableName + " WHERE charactortype = " + charactortype;
        Debug.Log(comm);
        return ExecuteCommand(masterConnection, comm);
    }
    /// <summary>
    /// 设置user数据库资源表名称
    /// </summary>
    public SqliteDataReader SetTableName()
    {
        // Renames the per-user table userdata_resource_ plus Constant.USER_ID to the fixed name
        // userdata_resource. A repeat call finds no source table, and the call also fails if the
        // target name exists; either error is caught in ExecuteCommand and null is returned.
        string comm = "alter table userdata_resource_" + Constant.USER_ID + " rename to userdata_resource";
        return ExecuteCommand(userConnection, comm);
    }

    /// <summary>
    /// 执行SQL命令
    /// </summary>
    /// <param name="commPath"></param>
    private SqliteDataReader ExecuteCommand(string commPath)
    {
        try
        {
            // Runs on masterConnection with no parameters; an exception is swallowed and the
            // reader field is returned as it stands.
            command = masterConnection.CreateCommand();
            command.CommandText = commPath;
            reader = command.ExecuteReader();//才真正执行了command中命令操作数据库
        }
        catch (System.Exception)
        {
        }
        return reader;
    }
    private SqliteDataReader ExecuteCommand(SqliteConnection connection, string commPath, params object[] parameters)
    {
        try
        {
            command = connection.CreateCommand();
            command.CommandText = commPath;
            // Binds parameters[i] to the name @p{i}, so parameters[0] fills @p0. ExecuteReader
            // also runs CREATE, INSERT and UPDATE statements and returns a reader even when there
            // are no rows.
            for (int i = 0; i < parameters.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, parameters[i]);
            }
            reader = command.ExecuteReader();//才真正执行了command中命令操作数据库
        }
        catch (System.Exception ex)
        {
            // Any error, including a null connection after CloseDataBase, is logged together with
            // the statement, and null is returned, so callers need to check for null.
            Debug.Log(ex + "     ==>" + commPath);
            reader = null;
        }
        return reader;
    }
    /// <summary>
    /// 关闭连接
    /// </summary>
    public void CloseDataBase()
    {
        // The reader is closed before the command is disposed and the connections are closed.
        // Every field is then set to null, so a second call only logs.
        if (reader != null)
        {
            reader.Close();
            reader = null;
        }
        if (command != null)
        {
            command.Dispose();
            command = null;
        }
        if (masterConnection != null)
        {
            masterConnection.Close();
            masterConnection = null;
        }
        if (userConnection != null)
        {
            userConnection.Close();
            userConnection = null;
        }
        Debug.Log("关闭数据库!");
    }
    /// <summary>
    ///创建自定义动作表
    ///id 主键
    ///name：动作名称
    ///url图片路径
    ///jsonData:json格式
    /// </summary>
    public SqliteDataReader CreateAnimatiorCustom(string tableName)
    {
        // The table name is not quoted here, unlike the earlier Create methods, so it must be a
        // valid bare identifier; IF NOT EXISTS again leaves an existing table untouched.
        string comm = "CREATE TABLE IF NOT EXISTS " + tableName+
            " ('id' INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,'name'  TEXT,'url'  TEXT,'jsonData'  TEXT,'imageUrl'  TEXT,"
            + "'reserved1' TEXT,'reserved2' TEXT,'reserved3' TEXT,'reserved4' TEXT,'reserved5' TEXT)";
        return ExecuteCommand(userConnection, comm);
    }

    /// <summary>
    ///创建用户资源表iuserdata_resource
    /// ID 主鍵
    /// resourceName 资源名称
    /// resourceType 资源类型1-资源 2-3D道具 3-3D角色 4-3D服装 5-3D装饰 6-场景背景 7-故事 8-地图 9-动画
    /// resourcePath 资源路径
    /// smallClassresourceName 资源小分类细分枚举，后续扩展
    /// resourcePicturePath 资源图片地址
    /// status 状态（-1删除 0上线 1下线 10显示在项目里） 
    /// data 大字段（数据详情 1-资源 2-3D道具大小scale（width,height）3-3D角色（scale） 4-3D服装（scale） 5-3D装饰（scale） 
    /// description 资源描述
    /// customName 自定义名称
    /// weight 权重，作用：排序
    /// SceneIntroducePicturePathOne 场景介绍图片路径1
    /// SceneIntroducePicturePathTwo 场景介绍图片路径2
    /// SceneIntroducePicturePathThree 场景介绍图片路径3
    /// SceneIntroduceText 场景介绍文字
    /// </summary>
    public SqliteDataReader CreateUserDataResource(string tableName)
    {
        // resourceType, smallClass, sceneType, smallSceneType and assetTheme are TEXT columns.
        // SQLite applies that text affinity to the integer literals in the Select...Order...
        // filters, so a filter value of 1 matches the stored '1'.
        string comm = "CREATE TABLE IF NOT EXISTS " + tableName+
            " ('ID' INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,'resourceName'  TEXT,'resourceType'  TEXT,'resourcePath'  TEXT,'smallClass'  TEXT,'resourcePicturePath' TEXT,'status' INTEGER,'data' TEXT,'description' TEXT,'customName' TEXT,'weight' INTEGER,"
            + "'reserved1' TEXT,'reserved2' TEXT,'reserved3' TEXT,'reserved4' TEXT,'reserved5' TEXT,'sceneType' TEXT,'smallSceneType' TEXT,'assetTheme' TEXT,'SceneIntroducePicturePathOne' TEXT,'SceneIntroducePicturePathTwo' TEXT,'SceneIntroducePicturePathThree' TEXT,'SceneIntroduceText' TEXT)";
        return ExecuteCommand(userConnection, comm);
    }

    /// <summary>
    ///创建动作图片列表
    /// </summary>
    public SqliteDataReader CreateAnimationStoryboard(string tableName)
    {
        // This table names its spare columns reserve1–reserve5 rather than the reservedN names
        // used by the other tables.
        string comm = "CREATE TABLE IF NOT EXISTS " + tableName + 
            " ('ID' INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,'userID' INTEGER, 'imgPath' TEXT,'timeToRub' TEXT,'theType' INTEGER,'howManyNumber' INTEGER,"
            +"'dataCoding' TEXT,'isSucceed' INTEGER,'isFinish' INTEGER,'reserve1' TEXT,'reserve2' TEXT,'reserve3' TEXT,'reserve4' TEXT,'reserve5' TEXT)";
        return ExecuteCommand(userConnection, comm);
    }
}
