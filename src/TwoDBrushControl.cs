/*
 * Supports the 2D brush panel with a shared static brush size kept between 0 and 100, plus
 * coroutines that write images into the brush cache folders. SaveBrushImg copies a texture through
 * a temporary RenderTexture before PNG-encoding it. GetNowScreenTextureForBrushPanelAndCache
 * captures the screen area between the LeftBottom and RightTop markers as a JPG.
 * SaveNowBGForBruseCache copies an existing background file into Constant.BrushCACHE.
 * BrushSliderSet pushes one slider value to an input field, an EraseMask and a preview transform.
 */
using MVCS;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class TwoDBrushControl 
    {
        private ControllerManager controller;
    /// <summary>
    /// Static, so the size persists across instances; SetBrushNum and BrushSliderSet both write it.
    /// </summary>
    public static int brushInitValue=50;
    public static string brushpath = null;
    public static string changedbrushpath=null;

    public TwoDBrushControl()
        {
            controller = Singleton<ControllerManager>.Instance;
        }

        public int SetBrushNum(int value)
        {
            // Adds the step, then clamps. For example, 95 + 10 gives 100 and 3 - 5 gives 0.
            brushInitValue +=  value;

            if (brushInitValue <= 0)
            {
                brushInitValue = 0;
            }
        if (brushInitValue >= 100)
        {
            brushInitValue = 100;
        }
            return brushInitValue;
        }


    public  IEnumerator SaveBrushImg(Texture2D twoDTopRawImage,string filepath)
    {
        Debug.Log("保存");
        if (!FileUtils.IsFolderExist(Constant.BrushChANGECACHE))
        {
            FileUtils.CreateFolder(Constant.BrushChANGECACHE);
        }
        yield return new WaitForEndOfFrame();
        // The file name is appended to Constant.BrushChANGECACHE, and an existing file with that
        // name is overwritten.
        string filePath = Constant.BrushChANGECACHE + filepath;
        File.WriteAllBytes(filePath, DuplicateTexturebyte(twoDTopRawImage));
    }



    private byte[] DuplicateTexturebyte(Texture2D source)
    {
        // Blits into a temporary RenderTexture and reads it back with ReadPixels, so encoding
        // works even when source is not CPU-readable. RenderTexture.active is restored and the
        // temporary released before the bytes are returned.
        RenderTexture renderTex = RenderTexture.GetTemporary(
                    source.width,
                    source.height,
                    0,
                    RenderTextureFormat.Default,
                    RenderTextureReadWrite.Linear);
        Graphics.Blit(source, renderTex);
        RenderTexture previous = RenderTexture.active;
        RenderTexture.active = renderTex;
        Texture2D readableText = new Texture2D(source.width, source.height);
        readableText.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
        readableText.Apply();
        RenderTexture.active = previous;
        RenderTexture.ReleaseTemporary(renderTex);
        byte[] bytes = readableText.EncodeToPNG();
        return bytes;
    }
    public void SetRawImageSize(RectTransform RawImagetransform,RectTransform Screentransform)
    {
        Debug.Log("  "+Screentransform.sizeDelta+"   "+ Screentransform.rect.size);
        RectTransform leftBottom = Screentransform.Find("LeftBottom").GetComponent<RectTransform>();
        RectTransform rightTop = Screentransform.Find("RightTop").GetComponent<RectTransform>();
        Debug.Log("  "+ leftBottom.sizeDelta+"  "+leftBottom.rect.size);
        Debug.Log(" "+rightTop.sizeDelta+" "+rightTop.rect.size);

    }

    public IEnumerator GetNowScreenTextureForBrushPanelAndCache(Transform cameraParent,string fileName,Action<Texture2D> callback)
    {


        // fileName must be non-null because Equals is called on it. An empty name sends null to
        // the callback and writes nothing.
        if (fileName.Equals(string.Empty) )
        {
            Debug.Log("空");
            callback.Invoke(null);
            yield return new WaitForEndOfFrame();

        }
        else
        {
            Transform LeftBottomTrans = cameraParent.Find("LeftBottom");
            Transform rightTopTrans = cameraParent.Find("RightTop");
            // Width and height use the same truncating cast as the background capture. The full
            // texture goes to the callback after the JPG is written.
            int width = (int)Mathf.Abs(rightTopTrans.position.x - LeftBottomTrans.position.x);
            int height = (int)Mathf.Abs(rightTopTrans.position.y - LeftBottomTrans.position.y);

            yield return new WaitForEndOfFrame();
            Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, true);

            texture.ReadPixels(new Rect(LeftBottomTrans.position.x, LeftBottomTrans.position.y, width, height), 0, 0, false);
            texture.Apply();
            byte[] bytes = texture.EncodeToJPG();
            string filePath = Constant.BrushChANGECACHE+ fileName;
            if (!FileUtils.IsFolderExist(Constant.BrushChANGECACHE))
            {
                FileUtils.CreateFolder(Constant.BrushChANGECACHE);
            }
            File.WriteAllBytes(filePath, bytes);
            Debug.Log("不为空" + callback);
            if (callback != null)
            {
                callback.Invoke(texture);
            }
        }
      
    }
    public IEnumerator SaveNowBGForBruseCache(string bgfileName,string brushname)
    {
        Debug.Log("存储开始");
        // If either name is empty, the coroutine only logs and waits a frame. bgfileName is a full
        // source path, while brushname is appended to Constant.BrushCACHE.
        if (bgfileName.Equals(string.Empty) || brushname.Equals(string.Empty))
        {
            Debug.Log("空");

            yield return new WaitForEndOfFrame();

        }
        else
        {   

            if (!FileUtils.IsFolderExist(Constant.BrushCACHE))
            {
                Debug.Log("创建文件夹");
                FileUtils.CreateFolder(Constant.BrushCACHE);
            }
            string cacheFilePath = Constant.BrushCACHE + brushname;

            Debug.Log("存储开始"+bgfileName);
            // The copy only runs when the source exists; it replaces a brush file of the same name
            // (a second background set within the same second).
            if (File.Exists(bgfileName))
            {
                Debug.Log("拷贝");
                File.Copy(bgfileName, cacheFilePath, true);
            }
          

        }
    }


    //滑块变化方法
    public void BrushSliderSet(float  value,InputField brushInputField ,EraseMask eraseMask ,Transform t)
    {
        brushInputField.text =  ((int )value).ToString();
        // Integer division: a value of 50 gives a mask brush of 10, and 54 also gives 10.
        eraseMask.brushSize = (int)value / 5;
        brushInitValue = (int)value;
        // The preview scale is the value times 0.028, so 50 gives 1.4 on x and y, with z set to 0.
        t.GetComponent<RectTransform>().localScale = new Vector3(value * 0.028f, value * 0.028f, 0);
    }



}
