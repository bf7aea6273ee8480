using System;
using System.Collections.Generic;
using MVCS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Personal-centre controller (ControllerManager.personalCenter): the VIP upgrade offer, goods
/// lists, order, pay QR code and payment check, and the news (message) list with its unread count.
/// </summary>
public class PersonalCenter
{
    /// <summary>
    /// Unread messages, shown as the tool bar's badge.
    /// </summary>
    public static int num;

    public PayType mPayType { get; set; }

    /// <summary>
    /// The goods row the user picked last.
    /// </summary>
    public GoodsToggle toggleMoney;

    public bool isVip;

    private ControllerManager controller;
    private List<GoodsToggle> rows = new List<GoodsToggle>();

    public PersonalCenter()
    {
        controller = ControllerManager.Instance;
    }

    /// <summary>
    /// Offers the upgrade for a feature that needs the professional version; yes opens the user
    /// centre.
    /// </summary>
    public void DredgeUpdateVip(string featureName)
    {
        HintCanvas hint = controller.view.hintCanvas;
        hint.HintWindo(true, () =>
        {
            hint.HintWindo(false);
            controller.tool.ShowUserInfoPanel();
        }, () => hint.HintWindo(false), () => hint.HintWindo(false), featureName + "功能需要专业版才能使用，是否升级？");
    }

    /// <summary>
    /// Lists the goods of one category under list, cloning its first child as the row template.
    /// Switching a row on makes it toggleMoney and calls onSelect.
    /// </summary>
    public void GetGodsList(Transform list, Action<GoodsToggle> onSelect, UserBean.UserData.VipType type)
    {
        ServerRequest.Post(InterfaceConstant.GetGoodsList(), ServerRequest.Json("categoryId", (int)type), raw =>
        {
            GoodsBean bean = new GoodsBean(raw);
            if (bean.status != 1 || list.childCount == 0)
            {
                return;
            }
            GameObject template = list.GetChild(0).gameObject;
            for (int i = list.childCount - 1; i > 0; i--)
            {
                rows.Remove(list.GetChild(i).GetComponent<GoodsToggle>());
                UnityEngine.Object.Destroy(list.GetChild(i).gameObject);
            }
            template.SetActive(false);
            foreach (GoodsBean.GoodBean.GoodItem item in bean.data.list)
            {
                if (item.categoryId != (int)type)
                {
                    continue;
                }
                GameObject row = controller.NewInstantiate(template);
                row.transform.SetParent(list, false);
                row.SetActive(true);
                GoodsToggle goods = row.GetComponent<GoodsToggle>();
                if (!goods)
                {
                    goods = row.AddComponent<GoodsToggle>();
                }
                goods.SetGoods(item);
                rows.Add(goods);
                Toggle toggle = row.GetComponent<Toggle>();
                if (toggle)
                {
                    toggle.isOn = false;
                    toggle.onValueChanged.AddListener(on =>
                    {
                        if (on)
                        {
                            toggleMoney = goods;
                            onSelect(goods);
                        }
                    });
                }
            }
        });
    }

    /// <summary>
    /// Switches every goods row off; the last pick stays in toggleMoney (the paid callback reads it).
    /// </summary>
    public void SetToggles()
    {
        foreach (GoodsToggle row in rows)
        {
            Toggle toggle = row ? row.GetComponent<Toggle>() : null;
            if (toggle)
            {
                toggle.isOn = false;
            }
        }
    }

    /// <summary>
    /// The membership as the program learns it (sign-in, profile, paid order): a member's locks come
    /// off as a taken trial's do (ControllerCommon.UpdeateVip), a non-member's stay on.
    /// </summary>
    public void SetState(bool isVip)
    {
        this.isVip = isVip;
        PublicAttribute.isUILock = isVip;
        if (isVip)
        {
            PublicAttribute.isVipLock = false;
        }
        controller.controllerCommon.IsVipCheck(isVip);
        controller.view.readyPanel.UpdataReadyPanelLock(isVip);
        controller.view.storyBoardPanel.SetUpdataExportState(isVip);
        controller.view.twoDBrushPanel.SetStartBrushTroggleState(isVip);
    }

    public void OrderAdd(long goodsId, Action<SNBean> onOrder)
    {
        ServerRequest.Post(InterfaceConstant.GetOrderAdd(), ServerRequest.Json("goodsId", goodsId), raw => onOrder(new SNBean(raw)));
    }

    /// <summary>
    /// Asks for the pay QR code of the order in mPayType; the callback gets the image url and the
    /// pay type (1 Alipay, 0 WeChat).
    /// </summary>
    public void OrderPay(SNBean order, Action<string, int> onQrCode)
    {
        int payType = (int)mPayType;
        ServerRequest.Post(InterfaceConstant.GetOrderPay(), ServerRequest.Json("sn", order.sn.snCode, "payType", payType), raw =>
        {
            onQrCode(new QRCodeBean(raw).data.qrCode, payType);
        });
    }

    /// <summary>
    /// Checks the order every 2 s while the payment panel is open, until it is paid.
    /// </summary>
    public void OrderIsPayOk(SNBean order, GameObject paymentPanel, Action onPaid)
    {
        ServerRequest.Post(InterfaceConstant.GetOrderIsPayOk(), ServerRequest.Json("sn", order.sn.snCode), raw =>
        {
            if (new PayResultBean(raw).data.payOK == 1)
            {
                onPaid();
            }
            else if (paymentPanel && paymentPanel.activeInHierarchy)
            {
                ToolsCommon.DelayedTime(2f, () => OrderIsPayOk(order, paymentPanel, onPaid));
            }
        });
    }

    /// <summary>
    /// Refreshes the unread count.
    /// </summary>
    public void GetNews()
    {
        GetNews(news => { });
    }

    public void GetNews(Action<List<NewsList>> callback)
    {
        ServerRequest.Post(InterfaceConstant.GetMsgList(), JsonUtils.GetMsgParameter(-1), raw =>
        {
            MessageListBean.status = 1;
            MessageListBean bean = new MessageListBean(raw);
            List<NewsList> news = new List<NewsList>();
            for (int i = 0; bean.data != null && i < bean.data.Count; i++)
            {
                MessageBean msg = bean.data[i];
                news.Add(new NewsList { id = (int)msg.Id, createTime = msg.CreateTime, isRead = msg.IsRead, title = msg.Title, type = msg.Type, content = msg.Content });
            }
            num = news.FindAll(n => n.isRead == 0).Count;
            callback(news);
        });
    }

    public void ReadMsg(int id)
    {
        ServerRequest.Post(InterfaceConstant.GetMsgRead(), ServerRequest.Json("mid", id), null);
        num = Math.Max(0, num - 1);
    }
}
