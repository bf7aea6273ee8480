/*
 * Runs a recharge flow with a list of packages cloned from a PayItem template, an agreement toggle
 * and a QR code page. AddGoodsItem fills the list and selects the first package. Pressing pay with
 * a package selected and the toggle on creates an order through IPay and shows its amount and
 * serial number. It then requests a QR image for the current pay type. Switching the pay type
 * requests the QR code again for the stored order, or shows a coming-soon text. Disabling the
 * panel destroys the cloned packages and calls ClosePay.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PayItem : MonoBehaviour
{
    /// <summary>
    /// Must be set before UpdataData, which reads its price, name and id.
    /// </summary>
    public GoodsBean.GoodBean.GoodItem GoodItem
    {
        get;
        set;
    }

    /// <summary>
    /// 更新数据，主要是文本内容
    /// </summary>
    public void UpdataData()
    {
        SetText();
        Reset();
        gameObject.name = GoodItem.id.ToString();
    }

    private void SetText()
    {
        // Rich text shows the price at size 16 on the first line and the name in black on the
        // second. For example, price "30" and name "Gold" give "￥30" above "Gold".
        string intro = string.Format("￥<size=16>{0}</size>\n<color=black>{1}</color>",
                                     GoodItem.price, GoodItem.name);
        transform.Find("Text").GetComponent<Text>().text = intro;
    }

    /// <summary>
    /// 取消点击状态
    /// </summary>
    private void Reset()
    {
        // Clears any selected state the clone carries over from the template.
        GetComponent<MasterToggle>().UnSelect();
    }

    internal void Select()
    {
        GetComponent<MasterToggle>().SetCurrentToogle();
    }
}

public class PayPanel : MonoBehaviour
{
    #region 组件
    /// <summary>
    /// 充值项目介绍Holder
    /// </summary>
    private GameObject mIntroHolder;

    /// <summary>
    /// 充值包Holder
    /// </summary>
    private GameObject mPayHolder;

    /// <summary>
    /// 支付后二维码页面
    /// </summary>
    private GameObject mQCodePage;

    /// <summary>
    /// 支付页面
    /// </summary>
    private GameObject mPayPage;

    private Text txt_UserName;
    private Text txt_PayUserName;
    private Text txt_Gold;
    private Text txt_Order;
    private Text txt_Intro;
    private Text txt;
    private Text txt_PayGold;
    private Text txt_SNNum;
    private Text txt_OpenVipUserName;
    private Text txt_CommingSoon;


    private Toggle tog_Agree;

    private Button btn_Pay;
    private Button btn_ClosePay;
    private Button btn_CloseQCode;
    private Button btn_PayWeichar;
    private Button btn_PayAliPay;

    private Transform mItemHolder;
    #endregion

    #region 成员

    /// <summary>
    /// 支付类型
    /// </summary>
    private PayType mPayType;

    /// <summary>
    /// Tracks the selected PayItem through currentToggle; OnPayClick returns at once while it is
    /// empty.
    /// </summary>
    private MasterToggleGroup masterGroup;

    private IPay iPay;

    /// <summary>
    /// 二维码图
    /// </summary>
    private Image mQRCodeImg;

    /// <summary>
    /// Order from the latest OrderAdd. RefreshQCode reads its snCode to request a QR code again.
    /// </summary>
    private SNBean snBean;
    #endregion

    #region 生命周期
    /// <summary>
    /// The order matters because InitView looks up children of the holders assigned here.
    /// </summary>
    void Start()
    {
        mQCodePage = transform.Find("QCodePage").gameObject;
        mPayPage = transform.Find("PayPage").gameObject;
        mIntroHolder = mPayPage.transform.Find("IntroHolder").gameObject;
        mPayHolder = mPayPage.transform.Find("PayHolder").gameObject;
        mItemHolder = mPayHolder.transform.Find("ItemHolder");
        // The payment calls go through the IPay component of the Stores object, as in UserInfoPanel.
        iPay = GameObject.Find("Stores").GetComponent<IPay>();
        masterGroup = mItemHolder.GetComponent<MasterToggleGroup>();

        InitView();
        InitListener();

        // Names are read once, at Start, from Constant.USER_BEAN.
        SetUserNameText();
    }
    #endregion

    #region 初始化
    private void InitView()
    {
        txt_UserName = mPayHolder.transform.Find("Txt_UserName").GetComponent<Text>();
        txt_Gold = mIntroHolder.transform.Find("Txt_Gold").GetComponent<Text>();
        btn_Pay = mPayHolder.transform.Find("Btn_Pay").GetComponent<Button>();
        tog_Agree = mPayHolder.transform.Find("Toggle").GetComponent<Toggle>();

        btn_ClosePay = transform.Find("PayPage/Btn_Close").GetComponent<Button>();
        btn_CloseQCode = mQCodePage.transform.Find("Btn_Close").GetComponent<Button>();
        btn_PayWeichar = mQCodePage.transform.Find("PayHolder/ToggleGroup/PayWeiChar").GetComponent<Button>();
        btn_PayAliPay = mQCodePage.transform.Find("PayHolder/ToggleGroup/PayAliPay").GetComponent<Button>();

        txt_Intro = mQCodePage.transform.Find("PayHolder/Txt_Intro").GetComponent<Text>();
        txt_PayGold = mQCodePage.transform.Find("GoldHolder/Txt_Gold").GetComponent<Text>();
        txt_Order = mQCodePage.transform.Find("GoldHolder/Txt_Order").GetComponent<Text>();
        txt_PayUserName = mQCodePage.transform.Find("Txt_Name").GetComponent<Text>();

        mQRCodeImg = mQCodePage.transform.Find("PayHolder/RawImage").GetComponent<Image>();
        txt_CommingSoon = mQCodePage.transform.Find("PayHolder/Txt_ComingSoon").GetComponent<Text>();
    }

    private void InitListener()
    {
        btn_Pay.onClick.AddListener(OnPayClick);
        btn_ClosePay.onClick.AddListener(() =>
        {
            gameObject.Hide();
        });
        btn_CloseQCode.onClick.AddListener(() =>
        {
            mQCodePage.Hide();
        });

        btn_PayAliPay.onClick.AddListener(() =>
        {
            SwitchPay(PayType.ALIPAY);
        });

        btn_PayWeichar.onClick.AddListener(() =>
        {
            SwitchPay(PayType.WEICHAR);
        });
    }
    #endregion

    #region 点击支付
    /// <summary>
    /// 点击支付
    /// </summary>
    private void OnPayClick()
    {
        if (!masterGroup.currentToggle)
        {
            return;
        }

        // When the toggle is off, CheckIsAgree shakes it and the press stops here.
        if (CheckIsAgree())
        {
            //根据点击的PayItem生成订单并支付
            PayItem payItem = masterGroup.currentToggle.gameObject
                                         .GetComponent<PayItem>();

            // The calls are nested. OrderAdd returns the order serial, which is stored and shown.
            // Only then does OrderPay request a QR code for that serial, with mPayType cast to
            // int.
            iPay.OrderAdd(payItem.GoodItem.id, (snBean) =>
            {
                this.snBean = snBean;
                mQCodePage.Show();
                UpdateQCodePage(payItem.GoodItem.price, snBean.sn.snCode, payItem.GoodItem.description);

                iPay.OrderPay(snBean.sn.snCode, (int)mPayType, (qrBean) =>
                {
                    // The image is shown and the coming-soon text hidden before the QR picture
                    // loads asynchronously into mQRCodeImg.
                    mQRCodeImg.gameObject.Show();
                    txt_CommingSoon.gameObject.Hide();
                    AsyncImageLoader.shareInstance().loadImageCached(this, qrBean.data.qrCode, mQRCodeImg, null, null);
                });
            });
        }
    }

    /// <summary>
    /// 更新QCodePage
    /// </summary>
    private void UpdateQCodePage(string price, string snCode, string description)
    {
        // The amount appears in red between spaces; price "30" reads as 30 followed by the yuan
        // unit.
        string goldInfo = string.Format("支付金额：<color=red> {0} </color> 元", price);
        string orderInfo = string.Format("交易订单：{0} 购买物品：{1}", snCode, description);
        txt_PayGold.text = goldInfo;
        txt_Order.text = orderInfo;
    }
    #endregion
    /// <summary>
    /// 展示
    /// </summary>
    public void Show()
    {
        gameObject.Show();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        mQCodePage.Hide();
        gameObject.Hide();
    }


    #region 添加充值包
    /// <summary>
    /// 添加充值包
    /// </summary>
    /// <param name="bean"></param>
    public void AddGoodsItem(GoodsBean bean)
    {
        // Any status other than 1 adds nothing.
        if (bean.status != 1)
        {
            return;
        }

        // Requires a child named PayItem as the template; without one nothing is added. One clone
        // is made for each of data.size entries.
        if (mItemHolder.transform.childCount > 0 &&
            mItemHolder.transform.Find("PayItem"))
        {
            GameObject payItemObj = mItemHolder.transform.Find("PayItem").gameObject;
            for (int i = 0; i < bean.data.size; i++)
            {
                GameObject childPayItemObj = Instantiate(payItemObj, mItemHolder);
                PayItem payItem = childPayItemObj.GetComponent<PayItem>();

                if (!payItem)
                {
                    // Adds a PayItem component to the clone when the template lacks one.
                    payItem = childPayItemObj.AddComponent<PayItem>();
                }

                payItem.GoodItem = bean.data.list[i];
                payItem.UpdataData();
                childPayItemObj.Show();

                // The first package is selected, so pay works without a click.
                if (i == 0)
                {
                    payItem.Select();
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 检查是否同意
    /// </summary>
    /// <returns><c>true</c>, if is agree was checked, <c>false</c> otherwise.</returns>
    private bool CheckIsAgree()
    {
        if (!tog_Agree.isOn)
        {
            // Shakes the toggle for one second with strength one.
            tog_Agree.transform.DOShakePosition(1, 1);
        }
        return tog_Agree.isOn;
    }

    /// <summary>
    /// 切换支付类型
    /// </summary>
    /// <param name="payType">Pay type.</param>
    private void SwitchPay(PayType payType)
    {
        // Choosing the current type again returns early, so texts stay as they are and no new QR
        // request is made.
        if (mPayType == payType)
        {
            return;
        }

        mPayType = payType;
        switch (payType)
        {
            case PayType.WEICHAR:
                SetTextIntro("微信");
                // Reads snBean from the last order. Only WEICHAR requests a QR code; ALIPAY hides
                // the image and shows the coming-soon text.
                RefreshQCode();

                txt_CommingSoon.gameObject.Hide();
                break;
            case PayType.ALIPAY:
                SetTextIntro("支付宝");
                txt_CommingSoon.gameObject.Show();
                mQRCodeImg.gameObject.Hide();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 刷新二维码
    /// </summary>
    private void RefreshQCode()
    {
        mQRCodeImg.gameObject.Show();
        iPay.OrderPay(snBean.sn.snCode, (int)mPayType, (qrBean) =>
        {
            AsyncImageLoader.shareInstance().loadImageCached(this, qrBean.data.qrCode, mQRCodeImg, null, null);
        });
    }

    /// <summary>
    /// 设置文本信息
    /// </summary>
    /// <param name="type">Type.</param>
    private void SetTextIntro(string type)
    {
        string intro = string.Format("使用<color=red> {0} </color>APP扫码完成支付", type);
        txt_Intro.text = intro;
    }

    /// <summary>
    /// 展示角色名称
    /// </summary>
    private void SetUserNameText()
    {
        if (Constant.USER_BEAN == null)
        {
            Debug.Log("用户信息为空");
            return;
        }

        txt_UserName.text = Constant.USER_BEAN.userData.NickName;
        txt_PayUserName.text = Constant.USER_BEAN.userData.NickName;
    }

    /// <summary>
    /// 回复支付关闭后的状态
    /// </summary>
    void OnDisable()
    {
        // Reopening the panel needs AddGoodsItem again, since the clones are destroyed here.
        DestoryPayItem();
        iPay.ClosePay();
    }

    /// <summary>
    /// 销毁PayItem
    /// </summary>
    private void DestoryPayItem()
    {
        // Starts at 1 to keep the child at index 0, which is the template when it is first.
        // Destroy is deferred, so indices stay valid inside the loop.
        for (int i = 1; i < mItemHolder.childCount; i++)
        {
            var child = mItemHolder.GetChild(i);
            Destroy(child.gameObject);
        }
    }
}
