using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading;
using MVCS;
using UnityEngine;

/// <summary>
/// Downloads one file (http or file url) into a folder on a worker thread. progress runs from 0 to
/// exactly 1, which it reaches when the download has ended (also on failure). The callback gets the
/// saved file's path; it runs on the main thread through a coroutine of the scene's
/// ControllerManager, or on the worker thread when there is none. A failed download is logged and
/// the callback is not called.
/// </summary>
public class HttpDownLoad
{
    public float progress;

    public void DownLoad(string url, string saveDir, Action<string> callback)
    {
        progress = 0f;
        string path = Path.Combine(saveDir, Path.GetFileName(new Uri(url).LocalPath));
        bool ok = false;
        bool ended = false;
        MonoBehaviour host = ControllerManager.Instance;
        Thread worker = new Thread(() =>
        {
            ok = Fetch(url, path);
            ended = true;
            progress = 1f;
            if (!host && ok && callback != null)
            {
                callback(path);
            }
        });
        worker.IsBackground = true;
        worker.Start();
        if (host)
        {
            host.StartCoroutine(WhenDone(() => ended, () =>
            {
                if (ok && callback != null)
                {
                    callback(path);
                }
            }));
        }
    }

    public void DownLoad<T>(string url, string saveDir, T bean, Action<string, T> callback)
    {
        DownLoad(url, saveDir, path => callback(path, bean));
    }

    private bool Fetch(string url, string path)
    {
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            WebRequest request = WebRequest.Create(url);
            using (WebResponse response = request.GetResponse())
            using (Stream input = response.GetResponseStream())
            using (FileStream output = File.Create(path))
            {
                long total = response.ContentLength;
                long done = 0;
                byte[] buffer = new byte[81920];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    done += read;
                    if (total > 0)
                    {
                        progress = Math.Min(0.99f, (float)done / total);
                    }
                }
            }
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("download failed " + url + " : " + e.Message);
            return false;
        }
    }

    private static IEnumerator WhenDone(Func<bool> ended, Action then)
    {
        while (!ended())
        {
            yield return null;
        }
        then();
    }
}
