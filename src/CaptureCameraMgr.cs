/*
 * Renders a single object to an image. It moves the object onto the "Capture" layer and to a
 * staging point, draws it with a dedicated child camera into an off-screen texture, and then
 * restores the object. capture checks the object and starts the capturing coroutine, which calls
 * getTexture at the end of the frame and hands JPG bytes to the callback. saveTexture can write a
 * texture to disk as a JPG. Start must have run first, since it looks up the child camera.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using System;

public class CaptureCameraMgr : MonoSingleton<CaptureCameraMgr>
{
    private const string layerName = "Capture";

    private Camera captureCamera;

    [SerializeField]
    private int textureWidth;
    [SerializeField]
    private int textureHeight;

    [SerializeField]
    private Transform captureTrans;

    [SerializeField]
    private Transform captureBGTrans;

    private void Start()
    {
        // Expects a child named "Camera" with a Camera component; calling capture before Start has
        // run leaves captureCamera null.
        captureCamera = transform.Find("Camera").GetComponent<Camera>();
    }

    /// <summary>
    /// 截图
    /// </summary>
    /// <param name="itemObj">要截图的物体</param>
    /// <param name="picName">截图的文件名</param>
    /// <param name="callback"></param>
    public void capture(GameObject itemObj, string picName, Action<byte[]> callback)
    {
        // A null object only logs an error, and the callback is not invoked in that case.
        if (null == itemObj)
        {
            Debug.LogError("CaptureCameraMgr:Selected Item is null...");
            return;
        }
        StartCoroutine(capturing(itemObj, picName, callback));
    }

    private IEnumerator capturing(GameObject itemObj, string picName, Action<byte[]> callback)
    {
        captureCamera.gameObject.SetActive(true);
        //临时将目标物体设置到摄像机的图层中
        int orginLayer = itemObj.layer;
        int layer = LayerMask.NameToLayer(layerName);
        Transform[] trans = itemObj.GetComponentsInChildren<Transform>();
        // Every active transform in the hierarchy, the root included, moves to the capture layer;
        // inactive children are not returned by this call and keep their layer.
        foreach (Transform it in trans)
        {
            it.gameObject.layer = layer;
        }
        itemObj.layer = layer;

        //保存原始位置信息
        Vector3 position = itemObj.transform.position;
        Quaternion rotate = itemObj.transform.rotation;
        Vector3 scale = itemObj.transform.localScale;

        string tag = itemObj.tag;
        // Only the "Charactor" and "uiselect" tags are moved to a staging transform, and any other
        // tag is captured where it stands; rotation is not changed here but is still restored
        // afterwards.
        if (tag == "Charactor")
        {
            itemObj.transform.position = captureTrans.position;
            itemObj.transform.localScale = captureTrans.localScale;
        }
        else if (tag == "uiselect")
        {
            itemObj.transform.position = captureBGTrans.position;
            itemObj.transform.localScale = captureBGTrans.localScale;
        }

        // The render is deferred to the end of the current frame, after the layer and position
        // changes above.
        yield return new WaitForEndOfFrame();
        //最后创建一张贴图
        Texture2D texture = getTexture();

        //然后保存完成后将物体设置到之前的位置信息
        //完成之前将所有层层还原
        itemObj.layer = orginLayer;
        // Children are queried again so that every one is set to the root's original layer,
        // including children that had a different layer before.
        trans = itemObj.GetComponentsInChildren<Transform>();
        foreach (Transform it in trans)
        {
            it.gameObject.layer = orginLayer;
        }

        itemObj.transform.position = position;
        itemObj.transform.rotation = rotate;
        itemObj.transform.localScale = scale;

        //截完之后关闭摄像机
        captureCamera.gameObject.SetActive(false);

        // The callback receives JPG-encoded bytes; without a callback the texture is built and
        // then dropped.
        if (callback != null)
        {
            callback(texture.EncodeToJPG());
        }
    }

    /// <summary>
    /// 获取摄像机纹理，即为在摄像机显示范围内的贴图
    /// </summary>
    /// <returns></returns>
    private Texture2D getTexture()
    {
        int w = textureWidth;
        int h = textureHeight;
        //在显存中创建一张纹理，为摄像机拍屏使用(之后mipMap需要转为false
        RenderTexture renderTexture = new RenderTexture(w, h, 0);
        renderTexture.depth = 24;
        renderTexture.antiAliasing = 8;
        captureCamera.targetTexture = renderTexture;
        // RenderDontRestore draws the camera immediately into its target texture.
        captureCamera.RenderDontRestore();
        // ReadPixels copies from the active render texture, so it must be active before the read.
        RenderTexture.active = renderTexture;
        //创建一张RGB24位的贴图，后缓冲avtive为ARGB32位贴图，因此之后需要进行像素转换
        Texture2D cameraTexture = new Texture2D(w, h, TextureFormat.RGB24, false, true);
        Rect rect = new Rect(0, 0, w, h);
        cameraTexture.ReadPixels(rect, 0, 0);
        cameraTexture.filterMode = FilterMode.Point;
        cameraTexture.Apply();
        // The camera target and the active texture are cleared before the render texture is
        // destroyed, so nothing still points at it.
        captureCamera.targetTexture = null;
        RenderTexture.active = null;
        UnityEngine.Object.Destroy(renderTexture);
        return cameraTexture;
    }

    /// <summary>
    /// 保存贴图为jpg
    /// </summary>
    /// <param name="texture">要保存的贴图</param>
    /// <param name="name">名字</param>
    /// <returns>储存路径</returns>
    private string saveTexture(Texture2D texture, string name)
    {
        byte[] bytes = texture.EncodeToJPG();

        // dir is joined directly to the name, so the path constant needs a trailing separator; an
        // existing file with the same name is replaced.
        string dir = Constant.CATCHPATH_EDITOR_PIC;
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        string filePath = dir + name + ".jpg";
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        File.WriteAllBytes(filePath, bytes);

        return filePath;
    }
}
