/*
 * On Start, renders the camera on this object into an offscreen texture of width by height pixels
 * (2048 by 4096 by default) once the current frame ends. It then reads the pixels back and writes
 * them as a PNG at Constant.CATCHPATH_CAPTURE plus .png.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
namespace Tools
{

    public class ShotScreen : MonoBehaviour
    {
        Camera mainCamera;

        public int height = 4096;
        public int width = 2048;
        void Start()
        {
            mainCamera = GetComponent<Camera>();
            StartCoroutine(CaptureByCamera(mainCamera, new Rect(0, 0, width, height), Constant.CATCHPATH_CAPTURE + ".png"));




        }

        private void OutPutPng()
        {
        }



        IEnumerator CaptureByCamera(Camera mCamera, Rect mRect, string mFileName)
        {
            // Waiting for the end of the frame lets that frame's normal rendering finish before
            // the camera is redirected.
            yield return new WaitForEndOfFrame();
            // 创建一个RenderTexture对象  
            RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 0);
            // 临时设置相关相机的targetTexture为rt, 并手动渲染相关相机  
            mCamera.targetTexture = mRender;

            mCamera.Render();
            // 激活这个rt, 并从中中读取像素。  
            RenderTexture.active = mRender;
            Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
            // ReadPixels copies from the active render texture, so RenderTexture.active must be
            // set first; mRect starts at 0,0 and matches the texture size.
            mTexture.ReadPixels(mRect, 0, 0);
            mTexture.Apply();
            // 重置相关参数，以使用camera继续在屏幕上显示  
            mCamera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(mRender);

            // 最后将这些纹理数据，锁存到一个png图片文件中  
            byte[] bytes = mTexture.EncodeToPNG();
            Destroy(mTexture);
            File.WriteAllBytes(mFileName, bytes);

            Debug.Log("截图成功");
        }
    }
}
