/*
 * Drives an export-and-pay screen: it finds its child widgets by hierarchy path, passes them to
 * controller.exportToPayControl to fill with images, user details, activity prices and counts, and
 * wires each button to a controller call. The base class's Start runs InitViews before
 * InitListener, so every field is assigned before any listener or controller call uses it. The
 * selected count is kept only in selectitemNum's text: SetCount and SetImportNum write it, and the
 * pay button parses it back. Reopening the panel recounts through OnEnable, while the listeners
 * stay registered from the single Start.
 */
using UnityEngine;
using UnityEngine.UI;
using MVCS;
public class ExportToPayPanel : UIPanel
{
    //蒙版
    GameObject maskPanel;
    //物品内容
    Transform itemContent;
    //物品图片
    Transform imageItem;
    //上一页
    Button lastBtn;
    //下一页
    Button nextBtn;
    //全选
    Button allSelectBtn;
    //图片显示区
    Image peopleImage;
    //昵称显示区
    Text nickName;
    //电话
    Text telText;
    //编辑信息按钮
    Button editNewsBtn;
    //点击能连接到vip按钮
    Button vipBtn;
    //是否是vip
    Transform vipImage;
    //文字显示
    Text vipText;
    //报错信息
    Text errorNews;
    //活动宣传语
    Text showEventContent;
    //一张价格
    Text onePriceText;
    //原价
    Text originalPriceText;
    //全部渲染
    Toggle allRenderToggle;
    //全部渲染按钮
    Button allRenderBtn;
    //镜像
    Toggle mirrorToggle;
    //镜像按钮
    Button mirrorBtn;
    //从多少开始
    InputField firstInputText;
    //到多少结束
    InputField endInputText;
    //显示出来的符合输出条件的订单数量
    Text orderNum;
    //显示能输出的数量
    Text importNum;
    //显示一共有多少个可以渲染的图片
    Text allitemNum;
    //显示被选择了多少个可以输出的数量
    Text selectitemNum;
    //显示一共多少钱
    Text showMoneyText;
    /// <summary>
    /// 预览图片
    /// </summary>
    Image picture;
    //退出按钮
    Button exitPanelBtn;
    //下面的按钮
    Button nowPayBtn;

    /// <summary>
    /// Taken from the ControllerManager singleton in InitViews, so it is null until the first Start
    /// has run.
    /// </summary>
    public ControllerManager controller;
    #region  点击渲染的按钮
    //支付弹出的界面
    GameObject exportPayPanel;
    //支付图片
    Image imPayment;
    //取消渲染
    Button retBtn;
    #endregion
    void Awake()
    {
        
    }
    protected override void InitViews()
    {
        // Every lookup below uses a hierarchy path; if a path doesn't match, transform.Find
        // returns null and the chained GetComponent or gameObject throws a NullReferenceException,
        // which stops Start before InitListener runs.
        controller = Singleton<ControllerManager>.Instance;
        maskPanel = transform.Find("MaskPanel").gameObject;
        itemContent = transform.Find("ScrollView/Viewport/Content").transform;
        // imageItem is a child of itemContent, and both are passed to LoadAllImage together.
        imageItem = itemContent.Find("ImageItem");
        lastBtn = transform.Find("BottomBtnPanel/LastBtn").GetComponent<Button>();
        nextBtn = transform.Find("BottomBtnPanel/NextBtn").GetComponent<Button>();
        allSelectBtn = transform.Find("BottomBtnPanel/AllSelectBtn").GetComponent<Button>();

        peopleImage = transform.Find("OperationPanel/NewsPanel/PeopleImage").GetComponent<Image>();
        nickName = transform.Find("OperationPanel/NewsPanel/NameImage/Text").GetComponent<Text>();
        telText = transform.Find("OperationPanel/NewsPanel/TelImage/Text").GetComponent<Text>();
        editNewsBtn = transform.Find("OperationPanel/NewsPanel/GotoEditNewBtn").GetComponent<Button>();
        vipBtn = transform.Find("OperationPanel/NewsPanel/VipImage/Button").GetComponent<Button>();
        vipImage = transform.Find("OperationPanel/NewsPanel/VipImage/Button/Image").GetComponent<Transform>();
        vipText = transform.Find("OperationPanel/NewsPanel/VipImage/Button/Text").GetComponent<Text>();

        errorNews = transform.Find("OperationPanel/NewsPanel/ImportFailShow").GetComponent<Text>();
        showEventContent = transform.Find("OperationPanel/Consulting content/Title/Introductions").GetComponent<Text>();
        onePriceText = transform.Find("OperationPanel/Consulting content/PriceSet/MoneyNum").GetComponent<Text>();
        originalPriceText = transform.Find("OperationPanel/Consulting content/PriceSet/OriginalPriceText").GetComponent<Text>();
        
        allRenderToggle = transform.Find("OperationPanel/RenderSettingsPanel/AllRenderToggleAndBtn").GetComponent<Toggle>();
        // Each toggle's Button is its child, so it is found relative to the toggle rather than
        // from the panel root.
        allRenderBtn = allRenderToggle.transform.Find("Button").GetComponent<Button>();
        mirrorToggle = transform.Find("OperationPanel/RenderSettingsPanel/MirrorToggleAndBtn").GetComponent<Toggle>();
        mirrorBtn = mirrorToggle.transform.Find("Button").GetComponent<Button>();
        firstInputText = transform.Find("OperationPanel/RenderSettingsPanel/FirstInput").GetComponent<InputField>();
        endInputText = transform.Find("OperationPanel/RenderSettingsPanel/EndInput").GetComponent<InputField>();

        orderNum = transform.Find("OperationPanel/CalculateMoneyImage/ShowOrder/OrderNum").GetComponent<Text>();
        importNum = transform.Find("OperationPanel/CalculateMoneyImage/ShowImport/ImportNum").GetComponent<Text>();
        allitemNum = transform.Find("OperationPanel/CalculateMoneyImage/ShowallItem/AllItemNum").GetComponent<Text>();
        selectitemNum = transform.Find("OperationPanel/CalculateMoneyImage/ShowSelectItem/SelectItemNum").GetComponent<Text>();

        picture = transform.Find("OperationPanel/RenderSettingsPanel/ImageItem/Picture").GetComponent<Image>();
        showMoneyText = transform.Find("OperationPanel/CalculateMoneyImage/ShowMoney/ShowMoneyNum").GetComponent<Text>();

        exitPanelBtn = transform.Find("OperationPanel/ExitBtn").GetComponent<Button>();
        nowPayBtn = transform.Find("OperationPanel/PayButton").GetComponent<Button>();

        exportPayPanel = transform.parent.Find("ExportPayPanel").gameObject;
        imPayment = exportPayPanel.transform.Find("PaymentPanel/imgPayment").GetComponent<Image>();
        retBtn = exportPayPanel.transform.Find("RetBtn").GetComponent<Button>();
    }
    /// <summary>
    /// 设置预览图片
    /// </summary>
    void SetPreviewImage(Sprite nowSprite)
    {
        picture.sprite = nowSprite;
    }
    /// <summary>
    /// 修改导出数量
    /// </summary>
    /// <param name="num"></param>
    public void SetImportNum(int num)
    {
        // This text is the only place the selected count is kept; the pay button parses it back,
        // so it must stay a plain integer.
        selectitemNum.text = num.ToString();
    }
    /// <summary>
    /// 设置总价
    /// </summary>
    /// <param name="allMoney"></param>
    public void SetAllMoney(int allMoney)
    {
        showMoneyText.text = allMoney.ToString();
    }
    /// <summary>
    /// Counts the storyboard's shots; every shot starts chosen.
    /// </summary>
    private void SetCount()
    {
        controller.exportToPayControl.GetAllCount(allitemNum);
        // Reads back the text GetAllCount left in allitemNum, so this must follow that call;
        // int.Parse throws FormatException if the text is not an integer.
        SetImportNum(int.Parse(allitemNum.text));
    }

