using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared image loader: loads a url (http, "file:///" or a plain file path) with WWW on a host
/// MonoBehaviour's coroutine, keeps the sprite per url, and puts it on the target Image. Requests
/// for a url that is loading wait for that load; at most maxTaskCount loads run at once.
/// </summary>
public class AsyncImageLoader
{
    private static AsyncImageLoader sharedLoader;
    protected static object _lock = new object();

    protected string cacheDir;
    protected int currentTaskCount;
    protected int maxTaskCount = 8;
    /// <summary>
    /// Requests per url being loaded; the first one is the task that loads.
    /// </summary>
    protected Dictionary<string, List<ImageDownloadTask>> taskDic = new Dictionary<string, List<ImageDownloadTask>>();

    private readonly Queue<ImageDownloadTask> waitingTasks = new Queue<ImageDownloadTask>();
    private readonly Dictionary<string, Sprite> spriteCache = new Dictionary<string, Sprite>();

    protected AsyncImageLoader()
    {
    }

    public static AsyncImageLoader shareInstance()
    {
        if (sharedLoader == null)
        {
            lock (_lock)
            {
                if (sharedLoader == null)
                    sharedLoader = new AsyncImageLoader();
            }
        }
        return sharedLoader;
    }

    public void loadImageCached(MonoBehaviour host, string url, Image target, Action callback = null, Action<string> errCallback = null)
    {
        url = ToUrl(url);
        if (string.IsNullOrEmpty(url))
        {
            if (errCallback != null)
                errCallback("empty url");
            return;
        }
        Sprite sprite;
        if (spriteCache.TryGetValue(url, out sprite) && sprite != null && sprite.texture != null)
        {
            if (target != null)
                target.sprite = sprite;
            if (callback != null)
                callback();
            return;
        }
        ImageDownloadTask task = new ImageDownloadTask { url = url, image = target, monoBehaviour = host, callback = callback, errCallback = errCallback };
        List<ImageDownloadTask> tasks;
        if (taskDic.TryGetValue(url, out tasks))
        {
            tasks.Add(task);
            return;
        }
        taskDic[url] = new List<ImageDownloadTask> { task };
        if (currentTaskCount >= maxTaskCount)
            waitingTasks.Enqueue(task);
        else
            StartTask(task);
    }

    /// <summary>
    /// Loads the url onto the Image of target, on the ControllerManager's coroutine.
    /// </summary>
    public void LoadImageCached(string url, GameObject target, Action callback = null)
    {
        loadImageCached(MVCS.ControllerManager.Instance, url, target != null ? target.GetComponent<Image>() : null, callback);
    }

    protected virtual void doTask(ImageDownloadTask task)
    {
        task.coroutine = task.monoBehaviour.StartCoroutine(loadFromWWW(task, task.callback, task.errCallback));
    }

    protected IEnumerator loadFromWWW(ImageDownloadTask task, Action callback, Action<string> errCallback)
    {
        WWW www = new WWW(task.url);
        yield return www;
        Sprite sprite = null;
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            texture.name = Path.GetFileNameWithoutExtension(task.url);
            sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            spriteCache[task.url] = sprite;
        }
        Finish(task, sprite, www.error, callback, errCallback);
    }

    private void StartTask(ImageDownloadTask task)
    {
        currentTaskCount++;
        if (task.monoBehaviour != null)
            doTask(task);
        if (task.coroutine == null && taskDic.ContainsKey(task.url))
            Finish(task, null, "no active MonoBehaviour to load on", task.callback, task.errCallback);
    }

    // Gives the result to every request waiting on the url, then starts the next queued load.
    private void Finish(ImageDownloadTask task, Sprite sprite, string error, Action callback, Action<string> errCallback)
    {
        List<ImageDownloadTask> tasks;
        if (!taskDic.TryGetValue(task.url, out tasks))
            tasks = new List<ImageDownloadTask> { task };
        taskDic.Remove(task.url);
        currentTaskCount = Mathf.Max(0, currentTaskCount - 1);
        foreach (ImageDownloadTask t in tasks)
        {
            Action done = t == task ? callback : t.callback;
            Action<string> failed = t == task ? errCallback : t.errCallback;
            if (sprite != null)
            {
                if (t.image != null)
                    t.image.sprite = sprite;
                if (done != null)
                    done();
            }
            else if (failed != null)
            {
                failed(error);
            }
        }
        if (waitingTasks.Count > 0)
            StartTask(waitingTasks.Dequeue());
    }

    // An existing plain file path becomes a "file:///" url; urls are kept as they are.
    private static string ToUrl(string url)
    {
        if (string.IsNullOrEmpty(url) || url.Contains("://") || !File.Exists(url))
            return url;
        return "file:///" + Path.GetFullPath(url).Replace('\\', '/').TrimStart('/');
    }
}
