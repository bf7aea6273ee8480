using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using MVCS;

/// <summary>
/// 加载图片按队列分级加载
/// </summary>
public class RecursionImageLoader
{
    /// <summary>
    /// Most recently created request from LoadFrom.
    /// </summary>
    ImageDownlaod downlaod;
    //加载图片队列
    List<ImageDownlaod> loader = new List<ImageDownlaod>();

    /// <summary>
    /// True while no queue chain is running; LoadFrom clears it before starting one and
    /// LoadImage(MonoBehaviour) sets it again once the list empties, so a LoadFrom call during a
    /// run only appends.
    /// </summary>
    bool isLoad = true;


    public RecursionImageLoader()
    {

    }

    /// <summary>
    /// 添加到队列
    /// </summary>
    public void LoadFrom(string url, Image img, System.Action load = null)
    {

        if (this.loader == null)
        {
            loader = new List<ImageDownlaod>();
        }
        downlaod = new ImageDownlaod(url, img, load);
        loader.Add(downlaod);

        // Starts the chain only when idle; otherwise the new entry is reached later because each
        // step of the running chain reads loader[0].
        if (isLoad)
        {
            isLoad = false;
            LoadImage(ControllerManager.Instance);
        }
    }

    /// <summary>
    /// Loads directly without the queue; the coroutine runs on ControllerManager.Instance, so it
    /// stops if that component's GameObject is destroyed or deactivated.
    /// </summary>
    public void LoadImage(string url, Image image, System.Action action = null)
    {
        ControllerManager.Instance.StartCoroutine(LoadFromSD(url, image, action));
    }

    /// <summary>
    /// Puts one sprite on both images; image1 is always resized to native size, image only when
    /// isMap is true.
    /// </summary>
    public void LoadImage(string url, Image image, Image image1, System.Action action = null, bool isMap = false)
    {
        ControllerManager.Instance.StartCoroutine(LoadFromSD(url, image, image1, action, isMap));
    }

    /// <summary>
    /// 队列分批加载
    /// </summary>
    /// <param name="mono"></param>
    void LoadImage(MonoBehaviour mono)
    {
        // Each step handles loader[0]; the completion callback removes it and calls this method
        // again, so the next entry starts only after the previous coroutine finished, since
        // LoadFromSD calls the action on each of its outcome branches, failures included.
        if (loader.Count > 0)
        {
            mono.StartCoroutine(LoadFromSD(loader[0].imgUrl, loader[0].image, () =>
            {
                // Only the last remaining entry's load action runs: with three entries queued, the
                // first two finish at counts 3 and 2 and their actions are skipped, the third runs
                // at count 1.
                if (loader.Count == 1 && loader[0].load != null)
                {
                    loader[0].load();
                }
                loader.Remove(loader[0]);
                LoadImage(mono);
            }));

        }
        else
        {
            // An empty list ends the chain and lets the next LoadFrom start a new one.
            isLoad = true;
        }
    }

    //协程
    private IEnumerator LoadFromSD(string url, Image image, System.Action action, bool isMap = false)
    {
        WWW www = null;

        if (File.Exists(url))
        {
            url = url.Replace('\\', '/');
            if (url.Split(':')[0].Equals("file"))
            {
                www = new WWW(url);
            }
            else
            {
                www = new WWW("file:///" + url);
            }
        }
        else
        {
            www = new WWW(url);
        }

        // Yielding the WWW object suspends the coroutine until the download or file read
        // completes.
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            if (null == image)
            {
                Debug.Log("Error:: 图片加载报错  Image Null::  path::" + url);
                if (action != null)
                    action();
            }
            else
            {
                Sprite sprite;

                if (url.Contains(".tds"))
                {
                    byte[] pngBytes = QuickPictureAes.ShotPictureAESDncrypt(url);
                    Texture2D t2d = new Texture2D(138, 77);
                    t2d.LoadImage(pngBytes);
                    // The rect covers the whole texture and the (0.5, 0.5) pivot centres the
                    // sprite.
                    sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f, 0.5f));

                    var file = new FileStream(url, FileMode.Open, FileAccess.Write);
                    file.Dispose();
                    file.Close();
                }
                else
                {
                    Texture2D texture = www.texture;
                    sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                }

                image.sprite = sprite;
                // SetNativeSize resizes the Image's RectTransform to the sprite's pixel size;
                // otherwise the sprite fills the current rect.
                if (isMap)
                {
                    image.SetNativeSize();
                }

