/*
 * Holds one row of an action table as a plain object. It is filled from the current row of an open
 * SqliteDataReader, or through the all-arguments constructor, or left at defaults by the
 * parameterless constructor so the caller can set members. Nothing here opens a connection or
 * moves the reader, so the caller must already have positioned the reader on a row.
 */
using Mono.Data.Sqlite;

/// <summary>
/// 数据库动作实体类
/// </summary>
public class DB_ActionBean
{
    public DB_ActionBean() { }

    /// <summary>
    /// The reader's query must select every column named below, because each one is looked up by
    /// name. ID is read without a null check. Every other column is tested with IsDBNull first, so
    /// a NULL leaves that member at its default: null for strings and 0 for ints.
    /// </summary>
    public DB_ActionBean(SqliteDataReader reader)
    {
        Id = reader.GetInt64(reader.GetOrdinal("ID"));
        if (!reader.IsDBNull(reader.GetOrdinal("action_name")))
        {
            ActionName = reader.GetString(reader.GetOrdinal("action_name"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("na_action_id")))
        {
            NaActionId = reader.GetInt32(reader.GetOrdinal("na_action_id"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("nv_action_id")))
        {
            NvActionId = reader.GetInt32(reader.GetOrdinal("nv_action_id"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("status")))
        {
            Status = reader.GetInt32(reader.GetOrdinal("status"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("description")))
        {
            Description = reader.GetString(reader.GetOrdinal("description"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("action_picturePath")))
        {
            ActionPicturePath = reader.GetString(reader.GetOrdinal("action_picturePath"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("custom_name")))
        {
            CustomName = reader.GetString(reader.GetOrdinal("custom_name"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("profession_type")))
        {
            Profession_Type = reader.GetInt32(reader.GetOrdinal("profession_type"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("action_type")))
        {
            Action_Type = reader.GetInt32(reader.GetOrdinal("action_type"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("weight")))
        {
            Weight = reader.GetInt32(reader.GetOrdinal("weight"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("layer")))
        {
            Layer = reader.GetInt32(reader.GetOrdinal("layer"));

        }
        if (!reader.IsDBNull(reader.GetOrdinal("personType")))
        {
            PersonType = reader.GetInt32(reader.GetOrdinal("personType"));

        }
    }

    /// <summary>
    /// The argument order differs from the member order. Layer comes before profession_type,
    /// action_type and weight, so positional callers must follow this signature and not the member
    /// list.
    /// </summary>
    public DB_ActionBean(long id, string actionName, int naActionId, int nvActionId, int status, string description, string actionPicturePath,string customName , int layer, int profession_type, int action_type, int weight,int personType)
    {
        Id = id;
        ActionName = actionName;
        NaActionId = naActionId;
        NvActionId = nvActionId;
        Status = status;
        Description = description;
        ActionPicturePath = actionPicturePath;
        CustomName = customName;
        Layer = layer;
        Profession_Type = profession_type;
        Action_Type = action_type;
        Weight = weight;
        PersonType = personType;
    }

    public long Id { get; set; }

    public string ActionName { get; set; }

    public int NaActionId { get; set; }

    public int NvActionId { get; set; }

    public int Status { get; set; }

    public string Description { get; set; }

    public string ActionPicturePath { get; set; }

    public string CustomName { get; set; }

    public int Layer { get; set; }

    /// <summary>
    /// These four are public fields, not properties. Code that reflects over properties only will
    /// not find them.
    /// </summary>
    public int Profession_Type;
    public int Action_Type;
    public int Weight;
    public int PersonType;
}
