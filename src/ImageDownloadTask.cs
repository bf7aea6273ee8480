using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One image request of AsyncImageLoader: the url, the Image to fill, the MonoBehaviour whose
/// coroutine loads it and the caller's callbacks (errCallback gets the error text).
/// </summary>
public class ImageDownloadTask
{
    public string url;
    public Image image;
    public MonoBehaviour monoBehaviour;
    public Coroutine coroutine;
    public Action callback;
    public Action<string> errCallback;
}
