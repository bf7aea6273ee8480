/*
 * Shows a picture item built from three stacked RawImages (background, graffiti and text) and
 * moves its data to and from JSON. The child images and the outline are found lazily and cached on
 * first use. LoadPicture and LoadData fill the images from paths. LoadDataWithNetwork also copies
 * each image into the capture cache and, on success, replaces that path in the held PictureData
 * with the cached one. GetItemJson and ParseItemJson work as a pair: both must get the same
 * containPath value, and ParseItemJson applies size, position and scale to this item while
 * returning the data to its caller.
 */
using LitJson;
using MVCS;
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;   
using Debug = UnityEngine.Debug;

public class PictureObjItem : ItemStatesControl
{
    /// <summary>
    /// LoadPicture's callback sets this to the name it was given, whatever the load status.
    /// </summary>
    public string fileName;
    private RectTransform _rectTransform;
    private RawImage _rawImageBG;
    private RawImage _rawImageGraffiti;
    private RawImage _rawImageText;
    private PictureData _pictureData;
    private GameObject _outlineObj;


    /// <summary>
    /// Each lazy getter looks its component up on first use and caches it; the graffiti and text
    /// images come from children named ImgGraffiti and ImgText.
    /// </summary>
    private RectTransform rectTransform
    {
        get
        {
            if (null == _rectTransform)
            {
                _rectTransform = this.transform as RectTransform;
            }
            return _rectTransform;
        }
    }

    private RawImage rawImageBG
    {
        get
        {
            if (null == _rawImageBG)
            {
                _rawImageBG = this.transform.GetComponent<RawImage>();
            }
            return _rawImageBG;
        }
    }

    private RawImage rawImageGraffiti
    {
        get
        {
            if (null == _rawImageGraffiti)
            {
                _rawImageGraffiti = transform.Find("ImgGraffiti").GetComponent<RawImage>();
            }
            return _rawImageGraffiti;
        }
    }

    private RawImage rawImageText
    {
        get
        {
            if (null == _rawImageText)
            {
                _rawImageText = transform.Find("ImgText").GetComponent<RawImage>();
            }
            return _rawImageText; ;
        }
    }

    public PictureData pictureData
    {
        get { return _pictureData; }
        set { _pictureData = value; }
    }

    private GameObject outlineObj
    {
        get
        {
            if (_outlineObj == null)
            {
                _outlineObj = this.transform.Find("OutlineWrapper").gameObject;
            }
            return _outlineObj;
        }
    }

    /// <summary>
    /// Clears the data and all three textures so the item can be reused.
    /// </summary>
    public void ResetItemData()
    {
        pictureData = null;
        rawImageBG.texture = null;
        rawImageGraffiti.texture = null;
        rawImageText.texture = null;
    }

    public void LoadPicture(string fileName,bool autoSetSize=true)
    {
        ControllerManager.Instance.imageLoader.LoadRawImageTexture(fileName, rawImageBG,(status)=> { 
            this.fileName = fileName;
            // Only a 200 status resizes the image: height is fixed at 5 and width keeps the
            // texture's ratio, so 1920x1080 gives about 8.89 by 5.
            if (status == 200 && autoSetSize)
            {
                Vector2 nativeTextureSize = new Vector2(rawImageBG.texture.width, rawImageBG.texture.height);
                float height = 5f;
                float width = nativeTextureSize.x / nativeTextureSize.y * height;
                rawImageBG.rectTransform.sizeDelta = new Vector2(width, height);
            }
        });
    }

    /// <summary>
    /// 三个图片都先保存到本地
    /// </summary>
    /// <param name="pictureData"></param>
    public void LoadDataWithNetwork(PictureData pictureData)
    {
        // The object is held by reference, so the path changes below also change the caller's
        // PictureData.
        this._pictureData = pictureData;
        // Each cache file name is the MD5 of the remote path, so the same source path always maps
        // to the same file under CATCHPATH_CAPTURE.
        string bgPathMd5 = StringUtils.EncryptionByMD5(pictureData.BgPath);
        string graffitiPathMd5 = StringUtils.EncryptionByMD5(pictureData.GraffitiPath);
        string textPathMd5 = StringUtils.EncryptionByMD5(pictureData.TextPath);

        string bgPath = Constant.CATCHPATH_CAPTURE + bgPathMd5;
        string graffitiPath = Constant.CATCHPATH_CAPTURE + graffitiPathMd5;
        string textPath = Constant.CATCHPATH_CAPTURE + textPathMd5;

        RecursionImageLoader imageLoader = ControllerManager.Instance.imageLoader;
        // The three loads are independent, and their callbacks may come back in any order; a
        // failed load keeps its remote path.
        imageLoader.SaveLoadTexture(pictureData.BgPath, bgPath, rawImageBG, (bgStatus) => {
            if (bgStatus == 200)
            {
                // After this change GetItemJson writes the cached path instead of the remote one.
                this._pictureData.BgPath = bgPath;
            }
        
        });

        imageLoader.SaveLoadTexture(pictureData.GraffitiPath, graffitiPath, rawImageGraffiti, (graffitiPathStatus) => {
            if (graffitiPathStatus == 200)
            {
                this._pictureData.GraffitiPath = graffitiPath;
            }
        
        });

        imageLoader.SaveLoadTexture(pictureData.TextPath, textPath, rawImageText, (textStatus) => {
            if (textStatus == 200)
            {
                this._pictureData.TextPath = textPath;
            }
        });
    }

