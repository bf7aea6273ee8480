/*
 * Captures part of the screen to PNG and loads saved images back as sprites. Awake publishes the
 * instance through a static field; Start finds the marker rects Imagess and Imagesss, which must
 * exist before getScreenTexture1 runs, since the captured region lies between them.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ScreenShot : MonoBehaviour
{
    public static ScreenShot m_screenShotInstance;
    private GameObject m_screenShot;
    private Transform m_shotImagesPartent;
    public RectTransform m_StoryEditor;
    public Transform m_storyAltas;
    private bool isKeyDown = false;
    void Awake()
    {
        m_screenShotInstance = this;
        m_screenShot = GameObject.Find("ScreenShotBtn");
    }
    private RectTransform m_stortEdiotShotPos;
    private RectTransform m_stortEdiotShotsPos;
    // Use this for initialization 
    void Start()
    {
        m_storyAltas = CommonVariable.Instance.m_StoryPanel_GridPanel;
        m_stortEdiotShotPos = GameObject.Find("Imagess").GetComponent<RectTransform>();
        m_stortEdiotShotsPos = GameObject.Find("Imagesss").GetComponent<RectTransform>();
    }

    IEnumerator getScreenTexture1(string photoName)
    {
        // ReadPixels must run after rendering finishes, so the end of the frame is awaited first.
        yield return new WaitForEndOfFrame();
        Rect rect = m_StoryEditor.rect;
        float rect_width = rect.width;
        float rect_height = rect.height;
        // Region size is the distance between the markers' local positions, truncated to int.
        // Example: x at -300 and 340, y at 180 and -180 give 640×360.
        int width1 = (int)Mathf.Abs(m_stortEdiotShotsPos.localPosition.x - m_stortEdiotShotPos.localPosition.x);
        int height1 = (int)Mathf.Abs(m_stortEdiotShotsPos.localPosition.y - m_stortEdiotShotPos.localPosition.y);
        Texture2D t = new Texture2D(width1, height1, TextureFormat.RGB24, true);
        Debug.Log(m_StoryEditor.localPosition);

        int x = Mathf.Abs((int)m_StoryEditor.localPosition.x);
        int y = Mathf.Abs((int)m_StoryEditor.localPosition.y);
        // The origin is the first marker's world position as absolute values, read as pixels from
        // the screen's bottom-left; pixels land at 0,0 of the texture.
        t.ReadPixels(new Rect(Mathf.Abs(m_stortEdiotShotPos.position.x), Mathf.Abs(m_stortEdiotShotPos.position.y), width1, height1), 0, 0, false);
        t.Apply();
        byte[] byt = t.EncodeToPNG();
        Destroy(t);
        string file = Constant.CATCHPATH_CAPTUREALL  + photoName + ".png";
        Debug.Log("创建的FILE" + file);
        Debug.Log("时间戳" + photoName);
        // The folder is created when missing so WriteAllBytes has a target; an existing file of
        // the same name is overwritten.
        if (!FileUtils.IsFolderExist(Constant.CATCHPATH_CAPTUREALL))
        {
            FileUtils.CreateFolder(Constant.CATCHPATH_CAPTUREALL);
        }
        System.IO.File.WriteAllBytes(file, byt);
        Debug.Log("生成了截图");
    }
    /// <summary>
    /// 通过文件流来读取Byte
    /// 然后把Byte转换成Texture2D
    /// 通过Texture2D生成Sprite
    /// </summary>
    public void LoadPictureByFile(string path, Transform transform)
    {
        // FileMode.Open throws when the file under CATCHPATH_CAPTURE is missing; the whole file is
        // read into memory and the stream closed before decoding.
        FileStream files = new FileStream(Constant.CATCHPATH_CAPTURE + path, FileMode.Open, FileAccess.Read);
        files.Seek(0, SeekOrigin.Begin);
        byte[] bytes = new byte[files.Length];
        files.Read(bytes, 0, (int)files.Length);
        files.Close();
        files.Dispose();
        files = null;
        int width = 640;
        int height = 360;
        Texture2D texture = new Texture2D(width, height);
        // LoadImage resizes the texture to the decoded image, so the 640×360 start size does not
        // limit it; the sprite covers the whole texture with a centred pivot.
        texture.LoadImage(bytes);
        Sprite sd = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        // Objects without an Image keep their look, though the sprite is still created.
        if (transform.GetComponent<Image>() != null)
        {
            transform.GetComponent<Image>().sprite = sd;
        }
    }

    #region UnityWWW加载本地图片  
    /// <summary>  
    /// 通过www类将本地文件加载到游戏展示图片  
    /// </summary>  
    private void LoadByWWW(Sprite spr, string path)
    {
        //传入本地图片路径  
        StartCoroutine(Load(spr, path));
    }
    /// <summary>  
    /// 通过WWW类加载图片到场景  
    /// </summary>  
    private IEnumerator Load(Sprite Sprite, string Pathstr)
    {
        string path = "file:///" + Pathstr;
        WWW www = new WWW(path);
        yield return www;
        //www是Unity提供的一个从服务器下载纹理可以带缓存信息的一个类  
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            Debug.Log("m没进来");
            Texture2D texture2D = www.texture;
            //将图片渲染成Sprite 应用到游戏物体上  
            Sprite sd = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
            Sprite = sd;
            Debug.Log("替换了Sprite" + sd);
        }
    }
    #endregion
    void Update()
    {

    }
}
