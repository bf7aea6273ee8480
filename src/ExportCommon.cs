/*
 * Turns the shots of the storyboard grid into exported image files, one image per page of preview
 * cards. ExportFormat resets the export panel and starts the OpenPreveViewFromBean coroutine. That
 * coroutine clones each shot in the chosen range into a preview card, groups the cards into pages,
 * and then starts Export. Export asks for a save path and starts ExportPicture, which renders
 * every page through the capture camera and writes it as PNG or JPG. Cards live in m_BeanTransDic
 * and m_BeanTransList and pages in m_StoryBoardItemList, with progress counters shared through
 * controller.view.mExportPanel; PublicAttribute's export style and board type are read at every
 * step, so they should not change while the chain runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVCS;
using System.IO;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using System;
using SFB;

public class ExportCommon
{
    /// <summary>
    /// Singleton controller captured in the constructor; it supplies the view, the database access
    /// and the object whose StartCoroutine runs this class's coroutines.
    /// </summary>
    private ControllerManager controller;
    /// <summary>
    /// Preview cards in the order they are built, one per exported shot; the paging loops use its
    /// Count as the number of cards.
    /// </summary>
    List<Transform> m_BeanTransDic = new List<Transform>();
    /// <summary>
    /// Copy of the card list, filled after all cards are built; the paging loops index into it when
    /// moving cards onto pages.
    /// </summary>
    List<Transform> m_BeanTransList = new List<Transform>();
    /// <summary>
    /// Page objects, one per image that ExportPicture writes; cleared just before paging and read
    /// in order, so file suffix _0 is the first page.
    /// </summary>
    [HideInInspector]
    public List<GameObject> m_StoryBoardItemList = new List<GameObject>();

    /// <summary>
    /// If ControllerManager.Instance is not set yet when this runs, controller stays null and the
    /// export methods fail when they reach it.
    /// </summary>
    public ExportCommon() { controller = ControllerManager.Instance; }

    void Start()
    {

    }


    /// <summary>
    /// 禁用导出按钮 开启导出进度条 清除预览页面 设置页数控件
    /// 开启生成页面协同服务
    /// </summary>
    public void ExportFormat()
    {
        // Entry point of the export chain. Disabling the button keeps a second export from
        // starting while the coroutines run; it is enabled again only when the save dialog is
        // cancelled in Export or when ExportPicture finishes.
        controller.view.mExportPanel.m_ExPortViewPanelButton.interactable = false;
        // NowInitPictureCount is the progress counter shared by all three phases; each phase
        // resets it to zero and increments it once per card or page.
        controller.view.mExportPanel.NowInitPictureCount = 0;
        controller.view.mExportPanel.ExportPictureInit.Show();
        controller.view.mExportPanel.PageNumberCount = 0;
        controller.view.mExportPanel.mExportInitPicText.text = string.Empty;
        // A zero X scale collapses the progress bar to empty while keeping its height.
        controller.view.mExportPanel.mExportInitPicSlider.localScale = new Vector3(0f, 1f, 1f);
        // PageNumberPage and PageNumberCount are reset here and recomputed by
        // OpenPreveViewFromBean as the shot count and the page count.
        controller.view.mExportPanel.PageNumberPage = 0;
        // Pages from an earlier export are removed from the grid this style fills later:
        // storyboard pages live under m_PreGridPanel, single-shot and multi-shot pages under
        // m_PreViewMuchGridPanel.
        if (PublicAttribute.mExportStyle == EnumController.ExportStyle.StoryBoard)
        {
            foreach (Transform trans in controller.view.mExportPanel.m_PreGridPanel)
            {
                controller.GameDestroy(trans.gameObject);
            }
        }
        else
        {
            foreach (Transform trans in controller.view.mExportPanel.m_PreViewMuchGridPanel)
            {
                controller.GameDestroy(trans.gameObject);
            }
        }
        // The capture canvas gets a portrait reference resolution for storyboard pages and the
        // same size turned landscape for the two shot layouts, so pages are laid out in that shape
        // before ExportPicture renders them.
        if (PublicAttribute.mExportStyle == EnumController.ExportStyle.StoryBoard)
        {
            controller.view.mExportPanel.m_CaptireCanvas.referenceResolution = new Vector2(1240f, 1754f);
        }
        else
        {
            controller.view.mExportPanel.m_CaptireCanvas.referenceResolution = new Vector2(1754f, 1240f);
        }
        // ExportCommon has no base class, so its coroutines are started on the controller;
        // everything after this call happens over later frames.
        controller.StartCoroutine(OpenPreveViewFromBean());
    }

    /// <summary>
    /// 切换场景保存故事板。
    /// </summary>
    void SaveStoryPanelBeforeOpen()
    {
        // Persisting the storyboard is handed entirely to storyBoardCommon.
        controller.storyBoardCommon.SaveStoryBoardData();
    }

    /// <summary>
    ///  复制物体 存储于表中，
    ///  初始化页面，初始化后开启协同，执行后续操作。
    /// </summary>
    IEnumerator OpenPreveViewFromBean()
    {
        // Both card lists are cleared so a repeated export does not carry over cards from the
        // previous run; those cards were moved onto pages, which ExportFormat destroys.
        m_BeanTransDic.Clear();
        m_BeanTransList.Clear();
        // Story shares StoryBoard's value, so storyboard mode takes the storyboard grid and
        // shooting mode the shooting grid.
        Transform Grid = null;
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Story)
        {
            Grid = controller.view.storyGridPanel;
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            Grid = controller.view.mStoryShootContent;
        }
        // mminIndex is an inclusive 0-based start and mMaxIndex an exclusive end; exporting all
        // covers every child of the grid.
        if (PublicAttribute.mExportAllorRange == EnumController.ExportAllorRange.All)
        {
            controller.view.mExportPanel.mminIndex = 0;
            controller.view.mExportPanel.mMaxIndex = Grid.childCount;
        }
        else
        {
            // Typed values are 1-based and inclusive, so they map to [min-1, max): with 10 shots,
            // From 3 and To 5 give mminIndex 2 and mMaxIndex 5, which exports the children at
            // indices 2, 3 and 4.
            int minValue;
            if (int.TryParse(controller.view.mExportPanel.mMin.text, out minValue))
            {
                // The typed start is 1-based and must lie in 1..childCount, otherwise the range
                // starts at the first shot; so does text that is not a whole number.
                if (minValue <= Grid.childCount && minValue>0)
                {
                    controller.view.mExportPanel.mminIndex = minValue - 1;
                }
                else
                {
                    controller.view.mExportPanel.mminIndex = 0;
                }
            }
            else
            {
                controller.view.mExportPanel.mminIndex = 0;
            }
            int maxValue;
            if (int.TryParse(controller.view.mExportPanel.mMax.text, out maxValue))
            {
                // An end outside 1..childCount, or text that is not a whole number, falls back to
                // the last shot; a valid end is kept as is because a 1-based inclusive end equals
                // a 0-based exclusive end.
                if (maxValue <= Grid.childCount && maxValue >0)
                {
                    controller.view.mExportPanel.mMaxIndex = maxValue;
                }
                else
                {
                    controller.view.mExportPanel.mMaxIndex = Grid.childCount;
                }
            }
            else
            {
                controller.view.mExportPanel.mMaxIndex = Grid.childCount;
            }
        }

        // Count is the number of shots to export; the page count below is its ceiling division by
        // the style's page size, e.g. 10 shots at 4 per page give 10 / 4 = 2 with remainder 2, so
        // 3 pages.
        int Count = controller.view.mExportPanel.mMaxIndex - controller.view.mExportPanel.mminIndex;
        controller.view.mExportPanel.PageNumberPage = Count;

        // Each style has its own page size: ONE_PAGE_MAX for storyboard, Single_ONEPAGE_MAX for
        // single shot and MuchOne_PAGE_MAX for multi-shot; the same constants drive the paging
        // loops further down.
        if (PublicAttribute.mExportStyle == EnumController.ExportStyle.StoryBoard)
        {
            if (Count % controller.view.mExportPanel.ONE_PAGE_MAX == 0)
            {
                controller.view.mExportPanel.PageNumberCount = Count / controller.view.mExportPanel.ONE_PAGE_MAX;
            }
            else
            {
                controller.view.mExportPanel.PageNumberCount = (Count / controller.view.mExportPanel.ONE_PAGE_MAX) + 1;
            }
        }
        else if (PublicAttribute.mExportStyle == EnumController.ExportStyle.SingleShot)
        {
            if (Count % controller.view.mExportPanel.Single_ONEPAGE_MAX == 0)
            {
                controller.view.mExportPanel.PageNumberCount = Count / controller.view.mExportPanel.Single_ONEPAGE_MAX;
            }
            else
            {
                controller.view.mExportPanel.PageNumberCount = (Count / controller.view.mExportPanel.Single_ONEPAGE_MAX) + 1;
            }
        }
        else if (PublicAttribute.mExportStyle == EnumController.ExportStyle.MuchShot)
        {
            if (Count % controller.view.mExportPanel.MuchOne_PAGE_MAX == 0)
            {
                controller.view.mExportPanel.PageNumberCount = Count / controller.view.mExportPanel.MuchOne_PAGE_MAX;
            }
            else
            {
                controller.view.mExportPanel.PageNumberCount = (Count / controller.view.mExportPanel.MuchOne_PAGE_MAX) + 1;
            }
        }

        // First phase: build one preview card per shot in the range. The three branches follow the
        // same steps and differ in the card prefab, which text fields are copied and the overlay
        // scale factors.
        for (int i = controller.view.mExportPanel.mminIndex; i < controller.view.mExportPanel.mMaxIndex; i++)
        {
            if (PublicAttribute.mExportStyle == EnumController.ExportStyle.StoryBoard)
            {
                //生成图片给予动画协同帧。
                yield return new WaitForEndOfFrame();
                // The card prefab is loaded by name from a Resources folder, so the name must
                // match an asset there.
                GameObject StoryAltas = Resources.Load<GameObject>("PreViewStoryAltas");
                GameObject ReStoryAltas = controller.NewInstantiate(StoryAltas);
                // When isShotAES is set, the card's child at path GameObject/IsVip, relative to
                // the card root, is hidden.
                if (PublicAttribute.isShotAES)
                {
                    ReStoryAltas.transform.Find("GameObject/IsVip").gameObject.Hide();
                }
                Transform trans = Grid.GetChild(i).transform;
                // The grid child's name must be the shot's numeric database id; long.Parse throws
                // on any other name, which ends this coroutine.
                long id = long.Parse(Grid.GetChild(i).name);
                DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(id);
                // Story cards copy content, dialogue and time from the grid item's own input
                // fields, so the texts currently shown in the grid are exported; shooting cards
                // take those texts from the database record and only the mirror number from the
                // screen.
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Story)
                {
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "Content").GetComponent<InputField>().text = controller.controllerCommon.GetTransForm(trans, "Content").GetComponent<InputField>().text;
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "Dialogue").GetComponent<InputField>().text = controller.controllerCommon.GetTransForm(trans, "Dialogue").GetComponent<InputField>().text;
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "Time").GetComponent<InputField>().text = controller.controllerCommon.GetTransForm(trans, "Time").GetComponent<InputField>().text;
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text = controller.controllerCommon.GetTransForm(trans, "MirrorText").GetComponent<InputField>().text;
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "Content").GetComponent<InputField>().text = bean.movement;
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "Dialogue").GetComponent<InputField>().text = bean.dialogue;
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "Time").GetComponent<InputField>().text = bean.time;
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text = controller.controllerCommon.GetTransForm(trans, "MirrorNumber").GetComponent<InputField>().text;
                }
                string absolutePath = null;
                // The filtered picture is used when the record has one, otherwise the plain shot
                // picture; either is loaded through FileUtils at 248 by 140 and wrapped into the
                // card's sprite.
                if (!string.IsNullOrEmpty(bean.filter_path_3d))
                {
                    absolutePath = "file:///" + Constant.CATCHPATH_CAPTURE + bean.filter_path_3d;
                    controller.controllerCommon.GetTransformByTag(ReStoryAltas.transform, "SpriteObj").GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.filter_path_3d, 248, 140));
                }
                else
                {
                    absolutePath = "file:///" + Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;
                    controller.controllerCommon.GetTransformByTag(ReStoryAltas.transform, "SpriteObj").GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 248, 140));
                }
                // The amplitude text is copied from the grid item for both board types.
                controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "AmplitudeContent").GetComponent<Text>().text = controller.controllerCommon.GetTransForm(trans, "AmplitudeContent").GetComponent<Text>().text;
                // Overlays drawn on the grid picture are children of the SpriteObj-tagged
                // transform for story items and of the ShootSpriteObj-tagged one for shooting
                // items.
                Transform childTrans = null;
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Story)
                {
                    childTrans = controller.controllerCommon.GetTransformByTag(trans, "SpriteObj");
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    childTrans = controller.controllerCommon.GetTransformByTag(trans, "ShootSpriteObj");
                }
                // Each overlay child is cloned and both its local scale and local position are
                // multiplied by one factor, so its offset from the parent's origin grows as much
                // as its size. The factor depends on the layout and, for shooting boards, the shot
                // aspect; e.g. a story overlay at (10, 5) with scale 1 becomes (23.5, 11.75) with
                // scale 2.35 on a storyboard card. An aspect matching none of the three branches
                // leaves the clone unscaled.
                if (childTrans.childCount != 0)
                {
                    List<GameObject> storyObjsList = new List<GameObject>();
                    foreach (Transform overlay in childTrans)
                    {
                        GameObject overlayCopy = controller.NewInstantiate(overlay.gameObject);
                        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Story)
                        {
                            overlayCopy.transform.localScale = overlayCopy.transform.localScale * 2.35f;
                            overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 2.35f;
                        }
                        else if(PublicAttribute.storyBoardType==EnumController.StoryBoardType.Shooting)
                        {
                            if (PublicAttribute.mShootType == EnumController.mShootType.SixteenNine)
                            {
                                overlayCopy.transform.localScale = overlayCopy.transform.localScale * 2.82f;
                                overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 2.82f;
                            }
                            else if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
                            {
                                overlayCopy.transform.localScale = overlayCopy.transform.localScale * 3.67f;
                                overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 3.67f;
                            }
                            else if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
                            {
                                overlayCopy.transform.localScale = overlayCopy.transform.localScale * 4.58f;
                                overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 4.58f;
                            }
                        }
                        storyObjsList.Add(overlayCopy);
                    }
                    // SetParent with worldPositionStays false keeps the scaled local values, so
                    // each clone lands at the enlarged offset inside the card's SpriteObj.
                    Transform Content = controller.controllerCommon.GetTransformByTag(ReStoryAltas.transform, "SpriteObj");
                    for (int index = 0; index < storyObjsList.Count; index++)
                    {
                        storyObjsList[index].transform.SetParent(Content, false);
                    }
                }
                // Cards are recorded in build order, which is the order the paging phase fills
                // pages in.
                m_BeanTransDic.Add(ReStoryAltas.transform);
            }
            else if (PublicAttribute.mExportStyle == EnumController.ExportStyle.SingleShot)
            {
                // Single-shot cards copy only the mirror text, picture and amplitude, not content,
                // dialogue or time, and use larger overlay factors than the storyboard branch.
                yield return new WaitForEndOfFrame();
                GameObject StoryAltas = Resources.Load<GameObject>("PreViewStoryAltasSingle");
                GameObject ReStoryAltas = controller.NewInstantiate(StoryAltas);
                if (PublicAttribute.isShotAES)
                {
                    ReStoryAltas.transform.Find("GameObject/IsVip").gameObject.Hide();
                }
                else
                {
                    ReStoryAltas.transform.Find("GameObject/IsVip").gameObject.Hide();
                }
                Transform trans = Grid.GetChild(i).transform;
                long id = long.Parse(Grid.GetChild(i).name);
                DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(id);
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Story)
                {
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text = controller.controllerCommon.GetTransForm(trans, "MirrorText").GetComponent<InputField>().text;
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text = controller.controllerCommon.GetTransForm(trans, "MirrorNumber").GetComponent<InputField>().text;
                }
                string absolutePath = null;
                if (!string.IsNullOrEmpty(bean.filter_path_3d))
                {
                    absolutePath = "file:///" + Constant.CATCHPATH_CAPTURE + bean.filter_path_3d;
                    controller.controllerCommon.GetTransformByTag(ReStoryAltas.transform, "SpriteObj").GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.filter_path_3d, 248, 140));
                }
                else
                {
                    absolutePath = "file:///" + Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;
                    controller.controllerCommon.GetTransformByTag(ReStoryAltas.transform, "SpriteObj").GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 248, 140));
                }
                controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "AmplitudeContent").GetComponent<Text>().text = controller.controllerCommon.GetTransForm(trans, "AmplitudeContent").GetComponent<Text>().text;
                Transform childTrans = null;
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Story)
                {
                    childTrans = controller.controllerCommon.GetTransformByTag(trans, "SpriteObj");
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    childTrans = controller.controllerCommon.GetTransformByTag(trans, "ShootSpriteObj");
                }
                if (childTrans.childCount != 0)
                {
                    List<GameObject> storyObjsList = new List<GameObject>();
                    foreach (Transform overlay in childTrans)
                    {
                        GameObject overlayCopy = controller.NewInstantiate(overlay.gameObject);
                        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Story)
                        {
                            // For example, a story overlay at local (10, 5) with scale 1 becomes
                            // (68, 34) with scale 6.8 on a single-shot card.
                            overlayCopy.transform.localScale = overlayCopy.transform.localScale * 6.8f;
                            overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 6.8f;
                        }
                        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                        {
                            if (PublicAttribute.mShootType == EnumController.mShootType.SixteenNine)
                            {
                                overlayCopy.transform.localScale = overlayCopy.transform.localScale * 8.14f;
                                overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 8.14f;
                            }
                            else if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
                            {
                                overlayCopy.transform.localScale = overlayCopy.transform.localScale * 10.58f;
                                overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 10.58f;
                            }
                            else if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
                            {
                                overlayCopy.transform.localScale = overlayCopy.transform.localScale * 13.2f;
                                overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 13.2f;
                            }
                        }
                        storyObjsList.Add(overlayCopy);
                    }
                    Transform Content = controller.controllerCommon.GetTransformByTag(ReStoryAltas.transform, "SpriteObj");
                    for (int index = 0; index < storyObjsList.Count; index++)
                    {
                        storyObjsList[index].transform.SetParent(Content, false);
                    }
                }
                m_BeanTransDic.Add(ReStoryAltas.transform);
            }
            else if (PublicAttribute.mExportStyle == EnumController.ExportStyle.MuchShot)
            {
                // Multi-shot cards copy the same fields as single-shot ones but use the smallest
                // overlay factors of the three layouts for every board type and aspect.
                yield return new WaitForEndOfFrame();
                GameObject StoryAltas = Resources.Load<GameObject>("PreViewStoryAltasMuch");
                GameObject ReStoryAltas = controller.NewInstantiate(StoryAltas);
                if (PublicAttribute.isShotAES)
                {
                    ReStoryAltas.transform.Find("GameObject/IsVip").gameObject.Hide();
                }
                else
                {
                    ReStoryAltas.transform.Find("GameObject/IsVip").gameObject.Hide();
                }
                Transform trans = Grid.GetChild(i).transform;
                long id = long.Parse(Grid.GetChild(i).name);
                DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(id);
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Story)
                {
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text = controller.controllerCommon.GetTransForm(trans, "MirrorText").GetComponent<InputField>().text;
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "MirrorText").GetComponent<Text>().text = controller.controllerCommon.GetTransForm(trans, "MirrorNumber").GetComponent<InputField>().text;
                }
                string absolutePath = null;
                if (!string.IsNullOrEmpty(bean.filter_path_3d))
                {
                    absolutePath = "file:///" + Constant.CATCHPATH_CAPTURE + bean.filter_path_3d;
                    controller.controllerCommon.GetTransformByTag(ReStoryAltas.transform, "SpriteObj").GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.filter_path_3d, 248, 140));
                }
                else
                {
                    absolutePath = "file:///" + Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;
                    controller.controllerCommon.GetTransformByTag(ReStoryAltas.transform, "SpriteObj").GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 248, 140));
                }
                controller.controllerCommon.GetTransForm(ReStoryAltas.transform, "AmplitudeContent").GetComponent<Text>().text = controller.controllerCommon.GetTransForm(trans, "AmplitudeContent").GetComponent<Text>().text;
                Transform childTrans = null;
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Story)
                {
                    childTrans = controller.controllerCommon.GetTransformByTag(trans, "SpriteObj");
                }
                else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                {
                    childTrans = controller.controllerCommon.GetTransformByTag(trans, "ShootSpriteObj");
                }
                if (childTrans.childCount != 0)
                {
                    List<GameObject> storyObjsList = new List<GameObject>();
                    foreach (Transform overlay in childTrans)
                    {
                        GameObject overlayCopy = controller.NewInstantiate(overlay.gameObject);
                        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Story)
                        {
                            overlayCopy.transform.localScale = overlayCopy.transform.localScale * 1.6f;
                            overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 1.6f;
                        }
                        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                        {
                            if (PublicAttribute.mShootType == EnumController.mShootType.SixteenNine)
                            {
                                overlayCopy.transform.localScale = overlayCopy.transform.localScale * 1.91f;
                                overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 1.91f;
                            }
                            else if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
                            {
                                overlayCopy.transform.localScale = overlayCopy.transform.localScale * 2.49f;
                                overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 2.49f;
                            }
                            else if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
                            {
                                overlayCopy.transform.localScale = overlayCopy.transform.localScale * 3.11f;
                                overlayCopy.transform.localPosition = overlayCopy.transform.localPosition * 3.11f;
                            }
                        }
                        storyObjsList.Add(overlayCopy);
                    }
                    Transform Content = controller.controllerCommon.GetTransformByTag(ReStoryAltas.transform, "SpriteObj");
                    for (int index = 0; index < storyObjsList.Count; index++)
                    {
                        storyObjsList[index].transform.SetParent(Content, false);
                    }
                }
                m_BeanTransDic.Add(ReStoryAltas.transform);
            }
            // Counted once per shot in every style, so the progress counter reaches Count at the
            // end of this phase.
            controller.view.mExportPanel.NowInitPictureCount++;
        }
        // m_BeanTransList becomes a copy of the cards in the same order; both lists then hold the
        // same transforms.
        foreach (Transform trans in m_BeanTransDic)
        {
            m_BeanTransList.Add(trans);
        }
        m_StoryBoardItemList.Clear();

        // The one-second pause leaves the first progress display on screen before it is swapped
        // for the paging display.
        yield return new WaitForSeconds(1.0f);
        //生成图片协同结束后开始第二波协同。
        controller.view.mExportPanel.ExportPictureInit.Hide();
        controller.view.mExportPanel.ExmportPictureNumberInit.Show();
        // Second phase: NowInitPictureCount restarts at zero and now counts pages instead of
        // cards.
        controller.view.mExportPanel.NowInitPictureCount = 0;
        controller.view.mExportPanel.ExmportPictureNumberInitText.text = string.Empty;
        controller.view.mExportPanel.ExmportPictureNumberInitSlider.localScale = new Vector3(0f, 1f, 1f);
        // Storyboard pages are shown in m_PreViewPanel together with the instruction panel; the
        // shot layouts use m_PreViewMuch instead, and the chosen panel is the one whose size
        // ExportPicture later captures.
        if (PublicAttribute.mExportStyle == EnumController.ExportStyle.StoryBoard)
        {
            controller.view.mExportPanel.m_PreViewMuch.Hide();
            controller.view.mExportPanel.m_PreViewPanel.Show();
            controller.view.mExportPanel.mInstructionPanel.Show();
            yield return new WaitForSeconds(0.1f);
            // One page object per page, with a 0.2 second wait before each; page i takes cards
            // from i * ONE_PAGE_MAX onward.
            for (int i = 0; i < controller.view.mExportPanel.PageNumberCount; i++)
            {
                yield return new WaitForSeconds(0.2f);
                GameObject StoryObj = Resources.Load("_sw/PreViewItem") as GameObject;
                GameObject StoryBoardItem = controller.NewInstantiate(StoryObj);
                StoryBoardItem.transform.SetParent(controller.view.mExportPanel.m_PreGridPanel.transform);
                // SetParent keeps the world transform by default, which can change the local
                // scale, so the scale is reset to one right after; the cards below are reset the
                // same way.
                StoryBoardItem.transform.localScale = Vector3.one;
                int index = i * controller.view.mExportPanel.ONE_PAGE_MAX;
                m_StoryBoardItemList.Add(StoryBoardItem);
                // The check admits cards up to index + ONE_PAGE_MAX, one past the page size, but
                // the next page starts at that same card and moves it over, so every page but the
                // last ends up with ONE_PAGE_MAX cards. With a page size of 4 and 10 cards, page 0
                // takes 0 to 4, page 1 takes 4 to 8, page 2 takes 8 and 9, giving 4, 4 and 2.
                for (int z = index; z < m_BeanTransDic.Count; z++)
                {
                    if (z - index <= controller.view.mExportPanel.ONE_PAGE_MAX)
                    {
                        m_BeanTransList[z].SetParent(m_StoryBoardItemList[i].transform);
                        m_BeanTransList[z].transform.localScale = Vector3.one;
                    }
                    else
                    {
                        break;
                    }
                }
                controller.view.mExportPanel.NowInitPictureCount++;
            }
        }
        else if (PublicAttribute.mExportStyle == EnumController.ExportStyle.SingleShot)
        {
            controller.view.mExportPanel.m_PreViewMuch.Show();
            controller.view.mExportPanel.m_PreViewPanel.Hide();
            controller.view.mExportPanel.mInstructionPanel.Hide();
            yield return new WaitForSeconds(0.1f);
            for (int i = 0; i < controller.view.mExportPanel.PageNumberCount; i++)
            {
                yield return new WaitForSeconds(0.2f);
                GameObject StoryObj = Resources.Load("_sw/PreViewItemSingle") as GameObject;
                GameObject StoryBoardItem = controller.NewInstantiate(StoryObj);
                // Single-shot pages go into m_PreViewMuchGridPanel, the same grid ExportFormat
                // clears for non-storyboard styles.
                StoryBoardItem.transform.SetParent(controller.view.mExportPanel.m_PreViewMuchGridPanel);
                StoryBoardItem.transform.localScale = Vector3.one;
                int index = i * controller.view.mExportPanel.Single_ONEPAGE_MAX;
                m_StoryBoardItemList.Add(StoryBoardItem);
                for (int z = index; z < m_BeanTransDic.Count; z++)
                {
                    // Same paging rule as the storyboard branch, with Single_ONEPAGE_MAX as the
                    // page size.
                    if (z - index <= controller.view.mExportPanel.Single_ONEPAGE_MAX)
                    {
                        m_BeanTransList[z].SetParent(m_StoryBoardItemList[i].transform);
                        m_BeanTransList[z].transform.localScale = Vector3.one;
                    }
                    else
                    {
                        break;
                    }
                }
                controller.view.mExportPanel.NowInitPictureCount++;
            }
        }
        else if (PublicAttribute.mExportStyle == EnumController.ExportStyle.MuchShot)
        {
            controller.view.mExportPanel.m_PreViewMuch.Show();
            controller.view.mExportPanel.m_PreViewPanel.Hide();
            controller.view.mExportPanel.mInstructionPanel.Hide();
            yield return new WaitForSeconds(0.1f);
            for (int i = 0; i < controller.view.mExportPanel.PageNumberCount; i++)
            {
                yield return new WaitForSeconds(0.2f);
                GameObject StoryObj = Resources.Load("_sw/PreViewItemMuchShot") as GameObject;
                GameObject StoryBoardItem = controller.NewInstantiate(StoryObj);
                StoryBoardItem.transform.SetParent(controller.view.mExportPanel.m_PreViewMuchGridPanel);
                StoryBoardItem.transform.localScale = Vector3.one;
                int index = i * controller.view.mExportPanel.MuchOne_PAGE_MAX;
                m_StoryBoardItemList.Add(StoryBoardItem);
                for (int z = index; z < m_BeanTransDic.Count; z++)
                {
                    // Same paging rule again, with MuchOne_PAGE_MAX as the page size.
                    if (z - index <= controller.view.mExportPanel.MuchOne_PAGE_MAX)
                    {
                        m_BeanTransList[z].SetParent(m_StoryBoardItemList[i].transform);
                        m_BeanTransList[z].transform.localScale = Vector3.one;
                    }
                    else
                    {
                        break;
                    }

                }
                controller.view.mExportPanel.NowInitPictureCount++;
            }
        }
        // Two one-second pauses keep the paging display visible and then leave the finished
        // preview on screen before the save dialog opens.
        yield return new WaitForSeconds(1.0f);
        controller.view.mExportPanel.ExmportPictureNumberInit.Hide();
        yield return new WaitForSeconds(1.0f);
        try
        {
            // Export runs as its own coroutine, so this coroutine ends as soon as Export is
            // started.
            controller.StartCoroutine(Export());
        }
        catch (Exception)
        {

            throw;
        }

    }

    /// <summary>
    /// Asks for the output path with a native save dialog that opens in Constant.PROJECT_ARCHIVE
    /// and filters on png and jpg, then hands the path without its extension to ExportPicture.
    /// </summary>
    IEnumerator Export()
    {
        //开启协同文件保存。
        var extensions = new[] {
            new ExtensionFilter("导出图片", "png", "jpg" ),
        };
        string filePath = StandaloneFileBrowser.SaveFilePanel("导出故事版", Constant.PROJECT_ARCHIVE, string.Empty, extensions);
        // An empty path means the dialog was cancelled: the button is enabled again and the built
        // preview pages stay in place, but nothing is written.
        if (string.IsNullOrEmpty(filePath))
        {
            controller.view.mExportPanel.m_ExPortViewPanelButton.interactable = true;
            yield break;
        }
        // Backslashes are turned into slashes so the split below also finds the last segment of
        // Windows paths.
        filePath = filePath.Replace("\\", "/");
        // The last four characters are dropped as the extension, e.g. C:/out/board.png becomes
        // C:/out/board; this assumes a dot and three letters.
        string picturePath = filePath.Remove(filePath.Length - 4, 4);
        // folder is the last segment of that base, board in the example above, and is passed to
        // ExportPicture as its second argument.
        string folder = picturePath.Split('/')[picturePath.Split('/').Length - 1];

        // If the left mouse button went down in this frame, ExportPicture starts one frame later
        // instead.
        if (Input.GetMouseButtonDown(0))
        {
            yield return 0;
        }
        controller.StartCoroutine(ExportPicture(picturePath,folder));
    }

    /// <summary>
    /// Renders each page in m_StoryBoardItemList through the capture camera and writes it to path
    /// plus an underscore and the page index, in the format chosen by mExportPicturetype rather
    /// than the extension typed in the dialog.
    /// </summary>
    IEnumerator ExportPicture(string path,string fileName)
    {
        // The tips panel stays up until all files are written; the counter and slider are reset
        // for this third progress display.
        controller.view.mExportPanel.m_ExportTips.Show();
        controller.view.mExportPanel.NowInitPictureCount = 0;
        controller.view.mExportPanel.mExportExportPicText.text = string.Empty;
        controller.view.mExportPanel.mExportSlider.localScale = new Vector3(0f, 1f, 1f);
        yield return new WaitForSeconds(0.5f);
        // With no pages, nothing is rendered or written, yet the tips still close and the button
        // is enabled again.
        if (m_StoryBoardItemList.Count != 0)
        {
            // The capture size is the rect of the panel that holds this style's pages:
            // m_PreViewPanel for storyboard, m_PreViewMuch for both shot layouts.
            Rect m_PreViewRect = controller.view.mExportPanel.m_PreViewPanel.GetComponent<RectTransform>().rect;
            Rect m_PreViewMuchRect = controller.view.mExportPanel.m_PreViewMuch.GetComponent<RectTransform>().rect;
            if (PublicAttribute.mExportStyle == EnumController.ExportStyle.StoryBoard)
            {
                controller.view.mExportPanel.rect_width = m_PreViewRect.width;
                controller.view.mExportPanel.rect_height = m_PreViewRect.height;
            }
            else if (PublicAttribute.mExportStyle == EnumController.ExportStyle.SingleShot)
            {
                controller.view.mExportPanel.rect_width = m_PreViewMuchRect.width;
                controller.view.mExportPanel.rect_height = m_PreViewMuchRect.height;
            }
            else if (PublicAttribute.mExportStyle == EnumController.ExportStyle.MuchShot)
            {
                controller.view.mExportPanel.rect_width = m_PreViewMuchRect.width;
                controller.view.mExportPanel.rect_height = m_PreViewMuchRect.height;
            }
            // Only one page is active while the camera renders, so each image shows a single page:
            // all pages are switched off, then the current one is shown.
            for (int i = 0; i < m_StoryBoardItemList.Count; i++)
            {
                for (int z = 0; z < m_StoryBoardItemList.Count; z++)
                {
                    m_StoryBoardItemList[z].SetActive(false);
                }
                m_StoryBoardItemList[i].Show();
                controller.view.mExportPanel.NowInitPictureCount++;
                // The wait lets frames pass after the page switch before the camera renders.
                yield return new WaitForSeconds(0.2f);
                // The render texture takes the rect size rounded down, e.g. a 1754.6 by 1240.2
                // rect gives a 1754 by 1240 texture, with no depth buffer.
                RenderTexture mRender = new RenderTexture(Mathf.FloorToInt(controller.view.mExportPanel.rect_width), Mathf.FloorToInt(controller.view.mExportPanel.rect_height), 0);
                controller.view.mExportPanel.m_CaptureCamera.GetComponent<Camera>().targetTexture = mRender;
                controller.view.mExportPanel.m_CaptureCamera.GetComponent<Camera>().Render();
                // ReadPixels copies from the active render texture, so the camera's target is made
                // active before reading, and both the camera target and the active texture are
                // cleared afterwards.
                RenderTexture.active = mRender;
                Texture2D t = new Texture2D(Mathf.FloorToInt(controller.view.mExportPanel.rect_width), Mathf.FloorToInt(controller.view.mExportPanel.rect_height), TextureFormat.ARGB32, true);
                t.ReadPixels(new Rect(0, 0, controller.view.mExportPanel.rect_width, controller.view.mExportPanel.rect_height), 0, 0, false);
                t.Apply();
                controller.view.mExportPanel.m_CaptureCamera.GetComponent<Camera>().targetTexture = null;
                RenderTexture.active = null;
                // The render texture, and the Texture2D further down, are destroyed on every page
                // so each iteration frees what it created.
                GameObject.Destroy(mRender);

                // The page index becomes the suffix: with base C:/out/board, page 0 is written as
                // C:/out/board_0.png or C:/out/board_0.jpg. File.WriteAllBytes replaces any
                // existing file of that name.
                string name = "_" + i;
                if (PublicAttribute.mExportPicturetype == EnumController.ExportPictureStyle.JPG)
                {
                    byte[] bytes = t.EncodeToJPG();
                    t.Compress(true);
                    File.WriteAllBytes(path + name + ".jpg", bytes);
                }
                else
                {
                    byte[] bytes = t.EncodeToPNG();
                    t.Compress(true);
                    File.WriteAllBytes(path + name + ".png", bytes);
                }
                GameObject.Destroy(t);
            }

        }
        // All pages are shown again so the preview panel displays the whole export after capture.
        foreach (GameObject g in m_StoryBoardItemList)
        {
            g.Show();
        }
        yield return new WaitForSeconds(1.0f);
        // Closing the tips and enabling the button ends the chain; a new ExportFormat call can
        // start from here.
        controller.view.mExportPanel.m_ExportTips.Hide();
        controller.view.mExportPanel.m_ExPortViewPanelButton.interactable = true;
    }

    void Update()
    {

    }
}
