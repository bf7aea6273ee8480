/*
 * Builds full request URLs for the client's REST back end and its web pages. Each getter joins a
 * base address with one private path constant by plain string concatenation. Only the tutorial and
 * FAQ getters use WEBHOST, and every other getter uses HOST. HOST and WEBHOST are mutable static
 * fields, not constants, so assigning a new base at run time changes every URL built afterwards,
 * while strings already returned keep the old base.
 */
using UnityEngine;

public class InterfaceConstant
{
    public static string HOST = "http://192.168.1.199:8866/";
	/// <summary>
	/// Base address for web pages: it has no trailing slash, and the page paths below supply the
	/// leading one.
	/// </summary>
	public static string WEBHOST = "http://www.webportal.example";
    /// <summary>
    /// The path constants are private, so the getters are the only way other classes obtain these
    /// addresses.
    /// </summary>
    private const string LOG = "/rest/api/account/log";
    private const string USER_INFO = "/rest/api/account/getUserInfo";
    /// <summary>
    /// Ends in a question mark so callers can append query parameters directly; ASSETS follows the
    /// same pattern.
    /// </summary>
    private const string ASSETS_CATEGORY = "/rest/api/assets_category/list?";
    private const string ASSETS = "/rest/api/assets/list?";

	/// <summary>
	/// Ends in ?p= so the caller must append a page value; FAQ is built the same way.
	/// </summary>
	private const string Url_Tutarials = "/tutorial?p=";
	private const string FAQ = "/faq?p=";

    //获取验证码接口
    private const string MSG_CODE = "/rest/api/account/sendMsgCode";
    //注册接口
    private const string REG = "/rest/api/account/reg";
    //账户密码找回接口
    private const string RESET_PWD = "/rest/api/account/resetpwd";
    //修改用户信息接口
    private const string EDit_USER_INFO = "/rest/api/account/editUserInfo";

    /// <summary>
    /// Unlike the paths, these two integers are public const values, so the compiler copies them
    /// into calling code, and changing them requires recompiling those callers.
    /// </summary>
    public const int REG_TYPE = 800;
    public const int RES_PWD_TYPE = 801;

    //商品列表
    private const string GOODS_LIST = "/rest/api/goods/list";
    //下单
    private const string ORDER_ADD = "/rest/api/order/add";
    //支付接口
    private const string ORDER_PAY = "/rest/api/order/pay";
    //查看是否支付结果
    private const string ORDER_ISPAYOK = "/rest/api/order/isPayOK";

    //消息列表
    private const string MSG_LIST = "/rest/api/msg/list";
    //读取消息
    private const string MSG_READ = "/rest/api/msg/read";
    //反馈留言
    private const string FEEDBACK_ADD = "/rest/api/feedback/add";
	//发送bug
	private const string SEND_BUG = "/rest/api/bug/add";

    //优惠券列表
    private const string COUPON = "/rest/api/coupon/me";
    //素材单品
    private const string SINGLERESOURCE = "/rest/api/levelAssets/list";
    //获取二维码
    private const string GETWECHATCODE = "/rest/api/account/getWXLogin";
    //微信登录
    private const string GETWECHATLOGIN = "/rest/api/account/getWXLoginStatus";
	//导出功能开关
	private const string EXPORTFUNCTION ="/rest/api/clientAuth/start";
	//结束导出功能
	private const string THEENDEXPORT ="/rest/api/clientAuth/end";

    //自更新接口
    private const string SELF_REFRESH = "/rest/api/appVersion/checkUpate";
    //统计接口
	private const string SELF_STATISTICS = "/rest/api/runLog/add";
	//用户行为统计接口
	private const string SELF_USERBEHAVIOR = "/rest/api/logAction/add";
    //获取token接口
	private const string GET_TOKEN = "/rest/api/account/getToken";
    //ＶＩＰ兑换码接口
    private const string SELF_VIPCHARGE = "/rest/api/vipCharge/cdkey";
    //获得api列表接口
    private const string GET_APILIST = "/rest/api/notice/ApiList";
    //检查token是否有效
    private const string CHECKTOKEN = "/rest/api/account/checkToken";
    //体验VIP设置账户属性
    private const string TRYVIPSET = "/rest/api/account/userTryVipSet";
    //检查VIP状态
    private const string TRYVIPCHECK = "rest/api/account/userTryVipCheck";
    //增加用户数据
    private const string DATA_STORE_ADD = "rest/api/dataStore/add";
    //更新用户数据
    private const string DATA_STORE_UPDATE = "rest/api/dataStore/update";
    //删除用户数据
    private const string DATA_STORE_DELETE = "rest/api/dataStore/delete";
    //查看用户数据
    private const string DATA_STORE_LIST = "rest/api/dataStore/list";
    //滤镜特效
    private const string IMAGE_FILTER = "/rest/api/imageAI/add";

