/*
 * Gathers the application's shared values into one class: database and table names, login and
 * asset service endpoints, scene and tag names, raycast distances, cache directory paths and
 * session values. The path fields are built once, when the class is first used, from Unity's data
 * folder, its streaming-assets folder or the process working directory. Any field that is not
 * const can be reassigned from anywhere, and the user, token, project and scene fields near the
 * end hold program-wide session state.
 */
using UnityEngine;


/// <summary>
/// Every member is const or static, so nothing here needs an instance.
/// </summary>
public class Constant
{
    /// <summary>
    /// The database file names carry their version in the name. CATCH_DBMASTER repeats the master
    /// file name as its own literal, so a rename has to change both places.
    /// </summary>
    public const string MasterDatabaseName = "master_v1.0.db";
    public const string UserDatabaseName = "user_v1.0.db";


    /*********** localDBTableName *******************/
    public const string TABLE_PROJECT = "project_table";

    /// <summary>
    /// These table names are plain string constants, so changing a value points any code that uses
    /// it at a different table.
    /// </summary>
    public const string TABLE_SIGPICTURE = "sigPicture_table";

    public const string TABLE_RESOURCE = "res_tab";

    public const string TABLE_ACTION = "action_table";

    public const string ANIMATOR_CUSTOM = "animator_custom";

    public const string USERDATA_WALL = "userdata_wall";

    public const string TABLE_STORYBOARD = "stroyboard_table";

    public const string USERDATA_RESOURCE = "userdata_resource";

    public const string CLOTHING_TABLE = "clothing_table";

    public const string USERDATA_POINTSEXPORT = "userdata_pointsexport";

    public const string TABLE_USER_PIC = "userdata_pic";



    /************** Login ********************/
    //登陆相关
    public const string TEST_ACCOUNT = "10000000000";
    public const string TEST_PASSWORD = "TEST_PASSWORD_PLACEHOLDER";

    /// <summary>
    /// This is the password rule text shown to users (8 to 16 characters, letters and digits
    /// required), not a credential, and nothing in this class enforces it.
    /// </summary>
    public const string PASSWORD = "密码长度8~16个字符，必须包含字母、数字";

    //模拟登陆url
    public const string URL_LOGIN_LOG = "http://203.0.113.10:8866//rest/api/account/log?";
    //获取个人信息
    public const string URL_LOGIN_GETUSERINFO = "http://203.0.113.10:8866//rest/api/account/getUserInfo?";
    //文件列表(分类)
    public const string URL_LOGIN_GetASSETS_CATEGORY = "http://203.0.113.10:8866//rest/api/assets_category/list?";
    //文件列表(详情)
    public const string URL_LOGIN_GetASSETS = "http://203.0.113.10:8866//rest/api/assets/list?";

    //下载AssetBundle加密字段
    public const string TD_SECRET_KEY = "dataSecretKey";

    //打开我的分镜时，分镜id判断,目前为6
    public const int SCENES_TYPE = 6;
    //分镜模拟登陆是否为本地字段
    public const bool SCENES_ISLOCAL = true;

    /// <summary>
    /// A relative folder segment with a slash on both sides, ready to place between a root path and
    /// a file name.
    /// </summary>
    public const string PICTURE_PATH = "/picture/";
    //Scene
    public const string LOGIN = "Login";
    public const string MAIN = "Main";
    /// <summary>
    /// tag
    /// </summary>
    public const string TAG_CHARACTOR = "Charactor";
    /// <summary>
    /// Tag values are compared against GameObject.tag; CollectViewController does this with
    /// TAG_CHARACTOR. Other tags used there, such as uiselect, are written inline rather than
    /// defined here.
    /// </summary>
    public const string TAG_InsideView = "InsideView";
    public const string TAG_PROJECT = "Project";
    public const string TAG_SCENE = "Scene";

    public const string TAG_Floor = "Floor";
    public const string TAG_Wall = "Wall";
    //射线检测最大距离
    public const int orthographicFarDis = 2000;
    /// <summary>
    /// The ray length depends on the camera projection: 2000 units for orthographic cameras and 500
    /// for perspective ones.
    /// </summary>
    public const int presepectiveFarDis = 500;

    //淘宝购买获取卡卷Key
    public static string Coupons;

    //加密Key
    public static string ENCRYPTKEY = "ENCRYPT_KEY_PLACEHOLDER";

    /// <summary>
    /// Returns the first '/'-separated segment of the streaming-assets path, which on Windows is
    /// the drive. For example, C:/Game/App_Data/StreamingAssets gives C:. Unity reports this path
    /// with forward slashes, so the split works on Windows as well.
    /// </summary>
    public static  string GetDrivePathString()
    {
        string path = Application.streamingAssetsPath;
        string[] drives = path.Split('/');
        return drives[0].ToString();
    }

    /// <summary>
    /// 启动Unity的vbs脚本路径
    /// </summary>
    public static string powerPath = Application.streamingAssetsPath + "\\StartPower.vbs";
    /// <summary>
    /// 数据根目录 设为绝对路径暂时解决Mac环境不兼容问题
    /// </summary>
    public static string dataPath = Application.dataPath + "/../";

    /// <summary>
    /// 编辑保存图片
    /// </summary>
    public static string CATCHPATH_EDITOR_PIC = dataPath + "CatchFile/EditorPic/";

    /// <summary>
    /// AssetsBundles缓存目录
    /// </summary>
    public static string CATCHPATH_ASSETBUNDLE_WINDOW = dataPath + "CatchFile/AssetBundles/Windows/";

    /// <summary>
    /// DB缓存目录
    /// </summary>
    public static string CATCHPATH_DB = dataPath + "CatchFile/DB/";

