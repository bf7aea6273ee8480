using UnityEngine;

/// <summary>
/// 数据库字段值
/// </summary>
public class DBConstant
{
    #region 分镜表字段名

    /// <summary>
    /// 分镜表
    /// </summary>
    public const string STORYBOARD_ID = "ID";

    /// <summary>
    /// 分镜脚本绘制轨迹的json
    /// </summary>
    public const string STORYBOARD_DRAW_PATH_2D = "draw_path_2d";

    /// <summary>
    /// 分镜脚本中保存动作信息
    /// </summary>
    public const string STORYBOARD_ALL_SHOT_PATH = "all_shot_path";

    /// <summary>
    /// 分镜剧本字段权重
    /// </summary>
    public const string STORYBOARD_WEIGHT = "weight";

    /// <summary>
    /// 分镜表字段  文本对白
    /// </summary>
    public const string STORYBOARD_CONTENT = "content";

    /// <summary>
    /// 分镜表字段  配音
    /// </summary>
    public const string STORYBOARD_DIALOGUE = "dialogue";

    /// <summary>
    /// 分镜表字段  时间
    /// </summary>
    public const string STORYBOARD_TIME = "time";


    /// <summary>
    /// 分镜拓展表  项目信息表
    /// </summary>
    public const string STORYBOARD_PROJECT_ID = "project_id";

    /// <summary>
    /// 分镜拓展表  用户信息表（创建分镜表）
    /// </summary>
    public const string STORYBOARD_SIG_ID = "sig_id";

    /// <summary>
    /// 分镜拓展表  用户信息标记
    /// </summary>
    public const string STORYBOARD_SIGN = "sign";

    /// <summary>
    /// 分镜拓展表  分镜表状态
    /// </summary>
    public const string STORYBOARD_STATUS = "status";

    #endregion

    #region 场景分镜表字段名

    /// <summary>
    /// 场景分镜表ID
    /// </summary>
    public const string SIG_ID = "ID";

    /// <summary>
    /// 项目ID
    /// </summary>
    public const string SIG_P_ID = "project_id";

    /// <summary>
    /// 保存分镜镜头
    /// </summary>
    public const string SIG_SHOT_PATH = "3d_shot_path";

    /// <summary>
    /// 3D场景路径
    /// </summary>
    public const string SIG_SCENE_PATH = "3d_sence_path";

    /// <summary>
    /// 创建时间字段
    /// </summary>
    public const string SIG_C_TIME = "create_time";

    /// <summary>
    /// 创建者字段
    /// </summary>
    public const string SIG_USER = "create_user";

    /// <summary>
    /// 修改时间字段
    /// </summary>
    public const string SIG_U_TIME = "update_time";

    /// <summary>
    /// 状态字段
    /// </summary>
    public const string SIG_STATUS = "status";

    /// <summary>
    /// 场景ID字段
    /// </summary>
    public const string SIG_S_ID = "scene_ID";

    /// <summary>
    /// 场景名字段
    /// </summary>
    public const string SIG_S_NAME = "scene_name";

    /// <summary>
    /// 权重字段
    /// </summary>
    public const string SIG_WEIGHT = "weight";

    /// <summary>
    /// 同场关联字段
    /// </summary>
    public const string SIG_LINK = "islink";

    /// <summary>
    /// 维度字段
    /// </summary>
    public const string SIG_DIMEN = "dimension";

    /// <summary>
    /// 调度字段
    /// </summary>
    public const string SIG_DISPATCH = "dispatch";

    /// <summary>
    /// 动作字段
    /// </summary>
    public const string SIG_MOVEMENT = "movement";

    /// <summary>
    /// 对白字段
    /// </summary>
    public const string SIG_DIALOGUE = "dialogue";

    /// <summary>
    /// 时间字段
    /// </summary>
    public const string SIG_TIME = "time";

    /// <summary>
    /// 特效路径
    /// </summary>
    public const string SIG_FILTER_PATH = "reserved1";

    /// <summary>
    /// 模型振幅
    /// </summary>
    public const string SIG_AMPLITUDE = "reserved2";

    /// <summary>
    /// 镜像
    /// </summary>
    public const string SIG_MIRRORTEXT = "reserved3";

    /// <summary>
    /// 特效参数
    /// </summary>
    public const string SIG_FILTERPARAMETER = "reserved4";

    #endregion

    #region 项目表字段名

    /// <summary>
    /// 项目ID
    /// </summary>
    public const string PRO_ID = "ID";


    #endregion

    #region 用户表字段名

    /// <summary>
    /// 用户ID
    /// </summary>
    public const string USER_ID = "ID";


    /// <summary>
    /// 用户路径
    /// </summary>
    public const string USER_PATH = "path";


    /// <summary>
    /// 用户名称
    /// </summary>
    public const string USER_NAME = "name";

    /// <summary>
    /// (字段权重)
    /// </summary>
    public const string USER_WEIGHT = "weight";

    #endregion

    #region 资产索引表针对3D文件存储路径字段
    /// <summary>
    /// 资产ID
    /// </summary>
    public const string RES_ID = "ID";

    /// <summary>
    /// 资产名称
    /// </summary>
    public const string RES_NAME = "resourceName";

    /// <summary>
    /// 资产类型
    /// </summary>
    public const string RES_TYPE = "resourceType";

    /// <summary>
    /// 资产小类
    /// </summary>
    public const string RES_SMALLCLASS = "smallClass";

    /// <summary>
    /// 资产路径
    /// </summary>
    public const string RES_PATH = "resourcePath";

    /// <summary>
    /// 资产图片路径
    /// </summary>
    public const string RES_PIC_PATH = "resourcePicturePath";

    /// <summary>
    /// 资产状态字段
    /// </summary>
    public const string RES_STATUS = "status";

    /// <summary>
    /// 保存镜头的动作特效信息字段
    /// </summary>
    public const string RES_DATA = "data";

    /// <summary>
    /// 描述字段
    /// </summary>
    public const string RES_DES = "description";

    /// <summary>
    /// 自定义资产名称字段
    /// </summary>
    public const string RES_CUSTOM_NAME = "customName";

    /// <summary>
    /// (字段权重)
    /// </summary>
    public const string RES_WEIGHT = "weight";

    /// <summary>
    /// (场景标签大类)
    /// </summary>
    public const string RES_SCENETYPE = "sceneType";

    /// <summary>
    /// (场景标签小类)
    /// </summary>
    public const string RES_SMALLSCENETYPE = "smallSceneType";

    /// <summary>
    /// (资产标签主题)
    /// </summary>
    public const string RES_THEME = "assetTheme";

    /// <summary>
    /// (场景介绍图片路径一)
    /// </summary>
    public const string RES_SCENEINTRODUCEPICTUREPATHONE = "SceneIntroducePicturePathOne";

    /// <summary>
    /// (场景介绍图片路径二)
    /// </summary>
    public const string RES_SCENEINTRODUCEPICTUREPATHTwo = "SceneIntroducePicturePathTwo";

    /// <summary>
    /// (场景介绍图片路径三)
    /// </summary>
    public const string RES_SCENEINTRODUCEPICTUREPATHThree = "SceneIntroducePicturePathThree";

    /// <summary>
    /// (场景介绍文字)
    /// </summary>
    public const string RES_SCENEINTRODUCETEXT = "SceneIntroduceText";

    /// <summary>
    /// 保存所属项目的ID
    /// </summary>
    public const string RES_RESERVED1 = "reserved1";
    #endregion
}
