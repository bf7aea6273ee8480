/*
 * Runs the storyboard screen in one of two layouts, chosen by PublicAttribute.storyBoardType: a
 * storyboard grid of rows under storyGridPanel, or a shooting grid of cells under
 * mStoryShootContent. Every row or cell is named with the id of its picture record. Methods parse
 * that name, fetch the DB_SigPictrureBean through controller.mode, and write edited text and
 * overlay marks back to it. Each record's weight is its position, and copy, cut, paste, delete and
 * drag-insert keep it in step with the sibling index by shifting the weights of the other live
 * records inside a database callback. Selection and clipboard state live in static fields on
 * StoryBoardPanel and PublicAttribute and are shared with the magnifier (mStoryEdior), which
 * mirrors the selected picture and its marks. Mode switches save first, then rebuild the rows,
 * then select the first row after a short delay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using MVCS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A plain class, not a component, reached by other code as controller.storyBoardCommon. Its own
/// state is only the two row snapshots used for arrow navigation. Everything else it reads or
/// changes is static state on StoryBoardPanel and PublicAttribute, or fields of the view held by
/// the controller.
/// </summary>
public class StoryBoardCommon
{

    #region 数据初始化
    /// <summary>
    /// Every view, model and helper access in this class goes through this singleton, so all
    /// methods act on the one shared storyboard view and the one model.
    /// </summary>
    private ControllerManager controller;
    /// <summary>
    /// Storyboard rows in sibling order, rebuilt by UpOrDownArrow. NowSelectUpShow and
    /// NowSelectDownShow search it for the current selection, so it must be refreshed just before
    /// them, or a reordered grid would move the selection to the wrong neighbour.
    /// </summary>
    private List<GameObject> StoryAltasPictureList = new List<GameObject>();
    /// <summary>
    /// Holds the "Picture" child of each shooting cell, not the cell itself, because
    /// mShootSelectItemGo points at that child and is compared against these entries.
    /// </summary>
    private List<GameObject> mShootStoryItemList = new List<GameObject>();
    public StoryBoardCommon()
    {
        // The singleton is resolved once at construction, so a ControllerManager must already
        // exist when this object is created.
        controller = Singleton<ControllerManager>.Instance;

    }
    #endregion

    #region 故事板UI界面的接口
    /// <summary>
    /// Vertical baselines for the storyboard grid, all rebuilt by CommonSpace. The video and
    /// exchange lists get a single entry each. The two atlas lists get one band per row pitch.
    /// </summary>
    public static List<float> CommonSpaceTop = new List<float>();
    public static List<float> CommonSpaceBottom = new List<float>();
    public static List<float> CommonAltasSpcaeTop = new List<float>();
    public static List<float> CommonAltasSpaceBottom = new List<float>();
    public static List<float> CommonAltasExchangeTop = new List<float>();
    public static List<float> CommonAltasExchangeBottom = new List<float>();

    // 视频、图片、大图片上下空格计算
    public void CommonSpace()
    {
        // All six lists are cleared first, so each call fully replaces the previous baselines
        // instead of appending to them.
        CommonSpaceTop.Clear();
        CommonSpaceBottom.Clear();

        CommonAltasSpcaeTop.Clear();
        CommonAltasSpaceBottom.Clear();
        CommonAltasExchangeTop.Clear();
        CommonAltasExchangeBottom.Clear();

        //视频图
        float videoStarY = -StoryBoardPanel.m_GridSpace - StoryBoardPanel.m_GridCellY;
        // Worked example with m_GridSpace 10 and m_GridCellY 100: the video top is -110 and the
        // video bottom is -120. The atlas band runs from -60 down to -170. The exchange line is
        // -10 at the top and -60 at the bottom.
        CommonSpaceTop.Add(videoStarY);

        float videoEndY = videoStarY - StoryBoardPanel.m_GridSpace;
        CommonSpaceBottom.Add(videoEndY);

        //图片集
        float altasStarY = videoStarY + StoryBoardPanel.m_GridCellY / 2;
        CommonAltasSpcaeTop.Add(altasStarY);

        // The atlas band extends half a cell past each end of the video band, so it is one full
        // cell taller than the video gap.
        float altasEndY = videoEndY - StoryBoardPanel.m_GridCellY / 2;
        CommonAltasSpaceBottom.Add(altasEndY);

        //交换时判断的基线
        float exStarY = altasStarY + (StoryBoardPanel.m_GridCellY) / 2;
        CommonAltasExchangeTop.Add(exStarY);

        // The bottom exchange baseline is the same value as the first atlas top, so the exchange
        // zone sits directly above the first atlas band.
        float exEndY = altasStarY;
        CommonAltasExchangeBottom.Add(exEndY);

        //串联出其余格子范围
        for (int i = 1; i < controller.view.storyGridPanel.childCount - 1; i++)
        {
            //图片集
            altasStarY += -StoryBoardPanel.m_GridSpace - StoryBoardPanel.m_GridCellY;
            // Each pass moves both atlas bounds down by one row pitch (space plus cell, 110 in the
            // example above). The loop runs childCount-2 times, so the atlas lists end with
            // childCount-1 entries when there are two or more rows, and with one entry otherwise.
            CommonAltasSpcaeTop.Add(altasStarY);

            altasEndY += -StoryBoardPanel.m_GridSpace - StoryBoardPanel.m_GridCellY;
            CommonAltasSpaceBottom.Add(altasEndY);

        }
    }
    /// <summary>
    /// Leaves the storyboard for the export screen. It switches the page state to 3D item mode,
    /// saves the scene, and swaps the side panels for the ready panel. It then calls the ready
    /// controller's export handler and marks the export button as pressed. The current storyboard
    /// edits are saved last, from the rows, which are still in the grid at that point.
    /// </summary>
    public void StoryBoardExport()
    {
        // These two global flags are what other code reads to know the app is back on the 3D page
        // with item operations.
        PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        controller.mode.SaveScene();
        controller.view.HideUIPanel(EnumController.UIPanelType.LeftPanel);
        controller.view.HideUIPanel(EnumController.UIPanelType.ProjectPanel);
        controller.view.ShowUIPanel(EnumController.UIPanelType.ReadyPanel);
        controller.view.HideUIPanel(EnumController.UIPanelType.RightPanel);
        controller.ready.BtnExport(controller.view.mExportPanel.gameObject, controller.view.readyPanel.panelList);
        controller.view.readyPanel.BtnDown(controller.view.readyPanel.btnExport);
        controller.allItemControl.ResetItem();
        controller.view.projectPanel.SetDendrogram(true);
        controller.storyBoardCommon.SaveStoryBoardData();
    }
    // 退回到3D场景
    public void BackTo3DPage()
    {
        // Restores the 3D page. The right-click menu is closed, and the edits are saved while the
        // rows still exist. Only then is the storyboard panel hidden and the scene view
        // re-initialised. SigPictureLoad then reloads the pictures for the current project and
        // scene.
        controller.view.projectPanel.SetDendrogram(true);
        PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        controller.view.ShowUIPanel(EnumController.UIPanelType.RightPanel);
        controller.view.ShowUIPanel(EnumController.UIPanelType.ProjectPanel);
        controller.view.ShowUIPanel(EnumController.UIPanelType.LeftPanel);
        if (StoryBoardPanel.m_rightClickPanel.activeSelf)
        {
            StoryBoardPanel.m_rightClickPanel.Hide();
        }
        SaveStoryBoardData();
        controller.view.storyBoardPanel.gameObject.Hide();
        controller.controllerCommon.InitScenceView();
        controller.mode.SigPictureLoad(Constant.CURRENT_PROJECTID, Constant.CURRENT_SCENEID);
    }

    /// <summary>
    /// 保存故事板数据
    /// </summary>
    public void SaveStoryBoardData()
    {
        // The storyboard branch reads each row's input fields by child name. long.Parse on the row
        // name means any child of storyGridPanel whose name is not a number throws
        // FormatException. Rows whose record lookup returns null are skipped.
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            foreach (Transform item in controller.view.storyGridPanel)
            {
                long boardId = long.Parse(item.name);
                string content = controller.controllerCommon.GetChildText(item, "Content");
                string dialoque = controller.controllerCommon.GetChildText(item, "Dialogue");
                string tinme = controller.controllerCommon.GetChildText(item, "Time");
                string amplitude = controller.controllerCommon.GetChildText(item, "AmplitudeContent");
                string mirrorText = controller.controllerCommon.GetChildText(item, "MirrorText");//镜头号
                DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(boardId);
                if (bean != null)
                {
                    bean.movement = content;
                    bean.dialogue = dialoque;
                    bean.time = tinme;
                    // dispatch is the overlay marks on the row's "SpriteObj", serialised by
                    // SaveStoryAltasData. SetStoryItemMsg feeds it back to LoadStoryAltasData when
                    // the row is rebuilt.
                    bean.dispatch = controller.controllerCommon.SaveStoryAltasData(controller.controllerCommon.GetTransformByTag(item, "SpriteObj"));
                    bean.amplitude = amplitude;
                    // A shot number equal to the row's one-based position, or an emptied one, goes
                    // back to the automatic number (weight + 1), so numbering follows reorders.
                    bean.mirrorText = mirrorText.Trim().Length == 0 || mirrorText == (item.GetSiblingIndex() + 1).ToString() ? null : mirrorText;
                    controller.mode.UpdateSigPicture(bean);
                }
            }
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            // 如果当前单个条目正在编辑，保存当前单个条目
            if (controller.view.storyBoardPanel.mShootSelectItemGo)
            {
                // mShootSelectItemGo is the cell's "Picture" child, so its parent is the cell that
                // carries the record id as its name.
                long boardId = long.Parse(controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.name);
                DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(boardId);
                bean.movement = controller.view.storyBoardPanel.mShootActionInput.text;
                bean.dialogue = controller.view.storyBoardPanel.mShootDialogue.text;
                bean.time = controller.view.storyBoardPanel.mShootTime.text;
                //镜头号: as in the storyboard branch, the position's number or an empty one is automatic
                string mirror = controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.Find("MirrorNumber").GetComponent<InputField>().text;
                bean.mirrorText = mirror.Trim().Length == 0 || mirror == (controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.GetSiblingIndex() + 1).ToString() ? null : mirror;
                controller.mode.UpdateSigPicture(bean);

                controller.view.storyBoardPanel.mShootMirrorText.text = string.Empty;
                controller.view.storyBoardPanel.mShootActionInput.text = string.Empty;
                controller.view.storyBoardPanel.mShootDialogue.text = string.Empty;
                controller.view.storyBoardPanel.mShootTime.text = string.Empty;
            }
            // Then every shooting cell's overlay marks are saved. UpdateSigPictureDispatch is
            // given only the id and the dispatch string, not the whole bean.
            foreach (Transform itemTr in controller.view.mStoryShootContent)
            {
                long boardId = long.Parse(itemTr.name);
                DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(boardId);
                if (bean != null)
                {
                    bean.dispatch = Singleton<ControllerManager>.Instance.controllerCommon.SaveStoryAltasData(controller.controllerCommon.GetTransformByTag(itemTr, "ShootSpriteObj"));
                    controller.mode.UpdateSigPictureDispatch(boardId, bean.dispatch);
                }
            }
        }
        // Runs in both modes after the mode-specific writes, so the filter parameters of the
        // current selection are saved on every call.
        controller.controllerCommon.CommonSaveFilterParameter();
    }

    /// <summary>
    /// 判断点击为空或者不相符时关闭右键工具栏
    /// </summary>
    public void IsCloseRightPanel(GameObject go)
    {
        // && binds tighter than ||, so this reads as "null, or a name that matches none of the
        // five menu items". A click on a menu item leaves the menus open for that item's own
        // handler. Any other click closes both menus.
        if (go == null || go.name != "Add" && go.name != "Copy" && go.name != "Shear" && go.name != "Paste" && go.name != "Delete")
        {
            // both menus: the storyboard's and the shooting grid's
            StoryBoardPanel.m_rightClickPanel.Hide();
            StoryBoardPanel.mrightShootClickPanel.Hide();
        }
    }
    #endregion

    #region 当前图集放大镜界面显示公共接口
    /// <summary>
    /// 左边按钮点击
    /// </summary>
    public void LeftUpPage()
    {
        // The snapshot must be rebuilt before the selection moves, because the search inside
        // NowSelectUpShow runs over StoryAltasPictureList.
        UpOrDownArrow();
        NowSelectUpShow();
    }
    /// <summary>
    /// 右边按钮点击
    /// </summary>
    public void RightDownPage()
    {
        // Same pairing as LeftUpPage, moving one row forward instead of back.
        UpOrDownArrow();
        NowSelectDownShow();
    }
    /// <summary>
    /// 上翻界面
    /// </summary>
    public void ShootLeftUpPage()
    {
        // Shooting counterpart: refresh the list of cell pictures, then move the selection one
        // cell back.
        ShootUpOrDownArrow();
        ShootNowSelectUpShow();
    }
    /// <summary>
    /// 下翻界面
    /// </summary>
    public void ShootRightDownPage()
    {
        // Shooting counterpart moving one cell forward.
        ShootUpOrDownArrow();
        ShootNowSelectDownShow();
    }
    /// <summary>
    /// 获取所有故事板图片集条目
    /// </summary>
    public void UpOrDownArrow()
    {
        // Filled in current sibling order with the row objects themselves, the same objects that
        // NowSelectGameObj holds in storyboard mode.
        StoryAltasPictureList.Clear();
        foreach (Transform itemTrasnform in this.controller.view.storyGridPanel.transform)
        {
            StoryAltasPictureList.Add(itemTrasnform.gameObject);
        }
    }
    public void ShootUpOrDownArrow()
    {
        mShootStoryItemList.Clear();
        foreach (Transform itemTrasnform in this.controller.view.mStoryShootContent.transform)
        {
            // Every child of the shooting content needs a "Picture" child. Otherwise Find returns
            // null and .gameObject throws.
            mShootStoryItemList.Add(itemTrasnform.Find("Picture").gameObject);
        }
    }
    /// <summary>
    /// 当前点击物体向上寻找后的状态
    /// </summary>
    public void ShootNowSelectUpShow()
    {
        // Does nothing when no cell is selected or the magnifier shows no sprite. At the first
        // cell the method returns with the selection unchanged. Otherwise the side editor's text
        // is saved to the old cell's record before the selection moves back by one.
        if (controller.view.storyBoardPanel.mShootSelectItemGo == null || controller.view.mStoryEdior.GetComponent<Image>().sprite == null)
        {
            return;
        }
        for (int i = 0; i < mShootStoryItemList.Count; i++)
        {
            if (controller.view.storyBoardPanel.mShootSelectItemGo == mShootStoryItemList[i])
            {
                if ((i - 1) >= 0)
                {
                    // Runs while the old cell is still selected. CommonGetFilterParameter is
                    // called only after the selection has moved, which brackets the change with a
                    // save for the old item and a load for the new one.
                    controller.controllerCommon.CommonSaveFilterParameter();
                    // ClickState is the cell's highlight. It is hidden here on the cell being
                    // left, and ShootCommonShow shows it on the new one.
                    controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.Find("ClickState").gameObject.Hide();
                    long boardId = long.Parse(controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.name);
                    // The record is not null-checked, so a cell whose id has no record throws
                    // here.
                    DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(boardId);
                    bean.movement = controller.view.storyBoardPanel.mShootActionInput.text;
                    bean.dialogue = controller.view.storyBoardPanel.mShootDialogue.text;
                    bean.time = controller.view.storyBoardPanel.mShootTime.text;
                    controller.mode.UpdateSigPicture(bean);

                    // The delete target is kept equal to the new selection, so a following delete
                    // acts on the cell the user now sees.
                    controller.view.storyBoardPanel.mShootSelectItemGo = mShootStoryItemList[(i - 1)];
                    controller.view.storyBoardPanel.mShootDelectItemGo = controller.view.storyBoardPanel.mShootSelectItemGo;
                    StoryBoardPanel.NowSelectGameObj = controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.gameObject;
                    Debug.Log("故事板选中物体::" + StoryBoardPanel.NowSelectGameObj.name);
                    ShootCommonShow();
                    controller.controllerCommon.CommonGetFilterParameter();
                    break;
                }
                else
                {
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 当前点击物体向下寻找后的状态
    /// </summary>
    public void ShootNowSelectDownShow()
    {
        // Mirrors ShootNowSelectUpShow moving one cell forward; at the last cell it returns
        // unchanged. Here the filter load runs before ShootCommonShow, while the backward version
        // calls them in the opposite order.
        if (controller.view.storyBoardPanel.mShootSelectItemGo == null || controller.view.mStoryEdior.GetComponent<Image>().sprite == null)
        {
            return;
        }
        for (int i = 0; i < mShootStoryItemList.Count; i++)
        {
            if (controller.view.storyBoardPanel.mShootSelectItemGo == mShootStoryItemList[i])
            {

                if ((i + 1) < mShootStoryItemList.Count)
                {
                    controller.controllerCommon.CommonSaveFilterParameter();
                    controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.Find("ClickState").gameObject.Hide();
                    long boardId = long.Parse(controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.name);
                    DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(boardId);
                    bean.movement = controller.view.storyBoardPanel.mShootActionInput.text;
                    bean.dialogue = controller.view.storyBoardPanel.mShootDialogue.text;
                    bean.time = controller.view.storyBoardPanel.mShootTime.text;
                    controller.mode.UpdateSigPicture(bean);

                    controller.view.storyBoardPanel.mShootSelectItemGo = mShootStoryItemList[(i + 1)];
                    StoryBoardPanel.NowSelectGameObj = controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.gameObject;
                    Debug.Log("故事板选中物体::" + StoryBoardPanel.NowSelectGameObj.name);
                    controller.view.storyBoardPanel.mShootDelectItemGo = controller.view.storyBoardPanel.mShootSelectItemGo;
                    controller.controllerCommon.CommonGetFilterParameter();
                    ShootCommonShow();
                    break;
                }
                else
                {
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 当前图集放大镜界面显示物体常用函数
    /// </summary>
    void ShootCommonShow()
    {
        // Fills the side editor and magnifier from the selected cell's record. The shot number
        // shows mirrorText when set, or else weight+1, so weight 4 shows "5". mStoryEdior is
        // renamed to the cell's sibling index, and RightClickDelete compares that name to decide
        // whether the magnifier is showing a deleted item.
        if (controller.view.storyBoardPanel.mShootSelectItemGo)
        {
            controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.Find("ClickState").gameObject.Show();
            long boardId = long.Parse(controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.name);
            DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(boardId);
            controller.view.storyBoardPanel.mShootMirrorText.text = string.IsNullOrEmpty(bean.mirrorText) ? (bean.weight + 1).ToString() : bean.mirrorText;
            controller.view.storyBoardPanel.mShootActionInput.text = bean.movement;
            controller.view.storyBoardPanel.mShootDialogue.text = bean.dialogue;
            controller.view.storyBoardPanel.mShootTime.text = bean.time;
            controller.view.mStoryEdior.name = controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.GetSiblingIndex().ToString();
            controller.view.mStoryEdior.GetComponent<Image>().sprite = controller.view.storyBoardPanel.mShootSelectItemGo.GetComponent<Image>().sprite;
            // All marks under the magnifier's first child are hidden first, so marks from the
            // previously shown picture do not stay visible.
            if (controller.view.mStoryEdior.transform.GetChild(0).childCount != 0)
            {
                foreach (Transform trasnform in controller.view.mStoryEdior.transform.GetChild(0))
                {
                    trasnform.gameObject.SetActive(false);
                }
            }
            if (controller.view.storyBoardPanel.mShootSelectItemGo.transform.childCount != 0)
            {
                foreach (Transform trasnform in controller.view.storyBoardPanel.mShootSelectItemGo.transform)
                {
                    // For each mark under the picture, the dictionary key paired with it as a
                    // value is shown again. This is a full scan of the dictionary per child, so
                    // the cost is children times entries.
                    foreach (var item in element.EleEdiotrMark)
                    {
                        if (item.Value.Equals(trasnform.gameObject))
                        {
                            GameObject resultObj = item.Key;
                            resultObj.SetActive(true);
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// 当前图集放大镜界面的预览图显示与否
    /// </summary>
    public void MarkShowHide(Transform trans)
    {
        // The same hide-all-then-show-paired-keys step as ShootCommonShow, but for any picture
        // transform passed in. trans must not be null.
        if (controller.view.mStoryEdior.transform.GetChild(0).childCount != 0)
        {
            foreach (Transform trasnform in controller.view.mStoryEdior.transform.GetChild(0))
            {
                trasnform.gameObject.SetActive(false);
            }
        }

        if (trans.childCount != 0)
        {
            foreach (Transform tr in trans)
            {
                foreach (var item in element.EleEdiotrMark)
                {
                    if (item.Value.Equals(tr.gameObject))
                    {
                        GameObject resultObj = item.Key;
                        resultObj.SetActive(true);
                    }
                }

            }
        }
    }

    /// <summary>
    /// 当前图集放大镜界面显示物体点击显示
    /// </summary>
    public void SelectItemShow(bool isShow)
    {

        if (StoryBoardPanel.NowSelectGameObj == null)
        {
            return;
        }
        // GetComponentsInChildren without arguments returns the root and only active descendants,
        // so inactive fields keep their colour.
        Transform[] transformPartent = StoryBoardPanel.NowSelectGameObj.GetComponentsInChildren<Transform>();

        if (isShow)
        {
            // The row currently marked as cut (msherTrans) is left alone, so its cut colouring is
            // not overwritten by the selection highlight.
            if (StoryBoardPanel.NowSelectGameObj != StoryBoardPanel.msherTrans && PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                foreach (Transform transform in transformPartent)
                {
                    // Input fields other than the shot number get the ClickTure highlight. Each of
                    // them must also carry an Image component, or this line throws.
                    if (transform.GetComponent<InputField>())
                    {
                        if (transform.name != "MirrorText")
                        {
                            transform.GetComponent<Image>().color = controller.view.storyBoardPanel.ClickTure;
                        }

                    }
                    else if (transform.tag == "SpriteObj")
                    {
                        // Both branches set the picture to white, so only the input fields change
                        // between selected and unselected.
                        transform.GetComponent<Image>().color = UnityEngine.Color.white;
                    }
                }
            }
            // In shooting mode the highlight is the cell's ClickState child, not a colour change.
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                if (StoryBoardPanel.NowSelectGameObj.transform.Find("ClickState").gameObject)
                {
                    StoryBoardPanel.NowSelectGameObj.transform.Find("ClickState").gameObject.Show();
                }

            }
        }
        else
        {
            // Reverses the highlight: every input field except the shot number goes back to white.
            if (StoryBoardPanel.NowSelectGameObj != StoryBoardPanel.msherTrans && PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                foreach (Transform transform in transformPartent)
                {
                    if (transform.GetComponent<InputField>())
                    {
                        if (transform.name != "MirrorText")
                        {
                            transform.GetComponent<Image>().color = UnityEngine.Color.white;
                        }

                    }
                    else if (transform.tag == "SpriteObj")
                    {
                        transform.GetComponent<Image>().color = UnityEngine.Color.white;
                    }
                }
            }
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                if (StoryBoardPanel.NowSelectGameObj.transform.Find("ClickState").gameObject)
                {
                    StoryBoardPanel.NowSelectGameObj.transform.Find("ClickState").gameObject.Hide();
                }

            }
        }
    }
    /// <summary>
    /// Writes the selected row's stored filter parameter string back through
    /// UpdataSigPictureParameter. It works in both modes because NowSelectGameObj is the row or
    /// cell that carries the record id as its name.
    /// </summary>
    public void SavePictureFilterParameter()
    {
        if (!StoryBoardPanel.NowSelectGameObj)
        {
            return;
        }
        long boardId = long.Parse(StoryBoardPanel.NowSelectGameObj.name);
        DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(boardId);
        controller.mode.UpdataSigPictureParameter(boardId, bean.fiterParameter);
    }
    public void LoadPictureFilterParameter()
    {
    }
    /// <summary>
    /// 改变故事板选中物体名称
    /// </summary>
    public void UpOrDownArrowShow(GameObject go)
    {
        // Maps a clicked object to its row and moves the selection there. A SpriteObj sits three
        // levels below its row. DeleteAltasLine and ShootSpriteObj are direct children. Content,
        // Dialogue and Time sit two levels below. If the click matches none of these, the
        // selection stays as it was, but the filter save and load still run.
        if (go != null)
        {

            if (StoryBoardPanel.NowSelectGameObj)
            {
                // Only storyboard targets toggle the colour highlight. A ShootSpriteObj click
                // changes the selection without calling SelectItemShow.
                if (go.tag == "SpriteObj" || go.tag == "DeleteAltasLine" || go.name == "Content" || go.name == "Dialogue" || go.name == "Time")
                {
                    SelectItemShow(false);
                }
                // Saves the filter parameters of the row being left, before NowSelectGameObj is
                // reassigned below.
                controller.controllerCommon.CommonSaveFilterParameter();
            }
            if (go.tag == "SpriteObj")
            {
                StoryBoardPanel.NowSelectGameObj = go.transform.parent.parent.parent.gameObject;
            }
            else if (go.tag == "DeleteAltasLine")
            {

                StoryBoardPanel.NowSelectGameObj = go.transform.parent.gameObject;
            }
            else if (go.name == "Content")
            {
                StoryBoardPanel.NowSelectGameObj = go.transform.parent.parent.gameObject;
            }
            else if (go.name == "Dialogue")
            {
                StoryBoardPanel.NowSelectGameObj = go.transform.parent.parent.gameObject;
            }
            else if (go.name == "Time")
            {
                StoryBoardPanel.NowSelectGameObj = go.transform.parent.parent.gameObject;
            }
            else if (go.tag == "ShootSpriteObj")
            {
                StoryBoardPanel.NowSelectGameObj = go.transform.parent.gameObject;
            }
            if (StoryBoardPanel.NowSelectGameObj)
            {
                Debug.LogError("故事板选中物体NowSelectGameObj::" + StoryBoardPanel.NowSelectGameObj.name);
            }

            if (StoryBoardPanel.NowSelectGameObj)
            {
                if (go.tag == "SpriteObj" || go.tag == "DeleteAltasLine" || go.name == "Content" || go.name == "Dialogue" || go.name == "Time")
                {
                    SelectItemShow(true);
                }
                // Loads the filter parameters of the newly selected row, mirroring the save done
                // before the switch.
                controller.controllerCommon.CommonGetFilterParameter();
            }
        }
    }
    /// <summary>
    /// 当前图集放大镜界面显示物体向上一位置
    /// </summary>
    public void NowSelectUpShow()
    {
        // Storyboard counterpart of ShootNowSelectUpShow. It does not save text here, because the
        // row's own input fields hold it. SelectItemShow(false) clears the old row's highlight
        // before the switch, and CommonShow highlights the new row. At the first row it returns
        // unchanged.
        if (StoryBoardPanel.NowSelectGameObj == null || controller.view.mStoryEdior.GetComponent<Image>().sprite == null)
        {
            return;
        }
        for (int i = 0; i < StoryAltasPictureList.Count; i++)
        {
            if (StoryBoardPanel.NowSelectGameObj == StoryAltasPictureList[i])
            {
                if ((i - 1) >= 0)
                {
                    SelectItemShow(false);
                    controller.controllerCommon.CommonSaveFilterParameter();
                    Transform[] transformPartent = StoryBoardPanel.NowSelectGameObj.GetComponentsInChildren<Transform>();
                    StoryBoardPanel.NowSelectGameObj = StoryAltasPictureList[(i - 1)];
                    Debug.Log("故事板选中物体::" + StoryBoardPanel.NowSelectGameObj.name);
                    controller.controllerCommon.CommonGetFilterParameter();
                    CommonShow();
                    break;
                }
                else
                {
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 当前图集放大镜界面显示物体向下一位置
    /// </summary>
    public void NowSelectDownShow()
    {
        if (StoryBoardPanel.NowSelectGameObj == null || controller.view.mStoryEdior.GetComponent<Image>().sprite == null)
        {
            return;
        }
        for (int i = 0; i < StoryAltasPictureList.Count; i++)
        {
            if (StoryBoardPanel.NowSelectGameObj == StoryAltasPictureList[i])
            {

                if ((i + 1) < StoryAltasPictureList.Count)
                {
                    // Before moving forward, every Outline on the old row's active descendants is
                    // reset to an effect distance of (1, 1). The backward move does not do this.
                    Transform[] transformPartent = StoryBoardPanel.NowSelectGameObj.GetComponentsInChildren<Transform>();
                    foreach (Transform tr in transformPartent)
                    {
                        if (tr.GetComponent<Outline>())
                        {
                            tr.GetComponent<Outline>().effectDistance = new Vector2(1, 1);
                        }
                    }
                    SelectItemShow(false);
                    controller.controllerCommon.CommonSaveFilterParameter();
                    StoryBoardPanel.NowSelectGameObj = StoryAltasPictureList[(i + 1)];
                    Debug.Log("故事板选中物体::" + StoryBoardPanel.NowSelectGameObj.name);
                    controller.controllerCommon.CommonGetFilterParameter();
                    CommonShow();
                    break;
                }
                else
                {
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 当前图集放大镜界面显示物体常用函数
    /// </summary>
    void CommonShow()
    {
        // Shows the selected row in the magnifier. It highlights the row and names mStoryEdior
        // with the row's sibling index. It copies the sprite already loaded on the row's
        // SpriteObj, then shows only the marks paired with that picture's children.
        if (StoryBoardPanel.NowSelectGameObj != null)
        {
            SelectItemShow(true);
            controller.view.mStoryEdior.name = StoryBoardPanel.NowSelectGameObj.transform.GetSiblingIndex().ToString();
            // GetTransformByTag must find a SpriteObj in the row, or objTrans is null and the next
            // line throws.
            Transform objTrans = controller.controllerCommon.GetTransformByTag(StoryBoardPanel.NowSelectGameObj.transform, "SpriteObj");
            controller.view.mStoryEdior.GetComponent<Image>().sprite = objTrans.GetComponent<Image>().sprite;
            if (controller.view.mStoryEdior.transform.GetChild(0).childCount != 0)
            {
                foreach (Transform trasnform in controller.view.mStoryEdior.transform.GetChild(0))
                {
                    trasnform.gameObject.SetActive(false);
                }
            }
            if (objTrans.childCount != 0)
            {
                foreach (Transform tr in objTrans)
                {
                    foreach (var item in element.EleEdiotrMark)
                    {
                        if (item.Value.Equals(tr.gameObject))
                        {
                            GameObject resultObj = item.Key;
                            resultObj.SetActive(true);
                        }
                    }

                }
            }
        }
    }
    /// <summary>
    /// 判断点击的物体是否为当前选中的项目或者故事板图集
    /// </summary>
    public void LeftClickSelect(GameObject LeftSelectGameObj)
    {
        // Records what a later copy, cut or paste acts on. m_CopyOrShearType says whether a whole
        // row or a text field was clicked. The target goes into
        // StoryBoardPanel.m_RightMouseSelectObj in storyboard mode and into mShootNowSelectItem in
        // shooting mode. PastStroyAltas later compares this type with the type stored at copy
        // time.
        if (LeftSelectGameObj != null)
        {
            Debug.Log("PublicAttribute.isPasteQuickToStartFlag::" + PublicAttribute.isPasteQuickToStartFlag);
            //单击显示
            if (PublicAttribute.isStoryBoaedQuickBarHigh)
            {
                PublicAttribute.isStoryBoaedQuickBarHigh = false;
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
                {
                    if (controller.view.storyGridPanel.childCount != 0)
                    {
                        foreach (Transform PriantTrans in controller.view.storyGridPanel)
                        {
                            if (PriantTrans.transform.Find("MirrorNumber"))
                            {
                                if (PriantTrans.transform.Find("MirrorNumber/CopyShearLine"))
                                {
                                    if (PriantTrans.transform.Find("MirrorNumber/CopyShearLine").gameObject.activeSelf)
                                    {
                                        PriantTrans.transform.Find("MirrorNumber/CopyShearLine").gameObject.Hide();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Branch order matters: names are tested before the parent test and the tag test. A
            // MirrorNumber that is a direct child of a row therefore selects the row through its
            // parent.
            if (LeftSelectGameObj.name == "MirrorNumber")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.StoryAltasLine;
                StoryBoardPanel.m_RightMouseSelectObj = LeftSelectGameObj.transform.parent.gameObject;

            }
            else if (LeftSelectGameObj.name == "Content")
            {

                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                // Text targets keep the field itself, not its row, because paste splices text
                // straight into that InputField.
                StoryBoardPanel.m_RightMouseSelectObj = LeftSelectGameObj;
            }
            else if (LeftSelectGameObj.name == "Dialogue")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                StoryBoardPanel.m_RightMouseSelectObj = LeftSelectGameObj;
            }
            else if (LeftSelectGameObj.name == "Time")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                StoryBoardPanel.m_RightMouseSelectObj = LeftSelectGameObj;
            }
            else if (LeftSelectGameObj.transform.parent == controller.view.storyGridPanel)
            {

                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.StoryAltasLine;
                StoryBoardPanel.m_RightMouseSelectObj = LeftSelectGameObj;

            }
            else if (LeftSelectGameObj.tag == "SpriteObj")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.StoryAltasLine;
                // A SpriteObj sits three levels below its row, the same depth used in
                // UpOrDownArrowShow and Delete.
                StoryBoardPanel.m_RightMouseSelectObj = LeftSelectGameObj.transform.parent.parent.parent.gameObject;

            }


            //镜头精修相关
            else if (LeftSelectGameObj.name == "ActionInPut")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                controller.view.storyBoardPanel.mShootNowSelectItem = LeftSelectGameObj;
            }
            else if (LeftSelectGameObj.name == "ShootDialogue")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                controller.view.storyBoardPanel.mShootNowSelectItem = LeftSelectGameObj;
            }
            else if (LeftSelectGameObj.name == "ShootTime")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.Content;
                controller.view.storyBoardPanel.mShootNowSelectItem = LeftSelectGameObj;
            }
            else if (LeftSelectGameObj.tag == "ShootSpriteObj")
            {
                PublicAttribute.m_CopyOrShearType = EnumController.CopyOrShearType.StoryAltasLine;
                // A shooting picture's parent is the cell, and the cell is what a row copy or move
                // acts on.
                controller.view.storyBoardPanel.mShootNowSelectItem = LeftSelectGameObj.transform.parent.gameObject;
            }
        }
    }
    #endregion

    #region 故事板右键公共接口
    /// <summary>
    /// 复制图片
    /// </summary>
    public GameObject CopyStroyAltas()
    {
        // With no target, the menu is closed and null is returned. Otherwise the paste type
        // becomes Copy. A row copy remembers the row and empties the text buffer. A text copy
        // remembers the field's grandparent as the row and buffers the field's selected text. Any
        // other type returns null.
        if (StoryBoardPanel.m_RightMouseSelectObj == null)
        {
            if (StoryBoardPanel.m_rightClickPanel)
            {
                StoryBoardPanel.m_rightClickPanel.SetActive(false);
            }
            return null;
        }
        PublicAttribute.m_PasteType = EnumController.PasteType.Copy;
        StoryBoardPanel.m_rightClickPanel.SetActive(false);
        if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.None)
        {
            PublicAttribute.m_ItemOfShearType = EnumController.ItemOfShearType.None;
            return null;
        }
        if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.StoryAltasLine)
        {
            PublicAttribute.m_ItemOfShearType = EnumController.ItemOfShearType.StoryAltasLine;
            // If a row was marked as cut earlier, its picture and three fields are set back to
            // fixed colours, which ends the cut look because the clipboard now holds a copy.
            // msherTrans itself keeps pointing at that row.
            if (StoryBoardPanel.msherTrans)
            {
                controller.controllerCommon.GetTransformByTag(StoryBoardPanel.msherTrans.transform, "SpriteObj").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                controller.controllerCommon.GetTransForm(StoryBoardPanel.msherTrans.transform, "Content").GetComponent<Image>().color = new Color(0.6901961f, 0.6901961f, 0.6901961f, 1f);
                controller.controllerCommon.GetTransForm(StoryBoardPanel.msherTrans.transform, "Dialogue").GetComponent<Image>().color = new Color(0.6901961f, 0.6901961f, 0.6901961f, 1f);
                controller.controllerCommon.GetTransForm(StoryBoardPanel.msherTrans.transform, "Time").GetComponent<Image>().color = new Color(0.6901961f, 0.6901961f, 0.6901961f, 1f);
            }

            StoryBoardPanel.m_RightSelectCopyObj = StoryBoardPanel.m_RightMouseSelectObj;
            StoryBoardPanel.m_RightMouseCopyOrShearText = string.Empty;
            return StoryBoardPanel.m_RightSelectCopyObj;
        }
        else if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.Content)
        {
            PublicAttribute.m_ItemOfShearType = EnumController.ItemOfShearType.Content;
            // For Content, Dialogue and Time the grandparent is the row, the same depth
            // UpOrDownArrowShow uses.
            StoryBoardPanel.m_RightSelectCopyObj = StoryBoardPanel.m_RightMouseSelectObj.transform.parent.parent.gameObject;
            if (StoryBoardPanel.m_RightMouseSelectObj.GetComponent<InputField>())
            {
                // Only the selected part of the text is buffered. m_SelectedText is filled
                // elsewhere from the field's selection.
                StoryBoardPanel.m_RightMouseCopyOrShearText = StoryBoardPanel.m_SelectedText;
            }
            return StoryBoardPanel.m_RightSelectCopyObj;
        }
        return null;
    }
    public void ShootCopyStoryItem()
    {
        // Shooting counterpart of CopyStroyAltas with no return value. The source goes into
        // mShootNowCopyItem, and a previously cut cell's picture is set back to opaque white.
        if (!controller.view.storyBoardPanel.mShootNowSelectItem)
        {
            return;
        }
        PublicAttribute.m_PasteType = EnumController.PasteType.Copy;
        if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.StoryAltasLine)
        {
            PublicAttribute.m_ItemOfShearType = EnumController.ItemOfShearType.StoryAltasLine;
            if (controller.view.storyBoardPanel.mShootShearItem)
            {
                controller.view.storyBoardPanel.mShootShearItem.transform.Find("Picture").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            controller.view.storyBoardPanel.mShootNowCopyItem = controller.view.storyBoardPanel.mShootNowSelectItem;
            StoryBoardPanel.m_RightMouseCopyOrShearText = string.Empty;
        }
        else if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.Content)
        {
            PublicAttribute.m_ItemOfShearType = EnumController.ItemOfShearType.Content;
            if (controller.view.storyBoardPanel.mShootNowSelectItem.GetComponent<InputField>())
            {
                StoryBoardPanel.m_RightMouseCopyOrShearText = StoryBoardPanel.m_SelectedText;
            }
            controller.view.storyBoardPanel.mShootNowCopyItem = controller.view.storyBoardPanel.mShootNowSelectItem;
        }
    }
    public void ShootShearStoryItem()
    {
        // Cuts in shooting mode. A row cut only marks the cell: the previous cut cell's picture
        // turns white again and the new one gets a translucent tint. The cell also becomes the
        // copy item. The actual move happens at paste time in ShearStoryLine.
        if (!controller.view.storyBoardPanel.mShootNowSelectItem)
        {
            return;
        }
        PublicAttribute.m_PasteType = EnumController.PasteType.Sherar;
        if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.StoryAltasLine)
        {
            PublicAttribute.m_ItemOfShearType = EnumController.ItemOfShearType.StoryAltasLine;
            if (controller.view.storyBoardPanel.mShootShearItem)
            {
                controller.view.storyBoardPanel.mShootShearItem.transform.Find("Picture").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            controller.view.storyBoardPanel.mShootShearItem = controller.view.storyBoardPanel.mShootNowSelectItem;
            controller.view.storyBoardPanel.mShootShearItem.transform.Find("Picture").GetComponent<Image>().color = new Color(0.6901961f, 0.6901961f, 0.6901961f, 0.627451f);
            controller.view.storyBoardPanel.mShootNowCopyItem = controller.view.storyBoardPanel.mShootNowSelectItem;
            StoryBoardPanel.m_RightMouseCopyOrShearText = string.Empty;
        }
        else if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.Content)
        {
            PublicAttribute.m_ItemOfShearType = EnumController.ItemOfShearType.Content;
            if (controller.view.storyBoardPanel.mShootNowSelectItem.GetComponent<InputField>())
            {
                StoryBoardPanel.m_RightMouseCopyOrShearText = StoryBoardPanel.m_SelectedText;
                // A text cut removes the selection at once by joining the parts before and after
                // it. If those parts hold "ab" and "ef", the field becomes "abef", and the buffer
                // keeps the selected text for pasting.
                controller.view.storyBoardPanel.mShootNowSelectItem.GetComponent<InputField>().text = StoryBoardPanel.m_UnSelectedFrontText + StoryBoardPanel.m_UnSelectedBehindText;
            }
        }
    }
    /// <summary>
    /// 剪切图片
    /// </summary>
    public void SheArStoryAltas()
    {
        // Storyboard cut. It needs a target and a type other than None. For None it returns before
        // the menu is hidden. A row cut restores the previously cut row from the panel's original
        // colours, then paints the new row's picture and three fields with colorshear. That row is
        // remembered both as msherTrans and as the copy source.
        if (StoryBoardPanel.m_RightMouseSelectObj == null)
        {
            StoryBoardPanel.m_rightClickPanel.Hide();
            return;
        }
        PublicAttribute.m_PasteType = EnumController.PasteType.Sherar;
        if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.None)
        {
            PublicAttribute.m_ItemOfShearType = EnumController.ItemOfShearType.None;
            return;
        }
        if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.StoryAltasLine)
        {
            PublicAttribute.m_ItemOfShearType = EnumController.ItemOfShearType.StoryAltasLine;
            if (StoryBoardPanel.msherTrans)
            {
                controller.controllerCommon.GetTransformByTag(StoryBoardPanel.msherTrans.transform, "SpriteObj").GetComponent<Image>().color = controller.view.storyBoardPanel.coloImgOr;
                controller.controllerCommon.GetTransForm(StoryBoardPanel.msherTrans.transform, "Content").GetComponent<Image>().color = controller.view.storyBoardPanel.colorOri;
                controller.controllerCommon.GetTransForm(StoryBoardPanel.msherTrans.transform, "Dialogue").GetComponent<Image>().color = controller.view.storyBoardPanel.colorOri;
                controller.controllerCommon.GetTransForm(StoryBoardPanel.msherTrans.transform, "Time").GetComponent<Image>().color = controller.view.storyBoardPanel.colorOri;
            }

            // msherTrans marks the row awaiting a move. PastStroyAltas later hands it to
            // ShearStoryLine together with the paste target.
            StoryBoardPanel.msherTrans = StoryBoardPanel.m_RightMouseSelectObj;
            controller.controllerCommon.GetTransformByTag(StoryBoardPanel.msherTrans.transform, "SpriteObj").GetComponent<Image>().color = controller.view.storyBoardPanel.colorshear;
            controller.controllerCommon.GetTransForm(StoryBoardPanel.msherTrans.transform, "Content").GetComponent<Image>().color = controller.view.storyBoardPanel.colorshear;
            controller.controllerCommon.GetTransForm(StoryBoardPanel.msherTrans.transform, "Dialogue").GetComponent<Image>().color = controller.view.storyBoardPanel.colorshear;
            controller.controllerCommon.GetTransForm(StoryBoardPanel.msherTrans.transform, "Time").GetComponent<Image>().color = controller.view.storyBoardPanel.colorshear;

            StoryBoardPanel.m_RightSelectCopyObj = StoryBoardPanel.m_RightMouseSelectObj;
            StoryBoardPanel.m_RightMouseCopyOrShearText = string.Empty;
        }
        else if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.Content)
        {
            PublicAttribute.m_ItemOfShearType = EnumController.ItemOfShearType.Content;
            StoryBoardPanel.m_RightSelectCopyObj = StoryBoardPanel.m_RightMouseSelectObj.transform.parent.parent.gameObject;
            Debug.Log(StoryBoardPanel.m_RightSelectCopyObj.name);
            if (StoryBoardPanel.m_RightMouseSelectObj.GetComponent<InputField>())
            {
                StoryBoardPanel.m_RightMouseCopyOrShearText = StoryBoardPanel.m_SelectedText;
                // As in the shooting cut, the selected text is taken out of the field immediately
                // and held in m_RightMouseCopyOrShearText.
                StoryBoardPanel.m_RightMouseSelectObj.GetComponent<InputField>().text = StoryBoardPanel.m_UnSelectedFrontText + StoryBoardPanel.m_UnSelectedBehindText;
            }
        }
        StoryBoardPanel.m_rightClickPanel.SetActive(false);
    }
    /// <summary>
    /// 进行剪切操作
    /// </summary>
    /// <param name="mshearGameObj">剪切的物体</param>
    /// <param name="enterGameObj">鼠标进入的物体</param>
    private void ShearStoryLine(GameObject mshearGameObj, GameObject enterGameObj)
    {
        // Moves the cut row next to the paste target, both on screen and in the stored weights.
        // The cut colouring is removed first. If the two weights are equal, nothing moves, but an
        // undo snapshot is still pushed.
        if (mshearGameObj == null || enterGameObj == null)
        {
            return;
        }
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            controller.controllerCommon.GetTransformByTag(mshearGameObj.transform, "SpriteObj").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            controller.controllerCommon.GetTransForm(mshearGameObj.transform, "Content").GetComponent<Image>().color = new Color(0.6901961f, 0.6901961f, 0.6901961f, 1f);
            controller.controllerCommon.GetTransForm(mshearGameObj.transform, "Dialogue").GetComponent<Image>().color = new Color(0.6901961f, 0.6901961f, 0.6901961f, 1f);
            controller.controllerCommon.GetTransForm(mshearGameObj.transform, "Time").GetComponent<Image>().color = new Color(0.6901961f, 0.6901961f, 0.6901961f, 1f);
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            mshearGameObj.transform.Find("Picture").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }


        // Row names are parsed as int and then widened, so an id outside the int range throws
        // OverflowException here.
        long msherDragBoardId = int.Parse(mshearGameObj.name);
        DB_SigPictrureBean msherBean = controller.mode.SelectSigPictureFromID(msherDragBoardId);

        long pasteEnterBoardId = int.Parse(enterGameObj.name);
        DB_SigPictrureBean pasteEnterBean = controller.mode.SelectSigPictureFromID(pasteEnterBoardId);

        int msherDragWeight = msherBean.weight;
        int PasteEnterWeight = pasteEnterBean.weight;
        // The target's sibling index is read before anything moves, and both branches place the
        // row relative to that value.
        int setIndex = enterGameObj.transform.GetSiblingIndex();

        if (msherDragWeight < PasteEnterWeight)
        {

            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    // SceneSave (10) and Delete (0) rows are not part of the live order. A deleted frame
                    // is stored with status Delete (0), so it never takes part in renumbering.
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                        continue;
                    // Forward move. Example: the cut row has weight 1 and the target has weight 4.
                    // Live rows with weights 2 to 4 drop to 1 to 3, and the cut row takes 4, so it
                    // lands right after the target. Setting the sibling index to the target's old
                    // index gives the same position, because the target slid up by one.
                    if (dblist[i].weight <= PasteEnterWeight && dblist[i].weight > msherDragWeight)
                    {
                        int a = dblist[i].weight - 1;
                        controller.mode.UpdateSigPictureWeight(dblist[i].id, a);
                    }
                }
                mshearGameObj.transform.SetSiblingIndex(setIndex);
                controller.mode.UpdateSigPictureWeight(msherDragBoardId, PasteEnterWeight);

            });

        }
        else if (msherDragWeight > PasteEnterWeight)
        {
            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                        continue;
                    // Backward move. Example: the cut row has weight 5 and the target has weight
                    // 2. Rows with weights 3 and 4 rise to 4 and 5, and the cut row takes 3,
                    // directly after the target, which matches the sibling index target+1.
                    if (dblist[i].weight < msherDragWeight && dblist[i].weight > PasteEnterWeight)
                    {
                        int a = dblist[i].weight + 1;
                        controller.mode.UpdateSigPictureWeight(dblist[i].id, a);
                    }
                }
                mshearGameObj.transform.SetSiblingIndex(setIndex + 1);
                controller.mode.UpdateSigPictureWeight(msherDragBoardId, PasteEnterWeight + 1);

            });

        }
        // The move is pushed onto the undo stack of the current mode, without clearing earlier
        // entries.
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            StoryRecordManager.AddLastStack(SceneData.SaveStoryBoardData());
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            StoryRecordManager.AddShootLastStack(SceneData.SaveShootStoryData());
        }
    }

    /// <summary>
    /// ctrl+z撤销操作存储最初状态
    /// </summary>
    public void CommonInitStoryData()
    {
        // Resets undo history to a single snapshot of the current state. The stack is cleared and
        // the serialised data is stored as mInitJsonStr and pushed. A failure is caught and only
        // logged, so callers such as LoadData and RightClickDelete keep running.
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            try
            {
                StoryRecordManager.mRecordLastStack.Clear();
                controller.view.storyBoardPanel.mInitJsonStr = SceneData.SaveStoryBoardData();
                StoryRecordManager.AddLastStack(controller.view.storyBoardPanel.mInitJsonStr);
                StoryBoardRecordInit();
            }
            catch (Exception ex)
            {
                Debug.Log("保存ctrl+z" + ex);
            }
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            try
            {
                StoryRecordManager.mShootLastStack.Clear();
                // The shooting snapshot goes through ToString() before being stored, while the
                // storyboard branch stores the result as is.
                controller.view.storyBoardPanel.mInitJsonStr = SceneData.SaveShootStoryData().ToString();
                StoryRecordManager.AddShootLastStack(controller.view.storyBoardPanel.mInitJsonStr);

            }
            catch (Exception ex)
            {
                Debug.Log("保存Ctrl+Z" + ex);
            }
        }
    }

    #endregion

    #region 故事板拷贝粘贴剪切
    /// <summary>
    /// 复制操作
    /// </summary>
    /// <param name="CopyGameObj">复制的物体</param>
    /// <param name="m_RightMouseSelectObj">复制位置的物体</param>
    public void CommonCopyOrShearStoryLine(GameObject CopyGameObj, GameObject m_RightMouseSelectObj)
    {
        // Inserts a duplicate of CopyGameObj directly after the target row. The source's filter
        // and overlay data are saved to its record first. Its image files are copied under a new
        // timestamp name, and a new record is built with weight target+1. The new row object is
        // created at once. The weight shift, the record insert and the naming of the object with
        // its new id happen in the database callback.
        if (CopyGameObj == null || m_RightMouseSelectObj == null)
        {
            return;
        }
        //画面和底板
        Sprite sprite = null;
        string textCont = null;
        string textDialo = null;
        string textTime = null;
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            // In storyboard mode the texts come from the source row's fields. In shooting mode
            // only the sprite is read, and the new record's texts come from the stored bean
            // further down.
            sprite = controller.controllerCommon.GetTransformByTag(CopyGameObj.transform, "SpriteObj").GetComponent<Image>().sprite;
            textCont = controller.controllerCommon.GetTransForm(CopyGameObj.transform, "Content").GetComponent<InputField>().text;
            textDialo = controller.controllerCommon.GetTransForm(CopyGameObj.transform, "Dialogue").GetComponent<InputField>().text;
            textTime = controller.controllerCommon.GetTransForm(CopyGameObj.transform, "Time").GetComponent<InputField>().text;
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            sprite = controller.controllerCommon.GetTransformByTag(CopyGameObj.transform, "ShootSpriteObj").GetComponent<Image>().sprite;
        }
        // AmplitudeContent is read as a Text, not an InputField, in both modes. The source row
        // must have one, or this throws.
        string amplitude = controller.controllerCommon.GetTransForm(CopyGameObj.transform, "AmplitudeContent").GetComponent<Text>().text;

        long copyBoardId = int.Parse(CopyGameObj.name);
        DB_SigPictrureBean Copybean = controller.mode.SelectSigPictureFromID(copyBoardId);
        if (controller.controllerCommon.dataItemPairs.ContainsKey(copyBoardId))
        {
            Debug.Log("tag");
        }
        // Flushes the source's current filter state to its id, so the copy below can take over
        // up-to-date parameters.
        controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, copyBoardId, controller.view.newFilterPanel.mChooseFiterTypePre, true, controller.view.newFilterPanel.mChooseFiterTypePre, false, false);
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            Copybean.dispatch = Singleton<ControllerManager>.Instance.controllerCommon.SaveStoryAltasData(controller.controllerCommon.GetTransformByTag(CopyGameObj.transform, "SpriteObj"));
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            Copybean.dispatch = Singleton<ControllerManager>.Instance.controllerCommon.SaveStoryAltasData(controller.controllerCommon.GetTransformByTag(CopyGameObj.transform, "ShootSpriteObj"));
        }
        controller.mode.UpdateSigPicture(Copybean);
        long mouseRightBoardId = int.Parse(m_RightMouseSelectObj.name);
        DB_SigPictrureBean mouseRightbean = controller.mode.SelectSigPictureFromID(mouseRightBoardId);
        DB_SigPictrureBean bean = new DB_SigPictrureBean();
        // One timestamp serves as the file name and as the create and update times. File.Copy
        // without an overwrite flag throws IOException if a file with that name already exists.
        string timeStamp = TimeStamp.GetTimeStame();
        if (PublicAttribute.isShotAES)
        {
            // With isShotAES the capture file is copied with a .tds extension, otherwise with
            // .jpg. shot_path_3d below uses the same choice.
            File.Copy(Constant.CATCHPATH_CAPTURE + Copybean.shot_path_3d, Constant.CATCHPATH_CAPTURE + timeStamp + ".tds");
        }
        else
        {
            File.Copy(Constant.CATCHPATH_CAPTURE + Copybean.shot_path_3d, Constant.CATCHPATH_CAPTURE + timeStamp + ".jpg");
        }
        bean.create_time = timeStamp;
        bean.create_user = Constant.USER_ID.ToString();
        bean.project_id = Copybean.project_id;
        bean.update_time = timeStamp;
        bean.status = Copybean.status;
        bean.dimension = Copybean.dimension;
        bean.scene_ID = Copybean.scene_ID;
        if (PublicAttribute.isShotAES)
        {
            bean.shot_path_3d = timeStamp + ".tds";
        }
        else
        {
            bean.shot_path_3d = timeStamp + ".jpg";
        }
        bean.dispatch = Copybean.dispatch;
        bean.scene_path_3d = Copybean.scene_path_3d;
        bean.movement = Copybean.movement;
        bean.dialogue = Copybean.dialogue;
        bean.time = Copybean.time;
        bean.fiterParameter = null;
        // A source without a filtered image leaves the copy without one too. Otherwise the
        // filtered file is copied under the timestamp with a _Filtered suffix.
        if (string.IsNullOrEmpty(Copybean.filter_path_3d))
        {
            bean.filter_path_3d = Copybean.filter_path_3d;
        }
        else
        {
            if (PublicAttribute.isShotAES)
            {
                File.Copy(Constant.CATCHPATH_CAPTURE + Copybean.filter_path_3d, Constant.CATCHPATH_CAPTURE + timeStamp + "_Filtered.tds");
                bean.filter_path_3d = timeStamp + "_Filtered.tds";
            }
            else
            {
                File.Copy(Constant.CATCHPATH_CAPTURE + Copybean.filter_path_3d, Constant.CATCHPATH_CAPTURE + timeStamp + "_Filtered.jpg");
                bean.filter_path_3d = timeStamp + "_Filtered.jpg";
            }
        }
        // Example: the target has weight 3, so the copy gets 4. In the callback, every live record
        // above 3 moves up by one (4 to 5, 5 to 6) before the insert, so the copy holds weight 4
        // alone.
        bean.weight = mouseRightbean.weight + 1;
        bean.amplitude = Copybean.amplitude;
        bean.mirrorText = Copybean.mirrorText;

        // beanWeight is captured now, because the lambda below runs later and compares against the
        // target's weight as it was before any shift.
        int beanWeight = mouseRightbean.weight;
        if (m_RightMouseSelectObj)
        {
            GameObject tempObj = null;
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                #region 故事板初始化
                int curIndex = m_RightMouseSelectObj.transform.GetSiblingIndex();
                GameObject StoryAltasItem = Resources.Load("_sw/StoryAltasItem") as GameObject;
                tempObj = controller.NewInstantiate(StoryAltasItem);
                tempObj.transform.Find("MirrorNumber/GameObject/IsVip").gameObject.Hide();
                tempObj.transform.SetParent(controller.view.storyGridPanel);
                //控制镜头预览条显示
                tempObj.transform.localScale = Vector3.one;
                // Sibling index curIndex+1 matches the new weight, so screen order and stored
                // order agree without reloading.
                tempObj.transform.SetSiblingIndex(curIndex + 1);
                controller.controllerCommon.GetTransForm(tempObj.transform, "Content").GetComponent<InputField>().text = textCont;
                controller.controllerCommon.GetTransForm(tempObj.transform, "Dialogue").GetComponent<InputField>().text = textDialo;
                controller.controllerCommon.GetTransForm(tempObj.transform, "Time").GetComponent<InputField>().text = textTime;

                // A custom shot number from the source is carried over. Otherwise the row shows
                // its own position plus one, for example "5" at sibling index 4.
                if (!string.IsNullOrEmpty(bean.mirrorText))
                {
                    controller.controllerCommon.GetTransForm(tempObj.transform, "MirrorText").GetComponent<InputField>().text = bean.mirrorText;
                }
                else
                {
                    controller.controllerCommon.GetTransForm(tempObj.transform, "MirrorText").GetComponent<InputField>().text = (tempObj.transform.GetSiblingIndex() + 1).ToString();
                }
                // The sprite already shown on the source is reused, so the copy displays
                // immediately without loading its new image file.
                controller.controllerCommon.GetTransformByTag(tempObj.transform, "SpriteObj").GetComponent<Image>().sprite = sprite;
                controller.controllerCommon.GetTransForm(tempObj.transform, "AmplitudeContent").GetComponent<Text>().text = amplitude;
                #endregion
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                int curIndex = m_RightMouseSelectObj.transform.GetSiblingIndex();
                GameObject storyShotItem = null;
                if (PublicAttribute.mShootType == EnumController.mShootType.ThreeTwo)
                {
                    storyShotItem = Resources.Load("_sw/StoryShotItem/StoryShotItem") as GameObject;
                }
                else if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
                {
                    storyShotItem = Resources.Load("_sw/StoryShotItem/StoryShotItemSec") as GameObject;
                }
                else if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
                {
                    storyShotItem = Resources.Load("_sw/StoryShotItem/StoryShotItemThd") as GameObject;
                }
                tempObj = controller.NewInstantiate(storyShotItem);
                tempObj.transform.Find("IsVip").gameObject.Hide();
                tempObj.transform.SetParent(controller.view.mStoryShootContent);
                //控制镜头预览条显示
                tempObj.transform.localScale = Vector3.one;
                tempObj.transform.SetSiblingIndex(curIndex + 1);
                tempObj.transform.Find("Picture").GetComponent<Image>().sprite = sprite;
                if (!string.IsNullOrEmpty(bean.mirrorText))
                {
                    controller.controllerCommon.GetTransForm(tempObj.transform, "MirrorNumber").GetComponent<InputField>().text = bean.mirrorText;
                }
                else
                {
                    controller.controllerCommon.GetTransForm(tempObj.transform, "MirrorNumber").GetComponent<InputField>().text = (tempObj.transform.GetSiblingIndex() + 1).ToString();
                }
                controller.controllerCommon.GetTransForm(tempObj.transform, "AmplitudeContent").GetComponent<Text>().text = amplitude;
            }
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                if (controller.controllerCommon.GetTransformByTag(tempObj.transform, "SpriteObj"))
                {
                    controller.controllerCommon.LoadStoryAltasData(bean.dispatch, controller.controllerCommon.GetTransformByTag(tempObj.transform, "SpriteObj"));
                }

            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                if (controller.controllerCommon.GetTransformByTag(tempObj.transform, "ShootSpriteObj"))
                {
                    controller.controllerCommon.LoadStoryAltasData(bean.dispatch, controller.controllerCommon.GetTransformByTag(tempObj.transform, "ShootSpriteObj"));
                }
                // In shooting mode the copy's texts go to the shared side editor, because cells
                // have no text fields of their own.
                controller.view.storyBoardPanel.mShootActionInput.text = bean.movement;
                controller.view.storyBoardPanel.mShootDialogue.text = bean.dialogue;
                controller.view.storyBoardPanel.mShootTime.text = bean.time;
            }
            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                        continue;
                    if (dblist[i].weight > beanWeight)
                    {
                        int a = dblist[i].weight + 1;
                        controller.mode.UpdateSigPictureWeight(dblist[i].id, a);
                    }
                }
                // The insert runs only after the shift loop, so no live record shares the new
                // weight when it is written. bean.id is read right after, so the insert must fill
                // it in.
                controller.mode.InsertToSigPicture(bean);
                Debug.Log("tag");
                // A filter entry is first saved for the new id with empty parameters. Then, if the
                // source has an entry in dataItemPairs, its parameters are copied to the new id
                // and stored.
                controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, bean.id, null, false, null, false, false);
                if (controller.controllerCommon.dataItemPairs.ContainsKey(Copybean.id))
                {
                    bean.fiterParameter = Copybean.fiterParameter;
                    controller.controllerCommon.CopyFilterParameter(Copybean.id, bean.id);
                    controller.mode.UpdataSigPictureParameter(bean.id, bean.fiterParameter);
                }
                // Rows are looked up by name, so the new row becomes addressable by id only when
                // this callback has run.
                tempObj.name = bean.id.ToString();
            });
        }
        StoryBoardPanel.m_rightClickPanel.SetActive(false);
        // The undo stack is reset after the copy, so history restarts from the state that includes
        // the new row.
        CommonInitStoryData();

    }
    /// <summary>
    /// 粘贴操作
    /// </summary>
    /// <param name="CopyGameObj">复制的物体</param>
    public void PastStroyAltas(GameObject CopyGameObj)
    {
        // Dispatches a paste. m_ItemOfShearType was set when copying or cutting, and
        // m_CopyOrShearType by the click on the paste target, so a row lands only on a row and
        // text only in a field. When the two disagree, the menu closes and nothing changes. A row
        // cut moves through ShearStoryLine, a row copy duplicates through
        // CommonCopyOrShearStoryLine, and text is spliced into the target field.
        if (PublicAttribute.m_PasteType == EnumController.PasteType.None)
        {
            StoryBoardPanel.m_rightClickPanel.Hide();
            return;
        }
        if (PublicAttribute.m_PasteType == EnumController.PasteType.Sherar)
        {
            if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.StoryAltasLine)
            {
                if (PublicAttribute.m_ItemOfShearType == EnumController.ItemOfShearType.StoryAltasLine)
                {
                    if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
                    {
                        // Storyboard uses the cut row and the right-clicked row. Shooting uses the
                        // cut cell and the currently selected cell.
                        ShearStoryLine(StoryBoardPanel.msherTrans, StoryBoardPanel.m_RightMouseSelectObj);
                    }
                    else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                    {
                        ShearStoryLine(controller.view.storyBoardPanel.mShootShearItem, controller.view.storyBoardPanel.mShootNowSelectItem);
                    }
                }
                else
                {
                    StoryBoardPanel.m_rightClickPanel.Hide();
                    return;
                }
            }
            else if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.Content)
            {
                if (PublicAttribute.m_ItemOfShearType == EnumController.ItemOfShearType.Content)
                {
                    if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
                    {

                        if (StoryBoardPanel.m_RightMouseSelectObj)
                        {
                            if (StoryBoardPanel.m_RightMouseSelectObj.GetComponent<InputField>())
                            {
                                var inputField = StoryBoardPanel.m_RightMouseSelectObj.GetComponent<InputField>();
                                // The buffer goes between the unselected parts of the target
                                // field. With "ab" before, "XY" buffered and "ef" after, the field
                                // becomes "abXYef". The buffer is not cleared, so the same text
                                // can be pasted again.
                                inputField.text = StoryBoardPanel.m_UnSelectedFrontText + StoryBoardPanel.m_RightMouseCopyOrShearText + StoryBoardPanel.m_UnSelectedBehindText;

                            }
                        }
                        StoryBoardPanel.m_rightClickPanel.Hide();
                    }
                    else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                    {
                        if (controller.view.storyBoardPanel.mShootNowSelectItem)
                        {
                            if (controller.view.storyBoardPanel.mShootNowSelectItem.GetComponent<InputField>())
                            {
                                var inputField = controller.view.storyBoardPanel.mShootNowSelectItem.GetComponent<InputField>();
                                inputField.text = StoryBoardPanel.m_UnSelectedFrontText + StoryBoardPanel.m_RightMouseCopyOrShearText + StoryBoardPanel.m_UnSelectedBehindText;

                            }
                        }
                    }
                }
                else
                {
                    StoryBoardPanel.m_rightClickPanel.Hide();
                    return;
                }
            }
        }
        else
        {
            // A copy paste needs the source returned by the copy call. Without it the menu is
            // closed and nothing else happens.
            if (CopyGameObj == null)
            {
                StoryBoardPanel.m_rightClickPanel.SetActive(false);
                return;
            }
            if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.StoryAltasLine)
            {
                if (PublicAttribute.m_ItemOfShearType == EnumController.ItemOfShearType.StoryAltasLine)
                {
                    if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
                    {
                        CommonCopyOrShearStoryLine(CopyGameObj, StoryBoardPanel.m_RightMouseSelectObj);

                    }
                    else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                    {

                        CommonCopyOrShearStoryLine(CopyGameObj, controller.view.storyBoardPanel.mShootNowSelectItem);
                    }
                }
                else
                {
                    StoryBoardPanel.m_rightClickPanel.SetActive(false);
                    return;
                }

            }
            else if (PublicAttribute.m_CopyOrShearType == EnumController.CopyOrShearType.Content)
            {
                if (PublicAttribute.m_ItemOfShearType == EnumController.ItemOfShearType.Content)
                {
                    if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
                    {
                        if (StoryBoardPanel.m_RightMouseSelectObj)
                        {
                            if (StoryBoardPanel.m_RightMouseSelectObj.GetComponent<InputField>())
                            {
                                var inputField = StoryBoardPanel.m_RightMouseSelectObj.GetComponent<InputField>();
                                inputField.text = StoryBoardPanel.m_UnSelectedFrontText + StoryBoardPanel.m_RightMouseCopyOrShearText + StoryBoardPanel.m_UnSelectedBehindText;

                            }
                        }
                        StoryBoardPanel.m_rightClickPanel.Hide();
                    }
                    else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
                    {
                        if (controller.view.storyBoardPanel.mShootNowSelectItem)
                        {
                            if (controller.view.storyBoardPanel.mShootNowSelectItem.GetComponent<InputField>())
                            {
                                var inputField = controller.view.storyBoardPanel.mShootNowSelectItem.GetComponent<InputField>();
                                inputField.text = StoryBoardPanel.m_UnSelectedFrontText + StoryBoardPanel.m_RightMouseCopyOrShearText + StoryBoardPanel.m_UnSelectedBehindText;

                            }
                        }
                    }
                }
                else
                {
                    StoryBoardPanel.m_rightClickPanel.Hide();
                    return;
                }

            }
        }
    }
    #endregion

    #region 故事板数据加载
    /// <summary>
    /// 加载分镜故事板,先删除旧数据
    /// </summary>
    public void LoadData()
    {
        // Order matters: old rows and their marks go first, new rows are built from the database,
        // and then the undo stack is reset to that fresh state.
        DeleteData();
        ReadData();
        CommonInitStoryData();
    }
    /// <summary>
    /// Same sequence, but only the records of one project scene are loaded, through ReadSceneData.
    /// </summary>
    public void LoadSceneData(long projectId, int sceneId)
    {
        DeleteData();
        ReadSceneData(projectId, sceneId);
        CommonInitStoryData();

    }
    /// <summary>
    /// 读取数据
    /// </summary>
    internal void ReadData()
    {
        Debug.LogError("故事板数据读取");
        // Builds one row per live record, skipping SceneSave and Delete, then scrolls the current
        // grid back to its top. SetStoryItemMsg places each row at the sibling index equal to its
        // weight, so the grid order follows the weights.
        controller.mode.GetPictrureBean2(Constant.CURRENT_PROJECTID, (dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                    continue;
                InstantiateStoryItem(dblist[i]);
            }
            if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
            {
                controller.view.storyGridPanel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
            else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
            {
                controller.view.mStoryShootContent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
        });
    }
    /// <summary>
    /// 读取场景中的故事板数据
    /// </summary>
    /// <param name="projectId"></param>
    /// <param name="sceneId"></param>
    void ReadSceneData(long projectId, int sceneId)
    {
        // Unlike ReadData, only records with status Save are shown here.
        controller.mode.LoadSceneData(projectId, sceneId, (dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                if (dblist[i].status == (int)EnumController.StoryStatus.Save)
                {
                    InstantiateStoryItem(dblist[i]);
                }
            }
        });
    }

    #endregion

    #region 故事板公共接口
    /// <summary>
    /// 故事版初始化
    /// </summary>
    public void StoryBoardRecordInit()
    {
    }
    /// <summary>
    /// 删除数据
    /// </summary>
    internal void DeleteData()
    {

        // Destroying children inside foreach works here only if GameDestroy defers removal, as
        // Unity's Destroy does until the end of the frame; the rows are then taken off the grid at
        // once, so a save in the same frame (the project row's click on entering) sees only the new ones.
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            // Both the destroy pass and DetachChildren use the grid of the current storyBoardType,
            // so the type must already be set to the mode being loaded.
            foreach (Transform trasnform in controller.view.storyGridPanel)
            {
                controller.GameDestroy(trasnform.gameObject);
            }
            controller.view.storyGridPanel.DetachChildren();

        }
        else
        {
            foreach (Transform trasnform in controller.view.mStoryShootContent)
            {
                controller.GameDestroy(trasnform.gameObject);
            }
            controller.view.mStoryShootContent.DetachChildren();
        }

        // Keys are collected and removed after the loop, because changing a Dictionary while
        // enumerating it throws InvalidOperationException.
        List<GameObject> delateMarkeds = new List<GameObject>();
        delateMarkeds.Clear();

        foreach (Transform tr in controller.view.ItemInitPartent)
        {
            //删除字典为key的情况
            foreach (var item in element.EleEdiotrMark)
            {
                // Each child of ItemInitPartent that is a key in EleEdiotrMark is destroyed
                // together with its paired value. Children that are not keys are left in place.
                if (item.Key.Equals(tr.gameObject))
                {
                    GameObject keyObj = item.Key;
                    GameObject valueObj = element.EleEdiotrMark[item.Key];
                    delateMarkeds.Add(item.Key);
                    controller.GameDestroy(keyObj);
                    controller.GameDestroy(valueObj);
                }
            }

        }

        foreach (GameObject delGo in delateMarkeds)
        {
            element.EleEdiotrMark.Remove(delGo);
        }
    }
    /// <summary>
    /// 实例化故事版条目
    /// </summary>
    /// <param name="bean">对应的模型数据</param>
    private void InstantiateStoryItem(DB_SigPictrureBean bean)
    {
        // Builds one row or cell for a record. It loads the prefab for the current mode; in
        // shooting mode the prefab depends on mShootType. It parents the object without keeping
        // world position, so the prefab's local layout holds. It hides the IsVip badge and fills
        // the object through SetStoryItemMsg.
        if (bean == null)
        {
            return;
        }
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            GameObject StoryAltasItem = Resources.Load<GameObject>("_sw/StoryAltasItem");
            GameObject temp = controller.NewInstantiate(StoryAltasItem);

            temp.transform.SetParent(controller.view.storyGridPanel, false);
            temp.transform.Find("MirrorNumber/GameObject/IsVip").gameObject.Hide();
            SetStoryItemMsg(temp, bean);
            DoubleClikeButton picDb = temp.transform.Find("MirrorNumber/GameObject/Picture").gameObject.GetComponent<DoubleClikeButton>();
            if (picDb)
            {
                // On storyboard rows, entering and leaving the picture with the pointer shows and
                // hides a child named "Tip" on the object under the pointer, if that object has
                // one.
                picDb.onPointerEnterEvent.AddListener(delegate (PointerEventData data)
                {
                    Transform Tip = data.pointerEnter.transform.Find("Tip");
                    if (Tip)
                    {
                        Tip.gameObject.SetActive(true);
                    }

                });
                picDb.onPointerExitEvent.AddListener(delegate (PointerEventData data)
                {
                    Transform Tip = data.pointerEnter.transform.Find("Tip");
                    if (Tip)
                    {
                        Tip.gameObject.SetActive(false);
                    }
                });
            }

        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            GameObject storyShotItem = null;
            if (PublicAttribute.mShootType == EnumController.mShootType.ThreeTwo)
            {
                storyShotItem = Resources.Load<GameObject>("_sw/StoryShotItem/StoryShotItem");
            }
            else if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
            {
                storyShotItem = Resources.Load<GameObject>("_sw/StoryShotItem/StoryShotItemSec");
            }
            else if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
            {
                storyShotItem = Resources.Load<GameObject>("_sw/StoryShotItem/StoryShotItemThd");
            }

            GameObject temp = controller.NewInstantiate(storyShotItem);
            temp.transform.SetParent(controller.view.mStoryShootContent, false);
            temp.transform.Find("IsVip").gameObject.Hide();
            SetStoryItemMsg(temp, bean);

        }
        // The selection is cleared after each build, because the rows it may have pointed to were
        // just destroyed by DeleteData.
        StoryBoardPanel.NowSelectGameObj = null;
    }
    /// <summary>
    /// 设置故事板条目信息
    /// </summary>
    /// <param name="obj">条目</param>
    /// <param name="bean">对应的模型数据</param>
    public void SetStoryItemMsg(GameObject obj, DB_SigPictrureBean bean)
    {
        // Fills a row or cell from its record. It restores the overlay marks from dispatch and
        // loads the filtered image if one exists, otherwise the raw shot. It places the object at
        // the sibling index equal to its weight and shows the shot number. Finally it names the
        // object with the record id, which every other method parses back.
        if (obj == null || bean == null) return;
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {

            if (bean != null)
            {
                controller.controllerCommon.GetTransForm(obj.transform, "Content").GetComponent<InputField>().text = bean.movement;
                controller.controllerCommon.GetTransForm(obj.transform, "Dialogue").GetComponent<InputField>().text = bean.dialogue;
                controller.controllerCommon.GetTransForm(obj.transform, "Time").GetComponent<InputField>().text = bean.time;
                controller.controllerCommon.GetTransForm(obj.transform, "AmplitudeContent").GetComponent<Text>().text = bean.amplitude;
            }

            if (controller.controllerCommon.GetTransformByTag(obj.transform, "SpriteObj"))
            {
                controller.controllerCommon.LoadStoryAltasData(bean.dispatch, controller.controllerCommon.GetTransformByTag(obj.transform, "SpriteObj"));
            }

            string path = null;
            if (!string.IsNullOrEmpty(bean.filter_path_3d))
            {
                path = Constant.CATCHPATH_CAPTURE + bean.filter_path_3d;
                controller.imageLoader.LoadFrom(path, controller.controllerCommon.GetTransformByTag(obj.transform, "SpriteObj").GetComponent<Image>());
            }
            else
            {
                path = Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;
                controller.imageLoader.LoadFrom(path, controller.controllerCommon.GetTransformByTag(obj.transform, "SpriteObj").GetComponent<Image>());
            }
            // The sibling index comes from the record's weight, so weight 0 is first. The shot
            // number falls back to weight+1, so weight 0 shows "1".
            obj.transform.SetSiblingIndex(bean.weight);
            if (!string.IsNullOrEmpty(bean.mirrorText))
            {
                controller.controllerCommon.GetTransForm(obj.transform, "MirrorText").GetComponent<InputField>().text = bean.mirrorText;
            }
            else
            {
                controller.controllerCommon.GetTransForm(obj.transform, "MirrorText").GetComponent<InputField>().text = (bean.weight + 1).ToString();

            }
            obj.name = bean.id.ToString();
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            // In shooting mode the cell shows only the amplitude text and the picture. Movement,
            // dialogue and time go to the side editor when the cell is selected.
            if (bean != null)
            {
                controller.controllerCommon.GetTransForm(obj.transform, "AmplitudeContent").GetComponent<Text>().text = bean.amplitude;
            }

            if (controller.controllerCommon.GetTransformByTag(obj.transform, "ShootSpriteObj"))
            {
                controller.controllerCommon.LoadStoryAltasData(bean.dispatch, controller.controllerCommon.GetTransformByTag(obj.transform, "ShootSpriteObj"));
            }
            string path = null;
            if (!string.IsNullOrEmpty(bean.filter_path_3d))
            {
                path = Constant.CATCHPATH_CAPTURE + bean.filter_path_3d;
                controller.imageLoader.LoadFrom(path, controller.controllerCommon.GetTransformByTag(obj.transform, "ShootSpriteObj").GetComponent<Image>());
            }
            else
            {
                path = Constant.CATCHPATH_CAPTURE + bean.shot_path_3d;
                controller.imageLoader.LoadFrom(path, controller.controllerCommon.GetTransformByTag(obj.transform, "ShootSpriteObj").GetComponent<Image>());
            }
            obj.transform.SetSiblingIndex(bean.weight);
            if (!string.IsNullOrEmpty(bean.mirrorText))
            {
                controller.controllerCommon.GetTransForm(obj.transform, "MirrorNumber").GetComponent<InputField>().text = bean.mirrorText;
            }
            else
            {
                controller.controllerCommon.GetTransForm(obj.transform, "MirrorNumber").GetComponent<InputField>().text = (bean.weight + 1).ToString();

            }
            obj.name = bean.id.ToString();
        }
    }
    /// <summary>
    /// 更新编号
    /// </summary>
    /// <param name="itemTrans"></param>
    public void UpdateNum(Transform itemTrans)
    {
        // Renumbers the shot numbers from itemTrans's position to the end of the grid. Rows whose
        // record has a custom mirrorText are skipped. Example: rows at indexes 2, 3 and 4, where
        // index 3 holds "3A", get "3", keep "3A", and get "5". A row whose name is not a number is
        // renumbered without a lookup.
        int itemIndex = itemTrans.GetSiblingIndex();
        for (int i = itemIndex; i < controller.view.storyGridPanel.childCount; i++)
        {
            Transform row = controller.view.storyGridPanel.GetChild(i);
            long rowId;
            if (long.TryParse(row.name, out rowId))
            {
                DB_SigPictrureBean rowBean = controller.mode.SelectSigPictureFromID(rowId);
                if (rowBean != null && !string.IsNullOrEmpty(rowBean.mirrorText))
                {
                    continue;
                }
            }
            InputField textIndex = controller.controllerCommon.GetTransForm(row, "MirrorText").GetComponent<InputField>();
            textIndex.text = (i + 1).ToString();
        }

    }
    /// <summary>
    /// Renumbers the whole grid by starting at the first row. An empty grid is left alone.
    /// </summary>
    public void UpdateNum()
    {
        if (controller.view.storyGridPanel.childCount > 0)
        {
            UpdateNum(controller.view.storyGridPanel.GetChild(0));
        }

    }
    /// <summary>
    /// 删除功能一共分两个方面操作标记编辑和图集
    /// </summary>
    /// <param name="hitBtn">待删除的物体</param>
    public void Delete(GameObject hitBtn)
    {
        // Deletes by tag. An EleEditor mark is destroyed together with its paired value, and its
        // dictionary entry is removed before the destroy. A picture or delete button leads to its
        // row, and a shooting picture is passed as is. Each of these goes through
        // RightClickDelete.
        if (hitBtn == null)
        {
            return;
        }
        if (hitBtn.tag == "EleEditor")
        {
            if (element.EleEdiotrMark.ContainsKey(hitBtn))
            {
                GameObject EdiTor = element.EleEdiotrMark[hitBtn];
                //删除字典为key的情况
                element.EleEdiotrMark.Remove(hitBtn);
                controller.GameDestroy(EdiTor);
            }
            controller.GameDestroy(hitBtn);
        }
        else if (hitBtn.tag == "SpriteObj")
        {
            RightClickDelete(hitBtn.transform.parent.parent.parent.gameObject);
        }
        else if (hitBtn.tag == "DeleteAltasLine")
        {
            RightClickDelete(hitBtn.transform.parent.gameObject);
        }
        else if (hitBtn.tag == "ShootSpriteObj")
        {
            RightClickDelete(hitBtn.gameObject);
        }

    }
    /// <summary>
    /// 右键操作函数
    /// </summary>
    /// <param name="m_RightMouseSelectDelete">待删除的物体</param>
    public void RightClickDelete(GameObject m_RightMouseSelectDelete)
    {
        // Soft-deletes a storyboard row (tag StoryAltasLine) or a shooting cell, given its
        // ShootSpriteObj picture. Any other tag only closes the menu. Overlay marks are removed,
        // and the magnifier is cleared if it shows this item. Filter state is saved. In the
        // callback, later weights drop by one, the record is set to Delete and the object is
        // destroyed.
        if (m_RightMouseSelectDelete == null)
        {
            if (StoryBoardPanel.m_rightClickPanel)
            {
                StoryBoardPanel.m_rightClickPanel.Hide();
            }
            return;
        }
        if (m_RightMouseSelectDelete.tag == "StoryAltasLine")
        {
            Transform[] totalTransfrom = m_RightMouseSelectDelete.GetComponentsInChildren<Transform>();
            foreach (var transform in totalTransfrom)
            {
                if (transform.tag == "SpriteObj")
                {
                    CommonRemoveEle(transform.gameObject);
                    // The magnifier's name holds the sibling index of the row it shows, set by
                    // CommonShow and ShootCommonShow. A match means the deleted row is on display.
                    if (controller.view.mStoryEdior.name == transform.transform.parent.parent.parent.GetSiblingIndex().ToString() && controller.view.mStoryEdior.GetComponent<Image>().sprite != null)
                    {
                        controller.view.mStoryEdior.GetComponent<Image>().sprite = null;
                    }
                }
            }


            long delId = int.Parse(m_RightMouseSelectDelete.transform.name);
            if (controller.controllerCommon.dataItemPairs.ContainsKey(delId))
            {
                Debug.Log("tag");
            }
            controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, delId, controller.view.newFilterPanel.mChooseFiterTypePre, true, controller.view.newFilterPanel.mChooseFiterTypePre, false, false);
            DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(delId);
            int DelectItemWeight = bean.weight;
            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                        continue;
                    // Example: live weights 0 to 4 and weight 2 deleted. Records 3 and 4 become 2
                    // and 3, so the remaining weights stay contiguous. The deleted record keeps
                    // its weight, but it is skipped from then on because of its status.
                    if (dblist[i].weight > DelectItemWeight)
                    {
                        int a = dblist[i].weight - 1;
                        controller.mode.UpdateSigPictureWeight(dblist[i].id, a);
                    }
                }
                // Delete (0) hides the frame from every later load, since all loaders skip it.
                controller.mode.UpdateSigPictureStatus(delId, (int)EnumController.StoryStatus.Delete);
                controller.GameDestroy(m_RightMouseSelectDelete);
            });
        }
        else if (m_RightMouseSelectDelete.tag == "ShootSpriteObj")
        {

            // The search starts at the parent, so every ShootSpriteObj in the whole cell has its
            // marks removed, not only the picture passed in.
            Transform[] totalTransfrom = m_RightMouseSelectDelete.transform.parent.GetComponentsInChildren<Transform>();
            foreach (var transform in totalTransfrom)
            {
                if (transform.tag == "ShootSpriteObj")
                {
                    CommonRemoveEle(transform.gameObject);
                    if (controller.view.mStoryEdior.name == transform.transform.parent.GetSiblingIndex().ToString() && controller.view.mStoryEdior.GetComponent<Image>().sprite != null)
                    {
                        controller.view.mStoryEdior.GetComponent<Image>().sprite = null;
                    }
                }
            }
            // The record id comes from the cell, which is the picture's parent, not from the
            // picture.
            long delId = int.Parse(m_RightMouseSelectDelete.transform.parent.name);
            if (controller.controllerCommon.dataItemPairs.ContainsKey(delId))
            {
                Debug.Log("tag");
            }
            controller.controllerCommon.SaveFilterParameter(controller.view.filterTypePanel.btnTypeList, delId, controller.view.newFilterPanel.mChooseFiterTypePre, true, controller.view.newFilterPanel.mChooseFiterTypePre, false, false);
            DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(delId);
            int DelectItemWeight = bean.weight;
            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                        continue;
                    if (dblist[i].weight > DelectItemWeight)
                    {
                        int a = dblist[i].weight - 1;
                        controller.mode.UpdateSigPictureWeight(dblist[i].id, a);
                    }
                }
                controller.mode.UpdateSigPictureStatus(delId, (int)EnumController.StoryStatus.Delete);
                controller.GameDestroy(m_RightMouseSelectDelete.transform.parent.gameObject);
            });
            // The side editor is cleared, because it may have shown the deleted cell's text.
            controller.view.storyBoardPanel.mShootMirrorText.text = null;
            controller.view.storyBoardPanel.mShootActionInput.text = null;
            controller.view.storyBoardPanel.mShootDialogue.text = null;
            controller.view.storyBoardPanel.mShootTime.text = null;
        }
        else
        {
            if (StoryBoardPanel.m_rightClickPanel)
            {
                StoryBoardPanel.m_rightClickPanel.Hide();
            }
            return;
        }
        // Undo history restarts after a delete, so the deleted state becomes the new starting
        // point.
        CommonInitStoryData();
        StoryBoardPanel.m_rightClickPanel.SetActive(false);
        m_RightMouseSelectDelete = null;//删除后为空
    }
    /// <summary>
    /// For each mark under the picture, the dictionary entry whose value is that mark is found, and
    /// both the key and the value are destroyed. Keys are removed after the loop for the same
    /// enumeration reason as in DeleteData. A picture with no children is left untouched.
    /// </summary>
    public void CommonRemoveEle(GameObject hitBtn)
    {
        if (hitBtn.transform.childCount != 0)
        {
            List<GameObject> delateMarkeds = new List<GameObject>();
            delateMarkeds.Clear();
            foreach (Transform tr in hitBtn.transform)
            {
                //删除字典为key的情况
                foreach (var item in element.EleEdiotrMark)
                {
                    if (item.Value.Equals(tr.gameObject))
                    {
                        GameObject resultObj = item.Key;
                        GameObject valueObj = element.EleEdiotrMark[item.Key];
                        delateMarkeds.Add(item.Key);
                        controller.GameDestroy(resultObj);
                        controller.GameDestroy(valueObj);
                    }
                }

            }
            foreach (GameObject delGo in delateMarkeds)
            {
                element.EleEdiotrMark.Remove(delGo);
            }
            Debug.Log(element.EleEdiotrMark.Count);
        }
    }
    /// <summary>
    /// 故事板的初始展示
    /// </summary>
    public void StoryPrePicInit()
    {
        // Selects the first row or cell, but only when its picture already has a sprite. It is
        // called 0.2 s after each reload. It sets the selection fields, names the magnifier with
        // index 0, and loads the stored shot into it at 248 by 140. Filter parameters are loaded
        // only when dataItemPairs has an entry for the record. The paired marks are then shown.
        Debug.Log("StoryPrePicInit");
        if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.StoryBoard)
        {
            if (controller.view.storyGridPanel.childCount != 0 && controller.controllerCommon.GetTransformByTag(controller.view.storyGridPanel.GetChild(0), "SpriteObj").GetComponent<Image>().sprite)
            {
                controller.view.storyBoardPanel.m_SelectGameObj = controller.controllerCommon.GetTransformByTag(controller.view.storyGridPanel.GetChild(0), "SpriteObj").gameObject;
                StoryBoardPanel.NowSelectGameObj = controller.view.storyBoardPanel.m_SelectGameObj.transform.parent.parent.parent.gameObject;
                Debug.Log("故事板选中物体::" + StoryBoardPanel.NowSelectGameObj.name);

                controller.view.mStoryEdior.name = controller.view.storyBoardPanel.m_SelectGameObj.transform.parent.parent.parent.GetSiblingIndex().ToString();
                DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(long.Parse(controller.view.storyBoardPanel.m_SelectGameObj.transform.parent.parent.parent.name));
                string path = bean.shot_path_3d;
                // The magnifier always shows the unfiltered shot here, and the stored shot_path_3d
                // is passed to the loader as is.
                controller.view.mStoryEdior.GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 248, 140));
                string fiterStr = bean.fiterParameter;
                if (controller.controllerCommon.dataItemPairs.ContainsKey(bean.id))
                {
                    controller.controllerCommon.CommonGetFilterParameter();
                }

                if (controller.view.mStoryEdior.transform.GetChild(0).childCount != 0)
                {
                    foreach (Transform trasnform in controller.view.mStoryEdior.transform.GetChild(0))
                    {
                        trasnform.gameObject.SetActive(false);
                    }
                }
                if (controller.view.storyBoardPanel.m_SelectGameObj.transform.childCount != 0)
                {
                    foreach (Transform trasnform in controller.view.storyBoardPanel.m_SelectGameObj.transform)
                    {
                        foreach (var item in element.EleEdiotrMark)
                        {
                            if (item.Value.Equals(trasnform.gameObject))
                            {
                                GameObject resultObj = item.Key;
                                resultObj.SetActive(true);
                            }
                        }

                    }
                }
                // The highlight is applied to the ancestor that carries StoryAltasItemFlag, which
                // is taken as the row. Every active input field except the shot number gets
                // ClickTure.
                Transform itemTrans = controller.view.storyBoardPanel.m_SelectGameObj.transform.GetComponentInParent<StoryAltasItemFlag>().transform;
                Transform[] transformPartent = itemTrans.GetComponentsInChildren<Transform>();
                foreach (Transform tr in transformPartent)
                {
                    if (tr.GetComponent<InputField>())
                    {
                        if (tr.name != "MirrorText")
                        {
                            tr.GetComponent<Image>().color = controller.view.storyBoardPanel.ClickTure;
                        }

                    }
                }
            }
        }
        else if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.Shooting)
        {
            if (controller.view.mStoryShootContent.childCount != 0 && controller.controllerCommon.GetTransformByTag(controller.view.mStoryShootContent.GetChild(0), "ShootSpriteObj").GetComponent<Image>().sprite)
            {
                controller.view.storyBoardPanel.mShootSelectItemGo = controller.controllerCommon.GetTransformByTag(controller.view.mStoryShootContent.GetChild(0), "ShootSpriteObj").gameObject;
                StoryBoardPanel.NowSelectGameObj = controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.gameObject;
                Debug.Log("故事板选中物体::" + StoryBoardPanel.NowSelectGameObj.name);
                // The delete target and the ClickState highlight follow the first cell, matching
                // what ShootCommonShow does for later selections.
                controller.view.storyBoardPanel.mShootDelectItemGo = controller.view.storyBoardPanel.mShootSelectItemGo;
                controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.Find("ClickState").gameObject.Show();
                DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(long.Parse(controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.name));
                if (controller.controllerCommon.dataItemPairs.ContainsKey(bean.id))
                {
                    controller.controllerCommon.CommonGetFilterParameter();
                }
                // Both the side editor and the cell's own MirrorNumber field show mirrorText, or
                // weight+1 when it is empty.
                if (!string.IsNullOrEmpty(bean.mirrorText))
                {
                    controller.view.storyBoardPanel.mShootMirrorText.text = bean.mirrorText;
                }
                else
                {
                    controller.view.storyBoardPanel.mShootMirrorText.text = (bean.weight + 1).ToString();

                }
                controller.view.storyBoardPanel.mShootActionInput.text = bean.movement;
                controller.view.storyBoardPanel.mShootDialogue.text = bean.dialogue;
                controller.view.storyBoardPanel.mShootTime.text = bean.time;
                if (!string.IsNullOrEmpty(bean.mirrorText))
                {
                    controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.Find("MirrorNumber").GetComponent<InputField>().text = bean.mirrorText;
                }
                else
                {
                    controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.Find("MirrorNumber").GetComponent<InputField>().text = (bean.weight + 1).ToString();

                }
                controller.view.mStoryEdior.name = controller.view.storyBoardPanel.mShootSelectItemGo.transform.parent.GetSiblingIndex().ToString();
                controller.view.mStoryEdior.GetComponent<Image>().sprite = ToolUtils.CreateSprite(FileUtils.LoadQuickFileImageByIO(bean.shot_path_3d, 248, 140));

                if (controller.view.mStoryEdior.transform.GetChild(0).childCount != 0)
                {
                    foreach (Transform trasnform in controller.view.mStoryEdior.transform.GetChild(0))
                    {
                        trasnform.gameObject.SetActive(false);
                    }
                }
                if (controller.view.storyBoardPanel.mShootSelectItemGo.transform.childCount != 0)
                {
                    foreach (Transform trasnform in controller.view.storyBoardPanel.mShootSelectItemGo.transform)
                    {
                        foreach (var item in element.EleEdiotrMark)
                        {
                            if (item.Value.Equals(trasnform.gameObject))
                            {
                                GameObject resultObj = item.Key;
                                resultObj.SetActive(true);
                            }
                        }

                    }
                }
            }
        }
    }
    /// <summary>
    /// 故事板的视频模式
    /// </summary>
    public void StoryMode()
    {
        Debug.Log("StoryMode");
        // The save must run before storyBoardType changes, because SaveStoryBoardData chooses its
        // branch from that flag. Switching first would read the wrong grid.
        SaveStoryBoardData();
        PublicAttribute.storyBoardType = EnumController.StoryBoardType.StoryBoard;
        controller.view.storyBoardPanel.mStoryPanelBG.Show();
        controller.view.mStoryEdior.GetComponent<Image>().sprite = null;
        controller.view.storyBoardPanel.mStoryBoardRecyleBtn.gameObject.Show();
        // LoadData runs after the type switch, so DeleteData and ReadData work on the storyboard
        // grid. The first row is selected 0.2 s later through ToolsCommon.DelayedTime, not at
        // once.
        LoadData();
        controller.view.storyBoardPanel.mStoryShootBG.Hide();
        controller.view.storyBoardPanel.mLayout.Hide();
        controller.view.storyBoardPanel.mShootType.Hide();
        ToolsCommon.DelayedTime(0.2f, () =>
        {
            StoryPrePicInit();

        });

    }


    /// <summary>
    /// 故事板的镜头精修模式
    /// </summary>
    public void ShootMode()
    {
        // Saves under the old type, switches to shooting, and marks the 3:2 button if that layout
        // is current. It swaps the backgrounds, resets the grid's scroll to the top, and reloads
        // and selects as StoryMode does.
        SaveStoryBoardData();
        PublicAttribute.storyBoardType = EnumController.StoryBoardType.Shooting;
        if (PublicAttribute.mShootType == EnumController.mShootType.ThreeTwo)
        {
            mShootTypeChoose(controller.view.storyBoardPanel.mShootThreeTwo);
        }
        controller.view.storyBoardPanel.mStoryPanelBG.Hide();
        controller.view.storyBoardPanel.mStoryBoardRecyleBtn.gameObject.Hide();
        controller.view.mStoryEdior.GetComponent<Image>().sprite = null;
        controller.view.storyBoardPanel.mStoryShootBG.Show();
        controller.view.storyBoardPanel.mLayout.Show();
        controller.view.storyBoardPanel.mShootType.Show();
        controller.view.mStoryShootContent.transform.localPosition = new Vector2(controller.view.mStoryShootContent.transform.localPosition.x, 0);
        LoadData();
        ToolsCommon.DelayedTime(0.2f, () =>
        {
            StoryPrePicInit();
        });

    }
    /// <summary>
    /// 故事板左翻页
    /// </summary>
    public void MStoryUpPage()
    {
        // Scrolls the grid back by four row heights, clamped at 560. Example with mStoryGridY 150:
        // y 1160 becomes 560, and y 800 would become 200, which is clamped to 560. Grids of four
        // rows or fewer do not move. The tween takes 0.15 s.
        Vector3 trans = controller.view.storyGridPanel.localPosition;
        trans.y -= controller.view.storyBoardPanel.mStoryGridY * 4;
        if (trans.y <= 560f)
        {
            trans.y = 560f;
        }
        if (controller.view.storyGridPanel.childCount <= 4)
        {
            return;
        }
        controller.view.storyGridPanel.DOLocalMove(trans, 0.15f);
    }
    /// <summary>
    /// 故事板右翻页
    /// </summary>
    public void MStoryDownPage()
    {
        Vector3 trans = controller.view.storyGridPanel.localPosition;
        // Scrolls forward by four rows, clamped at mStoryGridY times the row count. With 150 and
        // 10 rows the limit is 1500, so y 1400 stops at 1500 instead of 2000.
        trans.y += controller.view.storyBoardPanel.mStoryGridY * 4;
        if (trans.y >= controller.view.storyBoardPanel.mStoryGridY * controller.view.storyGridPanel.childCount)
        {
            trans.y = controller.view.storyBoardPanel.mStoryGridY * controller.view.storyGridPanel.childCount;
        }
        if (controller.view.storyGridPanel.childCount <= 4)
        {
            return;
        }
        controller.view.storyGridPanel.DOLocalMove(trans, 0.15f);

    }
    /// <summary>
    /// 镜头精修模式向上翻
    /// </summary>
    public void mShootUpPage()
    {
        // Each layout has its own threshold, 6, 8 or 15 cells. Grids at or below it do not scroll.
        // Larger ones page by the height of the grid's parent, clamped at 0.
        if (PublicAttribute.mShootType == EnumController.mShootType.ThreeTwo)
        {
            if (controller.view.mStoryShootContent.childCount <= 6)
            {
                return;
            }
        }
        if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
        {
            if (controller.view.mStoryShootContent.childCount <= 8)
            {
                return;
            }
        }
        if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
        {
            if (controller.view.mStoryShootContent.childCount <= 15)
            {
                return;
            }
        }
        Vector3 trans = controller.view.mStoryShootContent.localPosition;
        trans.y -= controller.view.mStoryShootContent.parent.GetComponent<RectTransform>().rect.height;
        if (trans.y <= 0)
        {
            trans.y = 0;
        }
        controller.view.mStoryShootContent.DOLocalMove(trans, 0.15f);
    }
    /// <summary>
    /// 镜头精修模式向下翻
    /// </summary>
    public void mShootDownPage()
    {
        if (PublicAttribute.mShootType == EnumController.mShootType.ThreeTwo)
        {
            if (controller.view.mStoryShootContent.childCount <= 6)
            {
                return;
            }
        }
        if (PublicAttribute.mShootType == EnumController.mShootType.FourThree)
        {
            if (controller.view.mStoryShootContent.childCount <= 8)
            {
                return;
            }
        }
        if (PublicAttribute.mShootType == EnumController.mShootType.FiveFour)
        {
            if (controller.view.mStoryShootContent.childCount <= 15)
            {
                return;
            }
        }
        Vector3 trans = controller.view.mStoryShootContent.localPosition;
        trans.y += controller.view.mStoryShootContent.parent.GetComponent<RectTransform>().rect.height;
        // The upper clamp is the content height minus the parent's height. Example: content 1200
        // and parent 400 gives pages at 0, 400, 800, and a further step to 1200 is held at 800.
        if (trans.y >= controller.view.mStoryShootContent.GetComponent<RectTransform>().rect.height - controller.view.mStoryShootContent.parent.GetComponent<RectTransform>().rect.height)
        {
            trans.y = controller.view.mStoryShootContent.GetComponent<RectTransform>().rect.height - controller.view.mStoryShootContent.parent.GetComponent<RectTransform>().rect.height;
        }

        controller.view.mStoryShootContent.DOLocalMove(trans, 0.15f);
    }

    /// <summary>
    /// mode 3:2 
    /// </summary>
    public void mShootThreeTwo()
    {
        // Saves the current edits, then switches to the 3:2 layout: three columns of 208 by 117
        // cells with 15 by 32 spacing. Left padding plus columns plus gaps is 15 + 624 + 30 = 669.
        // LoadData then builds cells from the StoryShotItem prefab chosen for this type.
        SaveStoryBoardData();
        PublicAttribute.storyBoardType = EnumController.StoryBoardType.Shooting;
        PublicAttribute.mShootType = EnumController.mShootType.ThreeTwo;
        controller.view.mStoryShootContent.transform.localPosition = new Vector2(controller.view.mStoryShootContent.transform.localPosition.x, 0);
        GridLayoutGroup gridLayout = controller.view.mStoryShootContent.GetComponent<GridLayoutGroup>();
        controller.storyBoardCommon.mShootTypeChoose(controller.view.storyBoardPanel.mShootThreeTwo);
        controller.view.mStoryEdior.GetComponent<Image>().sprite = null;
        gridLayout.padding.left = 15;
        gridLayout.padding.top = 32;
        gridLayout.padding.bottom = 25;
        gridLayout.cellSize = new Vector2(208, 117);
        gridLayout.spacing = new Vector2(15, 32);
        gridLayout.constraintCount = 3;
        LoadData();
        ToolsCommon.DelayedTime(0.2f, () =>
        {
            StoryPrePicInit();

        });

    }
    /// <summary>
    /// mode 4:3 
    /// </summary>
    public void mShootFourThree()
    {
        // Same sequence for the 4:3 layout: four columns of 160 by 90 cells with 12 by 25 spacing,
        // which gives 15 + 640 + 36 = 691 across, using the StoryShotItemSec prefab.
        SaveStoryBoardData();
        PublicAttribute.storyBoardType = EnumController.StoryBoardType.Shooting;
        PublicAttribute.mShootType = EnumController.mShootType.FourThree;
        controller.view.mStoryShootContent.transform.localPosition = new Vector2(controller.view.mStoryShootContent.transform.localPosition.x, 0);
        GridLayoutGroup gridLayout = controller.view.mStoryShootContent.GetComponent<GridLayoutGroup>();
        controller.storyBoardCommon.mShootTypeChoose(controller.view.storyBoardPanel.mShootFourThree);
        controller.view.mStoryEdior.GetComponent<Image>().sprite = null;
        gridLayout.padding.left = 15;
        gridLayout.padding.top = 15;
        gridLayout.padding.bottom = 20;
        gridLayout.cellSize = new Vector2(160, 90);
        gridLayout.spacing = new Vector2(12, 25);
        gridLayout.constraintCount = 4;
        LoadData();
        ToolsCommon.DelayedTime(0.2f, () =>
        {
            StoryPrePicInit();

        });
    }
    /// <summary>
    /// mode 5:4 
    /// </summary>
    public void mShootFiveFour()
    {
        // Same sequence for the 5:4 layout: five columns of 128 by 72 cells with 10 by 22 spacing,
        // which gives 15 + 640 + 40 = 695 across, using the StoryShotItemThd prefab.
        SaveStoryBoardData();
        PublicAttribute.storyBoardType = EnumController.StoryBoardType.Shooting;
        PublicAttribute.mShootType = EnumController.mShootType.FiveFour;
        controller.view.mStoryShootContent.transform.localPosition = new Vector2(controller.view.mStoryShootContent.transform.localPosition.x, 0);
        GridLayoutGroup gridLayout = controller.view.mStoryShootContent.GetComponent<GridLayoutGroup>();
        controller.storyBoardCommon.mShootTypeChoose(controller.view.storyBoardPanel.mShootFiveFour);
        controller.view.mStoryEdior.GetComponent<Image>().sprite = null;
        gridLayout.padding.left = 15;
        gridLayout.padding.top = 15;
        gridLayout.padding.bottom = 20;
        gridLayout.cellSize = new Vector2(128, 72);
        gridLayout.spacing = new Vector2(10, 22);
        gridLayout.constraintCount = 5;
        LoadData();
        ToolsCommon.DelayedTime(0.2f, () =>
        {
            StoryPrePicInit();
        });
    }
    /// <summary>
    /// 模式选择按钮点击
    /// </summary>
    public void ClickBtnOutLine(Button btn)
    {
        // Exclusive highlight: every mode button gets isShowLine true and its "Image" hidden, then
        // the clicked one alone gets false and its "Image" shown. btn must carry ModeChooseShow
        // and an "Image" child.
        for (int i = 0; i < controller.view.storyBoardPanel.mModeChooseBtn.Count; i++)
        {
            controller.view.storyBoardPanel.mModeChooseBtn[i].GetComponent<ModeChooseShow>().isShowLine = true;
            controller.view.storyBoardPanel.mModeChooseBtn[i].transform.Find("Image").gameObject.Hide();
        }
        btn.GetComponent<ModeChooseShow>().isShowLine = false;
        btn.transform.Find("Image").gameObject.Show();
    }
    /// <summary>
    /// 颜色标记新版
    /// </summary>
    public void NewMarkBtnOutLine(Button btn)
    {
        // The same exclusive-highlight pattern for the colour mark buttons, using MarkEnterShow.
        for (int i = 0; i < controller.view.storyBoardPanel.mNewMarkBtns.Count; i++)
        {
            controller.view.storyBoardPanel.mNewMarkBtns[i].GetComponent<MarkEnterShow>().isShowLine = true;
            controller.view.storyBoardPanel.mNewMarkBtns[i].transform.Find("Image").gameObject.Hide();
        }
        btn.GetComponent<MarkEnterShow>().isShowLine = false;
        btn.transform.Find("Image").gameObject.Show();
    }
    /// <summary>
    /// 标记改变
    /// </summary>
    public void mMarkChangeColor(string ImgColor, Button btn)
    {
        NewMarkBtnOutLine(btn);
        if (controller.view.storyBoardPanel.m_SelectEle)
        {
            // The mark's name is read as colour, underscore, then a part that is kept. A selected
            // mark named "Red_Arrow" with ImgColor "Blue" loads "_sw/Blue/Blue_Arrow" and is
            // renamed "Blue_Arrow". A name with no underscore makes nameParts[1] throw
            // IndexOutOfRangeException.
            string[] nameParts = controller.view.storyBoardPanel.m_SelectEle.name.Split('_');
            Sprite sp = Resources.Load<Sprite>("_sw/" + ImgColor + "/" + ImgColor + "_" + nameParts[1]);
            controller.view.storyBoardPanel.m_SelectEle.GetComponent<Image>().sprite = sp;
            controller.view.storyBoardPanel.m_SelectEle.name = ImgColor + "_" + nameParts[1];
            // Only a mark that is a key in the dictionary updates its paired value. Selecting the
            // value side changes that object alone.
            if (element.EleEdiotrMark.ContainsKey(controller.view.storyBoardPanel.m_SelectEle))
            {
                GameObject oGameObject = element.EleEdiotrMark[controller.view.storyBoardPanel.m_SelectEle];
                oGameObject.GetComponent<Image>().sprite = sp;
                oGameObject.name = controller.view.storyBoardPanel.m_SelectEle.name;
            }
        }


    }

    /// <summary>
    /// 模式选择
    /// </summary>
    public void mShootTypeChoose(Button btn)
    {
        // The same exclusive-highlight pattern for the layout buttons, using ShootTypeEnter.
        // ShootMode and the three layout methods call it so the current layout's button stays
        // marked.
        for (int i = 0; i < controller.view.storyBoardPanel.mShootTypeBtns.Count; i++)
        {
            controller.view.storyBoardPanel.mShootTypeBtns[i].GetComponent<ShootTypeEnter>().isShowLine = true;
            controller.view.storyBoardPanel.mShootTypeBtns[i].transform.Find("Image").gameObject.Hide();
        }
        btn.GetComponent<ShootTypeEnter>().isShowLine = false;
        btn.transform.Find("Image").gameObject.Show();
    }
    /// <summary>
    /// 交换镜头精修顺序
    /// </summary>
    /// <param name="dragItem">拖动物体</param>
    /// <param name="enterItem">滑入物体</param>
    public void InsertPosiotion(GameObject dragItem, GameObject enterItem)
    {
        // Drops a shooting cell just after the cell it is released on. The sibling index moves at
        // once, and the weights and the side editor's shot number are updated in the callback.
        // Sibling order and weights are assumed to agree before the move.
        if (dragItem == null || enterItem == null)
        {
            return;
        }
        int dragItemSiblingIndex = dragItem.transform.GetSiblingIndex();
        int enterItemSiblingIndex = enterItem.transform.GetSiblingIndex();

        long msherDragBoardId = long.Parse(dragItem.name);
        long pasteEnterBoardId = long.Parse(enterItem.name);

        DB_SigPictrureBean msherBean = controller.mode.SelectSigPictureFromID(msherDragBoardId);
        DB_SigPictrureBean pasteEnterBean = controller.mode.SelectSigPictureFromID(pasteEnterBoardId);

        int msherDragWeight = msherBean.weight;
        int PasteEnterWeight = pasteEnterBean.weight;

        if (dragItemSiblingIndex > enterItemSiblingIndex)
        {
            // Backward example: drag at index 5 with weight 5, target at index 2 with weight 2.
            // The cell goes to index 3, weights 3 and 4 become 4 and 5, and the dragged cell gets
            // 3, with the shot number "4".
            dragItem.transform.SetSiblingIndex(enterItemSiblingIndex + 1);

            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                        continue;
                    if (PasteEnterWeight < dblist[i].weight && dblist[i].weight < msherDragWeight)
                    {
                        int a = dblist[i].weight + 1;
                        controller.mode.UpdateSigPictureWeight(dblist[i].id, a);
                    }
                }

                controller.mode.UpdateSigPictureWeight(msherDragBoardId, PasteEnterWeight + 1);
                controller.view.storyBoardPanel.mShootMirrorText.text = (PasteEnterWeight + 2).ToString();

            });
            StoryRecordManager.AddShootLastStack(SceneData.SaveShootStoryData());
        }
        else if (enterItemSiblingIndex > dragItemSiblingIndex)
        {

            // Forward example: drag at 1, target at 4. After the cell is taken out, the target
            // sits at 3, so index 4 is just after it. Weights 2 to 4 become 1 to 3, and the
            // dragged cell gets 4, with the shot number "5".
            dragItem.transform.SetSiblingIndex(enterItemSiblingIndex);
            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                        continue;
                    if (PasteEnterWeight >= dblist[i].weight && dblist[i].weight > msherDragWeight)
                    {
                        int a = dblist[i].weight - 1;
                        controller.mode.UpdateSigPictureWeight(dblist[i].id, a);
                    }
                }
                controller.mode.UpdateSigPictureWeight(msherDragBoardId, PasteEnterWeight);
                controller.view.storyBoardPanel.mShootMirrorText.text = (PasteEnterWeight + 1).ToString();

            });
            StoryRecordManager.AddShootLastStack(SceneData.SaveShootStoryData());
        }
    }
    /// <summary>
    /// 交换镜头精修顺序
    /// </summary>
    /// <param name="dragItem">拖动物体</param>
    /// <param name="enterItem">滑入物体</param>
    public void FrontInsertPosition(GameObject dragItem, GameObject enterItem)
    {
        // Like InsertPosiotion, but the cell drops just before the target instead of after it.
        if (dragItem == null || enterItem == null)
        {
            return;
        }
        int dragItemSiblingIndex = dragItem.transform.GetSiblingIndex();
        int enterItemSiblingIndex = enterItem.transform.GetSiblingIndex();

        long pasteDragBoardId = long.Parse(dragItem.name);
        long pasteEnterBoardId = long.Parse(enterItem.name);

        DB_SigPictrureBean pasteDragBean = controller.mode.SelectSigPictureFromID(pasteDragBoardId);
        DB_SigPictrureBean pasteEnterBean = controller.mode.SelectSigPictureFromID(pasteEnterBoardId);

        int pasteDragWeight = pasteDragBean.weight;
        int pasteEnterWeight = pasteEnterBean.weight;

        if (dragItemSiblingIndex > enterItemSiblingIndex)
        {
            // Backward example: drag at 5, target at 2. The cell takes index 2, weights 2 to 4
            // shift to 3 to 5, and the dragged cell gets weight 2, with the shot number "3".
            dragItem.transform.SetSiblingIndex(enterItemSiblingIndex);
            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                        continue;
                    if (dblist[i].weight >= pasteEnterWeight && dblist[i].weight < pasteDragWeight)
                    {
                        int a = dblist[i].weight + 1;
                        controller.mode.UpdateSigPictureWeight(dblist[i].id, a);
                    }
                }
                controller.mode.UpdateSigPictureWeight(pasteDragBoardId, pasteEnterWeight);
                controller.view.storyBoardPanel.mShootMirrorText.text = (pasteEnterWeight + 1).ToString();

            });
            StoryRecordManager.AddShootLastStack(SceneData.SaveShootStoryData());
        }
        else if (enterItemSiblingIndex > dragItemSiblingIndex)
        {
            if ((enterItemSiblingIndex - 1) >= 0)
            {
                // Forward example: drag at 1, target at 4. The cell takes index 3, weights 2 and 3
                // become 1 and 2, and the dragged cell gets 3, with the shot number "4", right
                // before the target, which keeps weight 4.
                dragItem.transform.SetSiblingIndex(enterItemSiblingIndex - 1);
            }

            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (dblist) =>
            {
                for (int i = 0; i < dblist.Count; i++)
                {
                    if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete)
                        continue;
                    if (pasteEnterWeight > dblist[i].weight && dblist[i].weight > pasteDragWeight)
                    {
                        int a = dblist[i].weight - 1;
                        controller.mode.UpdateSigPictureWeight(dblist[i].id, a);
                    }
                }
                controller.mode.UpdateSigPictureWeight(pasteDragBoardId, pasteEnterWeight - 1);
                controller.view.storyBoardPanel.mShootMirrorText.text = pasteEnterWeight.ToString();

            });
            StoryRecordManager.AddShootLastStack(SceneData.SaveShootStoryData());

        }
    }
    #endregion
}
