/*
 * Loads one exported-points record from an SqliteDataReader and returns it as a nine-value array.
 * Every column, ID included, is null-checked, so a NULL leaves that field at 0 or null. There is
 * no parameterless constructor, so instances can be built only from a reader row.
 */
using Mono.Data.Sqlite;
using UnityEngine;
/// <summary>
/// 导出点位数据库实体类
/// </summary>
public class DB_PointsexportBean
{
    public long id;
    public int userId;
    public string imgPath;
    public string timeToRub;
    public string theType;
    public int howManyNumber;/*点位计数 1.2.3.4  在0326版本中 1点位 2技能 3路径 4姿态*/
    public int isSucceed;/*是否成功 */
    public int isFinish;/*是否上传完 */
    public string dataCoding;/*存储编码 */

    /// <summary>
    /// dataCoding is read before isSucceed and isFinish. The order makes no difference, because
    /// each column is found by name and not by position.
    /// </summary>
    public DB_PointsexportBean(SqliteDataReader reader)
    {
        if (!reader.IsDBNull(reader.GetOrdinal("ID")))
        {
            id = reader.GetInt64(reader.GetOrdinal("ID"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("userId")))
        {
            userId = reader.GetInt32(reader.GetOrdinal("userId"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("imgPath")))
        {
            imgPath = reader.GetString(reader.GetOrdinal("imgPath"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("timeToRub")))
        {
            timeToRub = reader.GetString(reader.GetOrdinal("timeToRub"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("theType")))
        {
            theType = reader.GetString(reader.GetOrdinal("theType"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("howManyNumber")))
        {
            howManyNumber = reader.GetInt32(reader.GetOrdinal("howManyNumber"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("dataCoding")))
        {
            dataCoding = reader.GetString(reader.GetOrdinal("dataCoding"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("isSucceed")))
        {
            isSucceed = reader.GetInt32(reader.GetOrdinal("isSucceed"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("isFinish")))
        {
            isFinish = reader.GetInt32(reader.GetOrdinal("isFinish"));
        }
      }
    /// <summary>
    /// The array order differs from the read order: isSucceed and isFinish come before dataCoding.
    /// So index 0 is id, index 5 is howManyNumber, and index 8 is dataCoding.
    /// </summary>
    public object[] GetData()
    {
        object[] obj = new object[] { id, userId, imgPath, timeToRub, theType, howManyNumber, isSucceed, isFinish, dataCoding };
        return obj;
    }
}
