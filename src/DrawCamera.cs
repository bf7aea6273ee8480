/*
 * Captures images from the screen or from a camera, encodes them as PNG and writes them to disk.
 * SavePicture is the main path: it clears textParent, puts the background and optional graffiti
 * textures on the two RawImages, copies each given text object under textParent, passes
 * pictureEdit and the camera to GameObjectExpansion.Show, then starts CaptureAlphaCamera. That
 * coroutine renders mCamera into a texture sized to rectTrans and saves it under
 * Constant.CATCHPATH_CAPTURE. It then hands both objects to GameObjectExpansion.Hide and passes
 * the written path to the callback. Each capture coroutine waits for the end of the frame before
 * reading pixels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System;

public class DrawCamera : MonoBehaviour
{
    public RectTransform rectTrans;

    public Camera mCamera;
    public Image sign;

    public GameObject pictureEdit;

    public RawImage rawImagBG;
    public RawImage rawImageGraffic;

    public Transform textParent;

    public void SavePicture(Texture2D bgTexture2D, Texture2D graffitiTexture2D, List<GameObject> textList, string fileName, Vector3 pos, Vector3 scale, Action<string> callback)
    {
        // Destroy is deferred to the end of the frame, so childCount stays constant and this
        // forward loop reaches every old child.
        for (int i = 0; i < textParent.childCount; i++)
        {
            GameObject child = textParent.GetChild(i).gameObject;
            Destroy(child);
        }

        rawImagBG.texture = bgTexture2D;

        // When graffitiTexture2D is null, rawImageGraffic keeps whatever texture it already had.
        if (graffitiTexture2D != null)
        {
            rawImageGraffic.texture = graffitiTexture2D;
        }

        foreach (GameObject oldObj in textList)
        {
            GameObject newObj = GameObject.Instantiate(oldObj);

            // Each copy goes on the layer named Capture; whether mCamera draws it depends on that
            // camera's culling mask.
            newObj.layer = LayerMask.NameToLayer("Capture");
            // Passing false keeps the copy's local values rather than its world position, and the
            // original's localPosition is then copied so the copy sits at the same spot relative
            // to textParent.
            newObj.transform.SetParent(textParent,false);
            newObj.transform.localPosition = oldObj.transform.localPosition;
        }

        GameObjectExpansion.Show(pictureEdit);
        GameObjectExpansion.Show(mCamera.gameObject);
        // The capture completes in a later frame, so callers receive the saved path only through
        // callback.
        CapAlphaCam(fileName, callback);
    }

    #region 截图
    public void CapFull()
    {
        CaptureFullScreen();
    }
    public void CapArea()//类型2，区域全屏截图,将保存到Asset目录下
    {
        //从坐标0，0开始，截图300长，200高的矩形范围内图像     
        Rect rect = new Rect(0, 0, 300, 200);
        // Converts the top-left-based rect to the bottom-left origin that ReadPixels uses; on a
        // 1080-pixel-high screen y becomes 1080 - 0 - 200 = 880, which selects the top-left
        // 300x200 area.
        rect = RectTransformation(rect);
        StartCoroutine(CaptureAreaScreenshot(rect));
    }
    public void CapCam()//类型3，摄像机截图,将保存到Asset目录下
    {
        //从坐标0，0开始，截图300长，200高的矩形范围内图像     
        Rect rect = new Rect(0, 0, 300, 200);
        // This rect is not converted, so it reads the bottom-left 300x200 of the camera's
        // full-screen render.
        StartCoroutine(CaptureCamera(mCamera, rect));
    }

    public void CapAlphaCam(string fileName, Action<string> callback)
    {
        // The rect spans the full rectTrans size, matching the RenderTexture that
        // CaptureAlphaCamera allocates.
        Rect rect = new Rect(0, 0, rectTrans.rect.width, rectTrans.rect.height);
        StartCoroutine(CaptureAlphaCamera(mCamera, rect, fileName, callback));
    }
    #endregion

    public void ShowSign()
    {
        StartCoroutine(Pic_Download());
    }

    /// <summary>
    /// Loads Screenshot.png from Application.dataPath through a file URI and shows it on sign as a
    /// sprite with a bottom-left pivot.
    /// </summary>
    IEnumerator Pic_Download()
    {
        // Start a download of the given URL  
        WWW www = new WWW(new Uri(Application.dataPath + "/Screenshot.png").AbsoluteUri);

        // Wait until the download is done  
        yield return www;

        Texture2D tex2d = new Texture2D(UnityEngine.Screen.width, UnityEngine.Screen.height);

        // assign the downloaded image to sprite  
        www.LoadImageIntoTexture(tex2d);

        Sprite spr = Sprite.Create(tex2d, new Rect(0, 0, Screen.width, Screen.height), Vector2.zero);
        sign.sprite = spr;
    }

    private void CaptureFullScreen()
    {
    }
    IEnumerator CaptureAreaScreenshot(Rect rect)
    {
        // Waiting for the end of the frame lets rendering finish, so ReadPixels reads the
        // completed frame.
        yield return new WaitForEndOfFrame();

        //create a texture to pass to encoding  
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);

        //put buffer into texture  
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        // The file name ends with the current minute, a value from 0 to 59.
        string filename = Application.dataPath + "/ScreenshotArea" + System.DateTime.Now.Minute.ToString() + ".png";

        //write to file  
        System.IO.File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张图片: {0}", filename));
    }
    IEnumerator CaptureCamera(Camera camera, Rect rect)
    {
        yield return new WaitForEndOfFrame();

        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 0);
        camera.targetTexture = rt;
        // Rendering into rt and then making it active is what makes ReadPixels read the camera
        // image instead of the screen.
        camera.Render();

        RenderTexture.active = rt;

        //create a texture to pass to encoding  
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);

        //put buffer into texture  
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        // Clearing targetTexture and active sends the camera back to the screen before rt is
        // destroyed.
        camera.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(rt);

        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        string filename = Application.dataPath + "/ScreenshotCam" + System.DateTime.Now.Minute.ToString() + ".png";

        //write to file  
        System.IO.File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张照片: {0}", filename));

        System.GC.Collect();
    }
    private Rect RectTransformation(Rect r)
    {
        // Flips y from a top-left to a bottom-left origin. The check keeps x within
        // 0..Screen.width and the rect's top edge within 0..Screen.height, and returns a zero-size
        // rect otherwise.
        r.y = Screen.height - r.y - r.height;
        if (r.x > Screen.width || r.x < 0 || r.y + r.height > Screen.height || r.y + r.height < 0)
        {
            Debug.LogError("the capscreen area is out of screen!");
            return new Rect(0, 0, 0, 0);
        }
        else
        {
            return r;
        }
    }
    IEnumerator CaptureAlphaCamera(Camera camera, Rect rect, string fileName, Action<string> callback)
    {
        yield return new WaitForEndOfFrame();

        //创建一个RenderTexture对象
        RenderTexture rt = new RenderTexture((int)rectTrans.rect.width, (int)rectTrans.rect.height, 0);
        //临时设置相关相机的targetTexture为rt, 并手动渲染相关相机
        camera.targetTexture = rt;
        camera.Render();
        //前面的代码已经让rt这个RenderTexture对象有内容了

        //激活这个rt, 并从中中读取像素。
        RenderTexture.active = rt;

        // ARGB32 keeps the alpha channel, unlike the RGB24 captures above, so transparent pixels
        // in the render stay transparent in the PNG.
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, false);
        screenShot.ReadPixels(rect, 0, 0);//注：这个时候，它是从RenderTexture.active中读取像素
        screenShot.Apply();

        //重置相关参数，以使GPU能重新使用这块显存
        camera.targetTexture = null;
        RenderTexture.active = null;


        //如果不需要的话可以销毁
        GameObject.Destroy(rt);

        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        // The path is a plain concatenation of the prefix and fileName, with no separator added.
        string filename = Constant.CATCHPATH_CAPTURE + fileName;

        //写数据到本地图片
        System.IO.File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张照片: {0}", filename));

        System.GC.Collect();

        GameObjectExpansion.Hide(mCamera.gameObject);
        GameObjectExpansion.Hide(pictureEdit);

        // callback may be null; when present it receives the full path only after the file is
        // written and both objects are hidden.
        if (callback != null)
        {
            callback(filename);
        }
    }
}
