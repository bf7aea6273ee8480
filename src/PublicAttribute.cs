using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Process-wide state held in static fields, so every scene and component reads and writes the same
/// values; nothing here resets them when a scene reloads.
/// </summary>
public class PublicAttribute
{
    public static bool isQuickBarHigh;
    public static bool isStoryBoaedQuickBarHigh;
    public static bool isStoryShootQuickBarHight;
    public static bool isHitGroud;

    //控制解析是否进行 false进行解析  true不进行解析
    public static bool isStopFilter;
    //解析成功
    public static bool isFilterSucceed;
    /// <summary>
    /// 左键移动
    /// </summary>
    public static bool IsLeftLongPress;
    /// <summary>
    /// 右键移动
    /// </summary>
    public static bool IsRightLongPress;

    /// <summary>
    /// Axis choice for rotation; the members keep their default order, so stored integer values map
    /// X=0, Y=1, Z=2.
    /// </summary>
    public enum RotateAxle
    {
        X,
        Y,
        Z,
    }
    /// <summary>
    /// 旋转模式
    /// </summary>
    public enum RotateMode
    {
        Rotate_Self,
        Rotate_Target,
    }
    /// <summary>
    /// 粘贴判定
    /// </summary>
    public static bool IsCanPaste;
    /// <summary>
    /// HideInInspector has no effect on static fields because Unity never serializes them, so these
    /// never appear in the Inspector anyway.
    /// </summary>
    [HideInInspector]
    public static EnumController.CopyOrShearType m_CopyOrShearType;
    [HideInInspector]
    public static EnumController.ItemOfShearType m_ItemOfShearType;
    [HideInInspector]
    public static EnumController.PasteType m_PasteType = EnumController.PasteType.None;
    /// <summary>
    /// 导出方式
    /// </summary>
    public static EnumController.ExportStyle mExportStyle = EnumController.ExportStyle.StoryBoard;
    /// <summary>
    /// 导出文件类型
    /// </summary>
    public static EnumController.ExportPictureStyle mExportPicturetype = EnumController.ExportPictureStyle.JPG;
    /// <summary>
    /// ALL
    /// </summary>
    public static EnumController.ExportAllorRange mExportAllorRange = EnumController.ExportAllorRange.All;


    public static EnumController.m_elementType m_elementType;
    public static EnumController.m_elementstate m_elementstate;

    /// <summary>
    /// Content, Dialogue and Time start at zero, being static ints with no initializer.
    /// </summary>
    public static int Content;
    public static int Dialogue;
    public static int Time;
    public static bool NotShowPopWindow = false;
    public static bool isBindMove = false;
    public static bool isEneterMove = false;
    public static bool isFocusDepth = false;
    public static bool isOpenBGPanel = false;
    public static bool isreadyPanel = false;
    /// <summary>
    /// 绑定是否触发
    /// </summary>
    public static bool IsBangDing = false;
    /// <summary>
    /// 粘贴时判断分镜是否存在
    /// </summary>
    public static bool BindIsExist = false;
    /// <summary>
    /// 更新日期
    /// </summary>
    public static string UpdataTime = DateTime.Now.ToString("yyyy.MM.dd");
    /// <summary>
    /// 场景序列号
    /// </summary>
    public static int Length = -1;

    /// <summary>
    /// 是否开启获取c盘权限
    /// </summary>
    public static bool IsPower;
    /// <summary>
    /// U_i #文件夹.storyboard----姓名_时间（场景 预览板） 
    /// </summary>
    public static string projectPath { get; set; }
    /// <summary>
    /// 是否截图
    /// </summary>
    public static bool CanScreenShot { get; set; }
    /// <summary>
    /// 是否删除图片
    /// </summary>
    public static bool CanDeletePic { get; set; }
    /// <summary>
    /// IP
    /// </summary>
    public static string ip;
    /// <summary>
    /// 版本
    /// </summary>
    public static string version;
    /// <summary>
    /// 用户版本
    /// </summary>
    public static string userVersion;
    public static bool IsHandler;
    public static bool IsCustom;
    /// <summary>
    /// 操作模式
    /// </summary>
    public static EnumController.OperatingType mOperatingType { get; set; }
    /// <summary>
    /// 页面位置
    /// </summary>
    public static EnumController.PageType mPageType { get; set; }
    /// <summary>
    /// 运动维度
    /// </summary>
    public static EnumController.Dimension mDimension { get; set; }
    /// <summary>
    /// 是否为原创
    /// </summary>
    public static bool isOriginal { get; set; }

    public static EnumController.StoryBoardType storyBoardType { get; set; }
    public static EnumController.UseType useType;
    public static EnumController.mShootType mShootType { get; set; }
    /// <summary>
    /// 是否点击最近
    /// </summary>
    public static bool isClickRecently { get; set; }
    /// <summary>
    /// 是否示范故事板
    /// </summary>
    public static bool isDownload { get; set; }

    public static bool IsQuitWhenException;

    public static bool isResourceUpdate;

    public static bool isLoadResource;

    public static bool isClickFirstBtn;

    public static bool isStoryBoardPanel;
    /// <summary>
    /// 公共属性调节滑杆开始值
    /// </summary>
    public static float Timer;
    public static int FouceImageIndex;
    public static bool isSearch;

    public static int FouceSliderValue;

