/// <summary>
/// Carries one project record with creation and update details and scene and project identifiers.
/// It is built without an id for a new record, or with an id through the longer constructor. The
/// longer constructor chains to the shorter one and then sets id, so both share the same
/// assignments. GetData lists nine values without id. ToString formats id and most fields into one
/// line but leaves out project_patn.
/// </summary>
public class DB_ProjectBean
{
    /// <summary>
    /// 主键ID
    /// </summary>
    public long id;

    /// <summary>
    /// 创建时间
    /// </summary>
    public string create_time;

    /// <summary>
    /// 创造人
    /// </summary>
    public string create_user;

    /// <summary>
    /// 资源状态
    /// </summary>
    public int status;

    /// <summary>
    /// 场景名称
    /// </summary>
    public string scene_name;

    /// <summary>
    /// 场景id
    /// </summary>
    public int scene_id;



    /// <summary>
    /// 项目名称
    /// </summary>
    public string project_name;

    /// <summary>
    /// 项目路径
    /// </summary>
    public string project_patn;

    /// <summary>
    /// 更新时间
    /// </summary>
    public string update_time;


    /// <summary>
    /// Stored and returned exactly as given. The shorter constructor makes it null when it is not
    /// passed.
    /// </summary>
    public string isThis;

    public DB_ProjectBean() { }

    /// <summary>
    /// project_patn and isThis are optional and default to null. id is not set here and stays 0.
    /// </summary>
    public DB_ProjectBean(string create_time, string create_user, string update_time, int status, string scene_name, int scene_id, string project_name, string project_patn = null, string isThis = null)
    {
        this.create_time = create_time;
        this.create_user = create_user;
        this.update_time = update_time;
        this.status = status;
        this.scene_name = scene_name;
        this.scene_id = scene_id;
        this.project_name = project_name;
        this.project_patn = project_patn;
        this.isThis = isThis;
    }

    /// <summary>
    /// The chained constructor runs first, so id is the only member this body sets.
    /// </summary>
    public DB_ProjectBean(long id, string create_time, string create_user, string update_time, int status, string scene_name, int scene_id, string project_name, string project_patn, string isThis)
        : this(create_time, create_user, update_time, status, scene_name, scene_id, project_name, project_patn, isThis)
    {
        this.id = id;
    }


    /// <summary>
    /// update_time is third here, right after create_user, not last as among the fields. So index 2
    /// is update_time, index 3 is status and index 8 is isThis.
    /// </summary>
    public object[] GetData()
    {
        object[] obj = new object[] { create_time, create_user, update_time, status, scene_name, scene_id, project_name, project_patn, isThis };
        return obj;
    }

    public override string ToString()
    {
        return "ID:" + id + " create_time:" + create_time + " create_user:" + create_user + " upate_time:" + update_time + " status:" + status + " scene_name:" + scene_name
            + " :scene_id:" + scene_id + " project_name:" + project_name + "isThis:" + isThis;
    }
}
