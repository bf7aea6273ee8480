using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using MVCS;
using UnityEngine;

/// <summary>
/// Shared helpers: delayed calls run on the ControllerManager, the server's encoded "data"
/// field, null-safe JSON reads, and the quick-picture capture.
/// </summary>
public static class ToolsCommon
{
    private static readonly List<Coroutine> delayed = new List<Coroutine>();

    public static void DelayedTime(float seconds, Action action)
    {
        DelayedTime(ControllerManager.Instance, seconds, action);
    }

    public static void DelayedTime(MonoBehaviour host, float seconds, Action action)
    {
        Coroutine coroutine = null;
        coroutine = host.StartCoroutine(Delay(seconds, () =>
        {
            delayed.Remove(coroutine);
            action();
        }));
        delayed.Add(coroutine);
    }

    public static void StopDelayedTime()
    {
        foreach (Coroutine coroutine in delayed)
        {
            ControllerManager.Instance.StopCoroutine(coroutine);
        }
        delayed.Clear();
    }

    public static void DelayedTimeForBrush(float seconds, Action action)
    {
        ControllerManager.Instance.StartCoroutine(Delay(seconds, action));
    }

    private static IEnumerator Delay(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>
    /// The server sends its "data" field AES-encrypted with the reply's seqId as key, so that
    /// Chinese text survives the transport.
    /// </summary>
    public static string DecodeData(string data, string seqId, bool encoded)
    {
        return encoded ? Tools.EncryptionAES.AESDecrypts(data, seqId) : data;
    }

    public static bool IsJsonDataKey(JsonData json, string key)
    {
        return StringUtils.CheckContains(json, key);
    }

    public static string GetJsonString(JsonData json, string key)
    {
        return IsJsonDataKey(json, key) && json[key] != null ? json[key].ToString() : null;
    }

    public static int GetJsonInt(JsonData json, string key)
    {
        string value = GetJsonString(json, key);
        return string.IsNullOrEmpty(value) ? 0 : (int)double.Parse(value);
    }

    public static float GetJsonFloat(JsonData json, string key)
    {
        string value = GetJsonString(json, key);
        return string.IsNullOrEmpty(value) ? 0f : float.Parse(value);
    }

    public static bool GetJsonBool(JsonData json, string key)
    {
        string value = GetJsonString(json, key);
        return value == "True" || value == "true" || value == "1";
    }

    public static string GetNowTime()
    {
        return DateTime.Now.ToString("yyyyMMddHHmmss");
    }

    public static void Log(string message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Captures the camera area into the quick picture file and hands back its sprite.
    /// </summary>
    public static void Startcorutine(ModeManager host, RectTransform area, string shotPath, Action<Sprite> callback)
    {
        host.StartCoroutine(ToolUtils.ShotScreenCoroutine(area, shotPath, callback));
    }

    /// <summary>
    /// Runs the post-save step once the frame has been drawn.
    /// </summary>
    public static void saveCorutine(Action action)
    {
        ControllerManager.Instance.StartCoroutine(EndOfFrame(action));
    }

    private static IEnumerator EndOfFrame(Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }
}
