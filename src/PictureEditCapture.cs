/*
 * Renders a background image, a graffiti image and copies of text objects into three separate PNG
 * files with one camera. Capture shows the panel and clones the given text objects under the text
 * wrapper. It then chains three CaptureAlphaCamera coroutines, and each step hides the previous
 * layer and shows the next, so each file holds one layer. One shared timestamp names all three
 * files. After the last write, Close hides everything and destroys the clones, then the callback
 * gets the three paths.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.IO;

public class PictureEditCapture : MonoBehaviour
{

    [SerializeField]
    RectTransform rectTransParent;
    [SerializeField]
    RectTransform rectTransTextWrapper;
    [SerializeField]
    RawImage rawImageBG;
    [SerializeField]
    RawImage rawImageGraffiti;
    [SerializeField]
    Camera captureCamera;

    /// <summary>
    /// Holds the clones made by Capture; Close destroys them and empties the list, so it only ever
    /// holds the current capture's clones.
    /// </summary>
    List<GameObject> cloneTextObjList = new List<GameObject>();

    void Start()
    {

        // Hides every layer at startup, so Capture begins with only the layers it shows itself.
        Close();
    }

    public void Capture(Texture2D bgTexture, Texture2D graffitiTexture, List<GameObject> textObjList, Action<string,string,string> callback)
    {

        rectTransParent.gameObject.Show();
        rawImageBG.texture = bgTexture;
        rawImageGraffiti.texture = graffitiTexture;

        textObjList.ForEach(textObj =>
        {

            var cloneTextObj = Instantiate(textObj);
            cloneTextObjList.Add(cloneTextObj);
            cloneTextObj.layer = LayerMask.NameToLayer("Capture");
            cloneTextObj.transform.SetParent(rectTransTextWrapper, false);
            // SetParent with false keeps local values, and the original's local position is copied
            // so the clone sits at the same offset inside the wrapper.
            cloneTextObj.transform.localPosition = textObj.transform.localPosition;
        });

        var folder = Constant.CATCHPATH_CAPTURE;
        Directory.CreateDirectory(folder);
        var time = TimeStamp.GetTimeStame();
        var bgName = "bg_" + time + ".png";
        var graffitiName = "gra_" + time + ".png";
        var textName = "lab_" + time + ".png";
        captureCamera.gameObject.Show();

        // Only the background is shown for the first pass; graffiti and text stay hidden from the
        // earlier Close.
        rawImageBG.gameObject.Show();
        StartCoroutine(CaptureAlphaCamera(captureCamera, rectTransParent.rect, folder + bgName, (bgPath) =>
        {

            Debug.Log("save picture ========= > bg:" + bgPath);

            rawImageBG.gameObject.Hide();
            rawImageGraffiti.gameObject.Show();
            StartCoroutine(CaptureAlphaCamera(captureCamera, rectTransParent.rect, folder + graffitiName, (graffitiPath) =>
            {

                Debug.Log("save picture ========= > graffiti:" + graffitiPath);
                rawImageGraffiti.gameObject.Hide();
                rectTransTextWrapper.gameObject.Show();
                StartCoroutine(CaptureAlphaCamera(captureCamera, rectTransParent.rect, folder + textName, (textPath) =>
                {

                    Debug.Log("save picture ========= > text:" + textPath);
                    // Close runs before the callback, so the clones are already destroyed when the
                    // caller gets the paths.
                    Close();
                    if (callback != null)
                        callback(bgPath, graffitiPath, textPath);
                }));
            }));
        }));


    }

    void Close()
    {

        rectTransParent.gameObject.Hide();
        captureCamera.gameObject.Hide();
        rawImageGraffiti.gameObject.Hide();
        rawImageBG.gameObject.Hide();
        rectTransTextWrapper.gameObject.Hide();
        cloneTextObjList.ForEach(cloneTextObj => Destroy(cloneTextObj));
        cloneTextObjList.Clear();
    }

    System.Collections.IEnumerator CaptureAlphaCamera( Camera camera,Rect rect,  string fileName, Action<string> callback)
    {

        yield return new WaitForEndOfFrame();

        //实例化一个RendorTexture :参数1为RendorTexture的宽，参数2为高，参数3为深度
        RenderTexture rt = new RenderTexture((int)rectTransParent.rect.width, (int)rectTransParent.rect.height, 0);
        //调用camera的Render()方法传入 因为camera对应的显示窗体为整个场景  显示到RendorTexture中
        camera.targetTexture = rt;

        camera.Render();

        //激活渲染贴图，使其能够读取数据到Texture2D
        RenderTexture.active = rt;

        // The texture size comes from the rect argument while the render texture uses
        // rectTransParent's size; Capture passes rectTransParent.rect, so they match.
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.ARGB32, false);
        //读取RendorTexture数据
        screenShot.ReadPixels(rect, 0, 0);
        //保存上面的设置
        screenShot.Apply();
        // Camera target and active render texture are cleared before rt is destroyed, so neither
        // still points at it.
        camera.targetTexture = null;
        RenderTexture.active = null;
        //销毁RenderTexture对象
        Destroy(rt);
        //将图片信息编码为字节信息
        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);


        File.WriteAllBytes(fileName, bytes);

        System.GC.Collect();

        yield return new WaitForEndOfFrame();

        // The callback runs only after a second end-of-frame wait.
        if (callback != null)
            callback(fileName);
    }
}
