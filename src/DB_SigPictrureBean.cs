/*
 * Holds one shot row read from SQLite and tracks whether it has changed. The reader constructor
 * copies each named column into a field and skips NULL columns, so those fields keep their
 * defaults: 0, null, or 1 for dimension. GetData turns the fields back into a fixed-order value
 * array, with no id. GetSign reduces a subset of the fields to an MD5 string, and SignIsChange
 * compares it with the last one it stored, replacing it when they differ.
 */
using Mono.Data.Sqlite;

public class DB_SigPictrureBean {
    //分镜ID
    public long id;
    //项目ID
    public long project_id;
    //分镜图片路径
    public string shot_path_3d;
    //分镜图片滤镜路径
    public string filter_path_3d;
    //3D场景图片路径
    public string scene_path_3d;
    //创建时间
    public string create_time;
    //创建人
    public string create_user;
    //更新时间
    public string update_time;
    //状态
    public int status;
    //场景ID
    public int scene_ID;
    //场景名称
    public string scene_name;
    //权重
    public int weight;
    //是否链接
    public int isLink;
    // 维度 1表示3D 0 表示 2D 
    public int dimension=1;

    //动作描述
    public string dispatch;
    //运镜描述
    public string movement;
    //对白描述
    public string dialogue;
    //时长
    public string time;

    /// <summary>
    /// These three fields, like filter_path_3d, are stored in the reserved2 to reserved4 columns
    /// rather than in columns named after them.
    /// </summary>
    public string amplitude;
    public string mirrorText;
    public string fiterParameter;

    /// <summary>
    /// Private cache of the digest last stored by SignIsChange. It starts null.
    /// </summary>
    string sign;
    internal string storyboard_editor;
    internal string draw_path_2d;

    public DB_SigPictrureBean() { }

    /// <summary>
    /// Each column is looked up by name and read only when it is not NULL. A NULL column leaves the
    /// field's initial value unchanged.
    /// </summary>
    public DB_SigPictrureBean(SqliteDataReader reader) {
        if (!reader.IsDBNull(reader.GetOrdinal("ID"))) {
            id = reader.GetInt64(reader.GetOrdinal("ID"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("project_id"))) {
            project_id = reader.GetInt64(reader.GetOrdinal("project_id"));
        }
        // The column names "3d_shot_path" and "3d_sence_path" are kept exactly as written, because
        // GetOrdinal matches them by name.
        if (!reader.IsDBNull(reader.GetOrdinal("3d_shot_path"))) {
            shot_path_3d = reader.GetString(reader.GetOrdinal("3d_shot_path"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("3d_sence_path"))) {
            scene_path_3d = reader.GetString(reader.GetOrdinal("3d_sence_path"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("create_time"))) {
            create_time = reader.GetString(reader.GetOrdinal("create_time"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("create_user"))) {
            create_user = reader.GetString(reader.GetOrdinal("create_user"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("update_time"))) {
            update_time = reader.GetString(reader.GetOrdinal("update_time"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("status"))) {
            status = reader.GetInt32(reader.GetOrdinal("status"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("scene_ID"))) {
            scene_ID = reader.GetInt32(reader.GetOrdinal("scene_ID"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("scene_name"))) {
            scene_name = reader.GetString(reader.GetOrdinal("scene_name"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("weight"))) {
            weight = reader.GetInt32(reader.GetOrdinal("weight"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("islink"))) {
            isLink = reader.GetInt32(reader.GetOrdinal("islink"));
        }
        // When this column is NULL, the field keeps its initializer value of 1, which means 3D.
        if (!reader.IsDBNull(reader.GetOrdinal("dimension"))) {
            dimension = reader.GetInt32(reader.GetOrdinal("dimension"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("dispatch"))) {
            dispatch = reader.GetString(reader.GetOrdinal("dispatch"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("movement"))) {
            movement = reader.GetString(reader.GetOrdinal("movement"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("dialogue"))) {
            dialogue = reader.GetString(reader.GetOrdinal("dialogue"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("time"))) {
            time = reader.GetString(reader.GetOrdinal("time"));
        }
        // reserved1 to reserved4 fill filter_path_3d, amplitude, mirrorText and fiterParameter, in
        // that order.
        if (!reader.IsDBNull(reader.GetOrdinal("reserved1"))) {
            filter_path_3d = reader.GetString(reader.GetOrdinal("reserved1"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("reserved2"))) {
            amplitude = reader.GetString(reader.GetOrdinal("reserved2"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("reserved3"))) {
            mirrorText = reader.GetString(reader.GetOrdinal("reserved3"));
        }
        if (!reader.IsDBNull(reader.GetOrdinal("reserved4"))) {
            fiterParameter = reader.GetString(reader.GetOrdinal("reserved4"));
        }
    }

    /// <summary>
    /// Returns 20 values starting at project_id, with id left out. filter_path_3d is moved from its
    /// declaration position to follow time, so the last four entries line up with reserved1 to
    /// reserved4. Any consumer relies on this order.
    /// </summary>
    public object[] GetData()
    {
        object[] data = {
            project_id,shot_path_3d,scene_path_3d,
            create_time,
            create_user,
            update_time,//更新时间
            status,scene_ID,scene_name,weight,isLink,dimension,
            dispatch,movement,dialogue,time, filter_path_3d,amplitude,mirrorText,fiterParameter
        };
        return data;
    }

    internal void Set2dDataShot_Path_3d(long id, string shot_path_3d, string scene_path_3d, int v)
    {
    }

    /// <summary>
    /// Returns true and stores the new digest when it differs from the cached one. A second call
    /// with no field changes in between returns false, so each call consumes the change it reports.
    /// </summary>
    public bool SignIsChange()
    {
        string sign = GetSign();
        if (sign == this.sign)
        {
            return false;
        }
        this.sign = sign;
        return true;
    }

    /// <summary>
    /// The parenthesised id + project_id is added as a long before any concatenation, so id 3 with
    /// project_id 7 contributes "10". The values are joined with no separators. create_user,
    /// dimension, filter_path_3d and the three fields read from reserved2 to reserved4 are not
    /// included, so changing them leaves the sign the same.
    /// </summary>
    public string GetSign()
    {
        string data = "" + (this.id + this.project_id) + this.shot_path_3d + this.scene_path_3d + this.create_time + this.update_time+ this.status+ this.scene_ID + this.scene_name + this.weight + this.isLink +
                 this.dispatch + this.movement + this.dialogue + this.time;
        return StringUtils.EncryptionByMD5(data);
     }
}
