/*
 * Drives the storyboard preview images. For the selected shot or for every shot, it either
 * restores the captured picture or swaps in a filtered copy, and it points the filter panel at the
 * source file to process. Storyboard items are named with their shot ID, which is parsed and
 * looked up through controller.mode. The name of mStoryEdior holds the sibling index of the
 * selected item: the common draw helpers write it and the single-item methods read it.
 * PublicAttribute.isOriginal and PublicAttribute.storyBoardType pick the branch, where Sigboard
 * reads storyGridPanel and Shooting reads mStoryShootContent. Batch work runs as coroutines that
 * pause 0.2 seconds per item and hide filterMask when done.
 */
using UnityEngine;
using System.Collections;
using MVCS;

public class FilterCommon
{

    /// <summary>
    /// Shared controller singleton through which every method reaches the view, the shot records in
    /// mode, and the helper objects controllerCommon and storyBoardCommon.
    /// </summary>
    ControllerManager controller;

    public FilterCommon()
    {
        controller = Singleton<ControllerManager>.Instance;
    }

    /// <summary>
    /// 图片渲染
    /// </summary>
    public void SingleDraw()
    {
        // If the editor image has no sprite, the call ends before either branch runs.
        if (controller.view.mStoryEdior.GetComponent<UnityEngine.UI.Image>().sprite == null)
        {
            return;
        }

        //原图
        if (PublicAttribute.isOriginal)
        {
            // Original mode restores the captured picture at once, while PicDraw only hands the
            // source path to the filter panel.
            SingleOriTrans();
        }
        else
        {
            PicDraw();
        }
    }

    /// <summary>
    /// 故事板全部渲染
    /// </summary>
    public void AllDraw()
    {
        //故事板为空
        if (controller.view.storyGridPanel.transform.childCount == 0)
        {
            // The emptiness check looks only at storyGridPanel, whichever board type is active.
            return;
        }

        //原图
        if (PublicAttribute.isOriginal)
        {
            // AllOriTransDraw runs as a coroutine handling one item per 0.2 seconds, so AllDraw
            // returns before that work ends.
            controller.StartCoroutine(AllOriTransDraw());
        }
        else
        {
            PicAllDraw();
        }
    }