    /// <summary>
    /// HOST is read on every call and not captured when the class loads, so each getter reflects
    /// the current base address.
    /// </summary>
    public static string GetLog()
    {
        return HOST + LOG;
    }
    public static string GetUserInfo()
    {
        return HOST + USER_INFO;
    }
    /// <summary>
    /// The returned URL ends in a question mark and expects query parameters to be appended.
    /// </summary>
    public static string GetAssetCategory()
    {
        return HOST + ASSETS_CATEGORY;
    }
    /// <summary>
    /// Like GetAssetCategory, the result ends in a question mark and is not usable until parameters
    /// are added.
    /// </summary>
    public static string GetAssets()
    {
        return HOST + ASSETS;
    }

    public static string GetMsgCode()
    {
        return HOST + MSG_CODE;
    }
    public static string GetRegister()
    {
        return HOST + REG;
    }
    public static string GetResetPwd()
    {
        return HOST + RESET_PWD;
    }
    public static string GetEditUserInfo()
    {
        return HOST + EDit_USER_INFO;
    }
    public static string GetGoodsList()
    {
        return HOST + GOODS_LIST;
    }

    public static string GetOrderAdd()
    {
        return HOST + ORDER_ADD;
    }
    public static string GetOrderPay()
    {
        return HOST + ORDER_PAY;
    }
    public static string GetOrderIsPayOk()
    {
        return HOST + ORDER_ISPAYOK;
    }
    public static string GetMsgList()
    {
        return HOST + MSG_LIST;
    }
    public static string GetMsgRead()
    {
        return HOST + MSG_READ;
    }
    public static string GetFeedback()
    {
        return HOST + FEEDBACK_ADD;
    }
	public static string GetToken()
	{
		return HOST + GET_TOKEN;
	}

    public static string GetSelfRefresh()
    {
        return HOST + SELF_REFRESH;
    }
    public static string GetStatistics()
    {
        return HOST + SELF_STATISTICS;
    }
    public static string GetUesrBehavior()
    {
        return HOST + SELF_USERBEHAVIOR;
    }
	public static string GetSendBug() {
		return HOST+SEND_BUG;
	}
    public static string GetCoupon()
    {
        return HOST + COUPON;
    }
    public static string GetSingleResource()
    {
        return HOST + SINGLERESOURCE;
    }
    public static string GetWechatCode()
    {
        return HOST + GETWECHATCODE;
    }
    public static string GetWechatLogin()
    {
        return HOST + GETWECHATLOGIN;
    }
    public static string GetVipCharge()
    {
        return HOST + SELF_VIPCHARGE;
    }
	/// <summary>
	/// Paired with the getter below, which builds its URL from THEENDEXPORT instead of
	/// EXPORTFUNCTION.
	/// </summary>
	public static string GetStartExportfunction()
	{
		return HOST+EXPORTFUNCTION;
	}
	public static string GetEndTheendtxport()
	{
		return HOST+THEENDEXPORT;
	}
    public static string GetApilist()
    {
        return HOST + GET_APILIST;
    }
    /// <summary>
    /// Despite its name, this only returns the token-check URL; no request is sent here.
    /// </summary>
    public static string CheckToken()
    {
        return HOST + CHECKTOKEN;
    }

    /// <summary>
    /// Like CheckToken, VipSet and VipCheck only build addresses; the caller performs the request.
    /// </summary>
    public static string VipSet()
    {
        return HOST + TRYVIPSET;
    }
    public static string VipCheck()
    {
        return HOST + TRYVIPCHECK;
    }
    /// <summary>
    /// The four DataStore getters differ only in their path constant, and none of them touches
    /// stored data.
    /// </summary>
    public static string DataStoreAdd()
    {
        return HOST + DATA_STORE_ADD;
    }
    public static string DataStoreUpdate()
    {
        return HOST + DATA_STORE_UPDATE;
    }
    public static string DataStoreDelete()
    {
        return HOST + DATA_STORE_DELETE;
    }
    public static string DataStoreList()
    {
        return HOST + DATA_STORE_LIST;
    }
    public static string ImageFilter()
    {
        return HOST + IMAGE_FILTER;
    }

	/// <summary>
	/// The result ends with ?p= and needs a page value appended before it is opened.
	/// </summary>
	public static string GetUrlTutarials()
	{
		return WEBHOST + Url_Tutarials;
	}
	/// <summary>
	/// Uses WEBHOST, not HOST, so the FAQ page follows the web base address.
	/// </summary>
	public static string GetUrlFAQ()
	{
		return WEBHOST + FAQ;
	}
}
