/*
 * Drives a Unity personal-center window. It finds its widgets by child path, wires button and
 * toggle listeners, and switches among the home/VIP, profile, edit-profile, message and QR-payment
 * sub-panels. User data is read from Constant.USER_BEAN. Server calls go through the controller's
 * personalCenter, stores and imageLoader objects, and their callbacks write results back into
 * texts, images and active states. Whole sub-panels are switched by SetPanel over listPanel, while
 * SetPayPanel swaps the VIP, redeem-code and goods views inside the home page. After a profile
 * save or a finished payment, GetUserInfo reloads the user record and refreshes both profile
 * views.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Exception = System.Exception;

/// <summary>
/// The state kept between calls is which sub-panel is showing, the avatar picked but not yet saved
/// (fileName and buffer), and the news rows held in newsLists.
/// </summary>
public class PersonalCenterUI : MVCS.UIPanel
{
    // 个人中心界面
    private ToggleEX togExWeiChatPay;
    /// <summary>
    /// The two payment-method toggles; their listeners in InitListener record the chosen method on
    /// the controller and switch the tip text and icon under the QR code.
    /// </summary>
    private ToggleEX togExAliPay;

    // 控制器
    private MVCS.ControllerManager controller;
    // 返回个人中心
    private Transform toolbar;
    /// <summary>
    /// Toolbar tabs; each has a "ClickLine" child that SetToolbarBtns turns on only for the current
    /// tab.
    /// </summary>
    private Button btnMaster;
    private Button btnData;
    private Button btnMsg;
    /// <summary>
    /// Hides the whole window and resets it to the home tab, so the next opening starts there.
    /// </summary>
    private Button btnQuit;

    //====================================================================
    // 功能选择   P
    private Transform featuresPanel;
    /// <summary>
    /// Sub-panels that SetPanel hides as a group before showing one; it is filled at the end of
    /// InitViews, so a SetPanel call made before that point hides nothing.
    /// </summary>
    private List<Transform> listPanel = new List<Transform>();

    //====================================================================
    //主页   H
    private Transform homePage;

    // 账户（公用信息）
    private Image imgIcon;
    private Text txtName;
    private Button btnEdtior;
    private Text txtProvine;

    // vip界面
    private Transform vipPanel;
    private Image imgTryout;
    private Image imgOfficial;
    private Text txtVersions;
    private Button btnUpgrade;
    /// <summary>
    /// Shows the remaining VIP time as whole days, computed in GetPersonal.
    /// </summary>
    private Text txtVipExpire;
    private Text txtImageAIBalance;    //滤镜剩余次数
    /// <summary>
    /// Filled from Constant.Coupons in GetPersonal.
    /// </summary>
    private InputField txtInvitation;
    private Image imgDredge;
    private Image imgNotDredge;
    private Button btnPay;
    private Button btnMore;

    // 支付
    private Transform payPanel;
    /// <summary>
    /// Containers that GetGodsList fills with product rows: moneyList with the Professional goods
    /// and otherGoodList with the Professional2Day goods.
    /// </summary>
    private Transform moneyList;
    private Transform otherGoodList;
    private Button btnWx;
    private Text txtSelectPay;
    private Text txtDescribe;
    private Button btnOncePay;
    /// <summary>
    /// Opens the redeem-code view through SetPayPanel(3).
    /// </summary>
    private Button btnCharger;
    /// <summary>
    /// Public, but Awake overwrites it with the PaySelect/imgActivity child.
    /// </summary>
    public Image imgActivity;

    // 兑换码
    private Transform vipCharger;
    /// <summary>
    /// Its text is passed unchanged to GetVipCharger when the OK button is pressed.
    /// </summary>
    private InputField inputCharger;
    private Button btnOkCharger;
    private Button btnResetCharger;
    private Button btnCancelCharger;
    //  类型
    private Color downBtn = new Color32(0, 0, 0, 255);
    private Color upBtn = new Color32(154, 154, 154, 255);
    
    /// <summary>
    /// Both are children of imgPayment; the code shows one and hides the other to match the pay
    /// method in use.
    /// </summary>
    private Image imgWeiChatPay;
    private Image imgAliPay;
    /// <summary>
    /// Instruction text under the QR code; set both by the toggles and by the pay-type value the
    /// order call returns.
    /// </summary>
    private Text txtPayTip;
    //==========================================================================

    //个人资料   D
    private Transform personagePanel;

    private Button btnCompile; // 编辑按钮
    private Text txtNickName; // 昵称

    // pi = 个人中心头像 
    private Image imgHead;
    private Text txtSchool;
    private Text txtLoginNumber;
    private Text txtBirthday;
    private Text txtAddress;
    private Text txtInfo;
    private Button btnPersonageUpgrade;
    /// <summary>
    /// Account-type label on the profile page, set by SetPersonalData.
    /// </summary>
    private Text txtType;

    //==========================================================================
    // 编辑资料   C
    private Transform compilePanel;

    private InputField inputNickName; // 昵称
    private Button btnSetHead; // 编辑头像

    /// <summary>
    /// Preview of the avatar on the edit page; it shows a picked local file before it is saved.
    /// </summary>
    private Image imgSetHead;

    private Dropdown dropSex;
    private InputField inputSchool;
    private InputField inputSynopsis;
    /// <summary>
    /// Gets its value from SetBirthday as a "yyyy-MM-dd" string, and GetBirthday returns the string
    /// sent on save.
    /// </summary>
    private BirthdayHolder inputBirthday;  
    private InputField inputAddress;
    private Button btnPreserve;
    private Button btnCancel;

    //==========================================================================
    // 消息中心  M
    private Transform newsPanel;

    // 类型（系统通知、个人消息）
    private Button btnAllNews;
    private Button btnSystemNews;
    private Button btnPersonageNews;
    private Text txtNews; // 全部消息、系统通知、个人消息

    private Transform content; // 消息容器
    /// <summary>
    /// Rows currently shown in the message list; GetNews clears and rebuilds it, and the filter
    /// buttons toggle their visibility.
    /// </summary>
    private List<ScrollNews> newsLists = new List<ScrollNews>();

    //==========================================================================
    // 微信支付
    private Transform paymentPanel;
    private Button btnReturn; // 返回按钮
    /// <summary>
    /// The QR-code image; the order callback loads the payment image into it.
    /// </summary>
    [HideInInspector]
    public Image imgPayment; // 二维码

    //==========================================================================
    // 进度条数据
    private string fileName;
    private byte[] buffer;

    /// <summary>
    /// Resolves every widget by fixed child path. If a path is missing, Find returns null and the
    /// following GetComponent call throws, so the paths must match the prefab hierarchy.
    /// </summary>
    private void Awake()
    {
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
        // 返回个人中心
        toolbar = transform.Find("Toolbar");
        btnMaster = toolbar.Find("Group/btnMaster").GetComponent<Button>();
        btnData = toolbar.Find("Group/btnData").GetComponent<Button>();
        btnMsg = toolbar.Find("Group/btnMsg").GetComponent<Button>();
        btnQuit = toolbar.Find("btnQuit").GetComponent<Button>();

        //====================================================
        // 功能选择   P
        featuresPanel = transform.Find("FeaturesPanel");

        //====================================================
        //主页   H
        homePage = featuresPanel.Find("HomePanel");
        Transform msgPanel = homePage.Find("MsgPanel");
        imgIcon = msgPanel.Find("UserPanel/img_Icon").GetComponent<Image>();
        txtName = msgPanel.Find("UserPanel/txt_Name").GetComponent<Text>();
        btnEdtior = msgPanel.Find("UserPanel/btn_Edtior").GetComponent<Button>();
        txtProvine = msgPanel.Find("UserPanel/txt_Provine").GetComponent<Text>();
        // This summary block under MsgPanel is separate from the vipPanel field found below under
        // homePage; only the latter is toggled by SetPayPanel.
        Transform vipPanel2 = msgPanel.Find("VipPanel");
        imgTryout = vipPanel2.Find("img_Logo/imgTryout").GetComponent<Image>();
        imgOfficial = vipPanel2.Find("img_Logo/imgOfficial").GetComponent<Image>();
        txtVersions = vipPanel2.Find("txt_UserType/versions/txtVersions").GetComponent<Text>();
        txtVipExpire = vipPanel2.Find("txt_VipExpire/txt_VipExpire").GetComponent<Text>();
        txtImageAIBalance = vipPanel2.Find("txt_ImageAIBalance/txt_ImageAIBalance").GetComponent<Text>();
        btnUpgrade = vipPanel2.Find("txt_UserType/btnUpgrade").GetComponent<Button>();
        btnCharger = vipPanel2.Find("btnCharger").GetComponent<Button>();
        // The invitation field lives under WalletPanel, not under the VIP block.
        txtInvitation = msgPanel.Find("WalletPanel/txtInvitation/InputField").GetComponent<InputField>();
        vipPanel = homePage.Find("VipPanel");
        imgDredge = vipPanel.Find("VipHolder/img_Logo/imgDredge").GetComponent<Image>();
        imgNotDredge = vipPanel.Find("VipHolder/img_Logo/imgNotDredge").GetComponent<Image>();
        btnPay = vipPanel.Find("VipHolder/btn_Pay").GetComponent<Button>();
        btnMore = vipPanel.Find("FeaturesPanel_Loading/btnMore").GetComponent<Button>();

        // 支付
        payPanel = vipPanel.Find("PayPanel");
        Transform paySelect = payPanel.Find("PaySelect");
        moneyList = paySelect.Find("moneyList");
        otherGoodList = paySelect.Find("otherGoodList");
        btnWx = paySelect.Find("PayWay/btnWx").GetComponent<Button>();
        imgActivity = paySelect.Find("imgActivity").GetComponent<Image>();
        Transform payDescribe = payPanel.Find("Pay");
        txtSelectPay = payDescribe.Find("txtSelectPay").GetComponent<Text>();
        txtDescribe = payDescribe.Find("txtDescribe/Text").GetComponent<Text>();
        btnOncePay = payDescribe.Find("btnPay").GetComponent<Button>();
        // The method toggles sit under the PayWay buttons; their listeners are added in
        // InitListener, not here.
        togExWeiChatPay = paySelect.Find("PayWay/btnWx/Toggle").GetComponent<ToggleEX>();
        togExAliPay = paySelect.Find("PayWay/btnAlipay/Toggle").GetComponent<ToggleEX>();

        //兑换码
        vipCharger = homePage.Find("VipCharger");
        inputCharger = vipCharger.Find("InputField").GetComponent<InputField>();
        btnOkCharger = vipCharger.Find("btnOKCharger").GetComponent<Button>();
        btnResetCharger = vipCharger.Find("btnResetCharger").GetComponent<Button>();
        btnCancelCharger = vipCharger.Find("btnCancelCharger").GetComponent<Button>();


        //====================================================
        //个人资料   D
        personagePanel = featuresPanel.Find("PersonagePanel");

        btnCompile = personagePanel.Find("btnCompile").GetComponent<Button>();
        txtNickName = personagePanel.Find("txtNickname/txtValue").GetComponent<Text>();

        //=====================================================

        // pi = 个人中心头像

        imgHead = personagePanel.Find("imgHead/Image").GetComponent<Image>();
        txtSchool = personagePanel.Find("txtSchool/txtValue").GetComponent<Text>();
        txtLoginNumber = personagePanel.Find("txtLogin/txtValue").GetComponent<Text>();
        txtBirthday = personagePanel.Find("txtBirthday/txtValue").GetComponent<Text>();
        txtAddress = personagePanel.Find("txtAddress/txtValue").GetComponent<Text>();
        txtInfo = personagePanel.Find("txtInfo/txtValue").GetComponent<Text>();
        btnPersonageUpgrade = personagePanel.Find("btnUpgrade").GetComponent<Button>();
        txtType = personagePanel.Find("txtType/txtValue").GetComponent<Text>();

        //=============================================================
        // 编辑资料   C
        compilePanel = featuresPanel.Find("CompilePanel");
        // GetComponentInChildren searches the named child and its descendants and returns the
        // first match, so each row must hold one control of that type.
        inputNickName = compilePanel.Find("txtNickname").GetComponentInChildren<InputField>();

        // 头像
        btnSetHead = compilePanel.Find("txtHead").GetComponentInChildren<Button>();
        imgSetHead = compilePanel.Find("txtHead/Image").GetComponent<Image>();
        
        dropSex = compilePanel.Find("dropSex").GetComponentInChildren<Dropdown>();
        inputSchool = compilePanel.Find("txtSchool").GetComponentInChildren<InputField>();
        inputSynopsis = compilePanel.Find("txtSynopsis").GetComponentInChildren<InputField>();
        inputBirthday = compilePanel.Find("txtBirthday").GetComponent<BirthdayHolder>();        
        inputAddress = compilePanel.Find("txtAddress").GetComponentInChildren<InputField>();
        btnPreserve = compilePanel.Find("btnPreserve").GetComponentInChildren<Button>();
        btnCancel = compilePanel.Find("btnCancel").GetComponentInChildren<Button>();

        //==========================================================
        // 消息中心  M
        newsPanel = featuresPanel.Find("NewsPanel");
        btnAllNews = newsPanel.Find("news/btnAllNews").GetComponent<Button>();
        btnSystemNews = newsPanel.Find("news/btnSystemNews").GetComponent<Button>();
        btnPersonageNews = newsPanel.Find("news/btnPersonageNews").GetComponent<Button>();
        txtNews = newsPanel.Find("txtNews").GetComponent<Text>();
        content = newsPanel.Find("Scroll View/Viewport/Content");

        //============================================================
        paymentPanel = featuresPanel.Find("PaymentPanel");
        imgPayment = paymentPanel.Find("imgPayment").GetComponent<Image>();
        btnReturn = paymentPanel.Find("btnReturn").GetComponent<Button>();

        // The pay tip and both method icons are children of the QR image, so they show and hide
        // with it.
        txtPayTip = imgPayment.transform.Find("Text_PayTip").GetComponent<Text>();
        imgWeiChatPay = imgPayment.transform.Find("ImgWeiChatPay").GetComponent<Image>();
        imgAliPay = imgPayment.transform.Find("ImgAliPay").GetComponent<Image>();
    }

    protected override void InitViews()
    {
        BtnInit(); // 个人信息界面

        CompileBtnInit(); // 编辑资料界面初始化

        NewsBtnInit(); // 消息中心界面

        PersonageBtnInit(); // 个人资料界面

        // Reads Constant.USER_BEAN, so the user record must already be loaded. It also calls
        // UpdateGoodList, which starts the goods requests.
        GetPersonal(); // 获得个人资料

        // The one-time pay button stays disabled until a product row is picked in GetPay's
        // callback.
        SetBtnOncePay(false);

        // Order here only sets the loop order in SetPanel; every entry is hidden before the
        // requested one is shown.
        listPanel.Add(homePage); // 主页界面
        listPanel.Add(personagePanel);
        listPanel.Add(compilePanel);
        listPanel.Add(newsPanel);
        listPanel.Add(paymentPanel);
    }

    /// <summary>
    /// Listens to the two payment-method toggles and copies the chosen method to
    /// controller.personalCenter.mPayType.
    /// </summary>
    protected override void InitListener()
    {
        togExAliPay.onValueChange.AddListener((value) =>
        {
            // Only a toggle turning on acts; the turning-off event (value false) is ignored, so
            // switching methods runs the new method's branch alone.
            if (value)
            {
                Debug.Log("AliPay is on...");
                controller.personalCenter.mPayType = PayType.ALIPAY;
                txtPayTip.text = "请使用支付宝扫描二维码完成付款";
                imgAliPay.gameObject.Show();
                imgWeiChatPay.gameObject.Hide();
            }
        });
        togExWeiChatPay.onValueChange.AddListener((value) =>
        {
            if (value)
            {
                Debug.Log("WeiChat Pay is on...");
                controller.personalCenter.mPayType = PayType.WEICHAR;
                imgAliPay.gameObject.Hide();
                imgWeiChatPay.gameObject.Show();
                txtPayTip.text = "请使用微信扫描二维码完成付款";
            }
        });
    }

    /// <summary>
    /// Flags that the window is open while it is active.
    /// </summary>
    private void OnEnable()
    {
        PublicAttribute.IsEnterPeopleCenter = true;
    }

    /// <summary>
    /// Clears the flag on hide and asks the controller for news again.
    /// </summary>
    private void OnDisable()
    {
        PublicAttribute.IsEnterPeopleCenter = false;
        controller.personalCenter.GetNews();
    }

    /// <summary>
    /// 个人信息界面
    /// </summary>
    private void BtnInit()
    {
        //====================================================
        //主页   H
        btnMaster.onClick.AddListener(() =>
        {
            // Home tab: show the home page, reset the controller's toggles, show the VIP view,
            // mark the tab and reload the goods lists.
            SetPanel(homePage);
            controller.personalCenter.SetToggles();
            SetPayPanel(2);
            SetToolbarBtns(btnMaster.transform);
            UpdateGoodList();
        });

        ///=====================================================
        //个人资料   D
        btnData.onClick.AddListener(() =>
        {
            // Fills the profile texts from the current user record before the panel is shown.
            SetPersonalData();
            SetPanel(personagePanel);
            SetToolbarBtns(btnData.transform);
        });

        //==========================================================
        // 消息中心  M
        btnMsg.onClick.AddListener(() =>
        {
            OpenNewCenter();
        });

        // 退出界面
        btnQuit.onClick.AddListener(() =>
        {
            // Deactivating first runs OnDisable. The sub-panels are then reset while the window is
            // hidden, so reopening it shows the home page with the VIP view.
            gameObject.SetActive(false);
            SetPanel(homePage);
            controller.personalCenter.SetToggles();
            SetPayPanel(2);
            SetToolbarBtns(btnMaster.transform);
        });
        //====================================================
        //主页   H
        //支付按钮
        btnPay.onClick.AddListener(() =>
        {
            // Shows the VIP view and loads both goods lists.
            GetPay();
        });
        //第一次支付
        btnOncePay.onClick.AddListener(() =>
        {
            // Three chained calls: create an order for the picked product (toggleMoney.id),
            // request payment data for it, then start waiting for the payment result. Each step
            // runs only inside the previous step's callback.
            controller.personalCenter.OrderAdd(controller.personalCenter.toggleMoney.id, (data) =>
            {
                controller.personalCenter.OrderPay(data, (imgUrl, resPayType) =>
                {
                    // imgUrl is the payment QR image; resPayType is compared with the PayType
                    // values cast to int to choose the tip text and icon.
                    controller.imageLoader.LoadImage(imgUrl, imgPayment);
                    if (resPayType == (int)PayType.ALIPAY)
                    {
                        txtPayTip.text = "请使用支付宝扫描二维码完成付款";
                        imgAliPay.gameObject.Show();
                        imgWeiChatPay.gameObject.Hide();
                    }
                    else if (resPayType == (int)PayType.WEICHAR)
                    {
                        txtPayTip.text = "请使用微信扫描二维码完成付款";
                        imgAliPay.gameObject.Hide();
                        imgWeiChatPay.gameObject.Show();
                    }

                    // 检查支付结果
                    ToolsCommon.StopDelayedTime();
                    // When the order is reported paid, this shows a success tip, reloads the user
                    // record after a delay and returns to the home view. paymentPanel is passed in
                    // as well.
                    controller.personalCenter.OrderIsPayOk(data, paymentPanel.gameObject, delegate {
                        Debug.Log("支付成功！");
                        controller.view.hintCanvas.UpdateFixTipText("支付成功！");
                        controller.view.hintCanvas.SetFixTipPanelActive(true);
                        GetUserInfo();
                        SetPanel(homePage);
                        controller.personalCenter.SetToggles();
                        SetPayPanel(2);
                        SetToolbarBtns(btnMaster.transform);

                        // A purchase in the Professional category also shows the restart panel.
                        if (controller.personalCenter.toggleMoney.categoryId == (int)UserBean.UserData.VipType.Professional)
                        {
                            controller.view.hintCanvas.SetRestartPanelVisible(true);
                        }
                    });
                });
            });
            // Runs right after the order request is sent, not inside its callback, so the QR panel
            // opens before the image arrives.
            SetPanel(paymentPanel);
        });

        //扫码返回
        btnReturn.onClick.AddListener(() =>
        {
            // Leaving the QR page returns to the same home state as the home tab, including a
            // goods reload.
            SetPanel(homePage);
            controller.personalCenter.SetToggles();
            SetPayPanel(2);
            SetToolbarBtns(btnMaster.transform);
            UpdateGoodList();
        });
        //编辑资料
        btnEdtior.onClick.AddListener(() =>
        {
            // Fills the edit fields from the current user record before the panel is shown.
            StartCompilePanel();

            //======================================================
            // 编辑资料   C
            SetPanel(compilePanel);
        });
        //兑换码（兑换vip）
        btnUpgrade.onClick.AddListener(() =>
        {
            GetUpgradeVip();
        });
        //兑换码
        btnCharger.onClick.AddListener(() =>
        {
            // 3 shows the redeem-code view and hides the VIP view.
            SetPayPanel(3);
        });
        btnOkCharger.onClick.AddListener(() =>
        {
            GetVipCharger(inputCharger.text);
        });
        btnResetCharger.onClick.AddListener(() =>
        {
            // Clears the redeem code; the view stays open.
            inputCharger.text = null;
        });
        btnCancelCharger.onClick.AddListener(() =>
        {
            SetPayPanel(2);
        });
    }

    /// <summary>
    /// 打开消息中心
    /// </summary>
    public void OpenNewCenter()
    {
        // Public entry that can open the window straight onto the message page, for example from
        // outside the personal center.
        SetPanel(newsPanel);
        //=======================================================
        if (!gameObject.activeSelf)
        {
            // When the window was closed, it is activated and the message page set visible
            // directly, alongside the SetPanel call above.
            gameObject.SetActive(true);
            personagePanel.gameObject.SetActive(false);
            homePage.gameObject.SetActive(false);
            newsPanel.gameObject.SetActive(true);
        }

        Debug.Log("打开消息中心");
        // Selects the "all" tab, which shows every row once GetNews rebuilds the list.
        SetNewsBtn(btnAllNews.gameObject);
        SetToolbarBtns(btnMsg.transform);
        GetNews();
    }


    /// <summary>
    /// 打开vip支付
    /// </summary>
    public void OpenVip()
    {
        // Public entry that opens the window on the home page with the VIP view; unlike the home
        // tab, it does not reload the goods lists.
        SetPanel(homePage);
        //========================================================
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        Debug.Log("打开Vip");
        SetPayPanel(2);
    }

    //==================================================================================
    // 编辑资料   C
    /// <summary>
    /// 编辑资料界面初始化
    /// </summary>
    private void CompileBtnInit()
    {
        // Opens a file picker for the avatar. The pick is only held in fileName and buffer and
        // previewed; nothing is sent until the save button is pressed.
        btnSetHead.onClick.AddListener(() =>
        {
            ToolUtils.OpenImageFile(delegate (string filePath)
            {
                // Keeps the text after the last backslash: "a\b\pic.png" gives "pic.png". With no
                // backslash, LastIndexOf gives -1, so the index is 0 and the whole path is kept.
                fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);
                buffer = FileUtils.FileToBytes(filePath);
                Debug.LogFormat("filePath:{0} fileName:{1}", filePath, fileName);

                // The preview is loaded from the same path at 500 by 500.
                imgSetHead.sprite = ToolUtils.CreateSprite(FileUtils.LoadImageByIO(filePath, 500, 500, false));
            });
        });

        //编辑资料保存
        btnPreserve.onClick.AddListener(() =>
        {
            
            // Builds the profile JSON from the edit fields (see GetUserData).
            string jsonStr = null;
            GetUserData(out jsonStr);
             
            // Sends the profile JSON together with any picked avatar bytes and name. GetUserInfo
            // and ResultData are passed as callbacks.
            controller.stores.EditUserInfo(jsonStr, GetUserInfo, ResultData, buffer, fileName);  
            
             
            // Cleared straight after the call, so a later save without a new pick passes null for
            // both.
            buffer = null;
            fileName = null;
        });
        
        //编辑资料取消
        btnCancel.onClick.AddListener(() =>
        {
            // Cancel discards the edits and returns to the home state; the input fields are
            // refilled the next time the edit page opens.
            SetPanel(homePage);
            controller.personalCenter.SetToggles();
            SetPayPanel(2);
            SetToolbarBtns(btnMaster.transform);
        });
    }

    /// <summary>
    /// 个人资料界面的初始化
    /// </summary>
    private void PersonageBtnInit()
    {
        // Opens the edit page from the profile page, prefilled the same way as from the home page.
        btnCompile.onClick.AddListener(() =>
        {
            StartCompilePanel();

            //======================================================
            // 编辑资料   C
            SetPanel(compilePanel);
        });


        //=========================================================
        btnPersonageUpgrade.onClick.AddListener(() =>
        {
            // The profile page's upgrade button leads to the home page and its goods list.
            GetUpgradeVip();
        });
    }

    /// <summary>
    /// Shows the home page, resets the controller's toggles and reloads the goods lists. The VIP
    /// view is selected through GetPay, which calls SetPayPanel(2).
    /// </summary>
    public void GetUpgradeVip()
    {
        SetPanel(homePage);
        controller.personalCenter.SetToggles();
        UpdateGoodList();
        SetToolbarBtns(btnMaster.transform);
    }

    //==================================================================================
    // 消息中心  M
    /// <summary>
    /// 消息中心界面的初始化
    /// </summary>
    private void NewsBtnInit()
    {
        // The message filters. "All" shows every row; the other two show only rows whose type
        // equals the label text just written.
        btnAllNews.onClick.AddListener(() =>
        {
            txtNews.text = "全部消息";
            SetNewsBtn(btnAllNews.gameObject);
            for (int i = 0; i < newsLists.Count; i++)
            {
                newsLists[i].gameObject.SetActive(true);
            }
        });

        btnSystemNews.onClick.AddListener(() =>
        {
            txtNews.text = "系统通知";
            SetNewsBtn(btnSystemNews.gameObject);
            for (int i = 0; i < newsLists.Count; i++)
            {
                // A row shows only when it was filled (isSetValue) and its type string exactly
                // matches the label. For example, the system tab sets the label to "系统通知", and a
                // row typed "系统通知" stays visible while a row typed "个人消息" is hidden.
                if (newsLists[i].isSetValue && newsLists[i].type == txtNews.text)
                {
                    newsLists[i].gameObject.SetActive(true);
                }
                else
                {
                    newsLists[i].gameObject.SetActive(false);
                }
            }
        });

        btnPersonageNews.onClick.AddListener(() =>
        {
            txtNews.text = "个人消息";
            SetNewsBtn(btnPersonageNews.gameObject);
            for (int i = 0; i < newsLists.Count; i++)
            {
                // Same match as the system tab, against the personal-message label.
                if (newsLists[i].isSetValue && newsLists[i].type == txtNews.text)
                {
                    newsLists[i].gameObject.SetActive(true);
                }
                else
                {
                    newsLists[i].gameObject.SetActive(false);
                }
            }
        });
    }

    /// <summary>
    /// 设置消息中心类型
    /// </summary>
    private void SetNewsBtn(GameObject btn)
    {
        // Resets all three tabs to the unselected look, then marks the given one, so only one tab
        // looks selected.
        SetNewsBt(btnAllNews.gameObject);
        SetNewsBt(btnSystemNews.gameObject);
        SetNewsBt(btnPersonageNews.gameObject);
        SetNewsBt(btn, true);
    }

    /// <summary>
    /// A tab's selected look is its "Image" child being active and its label using downBtn;
    /// otherwise the image is hidden and the label uses upBtn.
    /// </summary>
    private void SetNewsBt(GameObject btn, bool isDown = false)
    {
        btn.transform.Find("Image").gameObject.SetActive(isDown);
        if (isDown)
        {
            btn.GetComponentInChildren<Text>().color = downBtn;
        }
        else
        {
            btn.GetComponentInChildren<Text>().color = upBtn;
        }
    }

    //==================================================================================
    // 设置工具
    private void SetToolbarBtns(Transform btn)
    {
        // Clears the underline on all three toolbar tabs, then sets it on the given one.
        SetToolbarBtn(btnMaster.transform);
        SetToolbarBtn(btnMsg.transform);
        SetToolbarBtn(btnData.transform);
        SetToolbarBtn(btn, true);
    }
    private void SetToolbarBtn(Transform btn, bool isDown = false)
    {
        // The "ClickLine" child is the only marker of the current tab.
        btn.Find("ClickLine").gameObject.SetActive(isDown);
    }

    /// <summary>
    /// true enables the pay button and gives it the active color. false disables and greys it and
    /// also clears the product summary texts, so a stale choice is never shown with a disabled
    /// button.
    /// </summary>
    public void SetBtnOncePay(bool isOncePay)
    {
        if (isOncePay)
        {
            btnOncePay.interactable = true;
            btnOncePay.GetComponent<Image>().color = new Color32(253, 210, 0, 255);
        }
        else
        {
            btnOncePay.interactable = false;
            btnOncePay.GetComponent<Image>().color = new Color32(161, 164, 162, 255);
            txtSelectPay.text = null;
            txtDescribe.text = null;
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Sends a redeem code and reports the result in a toast. An empty code does not reach the
    /// server; it only shows a "cannot be empty" toast.
    /// </summary>
    private void GetVipCharger(string keyValue)
    {
        if (!keyValue.Equals(null) && !keyValue.Equals(string.Empty))
        {
            // The code is inserted into the JSON text as is, without quotes: the code 12345 gives
            // { "sn":12345}.
            string qkey = "{ \"sn\":" + keyValue + "}";
            controller.stores.GetVipCharge(qkey, (data) =>
            {
                JsonData jd = JsonMapper.ToObject(data);
                // The reply wraps its payload: the "data" field is decoded with the "seqId" field,
                // and the result is parsed again as JSON.
                string getVipChargeCallBack = ToolsCommon.DecodeData(jd["data"].ToString(), jd["seqId"].ToString(), true);
                Debug.Log(getVipChargeCallBack);
                JsonData jdc = JsonMapper.ToObject(getVipChargeCallBack);
                int status = ToolsCommon.GetJsonInt(jdc, "status");
                // status 1 means success, and the VIP view returns after the toast. 401 reports
                // the reply's "info" field; any other status reports its "msg" field.
                if (status.Equals(1))
                {
                    Debug.Log("序列号兑换成功！");
                    controller.view.hintCanvas.ToastPanelAction("兑换成功！", 2, delegate () {
                        SetPayPanel(2);
                    });
                }
                else if (status.Equals(401))
                {
                    // The 401 reply carries its reason in "info", unlike other failures, which use
                    // "msg".
                    string info = ToolsCommon.GetJsonString(jdc, "info");
                    Debug.Log("序列号兑换失败！");
                    controller.view.hintCanvas.ToastPanelAction("兑换失败:" + info, 2);
                }
                else
                {
                    string msg = ToolsCommon.GetJsonString(jdc, "msg");
                    Debug.Log("序列号兑换失败！");
                    controller.view.hintCanvas.ToastPanelAction("兑换失败:" + msg, 2);
                }
            });
        }
        else
        {
            controller.view.hintCanvas.ToastPanelAction("兑换码不能为空！", 2);
        }
    }

    /// <summary>
    /// 支付
    /// </summary>
    private void GetPay()
    {
        // Starts from a clean VIP view with the pay button disabled, then asks for both goods
        // lists. Picking a row in either list fills the summary and enables the button.
        SetPayPanel(2);
        Debug.Log("选中Getpay");
        // 价格列表
        controller.personalCenter.GetGodsList(moneyList, (money) =>
        {
            // A picked row enables payment and writes its label, value and description into the
            // summary.
            SetBtnOncePay(true);
            txtSelectPay.text = "已选分镜大师 " + money.txtLabel.text + money.txtValue.text;
            txtDescribe.text = money.description;
        }, UserBean.UserData.VipType.Professional);

        // 其他商品
        controller.personalCenter.GetGodsList(otherGoodList, (money) =>
        {
            // Same handling as the first list, for the Professional2Day goods.
            SetBtnOncePay(true);
            txtSelectPay.text = "已选分镜大师 " + money.txtLabel.text + money.txtValue.text;
            txtDescribe.text = money.description;
        }, UserBean.UserData.VipType.Professional2Day);
    }

    /// <summary>
    ///  更新商品列表
    /// </summary>
    private void UpdateGoodList()
    {
        // Only logs, then delegates to GetPay.
        Debug.Log("UpdateGoodList");
        GetPay();
    }

    /// <summary>
    /// 获取消息
    /// </summary>
    private void GetNews()
    {
        // Asks for the message list and rebuilds the rows in the callback. The try/catch covers
        // only the call that sends the request, not the callback code run later.
        try
        {
            controller.personalCenter.GetNews((news) =>
            {
                // Destroys the previous rows before building new ones, so each reply replaces the
                // whole list.
                foreach (Transform obj in content)
                {
                    GameObject.Destroy(obj.gameObject);
                }
                newsLists.Clear();
                for (int i = 0; i < news.Count; i++)
                {
                    // A copy per pass, because every pass of a for loop shares the variable i, so
                    // a lambda that captured i would read its final value.
                    int index = i;
                    // Each row is a new copy of the "FinalIk/imgNews" resource holding a
                    // ScrollNews component.
                    ScrollNews scrollNews = controller.NewInstantiate(Resources.Load("FinalIk/imgNews")).GetComponent<ScrollNews>();
                    scrollNews.NewsList = news[i];
                    scrollNews.txtHeadine.text = news[i].title;
                    scrollNews.txtNews.text = news[i].content;
                    scrollNews.txtTime.text = news[i].createTime;
                    scrollNews.type = news[i].type;
                    scrollNews.isSetValue = true;
                    // The parent is set through transform.parent, then the local scale is reset to
                    // 1 so the row is not resized by the parent change.
                    scrollNews.transform.parent = content;
                    scrollNews.transform.localScale = new Vector3(1, 1, 1);
                    // Opening the details of an unread row first invokes its read button, which is
                    // wired a few lines below in this same pass.
                    scrollNews.btnDetail.onClick.AddListener(() =>
                    {
                        // 未读消息点击详情时先标记为已读
                        if (news[index].isRead.Equals(0))
                        {
                            scrollNews.btnRead.onClick.Invoke();
                        }
                        controller.view.hintCanvas.NewsDetailPanel.Show(news[index]);
                    });
                    // Unread rows (isRead 0) show the new marker and a read button; read rows hide
                    // both.
                    if (news[i].isRead.Equals(0))
                    {
                        scrollNews.newNews.SetActive(true);
                        scrollNews.btnRead.gameObject.SetActive(true);
                        // Clears listeners before adding this one, so each click sends a single
                        // read request.
                        scrollNews.btnRead.onClick.RemoveAllListeners();
                        int vlaue = i;
                        scrollNews.btnRead.onClick.AddListener(() =>
                        {
                            controller.personalCenter.ReadMsg(news[vlaue].id);
                            // Marks the item read in memory as well, so a later details click does
                            // not send a second read request.
                            news[vlaue].isRead = 1;
                            scrollNews.newNews.SetActive(false);
                            scrollNews.btnRead.gameObject.SetActive(false);
                        });
                    }
                    else
                    {
                        scrollNews.newNews.SetActive(false);
                        scrollNews.btnRead.gameObject.SetActive(false);
                    }
                    newsLists.Add(scrollNews);
                }
            });
        }
        catch (Exception e)
        {
            // Logs the exception raised while sending the request.
            Debug.Log("Error 对象为null：" + e);
        }
    }

    /// <summary>
    /// Adds rows for items past the current row count, or refreshes the rows already built. With 3
    /// rows and 5 items and isNew true, it builds rows for items 3 and 4.
    /// </summary>
    private void SetNewsPanel(List<NewsList> news, bool isNew)
    {
        int index = 0;
        if (newsLists.Count > 0)
        {
            index = newsLists.Count;
        }
        // New rows are built only when isNew is set and there are more items than rows; any other
        // case refreshes every row from its own NewsList instead.
        if (isNew && news.Count > index)
        {
            for (int i = index; i < news.Count; i++)
            {
                int vlaue = i;
                int index2 = i;
                ScrollNews scrollNews = controller.NewInstantiate(Resources.Load("FinalIk/imgNews")).GetComponent<ScrollNews>();
                scrollNews.NewsList = news[i];
                scrollNews.txtHeadine.text = news[i].title;
                scrollNews.txtNews.text = news[i].content;
                scrollNews.txtTime.text = news[i].createTime;
                scrollNews.type = news[i].type;
                scrollNews.isSetValue = true;
                scrollNews.transform.parent = content;
                scrollNews.transform.localScale = new Vector3(1, 1, 1);
                scrollNews.btnDetail.onClick.AddListener(() =>
                {
                    // 未读消息点击详情时先标记为已读
                    if (news[index2].isRead.Equals(0))
                    {
                        scrollNews.btnRead.onClick.Invoke();
                    }
                    controller.view.hintCanvas.NewsDetailPanel.Show(news[index2]);
                });
                if (news[i].isRead.Equals(0))
                {
                    scrollNews.newNews.SetActive(true);
                    scrollNews.btnRead.gameObject.SetActive(true);
                    scrollNews.btnRead.onClick.RemoveAllListeners();
                    int vlaue1 = vlaue;
                    scrollNews.btnRead.onClick.AddListener(() =>
                    {
                        controller.personalCenter.ReadMsg(news[vlaue1].id);
                        scrollNews.newNews.SetActive(false);
                        scrollNews.btnRead.gameObject.SetActive(false);
                    });
                }
                else
                {
                    scrollNews.newNews.SetActive(false);
                    scrollNews.btnRead.gameObject.SetActive(false);
                }
                newsLists.Add(scrollNews);
            }
        }
        else
        {
            // Refresh path: each row is made visible again and retitled from its stored item; the
            // news argument is not read here.
            ScrollNews scrollNews = null;
            for (int i = 0; i < newsLists.Count; i++)
            {
                scrollNews = newsLists[i];
                scrollNews.gameObject.SetActive(true);
                scrollNews.isSetValue = true;
                scrollNews.txtHeadine.text = scrollNews.NewsList.title;
                scrollNews.txtNews.text = scrollNews.NewsList.content;
                scrollNews.txtTime.text = scrollNews.NewsList.createTime;
                scrollNews.type = scrollNews.NewsList.type;
            }
        }
    }

    /// <summary>
    /// Waits 0.5 s, then reloads the user record. Only a reply with status 1 replaces
    /// Constant.USER_BEAN and refreshes both profile views and the tool's user display; any other
    /// status leaves everything as it was.
    /// </summary>
    public void GetUserInfo()
    {
        ToolsCommon.DelayedTime(0.5f, delegate () {
            controller.stores.GetUserInfo(response =>
            {
                Debug.Log("GetUserInfo：：" + response);
                UserBean userBean = new UserBean(response);
                if (userBean.Status == 1)
                {
                    // Replaced before the refresh calls, because SetPersonalData and GetPersonal
                    // read Constant.USER_BEAN.
                    Constant.USER_BEAN = userBean;
                    SetPersonalData();
                    GetPersonal();
                    controller.tool.ShowUserInfo(userBean.userData);
                }
            });
        });
    }

    /// <summary>
    /// Handles the reply to the profile save. It decodes "data" with "seqId" like the redeem reply,
    /// then either shows the "info" error or returns to the home state.
    /// </summary>
    public void ResultData(string result)
    {
        JsonData jsonData = JsonMapper.ToObject(result);
        string EditData = ToolsCommon.DecodeData(jsonData["data"].ToString(), jsonData["seqId"].ToString(), true);
        Debug.Log("编辑资料返回: " + EditData);
        JsonData jsonDataItem = JsonMapper.ToObject(EditData);
        // int.Parse throws if "status" is missing or not a whole number.
        int status = int.Parse(jsonDataItem["status"].ToString());
        if (status != 1)
        {
            string error = jsonDataItem["info"].ToString();
            controller.view.hintCanvas.ToastPanel(error);
        }
        else
        {
            //跳转到主页界面
            SetPanel(homePage);
            // On success the window returns to the same home state as the home tab, without
            // reloading the goods lists.
            controller.personalCenter.SetToggles();
            SetPayPanel(2);
            SetToolbarBtns(btnMaster.transform);
        }
    }

    /// <summary>
    /// Sets the global VIP flag only: true when IsVip is 1 or when any expiry date string is
    /// present, false otherwise.
    /// </summary>
    public void SetVip(UserBean.UserData userData)
    {
        // 1:已开通，0:未开通
        if (userData.IsVip == 1)
        {
            // IsVip 1 counts as VIP whatever the expiry field holds.
            PublicAttribute.IsDredgeVip = true;
        }
        else if (userData.VipExpireDate != null && userData.VipExpireDate != string.Empty)
        {
            PublicAttribute.IsDredgeVip = true;
        }
        else
        {
            PublicAttribute.IsDredgeVip = false;
        }
    }

    /// <summary>
    /// Sets the VIP badge, version label and upgrade buttons from the user record, and the same
    /// global flag as SetVip, then passes that flag to the controller.
    /// </summary>
    private void SetVipState(UserBean.UserData userData)
    {
        // 1:已开通，0:未开通
        if (userData.IsVip == 1)
        {
            // For IsVip 1, the version label depends on IsBuy: 1 shows "专业版" and anything else
            // "体验版".
            imgOfficial.gameObject.SetActive(true);
            imgTryout.gameObject.SetActive(false);
            Debug.Log("专业版：：：");
            if (userData.IsBuy == 1)
            {
                txtVersions.text = "专业版";
            }
            else
            {
                txtVersions.text = "体验版";
            }

            btnUpgrade.gameObject.SetActive(false);
            imgDredge.gameObject.SetActive(true);
            imgNotDredge.gameObject.SetActive(false);
            btnPersonageUpgrade.gameObject.SetActive(false);
            btnPay.GetComponentInChildren<Text>().text = "会员续费";
            PublicAttribute.IsDredgeVip = true;
        }
        else
        {
            imgOfficial.gameObject.SetActive(false);
            imgTryout.gameObject.SetActive(true);
            // A user without IsVip but with an expiry date keeps the tryout badge, yet gets the
            // "专业版" label and the VIP flag.
            if (userData.VipExpireDate != null && userData.VipExpireDate != string.Empty)
            {
                txtVersions.text = "专业版";
                PublicAttribute.IsDredgeVip = true;
            }
            else
            {
                txtVersions.text = "普通版";
                PublicAttribute.IsDredgeVip = false;
            }
            btnUpgrade.gameObject.SetActive(true);
            imgDredge.gameObject.SetActive(false);
            imgNotDredge.gameObject.SetActive(true);
        }
        // Runs after both branches, so the controller always gets the flag just computed.
        controller.personalCenter.SetState(PublicAttribute.IsDredgeVip);
    }

    /// <summary>
    /// Writes the remaining filter count followed by "次".
    /// </summary>
    public void SetImageAIBalance(UserBean.UserData userData)
    {
        // A Unity object tests false when it is unassigned or destroyed, so a missing label is
        // skipped.
        if (txtImageAIBalance)
        {
            txtImageAIBalance.text = userData.ImageAIBalance + "次";
        }
    }

    /// <summary>
    /// 获取数据  UserData = 用户数据
    /// </summary>
    public void GetPersonal()
    {
        // Fills the home page from the current user record, then reloads the goods lists through
        // UpdateGoodList.
        UserBean.UserData userData = Constant.USER_BEAN.userData;
        controller.imageLoader.LoadImage(userData.Img, imgIcon); // 头像
        Debug.Log(userData.NickName);
        txtName.text = userData.NickName;
        txtProvine.text = userData.Phone;

        SetVipState(userData); // 设置vip状态
        Debug.Log("用户滤镜剩余次数：：" + userData.ImageAIBalance);

        // Remaining days are (expiry − Today) in whole days, truncated toward zero. An expiry 30
        // days and 6 hours ahead shows "30天"; one already passed shows a negative count. Both
        // strings must parse with DateTime.Parse, or it throws.
        if (!string.IsNullOrEmpty(userData.VipExpireDate))
        {
            DateTime time = DateTime.Parse(userData.VipExpireDate);
            DateTime toDay = DateTime.Parse(userData.Today);
            TimeSpan ts = time - toDay;
            txtVipExpire.text = ts.Days + "天"; // vip到期时间
        }
        SetImageAIBalance(userData);

        // The invitation field shows Constant.Coupons, not a value from the user record.
        txtInvitation.text = Constant.Coupons;

        // Restarts the goods requests and resets the VIP view each time the home data is
        // refreshed.
        UpdateGoodList();
    }


    /// <summary>
    /// Returns rich text for a VIP reminder: the remaining days, computed as in GetPersonal, inside
    /// a color tag, or an upgrade prompt when no expiry date is set.
    /// </summary>
    public string  GetTxtVipExpire()
    {
        string txt = string.Empty;
        UserBean.UserData userData = Constant.USER_BEAN.userData;
        // 到期日大于当日则需要显示
        if (!string.IsNullOrEmpty(userData.VipExpireDate))
        {
            DateTime time = DateTime.Parse(userData.VipExpireDate);
            DateTime toDay = DateTime.Parse(userData.Today);
            TimeSpan ts = time - toDay;
            // The whole-day count goes between color tags, so only the number shows in that color.
            txt = "您的会员时间剩余<color=#FDD200FF>" + ts.Days.ToString() + "</color> 天";
        }
        else
        {
            txt = "<color=#FDD200FF> 升级为专业版 </color> ";
        }

        return txt;
    }

    public void SetPersonalData()
    {
        UserBean.UserData userData = Constant.USER_BEAN.userData;
        txtNickName.text = userData.NickName; // 昵称
        controller.imageLoader.LoadImage(userData.Img, imgHead); // 头像
        txtSchool.text = userData.School; // 学校
        txtLoginNumber.text = userData.Phone; // 登录账号

        // Birthday is stored as a timestamp string that TimeStamp.GetTime turns into a DateTime,
        // shown as "yyyy-MM-dd".
        txtBirthday.text = TimeStamp.GetTime(userData.Birthday.ToString()).ToString("yyyy-MM-dd"); // 生日

        txtAddress.text = userData.Province; // 地区
        txtInfo.text = userData.Info; // 简介

        // 1:已开通，0:未开通
        if (userData.IsVip == 1)
        {
            // Here IsVip 1 always shows "专业版", without the IsBuy check that SetVipState uses.
            txtType.text = "专业版";
        }
        else
        {
            // With no IsVip, an empty or null expiry means the basic edition ("普通版"); any expiry
            // text means the trial edition ("体验版").
            if (userData.VipExpireDate == null || userData.VipExpireDate == string.Empty || userData.VipExpireDate == "")
            {
                txtType.text = "普通版";
            }
            else
            {
                txtType.text = "体验版";
            }
        }
        // Also clears the product summary on the pay panel.
        txtSelectPay.text = null;
        txtDescribe.text = null;
    }

    /// <summary>
    /// 1 hides both the VIP and redeem-code views; 2 shows the VIP view and resets the pay button;
    /// 3 shows the redeem-code view. Other values change nothing.
    /// </summary>
    public void SetPayPanel(int value)
    {
        // Each case sets both views, so whatever was shown before is replaced.
        if (value.Equals(1))
        {
            vipPanel.gameObject.SetActive(false);
            vipCharger.gameObject.SetActive(false);
        }
        else if (value.Equals(2))
        {
            vipPanel.gameObject.SetActive(true);
            vipCharger.gameObject.SetActive(false);
            SetBtnOncePay(false);
        }
        else if (value.Equals(3))
        {
            vipPanel.gameObject.SetActive(false);
            vipCharger.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Prefills the edit page from the current user record. Sex is the dropdown index, and the
    /// birthday goes in as a "yyyy-MM-dd" string.
    /// </summary>
    private void StartCompilePanel()
    {
        UserBean.UserData userData = Constant.USER_BEAN.userData;
        inputNickName.text = userData.NickName; // 昵称
        controller.imageLoader.LoadImage(userData.Img, imgSetHead); // 头像
        dropSex.value = userData.Sex; // 性别
        // A null school or intro leaves the field's earlier text in place rather than clearing it.
        if (userData.School != null)
        {
            inputSchool.text = userData.School; // 学校
        }

        // Same timestamp conversion and format as the profile page, so both pages show the same
        // date.
        string time = TimeStamp.GetTime(userData.Birthday.ToString()).ToString("yyyy-MM-dd");
        inputBirthday.SetBirthday(time);
        inputAddress.text = userData.Province; // 地区
        if (userData.Info != null)
        {
            inputSynopsis.text = userData.Info; // 简介
        }
    }   

    /// <summary>
    /// 获取编辑资料数据
    /// </summary>
    /// <param name="jsonStr"></param>
    public void GetUserData(out string jsonStr)
    {
        // Reads the current edit fields, including the dropdown index as sex.
        string nickName = inputNickName.text;
        string province = inputAddress.text;
        string birthday;
        inputBirthday.GetBirthday(out birthday);
        string school = inputSchool.text;
        string remark = inputSynopsis.text;
        int sex = dropSex.value;
        // Packs the fields into a LitJson object and returns its JSON text through the out
        // parameter.
        JsonData jd = new JsonData();
        jd["nickName"] = nickName;
        jd["province"] = province;
        // City and district are always sent with the same fixed value; only province comes from
        // user input.
        jd["city"] = "中国";
        jd["district"] = "中国";
        // This entry is a constant; the entered nickname is sent under "nickName" above.
        jd["nikeName"] = "nikeName";
        jd["school"] = school;
        jd["info"] = remark;
        jd["birthday"] = birthday;
        jd["sex"] = sex;
        // The JSON text is returned to the caller (the save button), which sends it with
        // EditUserInfo.
        jsonStr = jd.ToJson();
    }

    /// <summary>
    /// 设置界面
    /// </summary>
    /// <param name="panel"></param>
    private void SetPanel(Transform panel = null)
    {
        // 隐藏所有面板，再显示当前选择的面板
        for (int i = 0; i < listPanel.Count; i++)
        {
            // Hides every panel in listPanel; panels not in the list keep their state.
            listPanel[i].gameObject.SetActive(false);
        }

        // With no panel given, all listed panels stay hidden.
        if (null != panel)
        {
            panel.gameObject.SetActive(true);
        }
    }

}
