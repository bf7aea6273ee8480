using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using MVCS;
using UnityEngine;

/// <summary>
/// The program's one REST client path. A request goes to an InterfaceConstant url on a coroutine of
/// the given host (by default the scene's ControllerManager): a JSON body, or a multipart form when
/// files go with it (each JSON field becomes a form field), or a GET when there is no body. The
/// token of the signed-in user rides in the "token" header. The raw reply text is handed to the
/// callback; a failed request is logged and the callback is not called.
/// </summary>
public static class ServerRequest
{
    public static void Post(string url, string json, Action<string> done, Dictionary<string, byte[]> files = null, MonoBehaviour host = null)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        byte[] body;
        if (files == null)
        {
            headers["Content-Type"] = "application/json";
            body = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(json) ? "{}" : json);
        }
        else
        {
            WWWForm form = new WWWForm();
            if (!string.IsNullOrEmpty(json))
            {
                JsonData fields = JsonMapper.ToObject(json);
                foreach (string key in fields.Keys)
                {
                    JsonData value = fields[key];
                    form.AddField(key, value == null ? string.Empty : value.IsString ? (string)value : value.ToJson());
                }
            }
            foreach (KeyValuePair<string, byte[]> file in files)
            {
                if (file.Value != null)
                {
                    form.AddBinaryData(file.Key, file.Value, file.Key);
                }
            }
            foreach (KeyValuePair<string, string> header in form.headers)
            {
                headers[header.Key] = header.Value;
            }
            body = form.data;
        }
        Send(url, body, headers, done, host);
    }

    public static void Get(string url, Action<string> done, MonoBehaviour host = null)
    {
        Send(url, null, new Dictionary<string, string>(), done, host);
    }

    /// <summary>
    /// Builds a JSON object from name/value pairs, e.g. Json("type", 1, "name", "a").
    /// </summary>
    public static string Json(params object[] pairs)
    {
        JsonData data = new JsonData();
        data.SetJsonType(JsonType.Object);
        for (int i = 0; i + 1 < pairs.Length; i += 2)
        {
            data[(string)pairs[i]] = pairs[i + 1] == null ? null : new JsonData(pairs[i + 1]);
        }
        return data.ToJson();
    }

    /// <summary>
    /// The decoded "data" of a {status, info, data, seqId} reply, or null when there is none.
    /// </summary>
    public static JsonData Decode(string raw)
    {
        try
        {
            JsonData reply = JsonMapper.ToObject(raw);
            string data = ToolsCommon.DecodeData(reply["data"].ToString(), reply["seqId"].ToString(), true);
            return string.IsNullOrEmpty(data) ? null : JsonMapper.ToObject(data);
        }
        catch (Exception e)
        {
            Debug.LogError("reply not readable: " + e.Message);
            return null;
        }
    }

    private static void Send(string url, byte[] body, Dictionary<string, string> headers, Action<string> done, MonoBehaviour host)
    {
        headers["token"] = Constant.NETWORK_TOKEN ?? string.Empty;
        if (!host)
        {
            host = ControllerManager.Instance;
        }
        if (!host)
        {
            Debug.LogError("no host to send " + url);
            return;
        }
        host.StartCoroutine(Exchange(url, body, headers, done));
    }

    private static IEnumerator Exchange(string url, byte[] body, Dictionary<string, string> headers, Action<string> done)
    {
        WWW www = new WWW(url, body, headers);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(url + " : " + www.error);
            yield break;
        }
        if (done != null)
        {
            done(www.text);
        }
    }
}