                if (action != null)
                    action();
            }
        }
        else
        {
            // The error branch still invokes the action, so a queue chain keeps moving past a
            // failed entry.
            Debug.Log("Error URL::" + url);
            Debug.Log("Error:: www加载图片报错 ::" + www.error);
            if (action != null)
                action();
        }
    }

    private IEnumerator LoadFromSD(string url, Image image, Image image1, System.Action action, bool isMap = false)
    {
        WWW www = null;
        if (File.Exists(url))
        {
            url = url.Replace('\\', '/');
            if (url.Split(':')[0].Equals("file"))
            {
                www = new WWW(url);
            }
            else
            {
                www = new WWW("file:///" + url);
            }
        }
        else
        {
            www = new WWW(url);
        }
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            if (null == image && image1 == null)
            {
                Debug.Log("Error:: 图片加载报错  Image Null::  path::" + url);
                if (action != null)
                    action();
            }
            else
            {
                Texture2D texture = www.texture;
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

                image.sprite = sprite;
                image1.sprite = sprite;
                if (isMap)
                {
                    image.SetNativeSize();
                }
                image1.SetNativeSize();

                if (action != null)
                    action();
            }
        }
        else
        {
            Debug.Log("Error:: www加载图片报错 ::" + www.error);
            if (action != null)
                action();
        }
    }

    /// <summary>
    /// 通过本地路径 获取image中的图片
    /// </summary>
    /// <param name="filePath">图片路径</param>
    /// <returns></returns>
    public void LoadImageIO(string filePath, Image image, bool isMap = false)
    {
        // The image's current main texture size is only the starting size of the new texture; a
        // missing file returns null and leaves the image unchanged.
        Texture2D texture = LoadImageIO(filePath, image.mainTexture.width, image.mainTexture.height);
        if (texture == null)
            return;
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        image.sprite = sprite;
        Debug.Log(texture.width + "   " + texture.height);
        if (isMap)
        {
            image.SetNativeSize();
        }
    }

    /// <summary>
    /// 根据图片路径读取图片
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public Texture2D LoadImageIO(string filePath, int width, int height)
    {
        if (!File.Exists(filePath))
        {
            Debug.Log("文件不存在，请检查文件路径:" + filePath);
            return null;
        }
        // Reads the whole file into memory synchronously on the calling thread.
        FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
        fileStream.Seek(0, SeekOrigin.Begin);
        byte[] bytes = new byte[fileStream.Length];
        fileStream.Read(bytes, 0, (int)fileStream.Length);
        fileStream.Close();
        fileStream.Dispose();
        fileStream = null;
        //创建Texture  
        Texture2D texture = new Texture2D(width, height);
        // LoadImage decodes PNG or JPG bytes and resizes the texture to the decoded size, so width
        // and height act only as initial values.
        texture.LoadImage(bytes);

        return texture;
    }

    /// <summary>
    /// 通过路径 获取RawImage中的图片
    /// </summary>
    /// <param name="url">图片路径</param>
    /// <returns></returns>
    public void LoadRawImageTexture(string url, RawImage rawImage, System.Action<int> callback)
    {
        // An empty url reports 404 at once without starting a coroutine.
        if (string.IsNullOrEmpty(url))
        {
            callback(404);
            return;
        }
        ControllerManager.Instance.StartCoroutine(LoadRawImageTextureCor(url, rawImage, callback));
    }

    /// <summary>
    /// 通过路径 获取图片
    /// </summary>
    /// <param name="url">图片路径</param>
    /// <returns></returns>
    public void LoadTexture(string url, System.Action<int, Texture2D> callback)
    {
        ControllerManager.Instance.StartCoroutine(LoadTextureCor(url, callback));
    }

    /// <summary>
    /// Status codes: 200 after the texture is assigned, 400 when the load succeeded but rawImage is
    /// null, 404 on any WWW error.
    /// </summary>
    private IEnumerator LoadRawImageTextureCor(string url, RawImage rawImage, System.Action<int> callback)
    {
        WWW www = null;

        if (File.Exists(url))
        {
            url = url.Replace('\\', '/');
            if (url.Split(':')[0].Equals("file"))
            {
                www = new WWW(url);
            }
            else
            {
                www = new WWW("file:///" + url);
            }
        }
        else
        {
            www = new WWW(url);
        }

        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            if (null == rawImage)
            {
                if (callback != null)
                {
                    callback(400);
                }
            }
            else
            {
                Texture2D texture = www.texture;
                rawImage.texture = texture;

                if (callback != null)
                {
                    callback(200);
                }
            }
        }
        else
        {
            if (callback != null)
            {
                callback(404);
            }
        }
    }

    public void SaveLoadTexture(string url, string loadUrl, RawImage rawImage, System.Action<int> callback)
    {
        ControllerManager.Instance.StartCoroutine(SaveLoadTextureCor(url, loadUrl, rawImage, callback));
    }

    private IEnumerator SaveLoadTextureCor(string url, string localUrl, RawImage rawImage, System.Action<int> callback)
    {
        bool existLocal = File.Exists(localUrl);
        WWW www = null;

        if (existLocal)
        {
            url = url.Replace('\\', '/');
            if (localUrl.Split(':')[0].Equals("file"))
            {
                www = new WWW(localUrl);
            }
            else
            {
                www = new WWW("file:///" + localUrl);
            }
        }
        else
        {
            www = new WWW(url);
        }

        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            rawImage.texture = texture;

            // After a download, the texture is re-encoded as PNG and written to localUrl, so the
            // next call with the same localUrl reads the cached copy.
            if (!existLocal)
            {
                byte[] bytes = texture.EncodeToPNG();
                File.WriteAllBytes(localUrl, bytes);
            }
            if (callback != null)
            {
                callback(200);
            }
        }
        else
        {
            Debug.LogError(www.error);
            if (callback != null)
            {
                callback(404);
            }
        }
    }

    /// <summary>
    /// Hands the texture to the caller instead of assigning it: 200 with the texture on success,
    /// 404 with null on any WWW error.
    /// </summary>
    private IEnumerator LoadTextureCor(string url, System.Action<int, Texture2D> callback)
    {
        WWW www = null;

        if (File.Exists(url))
        {
            url = url.Replace('\\', '/');
            if (url.Split(':')[0].Equals("file"))
            {
                www = new WWW(url);
            }
            else
            {
                www = new WWW("file:///" + url);
            }
        }
        else
        {
            www = new WWW(url);
        }

        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            if (callback != null)
            {
                callback(200, texture);
            }

        }
        else
        {
            if (callback != null)
            {
                callback(404, null);
            }
        }
    }

    /// <summary>
    /// One queued request: the path or URL, the target Image, and the action that
    /// LoadImage(MonoBehaviour) calls only if this is the last entry.
    /// </summary>
    public class ImageDownlaod
    {
        public string imgUrl;
        public Image image;
        public Action load;
        public ImageDownlaod(string url, Image img, Action load)
        {
            imgUrl = url;
            image = img;
            this.load = load;
        }
    }
}