    /// <summary>
    /// 图片渲染切换
    /// </summary>
    void PicAllDraw()
    {
        // Shows filterMask before assigning. Each loop pass overwrites targetName, so after the
        // loop it holds the last child's path; with three items, for example, it holds the third
        // item's shot_path_3d.
        GameObjectExpansion.Show(controller.view.filterMask);
        //分镜
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
        {
            for (int i = 0; i < controller.view.storyGridPanel.childCount; i++)
            {
                // Child names are shot IDs, and a name that is not a number makes long.Parse
                // throw, with nothing in this method catching it.
                long shotid = long.Parse(controller.view.storyGridPanel.GetChild(i).name);
                DB_SigPictrureBean b = controller.mode.SelectSigPictureFromID(shotid);
                controller.view.filterPanel.targetName = Constant.CATCHPATH_CAPTURE + b.shot_path_3d;
            }
        }
        //故事板
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            for (int i = 0; i < controller.view.mStoryShootContent.childCount; i++)
            {
                long shotid = long.Parse(controller.view.mStoryShootContent.GetChild(i).name);
                DB_SigPictrureBean b = controller.mode.SelectSigPictureFromID(shotid);
                controller.view.filterPanel.targetName = Constant.CATCHPATH_CAPTURE + b.shot_path_3d;
            }
        }
    }

    /// <summary>
    /// 单渲染图片
    /// </summary>
    void PicDraw()
    {
        // Returns only when the editor image has no sprite and a storyboard object is selected;
        // with no sprite and no selection it goes on.
        if (controller.view.mStoryEdior.GetComponent<UnityEngine.UI.Image>().sprite == null && StoryBoardPanel.NowSelectGameObj)
        {
            return;
        }
        // Shows filterMask and zeroes the filter panel's AllCount before choosing the target.
        GameObjectExpansion.Show(controller.view.filterMask);
        //缓存计数
        controller.view.filterPanel.AllCount = 0;
        long shotId;
        //分镜
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
        {
            // The name of mStoryEdior holds the selected item's sibling index as text, so "2"
            // picks the third child, whose own name is the shot ID. The else branch treats every
            // non-Sigboard type as Shooting.
            shotId = long.Parse(controller.view.storyGridPanel.GetChild(int.Parse(controller.view.mStoryEdior.name)).name);
        }
        //故事板
        else
        {
            shotId = long.Parse(controller.view.mStoryShootContent.GetChild(int.Parse(controller.view.mStoryEdior.name)).name);
        }

        DB_SigPictrureBean b = controller.mode.SelectSigPictureFromID(shotId);
        // The target is the unfiltered capture, CATCHPATH_CAPTURE joined with shot_path_3d.
        controller.view.filterPanel.targetName = Constant.CATCHPATH_CAPTURE + b.shot_path_3d;
    }

    /// <summary>
    /// 单个原图
    /// </summary>
    public void SingleOriTrans()
    {
        // Same early-return rule as PicDraw.
        if (controller.view.mStoryEdior.GetComponent<UnityEngine.UI.Image>().sprite == null && StoryBoardPanel.NowSelectGameObj)
        {
            return;
        }
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
        {
            var trans = controller.view.storyGridPanel.GetChild(int.Parse(controller.view.mStoryEdior.name));
            // Passing false changes only the previews and keeps the current selection and
            // highlight.
            OriTransCommonDraw(trans, false);
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            var trans = controller.view.mStoryShootContent.GetChild(int.Parse(controller.view.mStoryEdior.name));
            OriTransCommonDraw(trans, false);
        }

    }


    /// <summary>
    /// 单个滤镜
    /// </summary>
    public void SingleWTrans()
    {
        // Same guard and index lookup as SingleOriTrans, but it applies the filtered copy.
        if (controller.view.mStoryEdior.GetComponent<UnityEngine.UI.Image>().sprite == null && StoryBoardPanel.NowSelectGameObj)
        {
            return;
        }
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
        {
            var trans = controller.view.storyGridPanel.GetChild(int.Parse(controller.view.mStoryEdior.name));
            TransCommonDraw(trans, false);
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            var trans = controller.view.mStoryShootContent.GetChild(int.Parse(controller.view.mStoryEdior.name));
            TransCommonDraw(trans, false);
        }

        // The mask is hidden only when the guard above does not return; an early return leaves it
        // as it was.
        GameObjectExpansion.Hide(controller.view.filterMask);
    }

    /// <summary>
    /// 所有滤镜 Trans
    /// </summary>
    /// <returns></returns>
    public IEnumerator AllTransCDraw()
    {
        //分镜
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
        {
            for (int i = 0; i < controller.view.storyGridPanel.childCount; i++)
            {
                // The pause comes before each item, so n items take at least 0.2·n seconds (five
                // items, about one second). This coroutine never shows filterMask and only hides
                // it at the end.
                yield return new WaitForSeconds(0.2f);
                Transform trans = controller.view.storyGridPanel.GetChild(i);

                // Passing true also moves the selection to each item in turn, so when the loop
                // ends the last item is selected.
                TransCommonDraw(trans, true);
            }
        }
        //故事板
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            for (int i = 0; i < controller.view.mStoryShootContent.childCount; i++)
            {
                yield return new WaitForSeconds(0.2f);
                Transform trans = controller.view.mStoryShootContent.GetChild(i);
                TransCommonDraw(trans, true);
            }
        }

        GameObjectExpansion.Hide(controller.view.filterMask);
    }

    /// <summary>
    /// 所有滤镜 Ori
    /// </summary>
    /// <returns></returns>
    public IEnumerator AllOriTransDraw()
    {
        // Shows filterMask for the whole run and hides it after the last item.
        GameObjectExpansion.Show(controller.view.filterMask);
        //分镜
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
        {
            for (int i = 0; i < controller.view.storyGridPanel.childCount; i++)
            {
                yield return new WaitForSeconds(0.2f);
                Transform trans = controller.view.storyGridPanel.GetChild(i);

                OriTransCommonDraw(trans, true);
            }
        }
        //故事板
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            for (int i = 0; i < controller.view.mStoryShootContent.childCount; i++)
            {
                yield return new WaitForSeconds(0.2f);
                Transform trans = controller.view.mStoryShootContent.GetChild(i);

                OriTransCommonDraw(trans, true);
            }
        }

        GameObjectExpansion.Hide(controller.view.filterMask);
    }

    /// <summary>
    /// 原图通用处理模块
    /// </summary>
    /// <param name="trans">处理对象</param>
    /// <param name="isNeed">是否所有渲染</param>
    void OriTransCommonDraw(Transform trans, bool isNeed)
    {
        // Any exception, such as a non-numeric name, a missing record or a missing tagged child,
        // is logged and swallowed, so a batch loop goes on with the next item.
        try
        {
            long shotid = long.Parse(trans.name);
            DB_SigPictrureBean b = controller.mode.SelectSigPictureFromID(shotid);

            //非直接滤镜模式拍摄
            b.filter_path_3d = null;
            // Clearing filter_path_3d and saving it marks the shot as unfiltered in storage before
            // the preview changes.
            controller.mode.UpdateSigPictureFilterShotPath(shotid, b.filter_path_3d);
            string oPath = "file:///" + Constant.CATCHPATH_CAPTURE + b.shot_path_3d;

            //预览赋值
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
            {
                // Sigboard items keep their preview under the tag SpriteObj and Shooting items
                // under ShootSpriteObj; the editor image then reuses the same sprite object as the
                // item.
                var tagImage = controller.controllerCommon.GetTransformByTag(trans.transform, "SpriteObj");
                tagImage.GetComponent<UnityEngine.UI.Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(b.shot_path_3d, 248, 140));
                controller.view.mStoryEdior.GetComponent<UnityEngine.UI.Image>().sprite = tagImage.GetComponent<UnityEngine.UI.Image>().sprite;
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                var tagImage = controller.controllerCommon.GetTransformByTag(trans.transform, "ShootSpriteObj");
                tagImage.GetComponent<UnityEngine.UI.Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(b.shot_path_3d, 248, 140));
                controller.view.mStoryEdior.GetComponent<UnityEngine.UI.Image>().sprite = tagImage.GetComponent<UnityEngine.UI.Image>().sprite;
            }

            //执行Dara全部刷新跳过
            if (isNeed)
            {
                // Turns off the old selection's highlight before NowSelectGameObj changes and
                // turns it on again afterwards, so the highlight follows the new item.
                controller.storyBoardCommon.SelectItemShow(false);
                StoryBoardPanel.NowSelectGameObj = trans.gameObject;
                Debug.Log("故事板选中物体::" + StoryBoardPanel.NowSelectGameObj.name);
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    // In Shooting mode the item's Picture child becomes both the selected and the
                    // delete target.
                    controller.view.storyBoardPanel.mShootSelectItemGo = trans.Find("Picture").gameObject;
                    controller.view.storyBoardPanel.mShootDelectItemGo = controller.view.storyBoardPanel.mShootSelectItemGo;
                }
                controller.storyBoardCommon.SelectItemShow(true);

                // Stores the sibling index as the editor's name so that later SingleOriTrans,
                // SingleWTrans, PicDraw and PreViewSprite calls find this item.
                controller.view.mStoryEdior.name = trans.GetSiblingIndex().ToString();
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
                {
                    controller.storyBoardCommon.MarkShowHide(controller.controllerCommon.GetTransformByTag(trans.transform, "SpriteObj"));
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    controller.storyBoardCommon.MarkShowHide(controller.controllerCommon.GetTransformByTag(trans.transform, "ShootSpriteObj"));
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("原图渲染异常:" + e);
        }
    }

    /// <summary>
    /// 通用Trans处理模块
    /// </summary>
    /// <param name="trans">处理对象</param>
    /// <param name="isNeed">是否所有渲染</param>

    void TransCommonDraw(Transform trans, bool isNeed)
    {
        // Exceptions are logged and swallowed as in OriTransCommonDraw.
        try
        {
            long shotid = long.Parse(trans.name);
            DB_SigPictrureBean b = controller.mode.SelectSigPictureFromID(shotid);

            string[] pathParts = b.shot_path_3d.Split('.');
            // Keeps the text before the first '.' and appends _Filtered.jpg, so shot12.png becomes
            // shot12_Filtered.jpg.
            b.filter_path_3d = pathParts[0] + "_Filtered.jpg";
            // The record is updated before the file check, so it names the filtered path even when
            // that file does not exist.
            controller.mode.UpdateSigPictureFilterShotPath(shotid, b.filter_path_3d);
            string oPath = "file:///" + Constant.CATCHPATH_CAPTURE + b.filter_path_3d;
            //预览赋值
            if (!System.IO.File.Exists(Constant.CATCHPATH_CAPTURE + b.filter_path_3d))
            {
                // If the filtered file is not on disk, the previews and the selection stay
                // unchanged.
                return;
            }

            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
            {
                var tagImage = controller.controllerCommon.GetTransformByTag(trans.transform, "SpriteObj");
                tagImage.GetComponent<UnityEngine.UI.Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(b.filter_path_3d, 248, 140));
                controller.view.mStoryEdior.GetComponent<UnityEngine.UI.Image>().sprite = tagImage.GetComponent<UnityEngine.UI.Image>().sprite;
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                var tagImage = controller.controllerCommon.GetTransformByTag(trans.transform, "ShootSpriteObj");
                tagImage.GetComponent<UnityEngine.UI.Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(b.filter_path_3d, 248, 140));
                controller.view.mStoryEdior.GetComponent<UnityEngine.UI.Image>().sprite = tagImage.GetComponent<UnityEngine.UI.Image>().sprite;
            }
            //执行Dara全部刷新跳过
            if (isNeed)
            {
                controller.storyBoardCommon.SelectItemShow(false);
                StoryBoardPanel.NowSelectGameObj = trans.gameObject;
                Debug.Log("故事板选中物体::" + StoryBoardPanel.NowSelectGameObj.name);
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    controller.view.storyBoardPanel.mShootSelectItemGo = trans.Find("Picture").gameObject;
                    controller.view.storyBoardPanel.mShootDelectItemGo = controller.view.storyBoardPanel.mShootSelectItemGo;
                }
                controller.storyBoardCommon.SelectItemShow(true);

                controller.view.mStoryEdior.name = trans.GetSiblingIndex().ToString();
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
                {
                    controller.storyBoardCommon.MarkShowHide(controller.controllerCommon.GetTransformByTag(trans.transform, "SpriteObj"));
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    controller.storyBoardCommon.MarkShowHide(controller.controllerCommon.GetTransformByTag(trans.transform, "ShootSpriteObj"));
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("滤镜渲染异常:" + e);
        }

    }

    /// <summary>
    /// 预览*
    /// </summary>
    public void PreViewSprite()
    {
        ///滤镜关闭情况下 预览拦截
        if (controller.view.mStoryEdior.GetComponent<UnityEngine.UI.Image>().sprite == null || PublicAttribute.isOriginal)
        {
            // Stops when the editor image has no sprite or original mode is on, so the filter
            // panel target is only set while filtering.
            return;
        }
        long shotId;

        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Sigboard)
        {
            shotId = long.Parse(controller.view.storyGridPanel.GetChild(int.Parse(controller.view.mStoryEdior.name)).name);
        }
        else
        {
            shotId = long.Parse(controller.view.mStoryShootContent.GetChild(int.Parse(controller.view.mStoryEdior.name)).name);
        }

        DB_SigPictrureBean b = controller.mode.SelectSigPictureFromID(shotId);
        // Like PicDraw, it targets the unfiltered capture, but it neither shows filterMask nor
        // resets AllCount.
        controller.view.filterPanel.targetName = Constant.CATCHPATH_CAPTURE + b.shot_path_3d;
        Debug.Log("targetNamePre!!!:" + controller.view.filterPanel.targetName);
    }

    /// <summary>
    /// 设置类型1轮廓
    /// </summary>
    /// <param name="btn"></param>
    public void ClickBtnOutLine(UnityEngine.UI.Button btn)
    {

        // Gives every filter button the unselected look (IsShowLine true, Image hidden, white
        // text), then gives the clicked button the selected look: IsShowLine false, Image shown,
        // yellow text.
        for (int i = 0; i < controller.view.filterPanel.filterBtns.Count; i++)
        {
            controller.view.filterPanel.filterBtns[i].GetComponent<FilterOutLine>().IsShowLine = true;
            GameObjectExpansion.Hide(controller.view.filterPanel.filterBtns[i].transform.Find("Image").gameObject);
            controller.view.filterPanel.filterBtns[i].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().color = Color.white;

        }
        btn.GetComponent<FilterOutLine>().IsShowLine = false;
        GameObjectExpansion.Show(btn.transform.Find("Image").gameObject);
        btn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().color = Color.yellow;
    }

}