    // Each time the panel opens again (its Start ran on the first opening), the shots are counted again.
    void OnEnable()
    {
        // Unity calls OnEnable before Start on the first activation, when allitemNum is still
        // unassigned; InitListener does that first count instead.
        if (allitemNum != null)
            SetCount();
    }

    protected override void InitListener()
    {
        
        // These calls fill the views found in InitViews, so they need InitViews to have run first;
        // the count is taken last, after the item list is loaded.
        controller.exportToPayControl.LoadAllImage(itemContent, imageItem);
        controller.exportToPayControl.GetNickAndTel(peopleImage,nickName,telText);
        controller.exportToPayControl.GetNowState(errorNews);
        controller.exportToPayControl.GetNowActivityNews(showEventContent,onePriceText,originalPriceText);
        controller.exportToPayControl.GetOrderAndExportNum(orderNum, importNum);
        SetCount();
        // Listeners are added only here, and Start runs once per component, so reopening the panel
        // through OnEnable does not add them again.
        editNewsBtn.onClick.AddListener(() =>
        {
            controller.exportToPayControl.GoToEditNew();
        });
        vipBtn.onClick.AddListener(() =>
        {
            controller.exportToPayControl.GoToVipWindows();
        });
        // Both paging buttons call the same controller method, each passing the clicked button
        // itself along with the content.
        lastBtn.onClick.AddListener(() =>
        {
            controller.exportToPayControl.ShowNowPageItem(lastBtn, itemContent);
        });
        nextBtn.onClick.AddListener(() =>
        {
            controller.exportToPayControl.ShowNowPageItem(nextBtn, itemContent);
        });
        allSelectBtn.onClick.AddListener(() =>
        {
            controller.exportToPayControl.AllSelectItem(itemContent);
        });
        nowPayBtn.onClick.AddListener(() =>
        {
            exportPayPanel.Show();
            // Uses the count last written by SetImportNum or SetCount; if the text is not an
            // integer, int.Parse throws and no order is added, though Show has already run.
            int nowNum = int.Parse(selectitemNum.text);
            // The payment image URL arrives in this callback; only then is the panel activated,
            // the image loaded into imPayment and the wait for a paid order registered, so
            // ClientAuthStart runs only after a URL was received.
            controller.pointsMirror.OrderAdd(nowNum,(string url) =>
            {
                exportPayPanel.SetActive(true);
                controller.imageLoader.LoadImage(url, imPayment,action:null);
                controller.pointsMirror.OrderIsPayOk(()=> 
                {
                    Debug.Log("支付成功！");
                    controller.pointsMirror.ClientAuthStart();
                });
            });

        });
        // Calls only Hide on the payment panel; no pointsMirror call is made here.
        retBtn.onClick.AddListener(() =>
        {
            exportPayPanel.Hide();
        });
        exitPanelBtn.onClick.AddListener(() =>
        {
            // Deactivating the panel means the next SetActive(true) fires OnEnable, which recounts
            // the shots.
            gameObject.SetActive(false);
        });

    }
    void Update()
    {
        
    }
}
