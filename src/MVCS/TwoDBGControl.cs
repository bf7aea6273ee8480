/*
 * Backs the 2D background setting panel. The static nowSprite and spritePath hold the chosen
 * sprite and its file name, shared with BGObject. ShotScreenBG captures the screen rectangle
 * between the LeftBottom and RightTop markers as a JPG under Constant.CATCHPATH_CAPTURE. It also
 * writes the passed sprite's texture as a PNG of the same name under Constant.BGPANELCACHE, then
 * gives the captured sprite to the callback and confirms the panel. IsBGInObjectPool inspects the
 * ObjectPool scene object to decide whether the panel image is kept or cleared. SetImageSize zooms
 * a UI image with the mouse wheel, clamping the scale between 0.1 and 3.
 */
using cakeslice;
using DG.Tweening;
using MVCS;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS
{
    /// <summary>
    /// 2D背景界面控制类
    /// </summary>
    public class TwoDBGControl 
    {
        private ControllerManager controller;
        //图片步进值
        private const int stepValue = 1;
        /// <summary>
        /// Written by SetNowBG and by BGObject.LoadPicture(string). SaveBgPanelCache encodes its
        /// texture, so it must be non-null before that call.
        /// </summary>
        public static Sprite nowSprite;
        public static string spritePath;
        public static Sprite spritesss;
        public static string spritepathsss;

        /// <summary>
        /// Holds the scale reached after each wheel step; the clamp test reads it.
        /// </summary>
        private Vector3 nowVector3 = Vector3.one;
        public TwoDBGControl()
        {
            controller = Singleton<ControllerManager>.Instance;
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        public void OnClickSure()
        {
            controller.view.twoDBackGroundSetPanel.OnClickSure();
        }

        /// <summary>
        /// 取消
        /// </summary>
        public void OnClickCancel()
        {
        }

        /// <summary>
        /// 背景图片
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="shotPath"></param>
        public void SetNowBG(Sprite sprite,string shotPath)
        {
            // A null sprite clears both statics together, so the path and the sprite stay paired.
            if (sprite != null)
            {
                nowSprite = sprite;
                spritePath = shotPath;
                Debug.Log(nowSprite.name);
            }
            else
            {
                nowSprite = null;
                spritePath = null;
            }

        }

        private Sprite SetBgImg()
        {
            if (nowSprite != null)
            {
                return nowSprite;
            }
            return null;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void OnClickRefresh(Image img_Background)
        {
            // Restores scale 1, an anchored y of 2.5 and a centred pivot, which undoes the pivot
            // and position shifts made by the wheel zoom.
            img_Background.GetComponent<RectTransform>().localScale = Vector3.one;
            img_Background.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 2.5f, 0f);
            img_Background.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
        }

        /// <summary>
        /// 响应背景图片大小调整
        /// </summary>
        /// <param name="pictureDrag"></param>
        /// <param name="img_Background"></param>
        /// <param name="slider_Size"></param>
        /// <param name="offset"></param>
        private void OnSizeChange(PictureDrag2Size pictureDrag, Image img_Background, Slider slider_Size, float offset)
        {
            // With no sprite on the image, the slider is left alone. Otherwise the slider value
            // becomes the current size plus offset, for example 1.2 + 0.1 = 1.3, and the Slider's
            // own range clamps it.
            if (!img_Background.sprite)
            {
                Debug.Log("can not select picture");
                return;
            }
            float size = pictureDrag.GetSize();
            size += offset;
            slider_Size.value = size;
        }

        public void InitBGPanel(Image img_Background)
        {
            img_Background.GetComponent<RectTransform>().localScale = Vector3.one;
            img_Background.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 2.5f, 0f);
            img_Background.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            // An active pooled background keeps the image's sprite, since IsBGInObjectPool has
            // already asked the panel to reload it. An inactive or missing background clears the
            // image.
            switch (IsBGInObjectPool())
            {
                case EnumController.BGState.BGExistAndActive:
                    break;
                case EnumController.BGState.BGExistAndUnActive:
                    img_Background.GetComponent<Image>().sprite = null;
                    break;
                case EnumController.BGState.BGUnExist:
                    img_Background.GetComponent<Image>().sprite = null;
                    break;
                default:
                    break;
            }
        }

        private void SetBGImageNow(Image img_Background)
        {
            if (SetBgImg() != null)
            {
                img_Background.GetComponent<Image>().sprite = null;
                img_Background.GetComponent<Image>().sprite = nowSprite;
            }
            else
            {
                img_Background.GetComponent<Image>().sprite = null;
            }
        }

        /// <summary>
        /// 存储BG缓存
        /// </summary>
        /// <param name="mane"></param>
        public void SaveBgPanelCache(string mane)
        {
            // Creates the cache folder on first use. The texture must be CPU-readable for
            // EncodeToPNG, and an existing file with the same name is overwritten.
            if (!FileUtils.IsFolderExist(Constant.BGPANELCACHE))
            {
                FileUtils.CreateFolder(Constant.BGPANELCACHE);
            }          
                Texture2D tt = nowSprite.texture;
                byte[] bs = tt.EncodeToPNG();
                string cacheFilePath = Constant.BGPANELCACHE + mane;
                File.WriteAllBytes(cacheFilePath, bs);
            }
        /// <summary>
        /// 判断BG缓存
        /// </summary>
        /// <returns></returns>
        public EnumController.BGState IsBGInObjectPool()
        {
            // Throws if no GameObject named ObjectPool exists. Children are scanned in order, and
            // the first one named Background decides the result.
            Transform objectPool = GameObject.Find("ObjectPool").transform;
            if (objectPool.childCount > 0)
            {
                for (int i = 0; i < objectPool.childCount; i++)
                {
                    if (objectPool.GetChild(i).name == "Background" && !objectPool.GetChild(i).gameObject.activeSelf)
                    {
                        return EnumController.BGState.BGExistAndUnActive;
                    }
                    else if (objectPool.GetChild(i).name == "Background" && objectPool.GetChild(i).gameObject.activeSelf)
                    {
                        Debug.Log(Constant.BGPANELCACHE + spritePath);
                        // An empty spritePath sends null to the panel loader; otherwise it sends
                        // the full cache path.
                        controller.view.twoDBackGroundSetPanel.LoadPicture(string.IsNullOrEmpty(spritePath) ? null : Constant.BGPANELCACHE + spritePath);
                        return EnumController.BGState.BGExistAndActive;
                    }
                }
            }
            return EnumController.BGState.BGUnExist;

        }

        /// <summary>
        /// 获取当前画面
        /// </summary>
        /// <param name="callback"></param>
        /// <returns></returns>
        public IEnumerator ShotScreenBG(Sprite sprites, RectTransform cameraParent,string fileName,Action<Sprite> callback)
        {
            Debug.Log(fileName);
            // With an empty name nothing is written. The callback gets null, and the panel is
            // confirmed after the frame ends.
            if (fileName == null || fileName == string.Empty)
            {
                Debug.Log("空");
                callback.Invoke(null);
                yield return new WaitForEndOfFrame();
                OnClickSure();
                yield break;
            }
            
            // A null sprite also clears spritePath before confirming the panel; no files are
            // written.
            if (sprites == null)
            {

                callback.Invoke(null);
                spritePath = null;
                yield return new WaitForEndOfFrame();
                OnClickSure();
            }

            else
            {
                //开始协程
                Transform LeftBottomTrans = cameraParent.Find("LeftBottom");
                Transform rightTopTrans = cameraParent.Find("RightTop");
                // Marker positions are used directly as screen pixels, and the int cast truncates.
                // Markers at x 100.7 and 900.2 give a width of 799.
                int width = (int)Mathf.Abs(rightTopTrans.position.x - LeftBottomTrans.position.x);
                int height = (int)Mathf.Abs(rightTopTrans.position.y - LeftBottomTrans.position.y);

                // ReadPixels reads the current render target, so it runs after the frame has
                // finished rendering.
                yield return new WaitForEndOfFrame();

                Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, true);
                // Copies from the LeftBottom marker's screen position into the texture's origin.
                texture.ReadPixels(new Rect(LeftBottomTrans.position.x, LeftBottomTrans.position.y, width, height), 0, 0, false);
                texture.Apply();

                Sprite sprite = CreateSprite(texture);
                sprite.name = fileName;
                byte[] bytes = texture.EncodeToJPG();

                // The capture JPG and the PNG of the passed sprite share fileName in two folders.
                // BGObject.LoadPicture and LoadPicture(string) read these back respectively.
                string filePath = Constant.CATCHPATH_CAPTURE + fileName;

                if (!FileUtils.IsFolderExist(Constant.CATCHPATH_CAPTURE))
                {
                    FileUtils.CreateFolder((Constant.CATCHPATH_CAPTURE));
                }
                File.WriteAllBytes(filePath, bytes);
                yield return new WaitForEndOfFrame();


                // 创建一个 BG 的 Sprite 赋值给变量
                sprites.name = fileName;

                // The passed sprite's texture must be CPU-readable for EncodeToPNG.
                Texture2D tt = sprites.texture;
                byte[] bs = tt.EncodeToPNG();
                string cacheFilePath = Constant.BGPANELCACHE + fileName;
                if (!FileUtils.IsFolderExist(Constant.BGPANELCACHE))
                {
                    FileUtils.CreateFolder((Constant.BGPANELCACHE));
                }

                File.WriteAllBytes(cacheFilePath, bs);

                // With a null callback, both files are still written but the panel is not
                // confirmed.
                if (callback != null)
                {
                    Debug.Log("callback不为空"+sprite.name+"大小："+sprite.texture.width);
                    callback.Invoke(sprite);
                    OnClickSure();
                }
            }
            

           
        }

        public static Sprite CreateSprite(Texture2D texture)
        {
            // A null or destroyed texture yields null through UnityEngine.Object's bool
            // conversion; otherwise the sprite covers the whole texture with a centred pivot.
            if (!texture)
            {
                return null;
            }

            return ( Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
        }
    
    public void SetImageSize(Transform transform)
    {
            float mosueZ=0;
            // Zero means no scroll. Any positive wheel value zooms in one step, and any negative
            // value zooms out one step.
            mosueZ= controller.inputControl.MouseScrollWheel;
            if (mosueZ == 0)
            {
                return;
            }

        SetMouseChangeForImage(transform, mosueZ>0? 1: -1);
    }


    private void SetMouseChangeForImage(Transform transform, int value)
        {
        try
        {
        }
        catch (Exception)
        {
        }

        // With changeScope set, the cursor must lie between the parent's leftbottom and righttop
        // markers; otherwise, between LimitLeftTopPoint and LimitRightBottomPoint. Only x is
        // tested.
        if (PublicAttribute.changeScope)
        {
            Vector3 RightTopVector3;
            Vector3 LeftBottomVector3;
            RightTopVector3 = transform.parent.Find("righttop").GetComponent<RectTransform>().position;
            LeftBottomVector3 = transform.parent.Find("leftbottom").GetComponent<RectTransform>().position;
            if (Input.mousePosition.x < LeftBottomVector3.x || Input.mousePosition.x > RightTopVector3.x)
            {
                return;
            }
        }
        if (!PublicAttribute.changeScope)
        {
            Vector3 LimitPos;
            Vector3 LimitPosRB;
            LimitPos = transform.parent.Find("LimitLeftTopPoint").GetComponent<RectTransform>().position;
            LimitPosRB = transform.parent.Find("LimitRightBottomPoint").GetComponent<RectTransform>().position;
            if (Input.mousePosition.x > LimitPosRB.x || Input.mousePosition.x < LimitPos.x)
            {
                return;
            }
        }

        // Offset from the image's pivot position to the cursor, in screen units.
        float xx = Input.mousePosition.x - transform.position.x;
        float yy = Input.mousePosition.y - transform.position.y;
        Debug.Log("x的插值" + xx + "y的插值" + yy);

        // Converts the offset to a fraction of the scaled rect. With width 200, scale 2 and xx of
        // 100, twX is 0.25.
        float twX = xx / transform.GetComponent<RectTransform>().rect.width / transform.localScale.x;
        float twY = yy / transform.GetComponent<RectTransform>().rect.height / transform.localScale.y;

        RectTransform rectt = transform.GetComponent<RectTransform>();

        // Each step adds or subtracts 0.1 on every axis.
        rectt.localScale = rectt.localScale + Vector3.one * 0.1f*value;
        nowVector3 =transform.GetComponent<RectTransform>().localScale;

        // The clamp tests only x but resets all axes to a uniform 0.1 or 3, so a scale of 3.05
        // becomes 3.
        if (nowVector3.x < 0.1f)
        {
            transform.GetComponent<RectTransform>().localScale = Vector3.one * 0.1f;
        }
        if (nowVector3.x > 3f)
        {
            transform.GetComponent<RectTransform>().localScale = Vector3.one * 3f;
        }
        // The pivot shifts by the fraction and anchoredPosition3D by the raw offset;
        // OnClickRefresh and InitBGPanel restore both.
        transform.GetComponent<RectTransform>().pivot = transform.GetComponent<RectTransform>().pivot + new Vector2(twX, twY);
        transform.GetComponent<RectTransform>().anchoredPosition3D = transform.GetComponent<RectTransform>().anchoredPosition3D + new Vector3(xx, yy, 0);
    }
}
}
