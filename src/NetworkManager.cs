using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Server client of the legacy Manager stack and the asset-download test scenes, a component on
/// the "NetworkManager" object: asset categories and lists, profile, messages, feedback and
/// payment (IPay).
/// </summary>
public class NetworkManager : ServerClientBehaviour
{
    public void RequestResourceType(Action<List<AssCategoryBean>> callback)
    {
        ServerRequest.Get(InterfaceConstant.GetAssetCategory(), raw =>
        {
            JsonData data = ServerRequest.Decode(raw);
            List<AssCategoryBean> list = new List<AssCategoryBean>();
            if (data != null && data.IsObject && data.Keys.Contains("list"))
            {
                foreach (JsonData item in data["list"])
                {
                    list.Add(new AssCategoryBean(item));
                }
            }
            callback(list);
        }, this);
    }

    public void RequestResource(long categoryId, Action<List<AssetBean>> callback)
    {
        RequestAssets(categoryId, callback);
    }

    public void EditUserInfo(string userJson, Action onDone, byte[] buffer, string fileName)
    {
        EditUser(userJson, buffer, fileName, raw =>
        {
            if (onDone != null)
            {
                onDone();
            }
        });
    }
}
