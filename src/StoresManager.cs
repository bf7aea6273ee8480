/*
 * Wraps the remaining endpoints as thin calls. Each packs its arguments with ServerRequest.Json,
 * posts to the matching InterfaceConstant path through the shared base class, and hands back the
 * reply text unparsed. Data-store records are chosen by type and optionally by name and tag. The
 * User helpers fix type 0 for listing and a cover.png image for adding. SendBug, UesrBehavior and
 * OpenTutarials pass no callback, so nothing sees a reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Server client of the MVCS scene (ControllerManager.stores), a component on the "Stores" object:
/// user data store, VIP trial, token check, bug reports, profile, messages, resources and usage
/// logs. Every callback gets the raw reply text.
/// </summary>
public class StoresManager : ServerClientBehaviour
{
    public void DataStoreList(int type, Action<string> callback)
    {
        ServerRequest.Post(InterfaceConstant.DataStoreList(), ServerRequest.Json("type", type), callback, null, this);
    }

    /// <summary>
    /// Filters by name and tag as well; the shorter overload sends type alone.
    /// </summary>
    public void DataStoreList(int type, string name, string tag, Action<string> callback)
    {
        ServerRequest.Post(InterfaceConstant.DataStoreList(), ServerRequest.Json("type", type, "name", name, "tag", tag), callback, null, this);
    }

    public void DataStoreUpdate(int id, string data, Action<string> callback)
    {
        // Sends only id and data; the longer overload also sends name and tag.
        ServerRequest.Post(InterfaceConstant.DataStoreUpdate(), ServerRequest.Json("id", id, "data", data), callback, null, this);
    }

    public void DataStoreUpdate(int id, string name, string tag, string data, Action<string> callback)
    {
        ServerRequest.Post(InterfaceConstant.DataStoreUpdate(), ServerRequest.Json("id", id, "name", name, "tag", tag, "data", data), callback, null, this);
    }

    public void DataStoreAdd(int type, string name, string data, string tag, Dictionary<string, byte[]> files, Action<string> callback)
    {
        // The files travel with the JSON fields in one upload; pass null to send none.
        ServerRequest.Post(InterfaceConstant.DataStoreAdd(), ServerRequest.Json("type", type, "name", name, "data", data, "tag", tag), callback, files, this);
    }

    public void UserDataStoreAdd(int type, string name, string data, byte[] png, Action<string> callback)
    {
        Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        // The image is always keyed cover.png, and the tag sent is empty.
        files["cover.png"] = png;
        DataStoreAdd(type, name, data, string.Empty, files, callback);
    }

    public void UserDataStoreList(Action<string> callback)
    {
        // Type 0, with no name or tag filter.
        DataStoreList(0, callback);
    }

    public void UserDataStoreDelete(int id, Action<string> callback)
    {
        ServerRequest.Post(InterfaceConstant.DataStoreDelete(), ServerRequest.Json("id", id), callback, null, this);
    }

    public void VipSet(Action<string> callback)
    {
        ServerRequest.Post(InterfaceConstant.VipSet(), null, callback, null, this);
    }

    public void VipCheck(Action<string> callback)
    {
        ServerRequest.Post(InterfaceConstant.VipCheck(), null, callback, null, this);
    }

    public void CheckToken(Action<string> callback)
    {
        // The token sent is whatever Constant.NETWORK_TOKEN holds when this is called.
        ServerRequest.Post(InterfaceConstant.CheckToken(), ServerRequest.Json("token", Constant.NETWORK_TOKEN), callback, null, this);
    }

    public void SendBug(string json)
    {
        ServerRequest.Post(InterfaceConstant.GetSendBug(), json, null, null, this);
    }

    /// <summary>
    /// onResult gets the reply, then onOk runs (the callers refresh the profile there).
    /// </summary>
    public void EditUserInfo(string userJson, Action onOk, Action<string> onResult, byte[] avatar, string fileName)
    {
        // onOk runs whatever the reply says, failures included, and either callback may be null.
        EditUser(userJson, avatar, fileName, raw =>
        {
            if (onResult != null)
            {
                onResult(raw);
            }
            if (onOk != null)
            {
                onOk();
            }
        });
    }

    public void GetVipCharge(string json, Action<string> callback)
    {
        ServerRequest.Post(InterfaceConstant.GetVipCharge(), json, callback, null, this);
    }

    public void SingleResource(string jsonBody, Action<string> callback)
    {
        ServerRequest.Post(InterfaceConstant.GetSingleResource(), jsonBody, callback, null, this);
    }

    /// <summary>
    /// Assets of one server category (20 inside, 21 outside, 22 special scenes); null on a reply
    /// that cannot be read.
    /// </summary>
    public void RequestResource(int type, Action<List<AssetBean>> callback)
    {
        // The type is passed on unchanged as the categoryId query value.
        RequestAssets(type, callback);
    }

    public void UesrBehavior(string json)
    {
        ServerRequest.Post(InterfaceConstant.GetUesrBehavior(), json, null, null, this);
    }

    public void OpenTutarials()
    {
        // userVersion is appended directly to the tutorial base URL, and the page opens in the
        // system browser through Application.OpenURL.
        Application.OpenURL(InterfaceConstant.GetUrlTutarials() + PublicAttribute.userVersion);
    }
}
