/*
 * Turns server endpoints into methods. Each packs a JSON body and optional files, calls
 * ServerRequest.Post or Get with this component, and hands the raw reply, or a bean built from it,
 * to the callback. OrderAdd and OrderPay remember payRound when sent and compare it when the reply
 * comes. Subclasses reach profile editing and asset lists through the protected EditUser and
 * RequestAssets.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// What StoresManager and NetworkManager share: the account, message, feedback and payment calls.
/// Requests run on this component's own coroutines.
/// </summary>
public abstract class ServerClientBehaviour : MonoBehaviour, IPay
{
    /// <summary>
    /// Raised by ClosePay, so replies to an order of a closed pay panel are dropped.
    /// </summary>
    private int payRound;

    public void GetUserInfo(Action<string> callback)
    {
        ServerRequest.Post(InterfaceConstant.GetUserInfo(), null, callback, null, this);
    }

    public void GetMsgList(string paramJson, Action<string> callback)
    {
        ServerRequest.Post(InterfaceConstant.GetMsgList(), paramJson, callback, null, this);
    }

    public void MsgRead(string json)
    {
        ServerRequest.Post(InterfaceConstant.GetMsgRead(), json, null, null, this);
    }

    /// <summary>
    /// Sends the message with its pictures as a multipart form (files "img0", "img1", ... named by
    /// ImgData.fileName).
    /// </summary>
    public void FeedbackAdd(string json, List<ImgData> images)
    {
        Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        for (int i = 0; images != null && i < images.Count; i++)
        {
            // Two images with the same fileName share a key, so only the later one is sent. A null
            // list sends none.
            files[string.IsNullOrEmpty(images[i].fileName) ? "img" + i : images[i].fileName] = images[i].buffer;
        }
        // An empty file set goes as null, the same argument as the calls that never upload.
        ServerRequest.Post(InterfaceConstant.GetFeedback(), json, null, files.Count > 0 ? files : null, this);
    }

    protected void EditUser(string userJson, byte[] avatar, string fileName, Action<string> callback)
    {
        Dictionary<string, byte[]> files = null;
        if (avatar != null)
        {
            files = new Dictionary<string, byte[]>();
            files[string.IsNullOrEmpty(fileName) ? "img.png" : fileName] = avatar;
        }
        ServerRequest.Post(InterfaceConstant.GetEditUserInfo(), userJson, callback, files, this);
    }

    public void OrderAdd(long goodsId, Action<SNBean> callback)
    {
        int round = payRound;
        ServerRequest.Post(InterfaceConstant.GetOrderAdd(), ServerRequest.Json("goodsId", goodsId), raw =>
        {
            // E.g. an order is sent at round 0, then ClosePay makes payRound 1. Since 0 != 1 the
            // callback is skipped, while an order sent after ClosePay captures 1 and is delivered.
            if (round == payRound)
            {
                callback(new SNBean(raw));
            }
        }, null, this);
    }

    public void OrderPay(string snCode, int payType, Action<QRCodeBean> callback)
    {
        int round = payRound;
        ServerRequest.Post(InterfaceConstant.GetOrderPay(), ServerRequest.Json("sn", snCode, "payType", payType), raw =>
        {
            if (round == payRound)
            {
                callback(new QRCodeBean(raw));
            }
        }, null, this);
    }

    public void ClosePay()
    {
        payRound++;
    }

    public void GoodList(Action<GoodsBean> callback)
    {
        ServerRequest.Post(InterfaceConstant.GetGoodsList(), null, raw => callback(new GoodsBean(raw)), null, this);
    }

    protected void RequestAssets(long categoryId, Action<List<AssetBean>> callback)
    {
        // The URL is plain concatenation: GetAssets() followed by categoryId=N with nothing
        // between.
        ServerRequest.Get(InterfaceConstant.GetAssets() + "categoryId=" + categoryId, raw =>
        {
            JsonData data = ServerRequest.Decode(raw);
            // Anything without an object holding list gives null, not an empty list, so callers
            // can tell an unreadable reply from no assets.
            if (data == null || !data.IsObject || !data.Keys.Contains("list"))
            {
                callback(null);
                return;
            }
            List<AssetBean> list = new List<AssetBean>();
            foreach (JsonData item in data["list"])
            {
                list.Add(new AssetBean(item));
            }
            callback(list);
        }, this);
    }
}