    /// <summary>
    /// 針對 1. 本地的文件載入  2. 一些來自網絡的缓存   是不用放到新的文件夹的
    /// </summary>
    /// <param name="pictureData"></param>
    public void LoadData(PictureData pictureData,bool autoSetSize = true)
    {
        this._pictureData = pictureData;
        RecursionImageLoader imageLoader = ControllerManager.Instance.imageLoader;

        // Only the background callback resizes; the other two callbacks do nothing with their
        // status.
        imageLoader.LoadRawImageTexture(pictureData.BgPath, rawImageBG, (bgStatus) =>
        {
            if (bgStatus == 200 && autoSetSize)
            {
                Vector2 nativeTextureSize = new Vector2(rawImageBG.texture.width, rawImageBG.texture.height);
                float height = 5f;
                float width = nativeTextureSize.x / nativeTextureSize.y * height;
                rawImageBG.rectTransform.sizeDelta = new Vector2(width, height);
            }

        });
        imageLoader.LoadRawImageTexture(pictureData.GraffitiPath,rawImageGraffiti,(graffitiPathStaus)=> { if (graffitiPathStaus == 200) { } });
        imageLoader.LoadRawImageTexture(pictureData.TextPath,rawImageText, (textStatus) => { if (textStatus == 200) { } } );
    }


    /// <summary>
    /// 获取内容的json格式
    /// </summary>
    /// <returns>The item json.</returns>
    public string GetItemJson(bool containPath= true)
    {
        string jsonData = string.Empty;
        try
        {
            // A null pictureData writes empty strings for every text field, but the layout values
            // are still written.
            bool pictureDataNotNull = (this.pictureData != null);
            JsonData jsonItemData = new JsonData();
            if (containPath)
            {
                jsonItemData["bgPath"] = pictureDataNotNull ? pictureData.BgPath : string.Empty;
                jsonItemData["graPath"] = pictureDataNotNull ? pictureData.GraffitiPath : string.Empty;
                jsonItemData["textPath"] = pictureDataNotNull ? pictureData.TextPath : string.Empty;
            }
            jsonItemData["textData"] = pictureDataNotNull ? pictureData.TextData: string.Empty;
            jsonItemData["width"] = rectTransform.rect.width;
            jsonItemData["height"] = rectTransform.rect.height;
            // ParseItemJson writes posX and posY back as anchoredPosition.
            jsonItemData["posX"] = rectTransform.anchoredPosition.x;
            jsonItemData["posY"] = rectTransform.anchoredPosition.y;
            jsonItemData["scale"] = ToolUtils.Vec2Str(rectTransform.localScale);
            jsonData = jsonItemData.ToJson();
        }
        catch(Exception ex)
        {
            Debug.LogError("PictureObjItem build json error.."+ex);
        }
        // Returns an empty string if building the JSON fails.
        return jsonData;
    }


    /// <summary>
    /// 解析json，返回一个PictureData
    /// </summary>
    /// <returns>The picture data.</returns>
    public PictureData ParseItemJson(string json,bool containPath = true)
    {
        try {
            JsonData data = JsonMapper.ToObject(json);
            string bgPath = string.Empty; string graffitiPath = string.Empty; string textPath = string.Empty;
            // With containPath false, the three paths stay empty in the returned data.
            if (containPath)
            {
                bgPath = data["bgPath"].ToString();
                graffitiPath = data["graPath"].ToString();
                textPath = data["textPath"].ToString();
            }           
            // textData is the labels' JSON, written as a string: it is read back as that string.
            string textData = data["textData"].ToString();
            float width = float.Parse(data["width"].ToString());
            float height = float.Parse(data["height"].ToString());
            float posX = float.Parse(data["posX"].ToString());
            float posY = float.Parse(data["posY"].ToString());
            Vector3 scale =Vector3.one;
            // scale is optional and defaults to Vector3.one, so JSON without it still loads.
            if (StringUtils.CheckContains(data, "scale"))
            {
                 scale = ToolUtils.Str2Vec(data["scale"].ToString());
            }
            PictureData pdTemp = new PictureData(bgPath, graffitiPath, textPath, textData);
            // The rect changes only after every field has parsed, so a parse failure leaves the
            // item's layout as it was and returns null.
            rectTransform.sizeDelta = new Vector2(width,height);
            rectTransform.anchoredPosition = new Vector2(posX, posY);
            rectTransform.localScale = scale;
            return pdTemp;
        }
        catch (Exception e)
        {
            Debug.LogError("PictureObjItem parse json error.."+e);
        }
        return null;
    }

    public void SetOutlineVisible(bool isVisble)
    {   
        outlineObj.SetActive(isVisble);
    }

}


/// <summary>
/// Holds the three image paths and the text data of one picture; PictureObjItem.LoadDataWithNetwork
/// may replace the paths with cache paths.
/// </summary>
public class PictureData
{
    private string bgPath;
    private string graffitiPath;
    private string textPath;
    private string textData;

    public PictureData(string bgPath, string graffitiPath, string textPath,string textData)
    {
        this.bgPath = bgPath;
        this.graffitiPath = graffitiPath;
        this.textPath = textPath;
        this.textData = textData;

    }

    public string BgPath
    {
        get { return bgPath; }
        set { bgPath = value; }
    }

    public string GraffitiPath
    {
        get { return graffitiPath; }
        set { graffitiPath = value; }
    }

    public string TextPath
    {
        get { return textPath; }
        set { textPath = value; }
    }


    public string TextData
    {
        get { return textData; }
        set { textData = value; }
    }
}
