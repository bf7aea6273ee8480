using System;
using System.Collections.Generic;
using LitJson;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Pay-per-export and notice client (ControllerManager.pointsMirror): the export price, the export
/// order with its pay QR code and payment check, the export licence start, and the notice list.
/// </summary>
public class PointsMirror
{
    /// <summary>
    /// One entry of the notice list; type 0 update, 1 new scene, 2 video, 3 letter.
    /// </summary>
    public class ApiNotice
    {
        public string title;
        public int type;
        public string img0, img1, img2, img3, img4, img5;
        public string content;
        public string video;
    }

    private ControllerManager controller;

    /// <summary>
    /// The export goods (category 3 of the goods list) and the sn of the last export order.
    /// </summary>
    private long goodsId;
    private string orderSn;
    private const int ExportGoodsCategory = 3;

    public PointsMirror()
    {
        controller = ControllerManager.Instance;
    }

    public void GoodsList(Action<string> onPrice)
    {
        ServerRequest.Post(InterfaceConstant.GetGoodsList(), ServerRequest.Json("categoryId", ExportGoodsCategory), raw =>
        {
            GoodsBean bean = new GoodsBean(raw);
            if (bean.status == 1 && bean.data.list.Count > 0)
            {
                goodsId = bean.data.list[0].id;
                onPrice(bean.data.list[0].price);
            }
        });
    }

    /// <summary>
    /// Orders count exports, then asks for the pay QR code and hands its image url on.
    /// </summary>
    public void OrderAdd(int count, Action<string> onQrCode)
    {
        ServerRequest.Post(InterfaceConstant.GetOrderAdd(), ServerRequest.Json("goodsId", goodsId, "count", count), raw =>
        {
            SNBean sn = new SNBean(raw);
            orderSn = sn.sn.snCode;
            ServerRequest.Post(InterfaceConstant.GetOrderPay(), ServerRequest.Json("sn", orderSn, "payType", (int)PayType.WEICHAR), payRaw =>
            {
                onQrCode(new QRCodeBean(payRaw).data.qrCode);
            });
        });
    }

    /// <summary>
    /// Checks the last order every 2 s (for at most 5 minutes) until it is paid.
    /// </summary>
    public void OrderIsPayOk(Action onPaid)
    {
        CheckPaid(orderSn, 150, onPaid);
    }

    public void ClientAuthStart()
    {
        ServerRequest.Post(InterfaceConstant.GetStartExportfunction(), ServerRequest.Json("sn", orderSn), raw =>
        {
            JsonData data = ServerRequest.Decode(raw);
            Debug.Log("clientAuth/start: " + (data == null ? raw : data.ToJson()));
        });
    }

    public void GetApiList(Action<List<ApiNotice>> callback)
    {
        ServerRequest.Post(InterfaceConstant.GetApilist(), null, raw =>
        {
            JsonData data = ServerRequest.Decode(raw);
            List<ApiNotice> list = new List<ApiNotice>();
            if (data != null && data.IsObject && data.Keys.Contains("list"))
            {
                foreach (JsonData item in data["list"])
                {
                    list.Add(JsonMapper.ToObject<ApiNotice>(item.ToJson()));
                }
            }
            callback(list);
        });
    }

    /// <summary>
    /// Fills the notice window: the update picture, the new-scene pictures and text, the video and
    /// the letter; a tab button shows only when its notice exists. firstTab gets the type of the
    /// first notice.
    /// </summary>
    public void GetApiList(List<Button> buttons, Image updateImage, List<Image> images, Text newSceneText, VideoPlayer videoPlayer, Text letterText, Action<int> firstTab)
    {
        GetApiList(list =>
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].gameObject.SetActive(list.Exists(n => n.type == i));
            }
            foreach (ApiNotice notice in list)
            {
                switch (notice.type)
                {
                    case 0:
                        LoadImage(notice.img0, updateImage);
                        break;
                    case 1:
                        string[] pictures = { notice.img0, notice.img1, notice.img2, notice.img3, notice.img4, notice.img5 };
                        for (int i = 0; i < images.Count && i < pictures.Length; i++)
                        {
                            LoadImage(pictures[i], images[i]);
                        }
                        newSceneText.text = notice.content;
                        break;
                    case 2:
                        videoPlayer.url = notice.video;
                        break;
                    case 3:
                        letterText.text = notice.content;
                        break;
                }
            }
            if (list.Count > 0)
            {
                firstTab(list[0].type);
            }
        });
    }

    private void LoadImage(string url, Image image)
    {
        image.gameObject.SetActive(!string.IsNullOrEmpty(url));
        if (!string.IsNullOrEmpty(url))
        {
            controller.imageLoader.LoadImage(url, image);
        }
    }

    private void CheckPaid(string sn, int triesLeft, Action onPaid)
    {
        ServerRequest.Post(InterfaceConstant.GetOrderIsPayOk(), ServerRequest.Json("sn", sn), raw =>
        {
            if (new PayResultBean(raw).data.payOK == 1)
            {
                onPaid();
            }
            else if (triesLeft > 1)
            {
                ToolsCommon.DelayedTime(2f, () => CheckPaid(sn, triesLeft - 1, onPaid));
            }
        });
    }
}
