/*
 * Loads a GameObject from an asset bundle file on local disk and passes it to a callback, running
 * each load as a coroutine on a MonoBehaviour the caller supplies. A single shared instance and a
 * static dictionary keyed by file path track pending loads. Each new request first cancels and
 * drops every pending load, so at most one load is tracked at a time. A finished load removes its
 * own entry and rescans the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class AsyncObjectLoader {

    private static AsyncObjectLoader instance;

    private static object _lock = new object();

    /// <summary>
    /// Static, so every instance shares it. An entry stays until its load succeeds or the next
    /// request clears the map.
    /// </summary>
    private static Dictionary<string, DownloadObject> downDic = new Dictionary<string, DownloadObject>();


    public AsyncObjectLoader()
    {
    }

    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    public static AsyncObjectLoader Instance()
    {
        // Double-checked locking. The outer test skips the lock once the instance is set, and the
        // inner test stops two threads that both passed the outer test from each creating an
        // instance.
        if (instance == null)
        {
            lock (_lock)
            {
                if (instance == null)
                {
                    instance = new AsyncObjectLoader();
                }
            }
        }
        return instance;
    }

    /// <summary>
    ///从外部加载持久化的模型文件
    /// </summary>
    /// <param name="monoBehaviour"></param>
    /// <param name="objUrl">obj模型的路径</param>
    /// <param name="abName">AB包名</param>
    /// <param name="action">回调方法</param>
    public void LoadObjectCached(MonoBehaviour monoBehaviour, string objUrl, string abName, Action<GameObject> action)
    {
        // Cancels and forgets every pending load, so the ContainsKey branch below always finds the
        // map empty.
        CheckLoadVisiable();
        if (downDic.ContainsKey(objUrl))
        {
            RemoveDownload(objUrl);
        }
        DownloadObject downloadObject = new DownloadObject(monoBehaviour, objUrl,abName, action);
        downDic.Add(objUrl, downloadObject);
        Loop();
    }


    /// <summary>
    /// Starts a load for every entry on each call, whether or not that entry is already running.
    /// DeleteDownload calls this after each removal.
    /// </summary>
    private void Loop()
    {
        if (downDic.Count <= 0)
        {
            return;
        }
        List<string> key = new List<string>(downDic.Keys);

        if (key.Count > 0)
        {
            foreach (var url in key)
            {
                var download = downDic[url];
                if (download != null)
                {
                      DoDownload(download);
                }
            }
        }
    }

    private void RemoveDownload(string url)
    {
        if (downDic.ContainsKey(url))
        {
            DownloadObject download = downDic[url];
            DeleteDownload(download);
        }
    }

    private void DeleteDownload(DownloadObject download)
    {
        downDic.Remove(download.objUrl);
        Loop();
    }

    /// <summary>
    /// 检查加载状态
    /// </summary>
    public void CheckLoadVisiable()
    {
        // The keys are copied first because entries are removed inside the loop, and removing from
        // a Dictionary while enumerating its Keys throws.
        List<string> key = new List<string>(downDic.Keys);
        if (key != null && key.Count > 0)
        {
            foreach (var url in key)
            {
                if (url != null)
                {
                    DownloadObject download = downDic[url];
                    CancelDownload(download);
                    downDic.Remove(url);
                }
            }
        }
    }

    private void CancelDownload(DownloadObject download)
    {
        if (download.coroutine != null)
        {
            // The coroutine is stopped on the MonoBehaviour that started it, which is why each
            // entry keeps its own reference to it.
            download.monoBehaviour.StopCoroutine(download.coroutine);
        }
    }

    private void DoDownload(DownloadObject download)
    {
        // If the file is missing, nothing starts and the callback is never called. The entry stays
        // until the next request clears the map.
        if (File.Exists(download.objUrl))
        {
            download.coroutine = download.monoBehaviour.StartCoroutine(LoadFile(download, download.callback));
        }
    }

    private class DownloadObject
    {
        public MonoBehaviour monoBehaviour;
        public string objUrl;
        public string abName;
        public bool isLoading = false;
        public Coroutine coroutine;
        public Action<GameObject> callback;

        public DownloadObject(MonoBehaviour mono, string url, string abName, Action<GameObject> action)
        {
            this.monoBehaviour = mono;
            this.objUrl = url;
            this.abName = abName;
            this.callback = action;
        }
    }

    private IEnumerator LoadFile(DownloadObject download,Action<GameObject> action)
    {
        download.isLoading = true;
        WWW www = null;
        www = new WWW("file:///" + download.objUrl);
        // If WWW reports an error, the coroutine just ends: there is no callback, and the entry
        // remains in the map.
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            Debug.Log(download.abName);
            Debug.Log(download.objUrl);
            try
            {
                // abName is used as the asset's name inside the bundle, not as the bundle file's
                // name.
                GameObject obj = www.assetBundle.LoadAsset<GameObject>(download.abName);
                if (action != null)
                {
                    action.Invoke(obj);
            }
              
                // Unload(false) frees the bundle but keeps objects already loaded from it, so the
                // obj handed to the callback stays valid.
                www.assetBundle.Unload(false);
                www.Dispose();
            }
            catch (Exception e)
            {
                Debug.Log("加载报错："+e.ToString());
             }
            // This also runs after a caught exception, so a failed LoadAsset or callback still
            // removes the entry. In that case Unload and Dispose are skipped.
            DeleteDownload(download);
        }
    }
}