    /// <summary>
    /// SceneIntroducePicture缓存路径
    /// </summary>
    public static string CATCHPATH_SCENEPICTURE = dataPath + "CatchFile/DB/SceneIntroducePicturePath/";

    /// <summary>
    /// capture缓存路径
    /// </summary>
    public static string CATCHPATH_CAPTURE = dataPath + "CatchFile/CAPTURE/";

    /// <summary>
    /// Like the other cache paths, these are concatenated onto dataPath during static
    /// initialization. That initialization runs in textual order, so dataPath must stay declared
    /// above them.
    /// </summary>
    public static string BGPANELCACHE = dataPath + "CatchFile/BgPanelCache/";

    /// <summary>
    /// Most cache paths end in a slash so a file name can be appended directly. The two DELETE
    /// paths and CATCH_ABPACKAGE have no trailing slash.
    /// </summary>
    public static string BrushCACHE = dataPath + "CatchFile/BrushCache/";

    public static string BrushChANGECACHE = dataPath + "CatchFile/BrushChangeCache/";

    /// <summary>
    /// captureall缓存路径
    /// </summary>
    public static string CATCHPATH_CAPTUREALL = dataPath + "CatchFile/CAPTUREEDITOR/";
    /// <summary>
    /// capture 删除文件路径
    /// </summary>
    public static string CATCHPATH_DELETECAPTUREALL = dataPath + "CatchFile/CAPTUREEDITOR";
    /// <summary>
    /// capture 删除文件路径
    /// </summary>
    public static string CATCHPATH_DELETECAPTURECACHE = dataPath + "CatchFile/CAPTURECACHE";

    /// <summary>
    /// capture缓存路径
    /// </summary>
    public static string CATCHPATH_CAPTURECACHE = dataPath + "CatchFile/CAPTURECACHE/";

    /// <summary>
    /// 新捕获图片
    /// </summary>
    public static string CATCHPATH_NEWCAPTUREALL = dataPath + "CatchFile/NewCAPTUREALL/";
    /// <summary>
    /// 密钥缓存路径
    /// </summary>
    public static string CATCHPATH_SECRETKEY = dataPath + "CatchFile/SecretKey.ds";

    /// <summary>
    /// 版本缓存路径
    /// </summary>
    public static string CATCHPATH_VERSIONS = dataPath + "CatchFile/Versions/";
    /// <summary>
    /// 本地背景缓存路径
    /// </summary>
    public static string CATCHPATH_BACKGROUND = dataPath + "CatchFile/BackgroundPicture/";
    /// <summary>
    /// 图片AssetBundle缓存路径
    /// </summary>
    public static string CATCHPATH_PICTURE = dataPath + "CatchFile/AB_Package/Picture/";
    /// <summary>
    /// 动态图片AssetBundle缓存路径
    /// </summary>
    public static string CATCHPATH_MOTINPICTURE = dataPath + "CatchFile/AB_Package/MotinPicture/";

    /// <summary>
    /// 压缩资源目录
    /// </summary>
    public static string CATCHPATH_RESOURCES = dataPath + "CatchFile/Versions/Zip/";
    /// <summary>
    /// 解压后资源目录
    /// </summary>
    public static string CATCHPATH_DECOMPRESSION = dataPath + "CatchFile/Versions/Decompression/";
    /// <summary>
    /// 针对学习生资料
    /// </summary>
    public static string CATCHPATH_ISEE = dataPath + "CatchFile/master.ds";

    /// <summary>
    /// 部分服装数据路径
    /// </summary>
    public static string CATCHPATH_CLOTHINF = dataPath + "CatchFile/AB_Package/clothing/";
   
    /// <summary>
    /// 作品存档目录
    /// </summary>
    public static string PROJECT_ARCHIVE = dataPath + "ProjectArchive/";
    /// <summary>
    /// 载入图片路径
    /// </summary>
    public static string CATCH_PIC_PATH = "file:///" + System.Environment.CurrentDirectory + "\\CatchFile\\CAPTURE\\";
    /// <summary>
    /// 载入场景路径
    /// </summary>
    public static string CATCH_SCENE_PATH = "file:///" + System.Environment.CurrentDirectory + "\\CatchFile\\DB\\";

    /// <summary>
    /// 打包 AB 存放文文件夹
    /// </summary>
    public static string CATCH_ABPACKAGE = dataPath + "CatchFile/AB_Package";
    /// <summary>
    /// 打包数据库
    /// </summary>
    public static string CATCH_DBMASTER = dataPath + "CatchFile/DB/master_v1.0.db";

    //网络Token
    public static string NETWORK_TOKEN = string.Empty;
    //用户信息
    public static UserBean USER_BEAN = null;

    //本地头像图片
    public static Sprite SPRITE_ICON = null;
    //当前登陆用户名
    public static string USER_NAME = "default";
    //用户ID
    public static long USER_ID = 0;

    /// <summary>
    /// Holds a single captured texture that any code can read or replace.
    /// </summary>
    public static Texture2D CaptureTexture = null;

    //当前选中作品id
    public static long CURRENT_PROJECTID = -1;

    /// <summary>
    /// 是否是新的场景，不是则是选择历史场景
    /// </summary>
    public static bool isNewScene = false;

    //当前分镜id
    public static long CURRENT_PICSCENE = -1;

    //当前选中的背景板ID
    public static int CURRENT_SCENEID = -1;

    //快捷图片选中的子列表
    public static int SELECT_QUICKPIC_CHILDINDEX = -1;
    //当前转台状态   0--表示初始状态   1--转台左转 肖像机右转 2--转台右转 肖像机左转
    public static int STATUS = 1;


}