    /// <summary>
    /// Compile-time constant, so any assembly that reads it embeds the value 20 and must be rebuilt
    /// if it changes.
    /// </summary>
    public const int StepLength = 20;
    /// <summary>
    /// 退出倒计时
    /// </summary>
    public static int holdTime;

    /// <summary>
    /// 是否是预览场景缩放Marker
    /// </summary>
    public static bool isMarkScale = false;


    /// <summary>
    /// 初始化用到
    /// </summary>
    public static EnumController.AssetDownLoadType AssetDownLoadType = EnumController.AssetDownLoadType.All;


    /// <summary>
    /// 内网外网切换
    /// </summary>
    public static EnumController.IntranetOutsideScreen screen;

    /// <summary>
    /// 是否是体验版
    /// </summary>
    public static bool IsVice;

    /// <summary>
    /// 下载对象
    /// </summary>
    public static DB_ResourceBean dbBean { get; set; }

    /// <summary>
    /// 体验资源是否下载
    /// </summary>
    public static bool isObjDownload { get; set; }
    /// <summary>
    /// 按钮对象，初始化时用到
    /// </summary>
    public static GameObject btnObject { get; set; }
    /// <summary>
    /// 分享码价格
    /// </summary>
    public static float price;
    /// <summary>
    /// 是否为AB版本 1:场景ab
    /// </summary>
    public static int isScenesAB { get; set; }
    /// <summary>
    /// VIP试用限制
    /// </summary>
    public static int IsVip { get; set; }
    /// <summary>
    /// 是否开通vip
    /// </summary>
    public static bool IsDredgeVip { get; set; }
    /// <summary>
    /// 是否是获取权限重启程序
    /// </summary>
    public static bool isGetPower = false;
    /// <summary>
    /// Flags from here on keep their value across scene loads until some code sets them again.
    /// </summary>
    public static bool IsMouseDragEnd = false;
    /// <summary>
    /// 用于初始化时判断是否退出当前场景去往个人中心
    /// </summary>
    public static bool IsEnterPeopleCenter = false;
    /// <summary>
    /// 功能限制
    /// </summary>
    public static bool isFunctionLimit;
    /// <summary>
    /// 是否需要截图后保密
    /// </summary>
    public static bool isShotAES;
    /// <summary>
    /// A/B版本
    /// </summary>
    public static bool isABVersions;
    /// <summary>
    /// 是否删除User下的文件
    /// </summary>
    public static bool isDeleteFiles;
    public static bool isClearTypeData;

    /// <summary>
    /// 按钮亮
    /// </summary>
    public static Color32 btnOn = new Color32(255, 255, 255, 255);
    /// <summary>
    /// 按钮灭
    /// </summary>
    public static Color32 btnOff = new Color32(100, 100, 100, 255);

    public static bool isStartFlagEnter = false;

    public static bool NotCopyOrShearQuick = false;

    /// <summary>
    /// 从开始标识复制
    /// </summary>
    public static bool isPasteQuickToStartFlag = false;
    /// <summary>
    /// 从结束标识复制
    /// </summary>
    public static bool isEndFlagEnter = false;

    public static bool startGame = false;

    /// <summary>
    /// Shared sprite cache keyed by string; a key already present makes Add throw, while indexer
    /// assignment replaces the old sprite.
    /// </summary>
    public static Dictionary<string, Sprite> spriteDiction = new Dictionary<string, Sprite>();
    /// <summary>
    /// ui锁定
    /// </summary>
    public static bool isUILock = false;
    /// <summary>
    /// vip锁定
    /// </summary>
    public static bool isVipLock = false;
    /// <summary>
    /// 图标显示
    /// </summary>
    public static bool isShowIcon = true;
    /// <summary>
    /// 检测ui是否锁定
    /// </summary>
    public static List<GameObject> uiLockList = new List<GameObject>();
    /// <summary>
    /// log文件夹路径
    /// </summary>
    public static string logPath = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/td.log";
    /// <summary>
    /// 打印日志
    /// </summary>
    public static bool isLog = false;
    /// <summary>
    /// 打印日志至window
    /// </summary>
    public static bool isDebug = true;
    /// <summary>
    /// 打开调试模式
    /// </summary>
    public static bool isDetection = true;
    /// <summary>
    /// 模式切换是否截图
    /// </summary>
    public static bool SetMask = false;

    /// <summary>
    /// 镜头视野值
    /// </summary>
    public static float uiCameraFieldofViewValueFirstValue = 25f;

    /// <summary>
    /// 预览位置文件名称
    /// </summary>
    public static string preservePathName = "preservePaht.json";

    /// <summary>
    /// setFouseIndex and setFouceIndex are separate fields with different start values, 2 and 1;
    /// changing one does not touch the other.
    /// </summary>
    public static int setFouseIndex = 2;

    public static int setFouceIndex = 1;
    /// <summary>
    /// 是否开启保存
    /// </summary>
    public static bool isConserve = true;

    public static bool IsShowPeopleTip = false;

    public static float PeopleShowTime = 0.5f;

    /// <summary>
    /// 是否开启调节数值
    /// </summary>
    public static bool changeScope = false;

    public static bool isOpenErasureTriggle = false;

    public static bool isOpenBrushTriggle = false;

    public static bool isTime = true;

    public static bool isAllScene = true;
}
